using System;
using System.Windows.Forms;
using GCCUI.Classes;

namespace GCCUI
{
    public partial class FormGCC : Form
    {
        internal Connections connections;
        internal Services services;

        public FormGCC()
        {
            InitializeComponent();
        }

        private void FormGCC_Load(object sender, EventArgs e)
        {
            labelVersion.Text = $"GCC {Utils.GetGccVersion()}";
            LoadConnections();
            LoadServices();
        }

        internal void LoadConnections()
        {
            connections = new Connections();
            comboConnections.Items.Clear();
            comboConnections.Items.AddRange(connections.ToArray());
            comboConnections.SelectedItem = connections.Find(c => c.IsDefault);
        }

        internal void LoadServices()
        {
            services = Services.GetServices();
            gridServices.Rows.Clear();
            services.ForEach(s => gridServices.Rows.Add(s.Number, s.Name, s.Status, s.RepositoryName, s.Connection));
            labelCounts.Text = $"Running: {services.RunningCount}  Stopped: {services.StoppedCount}  Paused: {services.PausedCount}  Pending: {services.PendingCount}";
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            LoadConnections();
            LoadServices();
        }
    }
}
