/*
 * Tests the monitor form from the outside through its named controls, using copies of /bin/sleep
 * started under ProcessName. xUnit builds a fresh instance for each test: the constructor makes a
 * unique temp folder, and Dispose closes the form, kills any sleepers still running and deletes
 * the folder. StartSleeper and Pump poll while calling Application.DoEvents, so the form's timer
 * ticks and queued UI messages run on the test thread. The tests check the rows, the status column
 * and the CSV files named name_ID.csv in the chosen folder. Parallel runs are turned off because
 * every test looks processes up by the same name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProcessInfoMonitor.Tests
{
    // Drives the real form as Program starts it, on processes of a copy of sleep named ProcessName.
    public class ProcessInfoMonitorFormTests : IDisposable
    {
        /// <summary>
        /// A distinct executable name means GetProcessesByName finds only the sleepers these tests
        /// start.
        /// </summary>
        const string ProcessName = "pimsleep";
        /// <summary>
        /// Expected column headers in order: index 1 is the ID, index 9 the status, and the first
        /// nine are the values written to each CSV line.
        /// </summary>
        static readonly string[] Columns = { "Name", "ID", "Priority", "PrivateMemorySize", "Threads", "Handles", "WorkingSet", "VMemSize", "PeakVMemSize", "Status" };
        /// <summary>
        /// A GUID gives each test its own folder, so files from one test never count in another.
        /// </summary>
        readonly string Folder = Path.Combine(Path.GetTempPath(), "pim-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every sleeper is recorded here so that Dispose can kill it even when an assertion fails
        /// partway through a test.
        /// </summary>
        readonly List<Process> Sleepers = new List<Process>();
        ProcessInfoMonitorForm Form;

        public ProcessInfoMonitorFormTests()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            if (Form != null)
            {
                Form.Dispose();
            }
            foreach (Process Sleeper in Sleepers.Where(p => !p.HasExited))
            {
                Sleeper.Kill();
                // The wait lets the executable stop before the folder that holds it is deleted.
                Sleeper.WaitForExit();
            }
            Directory.Delete(Folder, true);
        }

        Process StartSleeper()
        {
            string SleepPath = Path.Combine(Folder, ProcessName);
            // The sleep binary is copied once per folder and marked executable, so that later
            // calls only start it again.
            if (!File.Exists(SleepPath))
            {
                File.Copy("/bin/sleep", SleepPath);
                Process.Start("chmod", "+x " + SleepPath).WaitForExit();
            }
            // Sixty seconds is longer than any wait in these tests, so a sleeper only ends when a
            // test kills it.
            Process Sleeper = Process.Start(SleepPath, "60");
            Sleepers.Add(Sleeper);
            // This waits until the new ID is listed under the name, so the form finds the process
            // when it next reads the process list.
            Assert.True(Pump(() => Process.GetProcessesByName(ProcessName).Any(p => p.Id == Sleeper.Id)));
            return Sleeper;
        }

        static bool Pump(Func<bool> Done)
        {
            // Polls every 20 ms for up to ten seconds and returns the final check, so the caller
            // can assert a timeout.
            DateTime End = DateTime.Now.AddSeconds(10);
            while (!Done() && DateTime.Now < End)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return Done();
        }

        T Find<T>(string Name) where T : Control
        {
            // Searches nested controls too; an unknown name throws on the [0] index.
            return (T)Form.Controls.Find(Name, true)[0];
        }

        ListView List
        {
            get { return Find<ListView>("ProcessDetailListView"); }
        }

        IEnumerable<string> Names
        {
            get { return Find<ComboBox>("ProcessNameComboBox").Items.Cast<string>(); }
        }

        void OpenForm()
        {
            Form = new ProcessInfoMonitorForm();
            Form.Show();
        }

        // Opens the form on two running sleepers and adds their name, logging to LogFolder every IntervalSeconds.
        Process[] AddTwoSleepers(string LogFolder, int IntervalSeconds = 1)
        {
            // Both sleepers start before the form opens, so the name is already in the combo box
            // when the form loads.
            Process[] Added = { StartSleeper(), StartSleeper() };
            OpenForm();
            Find<NumericUpDown>("IntervalNumericUpDown").Value = IntervalSeconds;
            Find<TextBox>("FolderTextBox").Text = LogFolder;
            Find<ComboBox>("ProcessNameComboBox").SelectedItem = ProcessName;
            Find<Button>("AddProcessButton").PerformClick();
            return Added;
        }

        string LogFile(ListViewItem Item)
        {
            // The path is built from Folder and not from the log folder argument, so it only
            // matches tests that log to Folder.
            return Path.Combine(Folder, ProcessName + "_" + Item.SubItems[1].Text + ".csv");
        }

        int LineCount(ListViewItem Item)
        {
            return File.ReadAllLines(LogFile(Item)).Length;
        }

        static IEnumerable<string> Cells(ListViewItem Item)
        {
            return Item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text);
        }

        [Fact]
        public void StartShowsColumnsRunningNamesAndWorkingDirectory()
        {
            StartSleeper();
            OpenForm();
            Assert.Equal(Columns, List.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Contains(ProcessName, Names);
            Assert.Equal(Directory.GetCurrentDirectory(), Find<TextBox>("FolderTextBox").Text);
        }

        [Fact]
        public void RefreshListsProcessStartedAfterOpening()
        {
            OpenForm();
            StartSleeper();
            // The name list does not update itself; only the refresh button picks up the new
            // process.
            Assert.DoesNotContain(ProcessName, Names);
            Find<Button>("RefreshButton").PerformClick();
            Assert.Contains(ProcessName, Names);
        }

        [Fact]
        public void AddMakesRowAndCsvFilePerInstance()
        {
            OpenForm();
            // When no name is selected, clicking Add creates no rows.
            Find<Button>("AddProcessButton").PerformClick();
            Assert.Empty(List.Items);
            Form.Dispose();

            Process[] Added = AddTwoSleepers(Folder);
            Assert.Equal(Added.Select(p => p.Id.ToString()).OrderBy(i => i), List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(i => i));
            foreach (ListViewItem Item in List.Items)
            {
                // The status cell is left out because it stays empty while the file writes
                // succeed.
                Assert.All(Cells(Item).Take(9), Cell => Assert.NotEmpty(Cell));
                string[] Lines = File.ReadAllLines(LogFile(Item));
                // A header line plus one sample taken when the row was added.
                Assert.Equal(2, Lines.Length);
                Assert.Equal("Time," + string.Join(",", Columns), Lines[0]);
                // Skip(1) drops the time column, so the rest of the line must match the nine
                // displayed cells.
                Assert.Equal(Cells(Item).Take(9), Lines[1].Split(',').Skip(1));
            }

            // Adding the same instances again starts their files anew.
            Find<Button>("AddProcessButton").PerformClick();
            // Rows are appended, so a second Add gives 2 + 2 = 4 rows.
            Assert.Equal(4, List.Items.Count);
            // Each file is rewritten to a header and one line, even though two rows now share each
            // file.
            Assert.All(List.Items.Cast<ListViewItem>(), Item => Assert.Equal(2, LineCount(Item)));

            // An instance that exits after the name is looked up is left out; the ones after it are still added.
            Form.Dispose();
            Process[] Running = { Added[0], Added[1], StartSleeper(), StartSleeper() };
            OpenForm();
            Find<TextBox>("FolderTextBox").Text = Folder;
            Find<ComboBox>("ProcessNameComboBox").SelectedItem = ProcessName;
            // The comparer runs only while the list sorts rows that Add inserts, which is after
            // the name lookup. It kills Running[2] there and returns 0, so the row order stays the
            // same.
            List.ListViewItemSorter = Comparer<object>.Create((x, y) =>
            {
                if (!Running[2].HasExited)
                {
                    Running[2].Kill();
                    Running[2].WaitForExit();
                }
                return 0;
            });
            Find<Button>("AddProcessButton").PerformClick();
            // IDs are sorted before comparing because the row order is not part of the check.
            Assert.Equal(new[] { Running[0].Id, Running[1].Id, Running[3].Id }, List.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems[1].Text)).OrderBy(i => i));
        }

        [Fact]
        public void TimerRefreshesAtIntervalAndMarksGoneProcess()
        {
            Process[] Added = AddTwoSleepers(Folder, 2);
            DateTime AddedAt = DateTime.Now;
            ListViewItem Kept = List.Items[0];
            ListViewItem Gone = List.Items[1];
            // Columns 2 through 8 of Kept are overwritten, so only a timer tick can restore real
            // values.
            for (int Index = 2; Index < 9; Index++)
            {
                Kept.SubItems[Index].Text = "stale";
            }
            // Three lines mean the header, the Add line and at least one tick.
            Assert.True(Pump(() => LineCount(Kept) >= 3 && LineCount(Gone) >= 3));
            // With a 2 s interval, at least 1.5 s must pass, which shows the tick waited for the
            // interval and did not fire at once.
            Assert.True(DateTime.Now - AddedAt >= TimeSpan.FromSeconds(1.5));
            Assert.DoesNotContain("stale", Cells(Kept));
            Assert.Equal(Cells(Kept).Take(9), File.ReadAllLines(LogFile(Kept)).Last().Split(',').Skip(1));

            Process GoneProcess = Added.Single(p => p.Id.ToString() == Gone.SubItems[1].Text);
            GoneProcess.Kill();
            GoneProcess.WaitForExit();
            int GoneLines = LineCount(Gone);
            int KeptLines = LineCount(Kept);
            // Kept's file growing proves that a tick has run since the kill.
            Assert.True(Pump(() => LineCount(Kept) > KeptLines));
            // The gone row keeps its name and ID but shows "---" in its seven value columns, and
            // no further line is logged for it.
            Assert.Equal(Enumerable.Repeat("---", 7), Cells(Gone).Skip(2).Take(7));
            Assert.Equal(GoneLines, LineCount(Gone));
        }

        [Fact]
        public void RemoveDropsOnlySelectedRow()
        {
            AddTwoSleepers(Folder);
            string KeptId = List.Items[1].SubItems[1].Text;
            List.Items[0].Selected = true;
            Find<Button>("RemoveItemButton").PerformClick();
            Assert.Equal(new[] { KeptId }, List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }

        [Fact]
        public void DirectoryTakesFolderPickedInDialog()
        {
            OpenForm();
            // The folder dialog is modal, so PerformClick blocks. This timer still ticks inside
            // the dialog's message loop, finds the dialog as the open form other than Form, picks
            // Personal and clicks OK.
            System.Windows.Forms.Timer Picker = new System.Windows.Forms.Timer { Interval = 200 };
            Picker.Tick += (s, e) =>
            {
                Form Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form);
                if (Dialog != null)
                {
                    Picker.Stop();
                    TreeView Tree = Dialog.Controls.OfType<TreeView>().Single();
                    Tree.SelectedNode = Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
                    Dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }
            };
            Picker.Start();
            Find<Button>("SetFolderButton").PerformClick();
            Picker.Dispose();
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Find<TextBox>("FolderTextBox").Text);
        }

        [Fact]
        public void UnwritableFileShowsErrorUntilWriteSucceeds()
        {
            // This folder is never created, so the first CSV write must fail.
            string Missing = Path.Combine(Folder, "missing");
            AddTwoSleepers(Missing);
            ListViewItem Item = List.Items[0];
            Assert.Equal("CSV出力エラー:" + Path.Combine(Missing, ProcessName + "_" + Item.SubItems[1].Text + ".csv"), Item.SubItems[9].Text);

            Directory.CreateDirectory(Missing);
            // Once the folder exists, the next tick's write succeeds and the status cell is
            // cleared.
            Assert.True(Pump(() => Item.SubItems[9].Text == String.Empty));
        }

        [Fact]
        public void TallerFormStretchesListAndWidthStays()
        {
            OpenForm();
            int ListHeight = List.Height;
            int Width = Form.Width;
            // The list must grow by exactly the added height, and the form must reject a change in
            // width.
            Form.Height += 100;
            Assert.Equal(ListHeight + 100, List.Height);
            Form.Width += 50;
            Assert.Equal(Width, Form.Width);
        }
    }
}
