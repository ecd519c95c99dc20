namespace GCCUI
{
    partial class FormAddConnection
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
            this.layout = new System.Windows.Forms.TableLayoutPanel();
            this.textServer = new System.Windows.Forms.TextBox();
            this.textUser = new System.Windows.Forms.TextBox();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.comboDatabases = new System.Windows.Forms.ComboBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.layout.SuspendLayout();
            this.SuspendLayout();
            // 
            // layout
            // 
            this.layout.ColumnCount = 2;
            this.layout.Controls.Add(new System.Windows.Forms.Label() { Text = "Server", AutoSize = true }, 0, 0);
            this.layout.Controls.Add(this.textServer, 1, 0);
            this.layout.Controls.Add(new System.Windows.Forms.Label() { Text = "User", AutoSize = true }, 0, 1);
            this.layout.Controls.Add(this.textUser, 1, 1);
            this.layout.Controls.Add(new System.Windows.Forms.Label() { Text = "Password", AutoSize = true }, 0, 2);
            this.layout.Controls.Add(this.textPassword, 1, 2);
            this.layout.Controls.Add(this.buttonConnect, 1, 3);
            this.layout.Controls.Add(new System.Windows.Forms.Label() { Text = "Database", AutoSize = true }, 0, 4);
            this.layout.Controls.Add(this.comboDatabases, 1, 4);
            this.layout.Controls.Add(this.buttonAdd, 1, 5);
            this.layout.Controls.Add(this.labelMessage, 1, 6);
            this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textServer.Width = 240;
            this.textUser.Width = 240;
            this.textPassword.UseSystemPasswordChar = true;
            this.textPassword.Width = 240;
            this.buttonConnect.AutoSize = true;
            this.buttonConnect.Image = global::GCCUI.Properties.Resources.server_connect;
            this.buttonConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            this.comboDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDatabases.Width = 240;
            this.buttonAdd.AutoSize = true;
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Image = global::GCCUI.Properties.Resources.Add;
            this.buttonAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.labelMessage.AutoSize = true;
            // 
            // FormAddConnection
            // 
            this.ClientSize = new System.Drawing.Size(340, 230);
            this.Controls.Add(this.layout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add connection";
            this.layout.ResumeLayout(false);
            this.layout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layout;
        internal System.Windows.Forms.TextBox textServer;
        internal System.Windows.Forms.TextBox textUser;
        internal System.Windows.Forms.TextBox textPassword;
        private System.Windows.Forms.Button buttonConnect;
        internal System.Windows.Forms.ComboBox comboDatabases;
        internal System.Windows.Forms.Button buttonAdd;
        internal System.Windows.Forms.Label labelMessage;
    }
}
