/*
 * The MSSQL twin of dbMyParamChanger: a modal dialog that loads an MSSQL connection record into its
 * text boxes and copies the edited text back into a record through GetResult. Apply and Cancel close
 * it through their DialogResult values.
 */
using System.Windows.Forms;

namespace TELDEREL
{
	/// <summary>
	/// As with the Interbase dialog, edits reach a record only through GetResult, which does not
	/// check DialogResult.
	/// </summary>
	public class dbMSParamChanger : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label laName;
		private System.Windows.Forms.TextBox tbDBName;
		private System.Windows.Forms.Label laDBHost;
		private System.Windows.Forms.TextBox tbDBHost;
		private System.Windows.Forms.Label laDatabase;
		private System.Windows.Forms.TextBox tbDatabasePath;
		private System.Windows.Forms.Label laUserNAme;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label laPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label laOSAuthent;
		/// <summary>
		/// OS authentication is plain text here, unlike the check box in inpassword, so MSOSAUT
		/// keeps whatever string is typed.
		/// </summary>
		private System.Windows.Forms.TextBox tbOSAuthent;
		private System.Windows.Forms.Button btApply;
		private System.Windows.Forms.Button btCancel;

		/// <summary>
		/// Fills six controls. DBTYPE and the Interbase and MySQL fields are not shown, and the
		/// form keeps no copy of them.
		/// </summary>
		public dbMSParamChanger(DPFItem initValue)
		{
			// Creates the controls, so it has to come before the assignments below.
			InitializeComponent();
			tbDBName.Text = initValue.DBNAME;
			tbDBHost.Text = initValue.DBHOST;
			tbDatabasePath.Text = initValue.DBPATH;
			tbUserName.Text = initValue.USER;
			tbPassword.Text = initValue.PSSW;
			tbOSAuthent.Text = initValue.MSOSAUT;
		}

		private void InitializeComponent()
		{
			this.laName = new System.Windows.Forms.Label();
			this.tbDBName = new System.Windows.Forms.TextBox();
			this.laDBHost = new System.Windows.Forms.Label();
			this.tbDBHost = new System.Windows.Forms.TextBox();
			this.laDatabase = new System.Windows.Forms.Label();
			this.tbDatabasePath = new System.Windows.Forms.TextBox();
			this.laUserNAme = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.laPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.laOSAuthent = new System.Windows.Forms.Label();
			this.tbOSAuthent = new System.Windows.Forms.TextBox();
			this.btApply = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// laName
			// 
			this.laName.Location = new System.Drawing.Point(11, 5);
			this.laName.Name = "laName";
			this.laName.Size = new System.Drawing.Size(80, 16);
			this.laName.Text = "Name:";
			this.laName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDBName
			// 
			this.tbDBName.Location = new System.Drawing.Point(97, 3);
			this.tbDBName.Name = "tbDBName";
			this.tbDBName.Size = new System.Drawing.Size(135, 21);
			this.tbDBName.TabIndex = 0;
			// 
			// laDBHost
			// 
			this.laDBHost.Location = new System.Drawing.Point(11, 32);
			this.laDBHost.Name = "laDBHost";
			this.laDBHost.Size = new System.Drawing.Size(80, 16);
			this.laDBHost.Text = "Server:";
			this.laDBHost.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDBHost
			// 
			this.tbDBHost.Location = new System.Drawing.Point(97, 30);
			this.tbDBHost.Name = "tbDBHost";
			this.tbDBHost.Size = new System.Drawing.Size(135, 21);
			this.tbDBHost.TabIndex = 1;
			// 
			// laDatabase
			// 
			this.laDatabase.Location = new System.Drawing.Point(11, 59);
			this.laDatabase.Name = "laDatabase";
			this.laDatabase.Size = new System.Drawing.Size(80, 16);
			this.laDatabase.Text = "Database:";
			this.laDatabase.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDatabasePath
			// 
			this.tbDatabasePath.Location = new System.Drawing.Point(97, 57);
			this.tbDatabasePath.Name = "tbDatabasePath";
			this.tbDatabasePath.Size = new System.Drawing.Size(135, 21);
			this.tbDatabasePath.TabIndex = 2;
			// 
			// laUserNAme
			// 
			this.laUserNAme.Location = new System.Drawing.Point(11, 86);
			this.laUserNAme.Name = "laUserNAme";
			this.laUserNAme.Size = new System.Drawing.Size(80, 16);
			this.laUserNAme.Text = "User:";
			this.laUserNAme.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(97, 84);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(135, 21);
			this.tbUserName.TabIndex = 3;
			// 
			// laPassword
			// 
			this.laPassword.Location = new System.Drawing.Point(11, 113);
			this.laPassword.Name = "laPassword";
			this.laPassword.Size = new System.Drawing.Size(80, 16);
			this.laPassword.Text = "Password:";
			this.laPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(97, 111);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Size = new System.Drawing.Size(135, 21);
			this.tbPassword.TabIndex = 4;
			// 
			// laOSAuthent
			// 
			this.laOSAuthent.Location = new System.Drawing.Point(11, 140);
			this.laOSAuthent.Name = "laOSAuthent";
			this.laOSAuthent.Size = new System.Drawing.Size(80, 16);
			this.laOSAuthent.Text = "OS Authent:";
			this.laOSAuthent.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbOSAuthent
			// 
			this.tbOSAuthent.Location = new System.Drawing.Point(97, 138);
			this.tbOSAuthent.Name = "tbOSAuthent";
			this.tbOSAuthent.Size = new System.Drawing.Size(135, 21);
			this.tbOSAuthent.TabIndex = 5;
			// 
			// btApply
			// 
			this.btApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btApply.Location = new System.Drawing.Point(80, 240);
			this.btApply.Name = "btApply";
			this.btApply.Size = new System.Drawing.Size(72, 20);
			this.btApply.TabIndex = 6;
			this.btApply.Text = "Apply";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(160, 240);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 20);
			this.btCancel.TabIndex = 7;
			this.btCancel.Text = "Cancel";
			// 
			// dbMSParamChanger
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.laName);
			this.Controls.Add(this.tbDBName);
			this.Controls.Add(this.laDBHost);
			this.Controls.Add(this.tbDBHost);
			this.Controls.Add(this.laDatabase);
			this.Controls.Add(this.tbDatabasePath);
			this.Controls.Add(this.laUserNAme);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.laPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.laOSAuthent);
			this.Controls.Add(this.tbOSAuthent);
			this.Controls.Add(this.btApply);
			this.Controls.Add(this.btCancel);
			this.Name = "dbMSParamChanger";
			this.Text = "DB connection params";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Calls Clear on the caller's record and then writes the six values into it.
		/// </summary>
		public void GetResult(ref DPFItem resValue)
		{
			// This Clear leaves DBTYPE, IBROLE, IBSQLDIALECT, IBDEFCHARSET and MYDBPORT empty,
			// whatever the record held before.
			resValue.Clear();
			resValue.DBNAME = tbDBName.Text;
			resValue.DBHOST = tbDBHost.Text;
			resValue.DBPATH = tbDatabasePath.Text;
			resValue.USER = tbUserName.Text;
			resValue.PSSW = tbPassword.Text;
			resValue.MSOSAUT = tbOSAuthent.Text;
		}
	}
}
