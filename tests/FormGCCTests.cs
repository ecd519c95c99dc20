using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GCCUI.Classes;
using Grooper;
using Xunit;

namespace GCCUI.Tests
{
    public class FormGCCTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in declaration order before the constructor, so the new state
        /// file exists before FormGCC reads it.
        /// </summary>
        readonly string state = Sample.NewState();
        readonly FormGCC form = new FormGCC();

        public FormGCCTests()
        {
            // Showing the form raises Load, and the tests expect the grid, combos and labels to be
            // filled by then.
            form.Show();
        }

        public void Dispose()
        {
            // Closing the form also ends the processes it started, as the last tests check.
            form.Close();
        }

        [Fact]
        public void StartShowsVersionAndCounts()
        {
            Assert.Equal("GCC 0.1 (Grooper stand-in)", form.labelVersion.Text);
            Assert.Equal("Running: 1  Stopped: 2  Paused: 0  Pending: 0", form.labelCounts.Text);
        }

        [Fact]
        public void ConnectionsAreListedWithTheDefaultSelected()
        {
            Assert.Equal(new[] { "grooper_main", "grooper_test", "grooper_archive" },
                form.comboConnections.Items.Cast<Connection>().Select(c => c.RepositoryName));
            Connection selected = (Connection)form.comboConnections.SelectedItem;
            Assert.True(selected.IsDefault);
            Assert.Equal(1, selected.Number);
            Assert.Equal(GrooperDb.DatabaseStatus.Online, selected.Status);
            Assert.Equal(GrooperDb.DatabaseStatus.Offline, form.connections.GetConnection(3).Status);
        }

        [Fact]
        public void RefreshReloadsTheServices()
        {
            Assert.Equal("Import Watcher (test)", form.gridServices.Rows[1].Cells[1].Value);
            // Every "Stopped" in the file becomes "Paused", so the two stopped services now count
            // as paused: 1 running, 0 stopped, 2 paused.
            File.WriteAllText(state, File.ReadAllText(state).Replace("\"Stopped\"", "\"Paused\""));
            form.buttonRefresh.PerformClick();
            Assert.Equal("Paused", form.gridServices.Rows[1].Cells[2].Value.ToString());
            Assert.Equal("Running: 1  Stopped: 0  Paused: 2  Pending: 0", form.labelCounts.Text);
        }

        [Fact]
        public void StartAndStopWaitOutPendingStatuses()
        {
            form.gridServices.CurrentCell = form.gridServices.Rows[1].Cells[0];
            Sample.Pump(form.ChangeService(GCC.services.start));
            // The output line was printed while the service was StartPending, yet the grid must
            // already read Running, so the change has waited out the pending status.
            Assert.Equal("Import Watcher (test): StartPending", form.labelOutput.Text);
            Assert.Equal("Running", form.gridServices.Rows[1].Cells[2].Value.ToString());
            Assert.Equal("Running: 2  Stopped: 1  Paused: 0  Pending: 0", form.labelCounts.Text);
            form.gridServices.CurrentCell = form.gridServices.Rows[1].Cells[0];
            Sample.Pump(form.ChangeService(GCC.services.stop));
            Assert.Equal("Running: 1  Stopped: 2  Paused: 0  Pending: 0", form.labelCounts.Text);
        }

        [Fact]
        public void HostIsOfferedOnlyForActivityProcessing()
        {
            Assert.Equal(new[] { "ActivityProcessing", "ImportWatcher" }, form.comboServiceTypes.Items.Cast<ServiceType>().Select(t => t.TypeName));
            Assert.Equal("Import Watcher", ((ServiceType)form.comboServiceTypes.Items[1]).DisplayName);
            Assert.True(form.buttonHost.Enabled);
            // Host stays enabled only while ActivityProcessing, at index 0, is selected.
            form.comboServiceTypes.SelectedIndex = 1;
            Assert.False(form.buttonHost.Enabled);
        }

        [Fact]
        public void HostAndHostCopyRunInGccProcesses()
        {
            form.buttonHost.PerformClick();
            form.gridServices.CurrentCell = form.gridServices.Rows[1].Cells[0];
            form.buttonHostCopy.PerformClick();
            // Hosted services take negative numbers, -1 then -2, and sit after the three installed
            // rows. Counting them, 1 + 2 = 3 services run.
            Assert.Equal(new[] { -1, -2 }, form.hostedServices.Select(s => s.Number));
            Assert.Equal("Hosted Service (ActivityProcessing)", form.gridServices.Rows[3].Cells[1].Value);
            Assert.Equal("Hosted Service (Copy of Import Watcher (test))", form.gridServices.Rows[4].Cells[1].Value);
            Assert.Equal("Running: 3  Stopped: 2  Paused: 0  Pending: 0", form.labelCounts.Text);
            // WaitForExit(3000) returning false means each process was still running after 3
            // seconds.
            Assert.All(form.hostedServices, s => Assert.False(s.Process.WaitForExit(3000)));
        }

        [Fact]
        public void StopHostedStopAllAndClosingEndTheProcesses()
        {
            for (int i = 0; i < 3; i++) form.buttonHost.PerformClick();
            int[] ids = form.hostedServices.Select(s => s.Process.Id).ToArray();
            // Row 3 is hosted service -1. The remaining ones keep their numbers rather than being
            // renumbered.
            form.gridServices.CurrentCell = form.gridServices.Rows[3].Cells[0];
            form.buttonStopHosted.PerformClick();
            Assert.Equal(new[] { -2, -3 }, form.hostedServices.Select(s => s.Number));
            Assert.False(Running(ids[0]));
            Assert.True(Running(ids[1]));
            form.buttonStopAllHosted.PerformClick();
            Assert.Empty(form.hostedServices);
            Assert.False(Running(ids[2]));
            form.buttonHost.PerformClick();
            int last = form.hostedServices[0].Process.Id;
            form.Close();
            Assert.False(Running(last));
        }

        static bool Running(int id) => Process.GetProcesses().Any(p => p.Id == id);

        [Fact]
        public void HostOnAnOfflineRepositoryShowsTheErrorAndStartsNothing()
        {
            Service.GetDatabase("grooper_main");
            // Index 2 is grooper_archive, which lists as offline, so Host fails with a message
            // that starts with the repository name.
            form.comboConnections.SelectedIndex = 2;
            form.buttonHost.PerformClick();
            Assert.Empty(form.hostedServices);
            Assert.StartsWith("grooper_archive: ", form.labelOutput.Text);
        }

        [Fact]
        public void AddConnectionListsTheDatabasesOfAServerAndAddsOne()
        {
            using (FormAddConnection dialog = Connect("gcc-sample"))
            {
                Assert.Contains("grooper_test", dialog.comboDatabases.Items.Cast<string>());
                Assert.DoesNotContain("template1", dialog.comboDatabases.Items.Cast<string>());
                dialog.comboDatabases.SelectedItem = "postgres";
                // The dialog is never shown, and Button.PerformClick only clicks a button that can
                // be selected, which a hidden one cannot, so the handlers are called directly.
                dialog.buttonAdd_Click(null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            form.LoadConnections();
            Connection added = form.connections.GetConnection("postgres");
            Assert.Equal(4, added.Number);
            Assert.Equal(GrooperDb.DatabaseStatus.Online, added.Status);
        }

        static FormAddConnection Connect(string password)
        {
            FormAddConnection dialog = new FormAddConnection();
            dialog.textServer.Text = "localhost";
            dialog.textUser.Text = "gcc";
            dialog.textPassword.Text = password;
            dialog.buttonConnect_Click(null, EventArgs.Empty);
            return dialog;
        }

        [Fact]
        public void AWrongPasswordListsNoDatabase()
        {
            using (FormAddConnection dialog = Connect("wrong"))
            {
                Assert.Empty(dialog.comboDatabases.Items);
                Assert.Equal("No database was found.", dialog.labelMessage.Text);
                Assert.False(dialog.buttonAdd.Enabled);
            }
        }

        [Fact]
        public void OpeningStartsTheGccConsoleAndClosingEndsIt()
        {
            // With no arguments, gcc reads its commands from standard input until it ends.
            Assert.Equal(string.Empty, form.console.StartInfo.Arguments);
            Assert.True(form.console.Id > 0);
            form.Close();
            Assert.True(form.console.WaitForExit(5000));
        }
    }
}
