using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using GCCUI.Classes;
using Grooper;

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

        private async Task AwaitRefresh()
        {
            await Services.AwaitRefresh();
            LoadServices();
        }

        private object SelectedNumber => gridServices.CurrentRow?.Cells[0].Value ?? 0;

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            LoadConnections();
            LoadServices();
        }

        private async void buttonStart_Click(object sender, EventArgs e)
        {
            await ChangeService(GCC.services.start);
        }

        private async void buttonStop_Click(object sender, EventArgs e)
        {
            await ChangeService(GCC.services.stop);
        }

        internal async Task ChangeService(Action<int> command)
        {
            Service service = services.GetService(SelectedNumber);
            if (service == null) return;
            labelOutput.Text = EmbedGCC.GetConsoleOutput(() => command(service.Number), clearCache: true).Trim();
            await AwaitRefresh();
        }

        private void buttonLicense_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new License().ConsoleOutput, "License");
        }
    }
}
