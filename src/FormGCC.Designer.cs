namespace GCCUI
{
    partial class FormGCC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.comboConnections = new System.Windows.Forms.ToolStripComboBox();
            this.buttonAddConnection = new System.Windows.Forms.ToolStripButton();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.buttonStart = new System.Windows.Forms.ToolStripButton();
            this.buttonStop = new System.Windows.Forms.ToolStripButton();
            this.comboServiceTypes = new System.Windows.Forms.ToolStripComboBox();
            this.buttonHost = new System.Windows.Forms.ToolStripButton();
            this.buttonHostCopy = new System.Windows.Forms.ToolStripButton();
            this.buttonStopHosted = new System.Windows.Forms.ToolStripButton();
            this.buttonStopAllHosted = new System.Windows.Forms.ToolStripButton();
            this.buttonLicense = new System.Windows.Forms.ToolStripButton();
            this.textCommand = new System.Windows.Forms.ToolStripTextBox();
            this.buttonRun = new System.Windows.Forms.ToolStripButton();
            this.gridServices = new System.Windows.Forms.DataGridView();
            this.columnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRepositoryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnConnection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.labelVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelCounts = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelOutput = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelConsole = new System.Windows.Forms.Panel();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridServices)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboConnections,
            this.buttonAddConnection,
            this.buttonRefresh,
            this.buttonStart,
            this.buttonStop,
            this.comboServiceTypes,
            this.buttonHost,
            this.buttonHostCopy,
            this.buttonStopHosted,
            this.buttonStopAllHosted,
            this.buttonLicense,
            this.textCommand,
            this.buttonRun});
            // 
            // comboConnections
            // 
            this.comboConnections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboConnections.ToolTipText = "Connection";
            this.comboConnections.SelectedIndexChanged += new System.EventHandler(this.comboConnections_SelectedIndexChanged);
            // 
            // buttonAddConnection
            // 
            this.buttonAddConnection.Image = global::GCCUI.Properties.Resources.database_connect;
            this.buttonAddConnection.Text = "Add connection";
            this.buttonAddConnection.Click += new System.EventHandler(this.buttonAddConnection_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = global::GCCUI.Properties.Resources.Refresh;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.Image = global::GCCUI.Properties.Resources.service_start;
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Image = global::GCCUI.Properties.Resources.service_stop;
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // comboServiceTypes
            // 
            this.comboServiceTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboServiceTypes.ToolTipText = "Service type";
            this.comboServiceTypes.SelectedIndexChanged += new System.EventHandler(this.comboServiceTypes_SelectedIndexChanged);
            // 
            // buttonHost
            // 
            this.buttonHost.Enabled = false;
            this.buttonHost.Image = global::GCCUI.Properties.Resources.application_lightning;
            this.buttonHost.Text = "Host";
            this.buttonHost.Click += new System.EventHandler(this.buttonHost_Click);
            // 
            // buttonHostCopy
            // 
            this.buttonHostCopy.Image = global::GCCUI.Properties.Resources.application_double;
            this.buttonHostCopy.Text = "Host copy";
            this.buttonHostCopy.Click += new System.EventHandler(this.buttonHostCopy_Click);
            // 
            // buttonStopHosted
            // 
            this.buttonStopHosted.Image = global::GCCUI.Properties.Resources.service_delete;
            this.buttonStopHosted.Text = "Stop hosted";
            this.buttonStopHosted.Click += new System.EventHandler(this.buttonStopHosted_Click);
            // 
            // buttonStopAllHosted
            // 
            this.buttonStopAllHosted.Image = global::GCCUI.Properties.Resources.service_delete_all;
            this.buttonStopAllHosted.Text = "Stop all hosted";
            this.buttonStopAllHosted.Click += new System.EventHandler(this.buttonStopAllHosted_Click);
            // 
            // buttonLicense
            // 
            this.buttonLicense.Image = global::GCCUI.Properties.Resources.help;
            this.buttonLicense.Text = "License";
            this.buttonLicense.Click += new System.EventHandler(this.buttonLicense_Click);
            // 
            // textCommand
            // 
            this.textCommand.AutoSize = false;
            this.textCommand.Size = new System.Drawing.Size(240, 25);
            this.textCommand.ToolTipText = "GCC command";
            // 
            // buttonRun
            // 
            this.buttonRun.Image = global::GCCUI.Properties.Resources.script_lightning;
            this.buttonRun.Text = "Run";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // gridServices
            // 
            this.gridServices.AllowUserToAddRows = false;
            this.gridServices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridServices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnNumber,
            this.columnName,
            this.columnStatus,
            this.columnRepositoryName,
            this.columnConnection});
            this.gridServices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridServices.ReadOnly = true;
            this.gridServices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.columnNumber.HeaderText = "#";
            this.columnName.HeaderText = "Name";
            this.columnStatus.HeaderText = "Status";
            this.columnRepositoryName.HeaderText = "Repository Name";
            this.columnConnection.HeaderText = "Connection";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelVersion,
            this.labelCounts,
            this.labelOutput});
            // 
            // panelConsole
            // 
            this.panelConsole.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelConsole.Height = 200;
            this.panelConsole.Click += new System.EventHandler(this.panelConsole_Click);
            this.panelConsole.Resize += new System.EventHandler(this.panelConsole_Resize);
            // 
            // FormGCC
            // 
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.Controls.Add(this.gridServices);
            this.Controls.Add(this.panelConsole);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Icon = global::GCCUI.Properties.Resources.ProgramIcon;
            this.Text = "GCC UI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGCC_FormClosing);
            this.Load += new System.EventHandler(this.FormGCC_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridServices)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.ToolStrip toolStrip;
        internal System.Windows.Forms.ToolStripComboBox comboConnections;
        internal System.Windows.Forms.ToolStripButton buttonAddConnection;
        internal System.Windows.Forms.ToolStripButton buttonRefresh;
        internal System.Windows.Forms.ToolStripButton buttonStart;
        internal System.Windows.Forms.ToolStripButton buttonStop;
        internal System.Windows.Forms.ToolStripComboBox comboServiceTypes;
        internal System.Windows.Forms.ToolStripButton buttonHost;
        internal System.Windows.Forms.ToolStripButton buttonHostCopy;
        internal System.Windows.Forms.ToolStripButton buttonStopHosted;
        internal System.Windows.Forms.ToolStripButton buttonStopAllHosted;
        internal System.Windows.Forms.ToolStripButton buttonLicense;
        internal System.Windows.Forms.ToolStripTextBox textCommand;
        internal System.Windows.Forms.ToolStripButton buttonRun;
        internal System.Windows.Forms.DataGridView gridServices;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRepositoryName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnConnection;
        internal System.Windows.Forms.StatusStrip statusStrip;
        internal System.Windows.Forms.ToolStripStatusLabel labelVersion;
        internal System.Windows.Forms.ToolStripStatusLabel labelCounts;
        internal System.Windows.Forms.ToolStripStatusLabel labelOutput;
        internal System.Windows.Forms.Panel panelConsole;
    }
}
