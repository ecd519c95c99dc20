/*
 * Main window that lists saved connections and services, lets the user start, stop or locally host
 * services, and embeds a console process inside panelConsole. Loading fills the connection and
 * service lists, then starts the console. The grid mixes fetched services with processes this form
 * hosts, and actions read the current row's first cell as the service number. After each change
 * LoadServices rebuilds the grid, and closing ends the hosted processes and the console.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GCCUI.Classes;
using Grooper;

namespace GCCUI
{
    public partial class FormGCC : Form
    {
        /// <summary>
        /// Replaced on each LoadConnections; the combo items come from it.
        /// </summary>
        internal Connections connections;
        internal Services services;
        /// <summary>
        /// Processes started by this form, kept so the stop buttons and FormClosing can end them.
        /// </summary>
        internal readonly HostedServices hostedServices = new HostedServices();
        /// <summary>
        /// Started in StartConsole; consoleHandle stays zero when no window for it was found.
        /// </summary>
        internal Process console;
        private IntPtr consoleHandle;

        public FormGCC()
        {
            InitializeComponent();
        }

        private async void FormGCC_Load(object sender, EventArgs e)
        {
            labelVersion.Text = $"GCC {Utils.GetGccVersion()}";
            LoadConnections();
            LoadServices();
            // Awaited last, so both lists are filled before the wait for the console window, which
            // can last about five seconds.
            await StartConsole();
        }

        private void FormGCC_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hosted processes are ended first; any exception from killing the console is
            // swallowed so closing continues.
            hostedServices.KillAll();
            try
            {
                console.Kill();
            }
            catch
            {
                //The console has ended.
            }
        }

        internal void LoadConnections()
        {
            connections = new Connections();
            comboConnections.Items.Clear();
            comboConnections.Items.AddRange(connections.ToArray());
            // Setting the selection can raise comboConnections_SelectedIndexChanged, which refills
            // the service types.
            comboConnections.SelectedItem = connections.Find(c => c.IsDefault);
        }

        internal void LoadServices()
        {
            // The services field keeps only fetched services, which ChangeService and
            // buttonHostCopy look numbers up in, while the merged list below also covers hosted
            // ones for the grid and counts.
            services = Services.GetServices();
            Services all = new Services();
            all.AddRange(services);
            all.AddRange(hostedServices);
            gridServices.Rows.Clear();
            // Column order matters: column 0 holds Number, which SelectedNumber reads back.
            all.ForEach(s => gridServices.Rows.Add(s.Number, s.Name, s.Status, s.RepositoryName, s.Connection));
            labelCounts.Text = $"Running: {all.RunningCount}  Stopped: {all.StoppedCount}  Paused: {all.PausedCount}  Pending: {all.PendingCount}";
        }

        private async Task AwaitRefresh()
        {
            await Services.AwaitRefresh();
            LoadServices();
        }

        /// <summary>
        /// Boxed value of column 0 in the current row, or boxed 0 when there is no current row or
        /// the cell is null.
        /// </summary>
        private object SelectedNumber => gridServices.CurrentRow?.Cells[0].Value ?? 0;

        private void comboConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboServiceTypes.Items.Clear();
            if (comboConnections.SelectedItem is Connection connection)
                comboServiceTypes.Items.AddRange(new ServiceTypes(connection).ToArray());
            // Selecting the first type raises comboServiceTypes_SelectedIndexChanged, which sets
            // buttonHost's enabled state.
            if (comboServiceTypes.Items.Count > 0) comboServiceTypes.SelectedIndex = 0;
        }

        private void comboServiceTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // buttonHost_Click relies on this check when it casts both combo selections.
            buttonHost.Enabled = comboServiceTypes.SelectedItem is ServiceType type && Services.IsActivityProcessing(type.TypeName);
        }

        private void buttonAddConnection_Click(object sender, EventArgs e)
        {
            using (FormAddConnection form = new FormAddConnection())
            {
                // Only an OK result, set by the dialog after adding, triggers a reload.
                if (form.ShowDialog(this) == DialogResult.OK) LoadConnections();
            }
        }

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
            // No matching service for the selected number ends the action silently.
            if (service == null) return;
            // The trimmed text returned for the command is shown before the grid is refreshed.
            labelOutput.Text = EmbedGCC.GetConsoleOutput(() => command(service.Number), clearCache: true).Trim();
            await AwaitRefresh();
        }

        private void buttonHost_Click(object sender, EventArgs e)
        {
            Connection connection = (Connection)comboConnections.SelectedItem;
            ServiceType type = (ServiceType)comboServiceTypes.SelectedItem;
            // On failure OpenDatabase has already written the error to labelOutput, so nothing is
            // hosted.
            if (!OpenDatabase(connection.RepositoryName)) return;
            // The new process gets an argument string built from the connection's number and the
            // type name.
            hostedServices.Add(HostedServices.New($"services host {connection.Number} {type.TypeName}"), connection, type.TypeName);
            LoadServices();
        }

        private void buttonHostCopy_Click(object sender, EventArgs e)
        {
            Service service = services.GetService(SelectedNumber);
            if (service == null || !OpenDatabase(service.RepositoryName)) return;
            // Hosts a copy of an existing service by its number, after its repository's database
            // opened.
            hostedServices.Add(HostedServices.New($"services run {service.Number}"), service);
            LoadServices();
        }

        private bool OpenDatabase(string repositoryName)
        {
            try
            {
                // Called only to see whether it throws; an exception is shown with the repository
                // name and blocks hosting.
                Service.GetDatabase(repositoryName);
                return true;
            }
            catch (Exception ex)
            {
                labelOutput.Text = $"{repositoryName}: {ex.Message}";
                return false;
            }
        }

        private void buttonStopHosted_Click(object sender, EventArgs e)
        {
            // With no current row the number passed to Kill is 0.
            hostedServices.Kill(Convert.ToInt32(SelectedNumber));
            LoadServices();
        }

        private void buttonStopAllHosted_Click(object sender, EventArgs e)
        {
            hostedServices.KillAll();
            LoadServices();
        }

        private void buttonLicense_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new License().ConsoleOutput, "License");
        }

        private async Task StartConsole()
        {
            // The console comes from the same launcher as hosted services, with an empty argument
            // string.
            console = HostedServices.New(string.Empty);
            consoleHandle = await Task.Run(() =>
            {
                // Polls up to 50 times at 100 ms, about five seconds, on a pool thread so the UI
                // stays responsive; Refresh makes Process drop its cached MainWindowHandle.
                for (int i = 0; i < 50 && !console.HasExited && console.MainWindowHandle == IntPtr.Zero; i++)
                {
                    Thread.Sleep(100);
                    console.Refresh();
                }
                // Zero means the process ended or no window appeared in time.
                return console.HasExited ? IntPtr.Zero : console.MainWindowHandle;
            });
            if (consoleHandle == IntPtr.Zero) return; //No window to embed (always so under Mono).
            EmbedGCC.SetParent(consoleHandle, panelConsole);
            EmbedGCC.SetWindowLong(consoleHandle);
            // Called once so the reparented window takes the panel's current size.
            panelConsole_Resize(panelConsole, EventArgs.Empty);
        }

        private void panelConsole_Resize(object sender, EventArgs e)
        {
            // Does nothing before a console window is embedded.
            if (consoleHandle != IntPtr.Zero) EmbedGCC.MoveWindow(consoleHandle, 0, 0, panelConsole.Width, panelConsole.Height);
        }

        private void panelConsole_Click(object sender, EventArgs e)
        {
            if (consoleHandle == IntPtr.Zero) return;
            EmbedGCC.SetForeground(consoleHandle);
            EmbedGCC.SetActive(consoleHandle);
        }

        private async void buttonRun_Click(object sender, EventArgs e)
        {
            // The command is sent only when a window is embedded, but the grid refresh runs either
            // way.
            if (consoleHandle != IntPtr.Zero) EmbedGCC.SendCommand(consoleHandle, textCommand.Text);
            await AwaitRefresh();
        }
    }
}
