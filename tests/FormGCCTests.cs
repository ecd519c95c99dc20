using System;
using System.IO;
using System.Linq;
using GCCUI.Classes;
using Grooper;
using Xunit;

namespace GCCUI.Tests
{
    public class FormGCCTests : IDisposable
    {
        readonly string state = Sample.NewState();
        readonly FormGCC form = new FormGCC();

        public FormGCCTests()
        {
            form.Show();
        }

        public void Dispose()
        {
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
            Assert.Equal("Import Watcher (test): StartPending", form.labelOutput.Text);
            Assert.Equal("Running", form.gridServices.Rows[1].Cells[2].Value.ToString());
            Assert.Equal("Running: 2  Stopped: 1  Paused: 0  Pending: 0", form.labelCounts.Text);
            form.gridServices.CurrentCell = form.gridServices.Rows[1].Cells[0];
            Sample.Pump(form.ChangeService(GCC.services.stop));
            Assert.Equal("Running: 1  Stopped: 2  Paused: 0  Pending: 0", form.labelCounts.Text);
        }

        [Fact]
        public void StandardOutputStillWritesAfterACapture()
        {
            Console.WriteLine(Utils.GetGccVersion());
        }
    }
}
