/*
 * Lists the databases reachable with the entered server and credentials, then adds a connection to
 * the chosen one through GCC.connections.add and closes with OK so the caller can reload its list.
 */
using System;
using System.Windows.Forms;
using GCCUI.Classes;
using Grooper;

namespace GCCUI
{
    public partial class FormAddConnection : Form
    {
        public FormAddConnection()
        {
            InitializeComponent();
        }

        internal void buttonConnect_Click(object sender, EventArgs e)
        {
            comboDatabases.Items.Clear();
            comboDatabases.Items.AddRange(Databases.GetDatabases(textServer.Text, textUser.Text, textPassword.Text).ToArray());
            bool found = comboDatabases.Items.Count > 0;
            if (found) comboDatabases.SelectedIndex = 0;
            labelMessage.Text = found ? string.Empty : "No database was found.";
            // Add is enabled only when the lookup found a database, and the first one is
            // preselected for the add handler.
            buttonAdd.Enabled = found;
        }

        internal void buttonAdd_Click(object sender, EventArgs e)
        {
            EmbedGCC.GetConsoleOutput(() => GCC.connections.add(textServer.Text,
                comboDatabases.Text, textUser.Text, textPassword.Text), clearCache: true);
            DialogResult = DialogResult.OK;
        }
    }
}
