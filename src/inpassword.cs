/*
 * The login dialog shown before connecting to a database: user name, masked password and, for
 * MSSQL entries only, the OS authentication check box. OK and Cancel close it through their
 * DialogResult values.
 */
using System.Windows.Forms;

namespace TELDEREL
{
	/// <summary>
	/// Holds no state besides its controls. The properties read and write the controls directly, so
	/// values set before ShowDialog show as defaults and values read afterwards are the user's
	/// edits.
	/// </summary>
	public class inpassword : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label laUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label laPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.CheckBox cbOSAuthent;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public inpassword()
		{
			InitializeComponent();
		}

		public string DBUserName
		{
			get { return tbUserName.Text; }
			set { tbUserName.Text = value; }
		}

		/// <summary>
		/// Returns the real text. PasswordChar '*' only masks what is drawn.
		/// </summary>
		public string DBPassword
		{
			get { return tbPassword.Text; }
			set { tbPassword.Text = value; }
		}

		public bool OSAuthent
		{
			get { return cbOSAuthent.Checked; }
			set { cbOSAuthent.Checked = value; }
		}

		/// <summary>
		/// Only enables or disables the box. OSAuthent still gets and sets Checked while it is
		/// disabled.
		/// </summary>
		public void SetEnableOSAcb(bool enable)
		{
			cbOSAuthent.Enabled = enable;
		}

		private void InitializeComponent()
		{
			this.laUserName = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.laPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.cbOSAuthent = new System.Windows.Forms.CheckBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// laUserName
			// 
			this.laUserName.Location = new System.Drawing.Point(11, 13);
			this.laUserName.Name = "laUserName";
			this.laUserName.Size = new System.Drawing.Size(80, 16);
			this.laUserName.Text = "User:";
			this.laUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(97, 11);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(135, 21);
			this.tbUserName.TabIndex = 0;
			// 
			// laPassword
			// 
			this.laPassword.Location = new System.Drawing.Point(11, 40);
			this.laPassword.Name = "laPassword";
			this.laPassword.Size = new System.Drawing.Size(80, 16);
			this.laPassword.Text = "Password:";
			this.laPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(97, 38);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(135, 21);
			this.tbPassword.TabIndex = 1;
			// 
			// cbOSAuthent
			// 
			this.cbOSAuthent.Location = new System.Drawing.Point(97, 65);
			this.cbOSAuthent.Name = "cbOSAuthent";
			this.cbOSAuthent.Size = new System.Drawing.Size(135, 20);
			this.cbOSAuthent.TabIndex = 2;
			this.cbOSAuthent.Text = "OS Authent";
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(80, 100);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(72, 20);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(160, 100);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 20);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Cancel";
			// 
			// inpassword
			// 
			this.ClientSize = new System.Drawing.Size(240, 128);
			this.Controls.Add(this.laUserName);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.laPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.cbOSAuthent);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.Name = "inpassword";
			this.Text = "Login";
			this.ResumeLayout(false);
		}
	}
}
