/*
 * A fixed dialog that takes a user name and password for one computer and passes them to
 * network.authUNC. On success it closes. On failure it reports the error, with detail only in
 * debug mode, and stays open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LUD
{
	//Asks a user name and password for a computer that refused its share list
	public class loginNetwork : Form
	{
		private readonly string networkName;
		internal TextBox fieldUsername = new TextBox { Location = new Point(110, 12), Width = 160 };
		internal TextBox fieldPassword = new TextBox { Location = new Point(110, 42), Width = 160, UseSystemPasswordChar = true };

		public loginNetwork(string networkName)
		{
			this.networkName = networkName;
			Text = main.lang["titleLoginNetwork"] + " - " + networkName;
			ClientSize = new Size(285, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			Button buttonLogin = new Button { Text = (string)main.lang["buttonLoginNetwork"], Location = new Point(110, 75), Width = 160 };
			buttonLogin.Click += login;
			// AcceptButton makes Enter in either field run login.
			AcceptButton = buttonLogin;
			Controls.AddRange(new Control[] {
				new Label { Text = (string)main.lang["usernameLoginNetwork"], Location = new Point(10, 15), AutoSize = true }, fieldUsername,
				new Label { Text = (string)main.lang["passwordLoginNetwork"], Location = new Point(10, 45), AutoSize = true }, fieldPassword,
				buttonLogin });
		}

		internal void login(object sender, EventArgs e)
		{
			try
			{
				// Any exception from authUNC counts as a failed login, and Close is skipped.
				network.authUNC(networkName, fieldUsername.Text, fieldPassword.Text);
				Close();
			}
			catch (Exception ex)
			{
				other.exception(ex.Message, "loginNetwork -> login");
				MessageBox.Show((string)main.lang["errorLoginNetwork"], Text);
			}
		}
	}
}
