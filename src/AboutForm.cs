using System;
using System.Drawing;
using System.Windows.Forms;

namespace drareria
{
	/// <summary>
	/// Shows the program's name and version. MainForm keeps one instance and shows it on every
	/// Help > About, so closing it only hides it.
	/// </summary>
	public class AboutForm : Form
	{
		public AboutForm()
		{
			Label lbAbout = new Label();
			lbAbout.Dock = DockStyle.Fill;
			lbAbout.TextAlign = ContentAlignment.MiddleCenter;
			lbAbout.Text = Application.ProductName + "\nVersion " + Application.ProductVersion;
			this.Controls.Add(lbAbout);
			this.ClientSize = new Size(280, 100);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "About";
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// A closed form is disposed and cannot be shown again, so a user's close hides it.
			if (e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				Hide();
			}
		}
	}
}
