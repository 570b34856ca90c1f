/*
 * The Interbase twin of dbMyParamChanger: a modal dialog that loads an Interbase connection record
 * into its controls and copies the edited values back into a record through GetResult. Apply and
 * Cancel close it through their DialogResult values.
 */
using System.Windows.Forms;

namespace TELDEREL
{
	/// <summary>
	/// Keeps no reference to the record given to the constructor, so nothing reaches a record until
	/// the caller calls GetResult. GetResult ignores DialogResult, so the caller decides from
	/// ShowDialog's return whether to call it.
	/// </summary>
	public class dbIBParamChanger : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label laName;
		private System.Windows.Forms.TextBox tbDBName;
		private System.Windows.Forms.Label laDBHost;
		private System.Windows.Forms.TextBox tbDBHost;
		private System.Windows.Forms.TextBox tbDatabasePath;
		private System.Windows.Forms.Label laUserNAme;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label laPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label laRole;
		private System.Windows.Forms.TextBox tbRole;
		private System.Windows.Forms.Label laSQLDialect;
		private System.Windows.Forms.TextBox tbSQLDialect;
		private System.Windows.Forms.Label laDefCharSet;
		private System.Windows.Forms.ComboBox cbCharSet;
		private System.Windows.Forms.Button btApply;
		private System.Windows.Forms.Button btCancel;

		public dbIBParamChanger(DPFItem initValue)
		{
			// Must run first because it creates every control. Until then the fields assigned
			// below are null and would throw NullReferenceException.
			InitializeComponent();
			cbCharSet.Items.AddRange(new object[] {"NONE", "BINARY", "ASCII", "UNICODE_FSS", "SJIS", "EUCJ",
				"DOS737", "DOS437", "DOS850", "DOS865", "DOS860", "DOS863", "DOS775", "DOS858", "DOS862", "DOS864",
				"NEXT", "ANSI", "ISO-8859-2", "ISO-8859-3", "ISO-8859-4", "ISO-8859-5", "ISO-8859-6", "ISO-8859-7",
				"ISO-8859-8", "ISO-8859-9", "ISO-8859-13", "KSC5601", "DOS852", "DOS857", "DOS861", "DOS866", "DOS869",
				"CYRL", "WIN1250", "WIN1251", "WIN1252", "WIN1253", "WIN1254", "BIG5", "GB_2312", "WIN1255", "WIN1256",
				"WIN1257"});
			// Only eight of the record's fields are shown. Each control here pairs with the same
			// field in GetResult, and the two lists must stay in step, or opening and applying a
			// record would move values between fields.
			tbDBName.Text = initValue.DBNAME;
			tbDBHost.Text = initValue.DBHOST;
			tbDatabasePath.Text = initValue.DBPATH;
			tbUserName.Text = initValue.USER;
			tbPassword.Text = initValue.PSSW;
			tbRole.Text = initValue.IBROLE;
			tbSQLDialect.Text = initValue.IBSQLDIALECT;
			cbCharSet.Text = initValue.IBDEFCHARSET;
		}

		/// <summary>
		/// TabIndex runs 0 to 7 down the edit controls, then 8 for Apply and 9 for Cancel. Renumber
		/// when adding a control to keep that order.
		/// </summary>
		private void InitializeComponent()
		{
			this.laName = new System.Windows.Forms.Label();
			this.tbDBName = new System.Windows.Forms.TextBox();
			this.laDBHost = new System.Windows.Forms.Label();
			this.tbDBHost = new System.Windows.Forms.TextBox();
			this.tbDatabasePath = new System.Windows.Forms.TextBox();
			this.laUserNAme = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.laPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.laRole = new System.Windows.Forms.Label();
			this.tbRole = new System.Windows.Forms.TextBox();
			this.laSQLDialect = new System.Windows.Forms.Label();
			this.tbSQLDialect = new System.Windows.Forms.TextBox();
			this.laDefCharSet = new System.Windows.Forms.Label();
			this.cbCharSet = new System.Windows.Forms.ComboBox();
			this.btApply = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// laName
			// 
			this.laName.Location = new System.Drawing.Point(19, 5);
			this.laName.Name = "laName";
			this.laName.Size = new System.Drawing.Size(56, 16);
			this.laName.Text = "Name:";
			this.laName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDBName
			// 
			this.tbDBName.Location = new System.Drawing.Point(80, 3);
			this.tbDBName.Name = "tbDBName";
			this.tbDBName.Size = new System.Drawing.Size(152, 21);
			this.tbDBName.TabIndex = 0;
			// 
			// laDBHost
			// 
			this.laDBHost.Location = new System.Drawing.Point(19, 32);
			this.laDBHost.Name = "laDBHost";
			this.laDBHost.Size = new System.Drawing.Size(56, 16);
			this.laDBHost.Text = "DB Host:";
			this.laDBHost.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDBHost
			// 
			this.tbDBHost.Location = new System.Drawing.Point(80, 30);
			this.tbDBHost.Name = "tbDBHost";
			this.tbDBHost.Size = new System.Drawing.Size(152, 21);
			this.tbDBHost.TabIndex = 1;
			// 
			// tbDatabasePath
			// 
			this.tbDatabasePath.Location = new System.Drawing.Point(8, 57);
			this.tbDatabasePath.Name = "tbDatabasePath";
			this.tbDatabasePath.Size = new System.Drawing.Size(224, 21);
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
			// laRole
			// 
			this.laRole.Location = new System.Drawing.Point(11, 140);
			this.laRole.Name = "laRole";
			this.laRole.Size = new System.Drawing.Size(80, 16);
			this.laRole.Text = "Role:";
			this.laRole.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbRole
			// 
			this.tbRole.Location = new System.Drawing.Point(97, 138);
			this.tbRole.Name = "tbRole";
			this.tbRole.Size = new System.Drawing.Size(135, 21);
			this.tbRole.TabIndex = 5;
			// 
			// laSQLDialect
			// 
			this.laSQLDialect.Location = new System.Drawing.Point(11, 167);
			this.laSQLDialect.Name = "laSQLDialect";
			this.laSQLDialect.Size = new System.Drawing.Size(80, 16);
			this.laSQLDialect.Text = "SQL Dialect:";
			this.laSQLDialect.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbSQLDialect
			// 
			this.tbSQLDialect.Location = new System.Drawing.Point(97, 165);
			this.tbSQLDialect.Name = "tbSQLDialect";
			this.tbSQLDialect.Size = new System.Drawing.Size(135, 21);
			this.tbSQLDialect.TabIndex = 6;
			// 
			// laDefCharSet
			// 
			this.laDefCharSet.Location = new System.Drawing.Point(11, 194);
			this.laDefCharSet.Name = "laDefCharSet";
			this.laDefCharSet.Size = new System.Drawing.Size(80, 16);
			this.laDefCharSet.Text = "Charset:";
			this.laDefCharSet.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cbCharSet
			// 
			this.cbCharSet.Location = new System.Drawing.Point(97, 192);
			this.cbCharSet.Name = "cbCharSet";
			this.cbCharSet.Size = new System.Drawing.Size(135, 22);
			this.cbCharSet.TabIndex = 7;
			// 
			// btApply
			// 
			this.btApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btApply.Location = new System.Drawing.Point(80, 240);
			this.btApply.Name = "btApply";
			this.btApply.Size = new System.Drawing.Size(72, 20);
			this.btApply.TabIndex = 8;
			this.btApply.Text = "Apply";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(160, 240);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 20);
			this.btCancel.TabIndex = 9;
			this.btCancel.Text = "Cancel";
			// 
			// dbIBParamChanger
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.laName);
			this.Controls.Add(this.tbDBName);
			this.Controls.Add(this.laDBHost);
			this.Controls.Add(this.tbDBHost);
			this.Controls.Add(this.tbDatabasePath);
			this.Controls.Add(this.laUserNAme);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.laPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.laRole);
			this.Controls.Add(this.tbRole);
			this.Controls.Add(this.laSQLDialect);
			this.Controls.Add(this.tbSQLDialect);
			this.Controls.Add(this.laDefCharSet);
			this.Controls.Add(this.cbCharSet);
			this.Controls.Add(this.btApply);
			this.Controls.Add(this.btCancel);
			this.Name = "dbIBParamChanger";
			this.Text = "DB connection params";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Calls Clear on the caller's record and then writes the eight values into it.
		/// </summary>
		public void GetResult(ref DPFItem resValue)
		{
			// No control carries DBTYPE, MYDBPORT or MSOSAUT, so this Clear leaves them as empty
			// strings whatever they held before.
			resValue.Clear();
			resValue.DBNAME = tbDBName.Text;
			resValue.DBHOST = tbDBHost.Text;
			resValue.DBPATH = tbDatabasePath.Text;
			resValue.USER = tbUserName.Text;
			resValue.PSSW = tbPassword.Text;
			resValue.IBROLE = tbRole.Text;
			resValue.IBSQLDIALECT = tbSQLDialect.Text;
			resValue.IBDEFCHARSET = cbCharSet.Text;
		}
	}
}
