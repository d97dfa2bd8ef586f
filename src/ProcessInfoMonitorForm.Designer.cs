namespace ProcessInfoMonitor
{
    partial class ProcessInfoMonitorForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定せず、false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ProcessDetailListView = new System.Windows.Forms.ListView();
            this.ProcessNameComboBox = new System.Windows.Forms.ComboBox();
            this.AddProcessButton = new System.Windows.Forms.Button();
            this.FolderTextBox = new System.Windows.Forms.TextBox();
            this.SetFolderButton = new System.Windows.Forms.Button();
            this.LogFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.RemoveItemButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.IntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.IntervalLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ProcessDetailListView
            // 
            this.ProcessDetailListView.FullRowSelect = true;
            this.ProcessDetailListView.GridLines = true;
            this.ProcessDetailListView.Location = new System.Drawing.Point(12, 72);
            this.ProcessDetailListView.Name = "ProcessDetailListView";
            this.ProcessDetailListView.Size = new System.Drawing.Size(775, 337);
            this.ProcessDetailListView.TabIndex = 0;
            this.ProcessDetailListView.UseCompatibleStateImageBehavior = false;
            this.ProcessDetailListView.View = System.Windows.Forms.View.Details;
            // 
            // ProcessNameComboBox
            // 
            this.ProcessNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProcessNameComboBox.FormattingEnabled = true;
            this.ProcessNameComboBox.Location = new System.Drawing.Point(12, 41);
            this.ProcessNameComboBox.Name = "ProcessNameComboBox";
            this.ProcessNameComboBox.Size = new System.Drawing.Size(775, 20);
            this.ProcessNameComboBox.Sorted = true;
            this.ProcessNameComboBox.TabIndex = 1;
            // 
            // AddProcessButton
            // 
            this.AddProcessButton.Location = new System.Drawing.Point(793, 39);
            this.AddProcessButton.Name = "AddProcessButton";
            this.AddProcessButton.Size = new System.Drawing.Size(75, 23);
            this.AddProcessButton.TabIndex = 2;
            this.AddProcessButton.Text = "Add";
            this.AddProcessButton.UseVisualStyleBackColor = true;
            this.AddProcessButton.Click += new System.EventHandler(this.AddProcessButton_Click);
            // 
            // FolderTextBox
            // 
            this.FolderTextBox.Location = new System.Drawing.Point(12, 12);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.ReadOnly = true;
            this.FolderTextBox.Size = new System.Drawing.Size(775, 19);
            this.FolderTextBox.TabIndex = 4;
            // 
            // SetFolderButton
            // 
            this.SetFolderButton.Location = new System.Drawing.Point(793, 10);
            this.SetFolderButton.Name = "SetFolderButton";
            this.SetFolderButton.Size = new System.Drawing.Size(75, 23);
            this.SetFolderButton.TabIndex = 5;
            this.SetFolderButton.Text = "Directory";
            this.SetFolderButton.UseVisualStyleBackColor = true;
            this.SetFolderButton.Click += new System.EventHandler(this.SetFolderButton_Click);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // RemoveItemButton
            // 
            this.RemoveItemButton.Location = new System.Drawing.Point(793, 72);
            this.RemoveItemButton.Name = "RemoveItemButton";
            this.RemoveItemButton.Size = new System.Drawing.Size(75, 23);
            this.RemoveItemButton.TabIndex = 6;
            this.RemoveItemButton.Text = "Remove";
            this.RemoveItemButton.UseVisualStyleBackColor = true;
            this.RemoveItemButton.Click += new System.EventHandler(this.RemoveItemButton_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Location = new System.Drawing.Point(793, 110);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(75, 23);
            this.RefreshButton.TabIndex = 7;
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // IntervalNumericUpDown
            // 
            this.IntervalNumericUpDown.Location = new System.Drawing.Point(793, 166);
            this.IntervalNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.IntervalNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.IntervalNumericUpDown.Name = "IntervalNumericUpDown";
            this.IntervalNumericUpDown.Size = new System.Drawing.Size(75, 19);
            this.IntervalNumericUpDown.TabIndex = 8;
            this.IntervalNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.IntervalNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // IntervalLabel
            // 
            this.IntervalLabel.AutoSize = true;
            this.IntervalLabel.Location = new System.Drawing.Point(793, 151);
            this.IntervalLabel.Name = "IntervalLabel";
            this.IntervalLabel.Size = new System.Drawing.Size(75, 12);
            this.IntervalLabel.TabIndex = 9;
            this.IntervalLabel.Text = "Interval(secs)";
            // 
            // ProcessInfoMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 421);
            this.Controls.Add(this.IntervalLabel);
            this.Controls.Add(this.IntervalNumericUpDown);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.RemoveItemButton);
            this.Controls.Add(this.SetFolderButton);
            this.Controls.Add(this.FolderTextBox);
            this.Controls.Add(this.AddProcessButton);
            this.Controls.Add(this.ProcessNameComboBox);
            this.Controls.Add(this.ProcessDetailListView);
            this.Name = "ProcessInfoMonitorForm";
            this.Text = "Process Info Monitor";
            this.Load += new System.EventHandler(this.ProcessInfoMonitorForm_Load);
            this.Resize += new System.EventHandler(this.ProcessInfoMonitorForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.IntervalNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ListView ProcessDetailListView;
        private System.Windows.Forms.ComboBox ProcessNameComboBox;
        private System.Windows.Forms.Button AddProcessButton;
        private System.Windows.Forms.TextBox FolderTextBox;
        private System.Windows.Forms.Button SetFolderButton;
        private System.Windows.Forms.FolderBrowserDialog LogFolderBrowserDialog;
        private System.Windows.Forms.Timer RefreshTimer;
        private System.Windows.Forms.Button RemoveItemButton;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.NumericUpDown IntervalNumericUpDown;
        private System.Windows.Forms.Label IntervalLabel;
    }
}
