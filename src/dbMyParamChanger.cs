/*
 * A modal dialog that loads a database connection record into text boxes and copies the edited
 * text back into a record. The constructor fills the charset list and then the text boxes from the
 * passed record. The caller shows the form, and after it closes calls GetResult to read the fields
 * back. Apply and Cancel close the dialog through their DialogResult values, so the form needs no
 * click handlers.
 */
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Resources;

namespace TELDEREL
{
	public class dbMyParamChanger : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label laDBHost;
		private System.Windows.Forms.Label laDefCharSet;
		private System.Windows.Forms.Label laDBPort;
		private System.Windows.Forms.Label laPassword;
		private System.Windows.Forms.Label laUserNAme;
		private System.Windows.Forms.TextBox tbDBHost;
		private System.Windows.Forms.ComboBox cbCharSet;
		private System.Windows.Forms.TextBox tbDBPort;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.TextBox tbDatabasePath;
		private System.Windows.Forms.Label laName;
		private System.Windows.Forms.TextBox tbDBName;
		private System.Windows.Forms.PictureBox pbLogo;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Button btApply;

		/// <summary>
		/// Must run InitializeComponent first, because the list setup and the text box assignments
		/// below act on controls that only exist once it has run.
		/// </summary>
		public dbMyParamChanger(DPFItem initValue)
		{
			InitializeComponent();
			cbCharSet.Items.Clear();
			cbCharSet.Items.Add("NONE");
			cbCharSet.Items.Add("BINARY");
			cbCharSet.Items.Add("ASCII");
			cbCharSet.Items.Add("UNICODE_FSS");
			cbCharSet.Items.Add("SJIS");
			cbCharSet.Items.Add("EUCJ");
			cbCharSet.Items.Add("DOS737");
			cbCharSet.Items.Add("DOS437");
			cbCharSet.Items.Add("DOS850");
			cbCharSet.Items.Add("DOS865");
			cbCharSet.Items.Add("DOS860");
			cbCharSet.Items.Add("DOS863");
			cbCharSet.Items.Add("DOS775");
			cbCharSet.Items.Add("DOS858");
			cbCharSet.Items.Add("DOS862");
			cbCharSet.Items.Add("DOS864");
			cbCharSet.Items.Add("NEXT");
			cbCharSet.Items.Add("ANSI");
			cbCharSet.Items.Add("ISO-8859-2");
			cbCharSet.Items.Add("ISO-8859-3");
			cbCharSet.Items.Add("ISO-8859-4");
			cbCharSet.Items.Add("ISO-8859-5");
			cbCharSet.Items.Add("ISO-8859-6");
			cbCharSet.Items.Add("ISO-8859-7");
			cbCharSet.Items.Add("ISO-8859-8");
			cbCharSet.Items.Add("ISO-8859-9");
			cbCharSet.Items.Add("ISO-8859-13");
			cbCharSet.Items.Add("KSC5601");
			cbCharSet.Items.Add("DOS852");
			cbCharSet.Items.Add("DOS857");
			cbCharSet.Items.Add("DOS861");
			cbCharSet.Items.Add("DOS866");
			cbCharSet.Items.Add("DOS869");
			cbCharSet.Items.Add("CYRL");
			cbCharSet.Items.Add("WIN1250");
			cbCharSet.Items.Add("WIN1251");
			cbCharSet.Items.Add("WIN1252");
			cbCharSet.Items.Add("WIN1253");
			cbCharSet.Items.Add("WIN1254");
			cbCharSet.Items.Add("BIG5");
			cbCharSet.Items.Add("GB_2312");
			cbCharSet.Items.Add("WIN1255");
			cbCharSet.Items.Add("WIN1256");
			cbCharSet.Items.Add("WIN1257");
			// Selects NONE, the first item added; setting index 0 on an empty list would throw, so
			// the Items.Add calls must come before this.
			cbCharSet.SelectedIndex = 0;
			// These assignments replace the user name and password defaults set in
			// InitializeComponent, so those defaults never outlast construction.
			tbDBName.Text = initValue.DBNAME;
			tbDBHost.Text = initValue.DBHOST;
			tbDatabasePath.Text = initValue.DBPATH;
			tbUserName.Text = initValue.USER;
			tbPassword.Text = initValue.PSSW;
			tbDBPort.Text = initValue.MYDBPORT;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		/// <summary>
		/// Lays out a 240x268 client area; the Apply and Cancel buttons carry DialogResult OK and
		/// Cancel, which end a ShowDialog call with that result.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(dbMyParamChanger));
			this.btCancel = new System.Windows.Forms.Button();
			this.btApply = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.laDBHost = new System.Windows.Forms.Label();
			this.laDefCharSet = new System.Windows.Forms.Label();
			this.laDBPort = new System.Windows.Forms.Label();
			this.laPassword = new System.Windows.Forms.Label();
			this.laUserNAme = new System.Windows.Forms.Label();
			this.tbDBHost = new System.Windows.Forms.TextBox();
			this.cbCharSet = new System.Windows.Forms.ComboBox();
			this.tbDBPort = new System.Windows.Forms.TextBox();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.tbDatabasePath = new System.Windows.Forms.TextBox();
			this.laName = new System.Windows.Forms.Label();
			this.tbDBName = new System.Windows.Forms.TextBox();
			this.pbLogo = new System.Windows.Forms.PictureBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(160, 240);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 20);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "Cancel";
			// 
			// btApply
			// 
			this.btApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btApply.Location = new System.Drawing.Point(80, 240);
			this.btApply.Name = "btApply";
			this.btApply.Size = new System.Drawing.Size(72, 20);
			this.btApply.TabIndex = 2;
			this.btApply.Text = "Apply";
			// 
			// laDBHost
			// 
			this.laDBHost.Location = new System.Drawing.Point(19, 32);
			this.laDBHost.Name = "laDBHost";
			this.laDBHost.Size = new System.Drawing.Size(56, 16);
			this.laDBHost.Text = "DB Host:";
			this.laDBHost.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// laDefCharSet
			// 
			this.laDefCharSet.Location = new System.Drawing.Point(25, 158);
			this.laDefCharSet.Name = "laDefCharSet";
			this.laDefCharSet.Size = new System.Drawing.Size(66, 16);
			this.laDefCharSet.Text = "Charset:";
			this.laDefCharSet.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.laDefCharSet.Visible = false;
			// 
			// laDBPort
			// 
			this.laDBPort.Location = new System.Drawing.Point(46, 134);
			this.laDBPort.Name = "laDBPort";
			this.laDBPort.Size = new System.Drawing.Size(45, 16);
			this.laDBPort.Text = "Port:";
			this.laDBPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// laPassword
			// 
			this.laPassword.Location = new System.Drawing.Point(27, 110);
			this.laPassword.Name = "laPassword";
			this.laPassword.Size = new System.Drawing.Size(64, 16);
			this.laPassword.Text = "Password:";
			this.laPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// laUserNAme
			// 
			this.laUserNAme.Location = new System.Drawing.Point(51, 86);
			this.laUserNAme.Name = "laUserNAme";
			this.laUserNAme.Size = new System.Drawing.Size(40, 16);
			this.laUserNAme.Text = "User:";
			this.laUserNAme.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbDBHost
			// 
			this.tbDBHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDBHost.Location = new System.Drawing.Point(80, 30);
			this.tbDBHost.Name = "tbDBHost";
			this.tbDBHost.Size = new System.Drawing.Size(152, 21);
			this.tbDBHost.TabIndex = 23;
			// 
			// cbCharSet
			// 
			this.cbCharSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbCharSet.Location = new System.Drawing.Point(91, 158);
			this.cbCharSet.Name = "cbCharSet";
			this.cbCharSet.Size = new System.Drawing.Size(123, 22);
			this.cbCharSet.TabIndex = 24;
			this.cbCharSet.Visible = false;
			// 
			// tbDBPort
			// 
			this.tbDBPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDBPort.Location = new System.Drawing.Point(91, 134);
			this.tbDBPort.Name = "tbDBPort";
			this.tbDBPort.Size = new System.Drawing.Size(123, 21);
			this.tbDBPort.TabIndex = 26;
			// 
			// tbPassword
			// 
			this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbPassword.Location = new System.Drawing.Point(91, 110);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Size = new System.Drawing.Size(123, 21);
			this.tbPassword.TabIndex = 27;
			this.tbPassword.Text = "masterkey";
			// 
			// tbUserName
			// 
			this.tbUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUserName.Location = new System.Drawing.Point(91, 86);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(123, 21);
			this.tbUserName.TabIndex = 28;
			this.tbUserName.Text = "SYSDBA";
			// 
			// tbDatabasePath
			// 
			this.tbDatabasePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDatabasePath.Location = new System.Drawing.Point(8, 57);
			this.tbDatabasePath.Name = "tbDatabasePath";
			this.tbDatabasePath.Size = new System.Drawing.Size(224, 21);
			this.tbDatabasePath.TabIndex = 29;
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
			this.tbDBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDBName.Location = new System.Drawing.Point(80, 3);
			this.tbDBName.Name = "tbDBName";
			this.tbDBName.Size = new System.Drawing.Size(152, 21);
			this.tbDBName.TabIndex = 31;
			// 
			// pbLogo
			// 
			this.pbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbLogo.Image = ((System.Drawing.Image)(res.GetObject("pbLogo.Image")));
			this.pbLogo.Location = new System.Drawing.Point(63, 186);
			this.pbLogo.Name = "pbLogo";
			this.pbLogo.Size = new System.Drawing.Size(109, 48);
			this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// dbMyParamChanger
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pbLogo);
			this.Controls.Add(this.laName);
			this.Controls.Add(this.tbDBName);
			this.Controls.Add(this.laDBHost);
			this.Controls.Add(this.laDefCharSet);
			this.Controls.Add(this.laDBPort);
			this.Controls.Add(this.laPassword);
			this.Controls.Add(this.laUserNAme);
			this.Controls.Add(this.tbDBHost);
			this.Controls.Add(this.cbCharSet);
			this.Controls.Add(this.tbDBPort);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.tbDatabasePath);
			this.Controls.Add(this.btApply);
			this.Controls.Add(this.btCancel);
			this.Menu = this.mainMenu1;
			this.Name = "dbMyParamChanger";
			this.Text = "DB connection params";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Calls Clear on the caller's record and then writes the six text box values into it. It
		/// reads the controls as they stand whichever button closed the form, so the caller should
		/// check for DialogResult.OK before using the result.
		/// </summary>
		public void GetResult(ref DPFItem resValue)
		{
			resValue.Clear();
			resValue.DBNAME = tbDBName.Text;
			resValue.DBHOST = tbDBHost.Text;
			resValue.DBPATH = tbDatabasePath.Text;
			resValue.USER = tbUserName.Text;
			resValue.PSSW = tbPassword.Text;
			resValue.MYDBPORT = tbDBPort.Text;
		}
	}
}
