/*
 * Watches chosen processes in a Windows Forms window: their memory, thread and handle figures are
 * shown in a list, and each reading is appended to a CSV file for that process. Load sizes the
 * columns and fills the name picker. Add takes every running instance with the picked name, starts
 * a fresh CSV for each and starts the timer. Each tick finds every row's process again by name and
 * stored ID, rewrites its figures and appends a line to the same file. The ID text in column 1 is
 * the key shared by the refresh, the lookup and the CSV file name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ProcessInfoMonitor
{
    public partial class ProcessInfoMonitorForm : Form
    {
        static string TITLE = "Process Monitor";
        public ProcessInfoMonitorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sizes recorded at load; the resize handler uses them to pin the width and to stretch the
        /// list downward.
        /// </summary>
        int BeforeWidth;
        int BeforeHeight;
        int ListViewHeight;
        int ListViewBottomMargin;

        /// <summary>
        /// Takes the layout snapshot before building columns, so the resize handler has a margin to
        /// keep from the first resize on.
        /// </summary>
        private void ProcessInfoMonitorForm_Load(object sender, EventArgs e)
        {
            BeforeWidth = Width;
            BeforeHeight = Height;
            ListViewHeight = ProcessDetailListView.Height;
            ListViewBottomMargin = Height - ProcessDetailListView.Bottom;
            ProcessDetailListView.Columns.Clear();
            // Widths are fractions of the form width less 4 that add up to 0.87; for a width of
            // 904, c is 900, giving Name 81, ID 45, Priority 54 and PrivateMemorySize 117 pixels.
            double c = this.Width-4;
            int NameWidth = (int)(c * 0.09);
            ProcessDetailListView.Columns.Add("Name", NameWidth, HorizontalAlignment.Left);
            ProcessDetailListView.Columns.Add("ID", (int)(c*0.05), HorizontalAlignment.Right);
            int HalfWidth = (int)(c * 0.06);
            ProcessDetailListView.Columns.Add("Priority", HalfWidth, HorizontalAlignment.Left);
            int BigWidth = (int)(c * 0.13);
            ProcessDetailListView.Columns.Add("PrivateMemorySize", BigWidth, HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("Threads", HalfWidth, HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("Handles", HalfWidth, HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("WorkingSet", NameWidth, HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("VMemSize", NameWidth, HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("PeakVMemSize", (int)(c * 0.11), HorizontalAlignment.Right);
            ProcessDetailListView.Columns.Add("Status", BigWidth, HorizontalAlignment.Left);
            // Column order here fixes the SubItems indexes used elsewhere: 1 is ID, 2 to 8 are the
            // figures and 9 is Status.
            ListProcessNameOnly();
            FolderTextBox.Text = Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Adds one entry per running process, so a name with several instances appears several
        /// times in the sorted picker. If enumeration throws, the picker keeps whatever it held
        /// before.
        /// </summary>
        private void ListProcessNameOnly()
        {
            try
            {
                Process[] ProcessList = Process.GetProcesses();
                ProcessNameComboBox.Items.Clear();
                foreach(Process process in ProcessList)
                {
                    ProcessNameComboBox.Items.Add(process.ProcessName);
                }
            }
            catch (Exception ex)
            {
            }

        }

        private void ProcessInfoMonitorForm_Resize(object sender, EventArgs e)
        {
            // Only growth in height stretches the list, keeping its bottom margin fixed at
            // ListViewBottomMargin. Shrinking just records the new height.
            if(BeforeHeight>0 && Height>BeforeHeight)
            {
                ProcessDetailListView.Height = Height - ListViewBottomMargin - ProcessDetailListView.Top;
            }
            else if(BeforeHeight==0)
            {
                BeforeWidth = Width;
                BeforeHeight = Height;
            }
            else
            {
                BeforeHeight = Height;
            }
            // Any width change is undone by setting Width back. That raises Resize again, but the
            // second pass finds the width equal and stops.
            if(BeforeWidth>0)
            {
                if(Width!=BeforeWidth)
                {
                    Width = BeforeWidth;
                }
            }
        }

        private void AddProcessButton_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item;
                // Every instance with the picked name gets its own row, keyed by its ID.
                foreach (Process process in Process.GetProcessesByName((String)ProcessNameComboBox.SelectedItem))
                {
                    try
                    {
                        // All properties are read before Items.Add, so an instance that throws
                        // partway never leaves a half-filled row.
                        item = new ListViewItem();
                        item.Text = process.ProcessName;
                        item.SubItems.Add(String.Format("{0}", process.Id));
                        item.SubItems.Add(String.Format("{0}", process.PriorityClass));
                        item.SubItems.Add(String.Format("{0}", process.PrivateMemorySize64));
                        item.SubItems.Add(String.Format("{0}", process.Threads.Count));
                        item.SubItems.Add(String.Format("{0}", process.HandleCount));
                        item.SubItems.Add(String.Format("{0}", process.WorkingSet64));
                        item.SubItems.Add(String.Format("{0}", process.VirtualMemorySize64));
                        item.SubItems.Add(String.Format("{0}", process.PeakVirtualMemorySize64));
                        item.SubItems.Add(String.Empty);
                        ProcessDetailListView.Items.Add(item);
                        // Passing false deletes any existing CSV for this name and ID, so adding
                        // the same process again restarts its log and also adds a second row.
                        LogToFile(item,false);
                    }
                    catch (Exception ex)
                    {
                        // An instance whose figures can't be read, because it is protected or has
                        // exited, is left out; the other instances are still added.
                    }
                }
                // Runs after every Add, so a changed interval only takes effect on the next Add.
                ActivateTimer();
            }
            catch (Exception ex)
            {
            }
        }

        private void SetFolderButton_Click(object sender, EventArgs e)
        {
            if (LogFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                FolderTextBox.Text = LogFolderBrowserDialog.SelectedPath;
            }
        }

        private void ActivateTimer()
        {
            // The spinner range of 1 to 100000 seconds gives 1000 to 100000000 ms, which fits in
            // an int.
            RefreshTimer.Interval = (int)IntervalNumericUpDown.Value * 1000;
            RefreshTimer.Enabled = true;
            RefreshTimer.Start();
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            foreach (ListViewItem item in ProcessDetailListView.Items)
            {
                String name = item.Text;
                // Matches on both name and the stored ID, so a restarted process with a new ID is
                // not picked up; the row stays marked with dashes.
                Process process = GetProcessInfo(name, item.SubItems[1].Text);
                if (process != null)
                {
                    item.SubItems[1].Text = String.Format("{0}", process.Id);
                    try
                    {
                        item.SubItems[2].Text = String.Format("{0}", process.PriorityClass);
                        item.SubItems[3].Text = String.Format("{0}", process.PrivateMemorySize64);
                        item.SubItems[4].Text = String.Format("{0}", process.Threads.Count);
                        item.SubItems[5].Text = String.Format("{0}", process.HandleCount);
                        item.SubItems[6].Text = String.Format("{0}", process.WorkingSet64);
                        item.SubItems[7].Text = String.Format("{0}", process.VirtualMemorySize64);
                        item.SubItems[8].Text = String.Format("{0}", process.PeakVirtualMemorySize64);
                        LogToFile(item, true);
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        item.SubItems[2].Text = "---";
                        item.SubItems[3].Text = "---";
                        item.SubItems[4].Text = "---";
                        item.SubItems[5].Text = "---";
                        item.SubItems[6].Text = "---";
                        item.SubItems[7].Text = "---";
                        item.SubItems[8].Text = "---";
                        LogToFile(item, true);
                    }
                }
                else
                {
                    // Process not found: the figures are dashed but nothing is appended to the
                    // CSV, and Status keeps its last text.
                    item.SubItems[2].Text = "---";
                    item.SubItems[3].Text = "---";
                    item.SubItems[4].Text = "---";
                    item.SubItems[5].Text = "---";
                    item.SubItems[6].Text = "---";
                    item.SubItems[7].Text = "---";
                    item.SubItems[8].Text = "---";
                }
            }
        }

        private void LogToFile(ListViewItem ViewItem, bool append)
        {
            string LogFilename = null;
            string line = null;

            try
            {
                string name = ViewItem.Text;
                // One file per name and ID in the chosen folder, e.g. notepad with ID 1234 gives
                // notepad_1234.csv.
                LogFilename = Path.Combine(FolderTextBox.Text, String.Format("{0}_{1}.csv", name,ViewItem.SubItems[1].Text));
                if (!append)
                {
                    File.Delete(LogFilename);
                    // The header is Time plus all ten column titles, Status included.
                    line = "Time";
                    foreach (ColumnHeader header in ProcessDetailListView.Columns)
                    {
                        line += "," + header.Text;
                    }
                    line += "\n";
                    File.AppendAllText(LogFilename, line);
                }
                // Each row holds the current time and the first nine columns; Status is not
                // written.
                line = String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}\n", DateTime.Now, name,
                    ViewItem.SubItems[1].Text, ViewItem.SubItems[2].Text, ViewItem.SubItems[3].Text,
                    ViewItem.SubItems[4].Text, ViewItem.SubItems[5].Text, ViewItem.SubItems[6].Text,
                    ViewItem.SubItems[7].Text, ViewItem.SubItems[8].Text);
                File.AppendAllText(LogFilename, line);
                // Success clears Status, so an earlier error message disappears once writing works
                // again.
                ViewItem.SubItems[9].Text = String.Empty;
            }
            catch (Exception ex)
            {
                // On failure the path is shown in the Status column; it lacks the path if the
                // failure came before Path.Combine returned.
                ViewItem.SubItems[9].Text = "CSV出力エラー:" + LogFilename;
            }
        }
        /// <summary>
        /// Returns the first running process with this name and ID. Returns null when none matches
        /// or the lookup throws.
        /// </summary>
        private Process GetProcessInfo(String name, String id)
        {
            Process process = null;
            // Parsed outside the try; the ID text always comes from a Process.Id written by Add or
            // by a tick.
            int ProcessId = int.Parse(id);
            try
            {
                foreach(Process targetProcess in Process.GetProcessesByName(name))
                {
                    if(targetProcess.Id==ProcessId)
                    {
                        process = targetProcess;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return process;
        }

        private void RemoveItemButton_Click(object sender, EventArgs e)
        {
            // A removed row is no longer refreshed or logged; its CSV file stays on disk.
            foreach(ListViewItem item in ProcessDetailListView.SelectedItems)
            {
                ProcessDetailListView.Items.Remove(item);
            }
        }

        /// <summary>
        /// Only reloads the name picker; rows already in the list and their timer are not touched.
        /// </summary>
        private void RefreshButton_Click(object sender, EventArgs e)
        {
            ListProcessNameOnly();
        }
    }
}
