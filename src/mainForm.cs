/*
 * Runs a form-based client that connects to a Glaos server through an IOSocketLayer, keeps a list
 * of database profiles, logs into one of them and runs SQL against it. At startup it reads the
 * *.ckf files in the program directory to fill in server, port, type and ID. Pressing Connect
 * fixes ActiveDBType, loads the .dpf profile list into tvDBList filtered to that type and, once
 * connected, swaps the connect page for the database page. The tree is the working copy of the
 * visible profiles and DPFHideItems holds the rest; SaveDPF writes both back to the .dpf file
 * after each edit or delete. The iosl field doubles as the connection flag: null means not
 * connected, and login, list update and the toolbar connect on demand when it is null. SQL results
 * are filled into l_DataSet, whose single table is bound to dgResult, and the SQL toolbar buttons
 * are shown only while the SQL page is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using Microsoft.WindowsCE.Forms;

namespace TELDEREL
{
    public class mainForm : System.Windows.Forms.Form
    {
        #region Form Designer generated code

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem miFile;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miConfig;
        private System.Windows.Forms.MenuItem miConnectGlaos;

        /// <summary>
        /// Tab host whose page set is rebuilt at run time. mainForm_Load puts up the connect page
        /// set, and a successful connect, or Cancel while connected, replaces tpGlaos with tpDB.
        /// </summary>
        private System.Windows.Forms.TabControl ISQLtabControl;
        private System.Windows.Forms.TabPage tpGlaos;
        private System.Windows.Forms.Button btConnectGlaosSrv;
        private System.Windows.Forms.Label laIdentify;
        private System.Windows.Forms.TextBox edClientID;
        private System.Windows.Forms.Label laClientID;
        private System.Windows.Forms.Label laPort;
        private System.Windows.Forms.TextBox edSrvPort;
        private System.Windows.Forms.Label laServer;
        private System.Windows.Forms.TextBox edServerName;

        private System.Windows.Forms.TabPage tpOutput;
        private System.Windows.Forms.Button btClearLog;
        private System.Windows.Forms.Button btSaveLog;
        /// <summary>
        /// Read-only log view; the constructor passes it to the MDLogger it creates, so it has to
        /// exist before that object is built.
        /// </summary>
        private System.Windows.Forms.TextBox edOutLog;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// The designer leaves every button hidden, and ISQLtabControl_SelectedIndexChanged shows
        /// them on the SQL page. tbb3NextSQL starts disabled and is enabled only after a statement
        /// runs without error.
        /// </summary>
        private System.Windows.Forms.ToolBar tbMainForm;
        private System.Windows.Forms.ToolBarButton tbb1RunSQL;
        private System.Windows.Forms.ToolBarButton tbb2PrevSQL;
        private System.Windows.Forms.ToolBarButton tbb3NextSQL;
        private System.Windows.Forms.ToolBarButton tbb4Commit;
        private System.Windows.Forms.ToolBarButton tbb5Rollback;
        private System.Windows.Forms.TextBox edSQL;
        private System.Windows.Forms.TabPage tpSQL;
        private System.Windows.Forms.Label laLogo;
        private System.Windows.Forms.DataGrid dgResult;


        /// <summary>
        /// Context menu of edSQL. Its template items assign to the editor's SelectedText, and
        /// miSQLInsertTemplate also opens it from the main menu.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmSQLWizard;
        private System.Windows.Forms.MenuItem miSelect00;
        private System.Windows.Forms.MenuItem miSelect02;
        private System.Windows.Forms.MenuItem miSelect03;
        private System.Windows.Forms.MenuItem miClause;
        private System.Windows.Forms.MenuItem miClauseGroupBy;
        private System.Windows.Forms.MenuItem miClauseOrderBy;
        private System.Windows.Forms.MenuItem miInsert00;
        private System.Windows.Forms.MenuItem miInsert01;
        private System.Windows.Forms.MenuItem miInsert02;
        private System.Windows.Forms.MenuItem miUpdate00;
        private System.Windows.Forms.MenuItem miDelete00;
        private System.Windows.Forms.MenuItem miAlter00;
        private System.Windows.Forms.MenuItem miAlter01;
        private System.Windows.Forms.MenuItem miSelect04;
        private System.Windows.Forms.MenuItem miCopy;
        private System.Windows.Forms.MenuItem miDelete;
        private System.Windows.Forms.MenuItem miCut;
        private System.Windows.Forms.MenuItem miPaste;
        private System.Windows.Forms.MenuItem miCreate00;
        private System.Windows.Forms.MenuItem miCreate01;
        private System.Windows.Forms.MenuItem miCreate02;
        private System.Windows.Forms.MenuItem miAlter02;
        private System.Windows.Forms.MenuItem miSeparator1;
        private System.Windows.Forms.MenuItem miSQL;

        /// <summary>
        /// Path of the executable with its extension swapped for .dpf, so the profile list sits
        /// next to the program. LoadDPF reads it, SaveDPF rewrites it and UpdateDPF downloads over
        /// it. As an instance field it can use the static ExeFileName, because static fields are
        /// set before any instance exists.
        /// </summary>
        public readonly string dpfFilename = Path.ChangeExtension(ExeFileName, ".dpf");
        private PictureBox picLogo;
        private TabPage tpDB;
        /// <summary>
        /// Layout the index-based reads depend on: root "Available databases"; each child is one
        /// profile named by DBNAME; each profile has property nodes in fixed order, each holding
        /// one value child, and the last is always "DB Kind". IBFB uses Host, Path, User Name, User
        /// Passsword, Role, SQL Dialect, Default charset, DB Kind; MySQL uses the first four, then
        /// DB Port, DB Kind; MSSQL uses Server, Database, User Name, User Passsword, OS Authent, DB
        /// Kind.
        /// </summary>
        private TreeView tvDBList;
        /// <summary>
        /// Holds bare *.ckf file names; SelectCKF prefixes StartupDirectory to open one.
        /// </summary>
        private ComboBox cbCKFSelector;
        private Button btDPFLogin;
        private ContextMenu cmDBTreeView;
        private MenuItem miDPFLogin;
        private MenuItem miDPFChange;
        private MenuItem miDPFDelete;
        private MenuItem miDPFCopy;
        private MenuItem miDPFNew;        
        private TabPage tpStatus;
        private Label laGlaosSrv;
        private Button btRetrieveStatus;
        private TextBox tbGlaosStatus;
        private TextBox tbDBDetails;
        private Button btCancelConnect;
        private MenuItem miSQLSaveScript;
        private MenuItem miSQLLoadScript;
        private MenuItem miSeparator2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem miSQLSelectAll;
        private MenuItem miDPFUpdate;
        private Button btUpdateDBList;
        /// <summary>
        /// The constructor adds items in the order IBFB, MySQL, MSSQL. The selected index is cast
        /// straight to DBType and used to index ilLogoList, so that order must match both.
        /// </summary>
        private ComboBox cbServerType;
        /// <summary>
        /// Three logos kept in the same order as the cbServerType items.
        /// </summary>
        private ImageList ilLogoList;
        private TextBox tbConnectionStatus;
        private MenuItem menuItem1;
        private InputPanel inputPanel1;
        private MenuItem miSelect01;
        private MenuItem miDropTable;
        private MenuItem miSQLCut1;
        private MenuItem miSQLCopy1;
        private MenuItem miSQLPaste1;
        private MenuItem miSQLDelete1;
        private MenuItem miSQLSelectAll1;
        private MenuItem miSeparator3;
        private MenuItem menuItem11;
        private MenuItem miSQLInsertTemplate;
        #endregion

        /// <summary>
        /// Connection to the Glaos server. It is null before the first connect, after a failed
        /// connect and after Logout, and callers test for null to decide whether to connect first.
        /// </summary>
        private IOSocketLayer iosl;
        private MDLogger LO;

        /// <summary>
        /// Holds the one table named "ISQL" that dgResult is bound to. It is passed by ref to
        /// SendSQLCommand and FetchSQL to be filled.
        /// </summary>
        private DataSet   l_DataSet;
        private DataTable l_SQLTable;

        /// <summary>
        /// Profiles from the .dpf file whose type differs from ActiveDBType. LoadDPF keeps them out
        /// of the tree and SaveDPF writes them back, so a session for one server type keeps the
        /// other types' entries in the file. LoadDPF clears it each time.
        /// </summary>
        ArrayList DPFHideItems = new ArrayList();

        /// <summary>
        /// Static fields initialize in textual order, so assembly has to stay above ExeFileName and
        /// StartupDirectory, which are derived from it.
        /// </summary>
        public static System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        public static string ExeFileName = assembly.GetModules()[0].FullyQualifiedName;
        public static string StartupDirectory = Path.GetDirectoryName(ExeFileName);

        /// <summary>
        /// Set from cbServerType when Connect is pressed. It decides which profiles LoadDPF shows,
        /// which dialog ChangeCurDPF opens, the node layout AppendNewDPF builds and the layout of
        /// the status text.
        /// </summary>
        private DBType ActiveDBType;

        public mainForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // The logger needs edOutLog, so it can only be created after InitializeComponent has
            // built the controls.
            LO = new MDLogger(edOutLog);
            this.laLogo.Text = MDLogger.GlaosClientLabelTXT;
            // The order of these Adds fixes the index-to-DBType mapping. Setting SelectedIndex to
            // 0 fires cbServerType_SelectedValueChanged, which writes the IBFB default port and
            // logo.
            cbServerType.Items.Clear();
            cbServerType.Items.Add(MDLogger.concb_IBFB);
            cbServerType.Items.Add(MDLogger.concb_MYSQL);
            cbServerType.Items.Add(MDLogger.concb_MSSQL);
            cbServerType.SelectedIndex = 0;

            // Matches index 0 selected above; btConnectGlaosSrv_Click overwrites it from the
            // combo.
            ActiveDBType = DBType.IBFB;
            cbCKFSelector.Items.Clear();
            // Only the file names are added, without the directory; SelectCKF rebuilds the full
            // path from StartupDirectory.
            string[] ckf = Directory.GetFiles(StartupDirectory, "*.ckf");
            foreach (string cfn in ckf)
            {
                cbCKFSelector.Items.Add(Path.GetFileName(cfn));
            }
            // Selecting the first file fires SelectedIndexChanged and so SelectCKF, which replaces
            // the defaults set by the combo handler. With no file, server and ID stay empty, so
            // the TextChanged check fired by the port change leaves Connect disabled.
            if (cbCKFSelector.Items.Count > 0) cbCKFSelector.SelectedIndex = 0; else
                LO.DisplayErrMsg("No *.ckf file found in startup directory!", "Load configuration ERROR");
            // The grid is bound once here to the DataSet's single table; later results come back
            // by filling this same DataSet.
            l_DataSet = new DataSet();
            l_SQLTable = new DataTable("ISQL");
            l_DataSet.Tables.Add(l_SQLTable);
            this.dgResult.DataSource = l_DataSet.Tables[0];
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the base cleanup runs here; the server connection is closed in mainForm_Closing
            // through Logout.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miFile = new System.Windows.Forms.MenuItem();
            this.miConnectGlaos = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.miConfig = new System.Windows.Forms.MenuItem();
            this.miSQL = new System.Windows.Forms.MenuItem();
            this.miSQLCut1 = new System.Windows.Forms.MenuItem();
            this.miSQLCopy1 = new System.Windows.Forms.MenuItem();
            this.miSQLPaste1 = new System.Windows.Forms.MenuItem();
            this.miSQLDelete1 = new System.Windows.Forms.MenuItem();
            this.miSQLSelectAll1 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.miSQLInsertTemplate = new System.Windows.Forms.MenuItem();
            this.miSeparator3 = new System.Windows.Forms.MenuItem();
            this.miSQLSaveScript = new System.Windows.Forms.MenuItem();
            this.miSQLLoadScript = new System.Windows.Forms.MenuItem();
            this.miAlter00 = new System.Windows.Forms.MenuItem();
            this.miAlter01 = new System.Windows.Forms.MenuItem();
            this.miAlter02 = new System.Windows.Forms.MenuItem();
            this.miDropTable = new System.Windows.Forms.MenuItem();
            this.miCreate00 = new System.Windows.Forms.MenuItem();
            this.miCreate01 = new System.Windows.Forms.MenuItem();
            this.miCreate02 = new System.Windows.Forms.MenuItem();
            this.miSelect00 = new System.Windows.Forms.MenuItem();
            this.miSelect01 = new System.Windows.Forms.MenuItem();
            this.miSelect02 = new System.Windows.Forms.MenuItem();
            this.miSelect03 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSelect04 = new System.Windows.Forms.MenuItem();
            this.miInsert00 = new System.Windows.Forms.MenuItem();
            this.miInsert01 = new System.Windows.Forms.MenuItem();
            this.miInsert02 = new System.Windows.Forms.MenuItem();
            this.miDelete00 = new System.Windows.Forms.MenuItem();
            this.miUpdate00 = new System.Windows.Forms.MenuItem();
            this.miClause = new System.Windows.Forms.MenuItem();
            this.miClauseGroupBy = new System.Windows.Forms.MenuItem();
            this.miClauseOrderBy = new System.Windows.Forms.MenuItem();
            this.ISQLtabControl = new System.Windows.Forms.TabControl();
            this.tpGlaos = new System.Windows.Forms.TabPage();
            this.cbServerType = new System.Windows.Forms.ComboBox();
            this.btCancelConnect = new System.Windows.Forms.Button();
            this.cbCKFSelector = new System.Windows.Forms.ComboBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.laLogo = new System.Windows.Forms.Label();
            this.btConnectGlaosSrv = new System.Windows.Forms.Button();
            this.laIdentify = new System.Windows.Forms.Label();
            this.edClientID = new System.Windows.Forms.TextBox();
            this.laClientID = new System.Windows.Forms.Label();
            this.laPort = new System.Windows.Forms.Label();
            this.edSrvPort = new System.Windows.Forms.TextBox();
            this.laServer = new System.Windows.Forms.Label();
            this.edServerName = new System.Windows.Forms.TextBox();
            this.tpDB = new System.Windows.Forms.TabPage();
            this.btUpdateDBList = new System.Windows.Forms.Button();
            this.btDPFLogin = new System.Windows.Forms.Button();
            this.tvDBList = new System.Windows.Forms.TreeView();
            this.cmDBTreeView = new System.Windows.Forms.ContextMenu();
            this.miDPFLogin = new System.Windows.Forms.MenuItem();
            this.miDPFChange = new System.Windows.Forms.MenuItem();
            this.miDPFCopy = new System.Windows.Forms.MenuItem();
            this.miDPFNew = new System.Windows.Forms.MenuItem();
            this.miDPFDelete = new System.Windows.Forms.MenuItem();
            this.miDPFUpdate = new System.Windows.Forms.MenuItem();
            this.tpSQL = new System.Windows.Forms.TabPage();
            this.dgResult = new System.Windows.Forms.DataGrid();
            this.edSQL = new System.Windows.Forms.TextBox();
            this.cmSQLWizard = new System.Windows.Forms.ContextMenu();
            this.miCut = new System.Windows.Forms.MenuItem();
            this.miCopy = new System.Windows.Forms.MenuItem();
            this.miPaste = new System.Windows.Forms.MenuItem();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.miSQLSelectAll = new System.Windows.Forms.MenuItem();
            this.miSeparator1 = new System.Windows.Forms.MenuItem();
            this.miSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.tpOutput = new System.Windows.Forms.TabPage();
            this.btSaveLog = new System.Windows.Forms.Button();
            this.btClearLog = new System.Windows.Forms.Button();
            this.edOutLog = new System.Windows.Forms.TextBox();
            this.tpStatus = new System.Windows.Forms.TabPage();
            this.tbConnectionStatus = new System.Windows.Forms.TextBox();
            this.tbDBDetails = new System.Windows.Forms.TextBox();
            this.tbGlaosStatus = new System.Windows.Forms.TextBox();
            this.laGlaosSrv = new System.Windows.Forms.Label();
            this.btRetrieveStatus = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.tbMainForm = new System.Windows.Forms.ToolBar();
            this.tbb1RunSQL = new System.Windows.Forms.ToolBarButton();
            this.tbb2PrevSQL = new System.Windows.Forms.ToolBarButton();
            this.tbb3NextSQL = new System.Windows.Forms.ToolBarButton();
            this.tbb4Commit = new System.Windows.Forms.ToolBarButton();
            this.tbb5Rollback = new System.Windows.Forms.ToolBarButton();
            this.ilLogoList = new System.Windows.Forms.ImageList();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.ISQLtabControl.SuspendLayout();
            this.tpGlaos.SuspendLayout();
            this.tpDB.SuspendLayout();
            this.tpSQL.SuspendLayout();
            this.tpOutput.SuspendLayout();
            this.tpStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.miFile);
            this.mainMenu1.MenuItems.Add(this.miSQL);
            // 
            // miFile
            // 
            this.miFile.MenuItems.Add(this.miConnectGlaos);
            this.miFile.MenuItems.Add(this.miExit);
            this.miFile.MenuItems.Add(this.miConfig);
            this.miFile.Text = "File";
            // 
            // miConnectGlaos
            // 
            this.miConnectGlaos.Text = "Connect Glaos";
            this.miConnectGlaos.Click += new System.EventHandler(this.miConnectGlaos_Click);
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miClose_Click);
            // 
            // miConfig
            // 
            this.miConfig.Enabled = false;
            this.miConfig.Text = "Config";
            this.miConfig.Click += new System.EventHandler(this.miConfig_Click);
            // 
            // miSQL
            // 
            this.miSQL.Enabled = false;
            this.miSQL.MenuItems.Add(this.miSQLCut1);
            this.miSQL.MenuItems.Add(this.miSQLCopy1);
            this.miSQL.MenuItems.Add(this.miSQLPaste1);
            this.miSQL.MenuItems.Add(this.miSQLDelete1);
            this.miSQL.MenuItems.Add(this.miSQLSelectAll1);
            this.miSQL.MenuItems.Add(this.menuItem11);
            this.miSQL.MenuItems.Add(this.miSQLInsertTemplate);
            this.miSQL.MenuItems.Add(this.miSeparator3);
            this.miSQL.MenuItems.Add(this.miSQLSaveScript);
            this.miSQL.MenuItems.Add(this.miSQLLoadScript);
            this.miSQL.Text = "SQL";
            // 
            // miSQLCut1
            // 
            this.miSQLCut1.Text = "cut";
            this.miSQLCut1.Click += new System.EventHandler(this.miCut_Click);
            // 
            // miSQLCopy1
            // 
            this.miSQLCopy1.Text = "copy";
            this.miSQLCopy1.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // miSQLPaste1
            // 
            this.miSQLPaste1.Text = "paste";
            this.miSQLPaste1.Click += new System.EventHandler(this.miPaste_Click);
            // 
            // miSQLDelete1
            // 
            this.miSQLDelete1.Text = "delete";
            this.miSQLDelete1.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miSQLSelectAll1
            // 
            this.miSQLSelectAll1.Text = "select all";
            this.miSQLSelectAll1.Click += new System.EventHandler(this.miSQLSelectAll_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "-";
            // 
            // miSQLInsertTemplate
            // 
            this.miSQLInsertTemplate.Text = "Insert template...";
            this.miSQLInsertTemplate.Click += new System.EventHandler(this.miSQLInsertTemplate_Click);
            // 
            // miSeparator3
            // 
            this.miSeparator3.Text = "-";
            // 
            // miSQLSaveScript
            // 
            this.miSQLSaveScript.Text = "Save script as...";
            this.miSQLSaveScript.Click += new System.EventHandler(this.miSQLSaveScript_Click);
            // 
            // miSQLLoadScript
            // 
            this.miSQLLoadScript.Text = "Load script from ...";
            this.miSQLLoadScript.Click += new System.EventHandler(this.miSQLLoadScript_Click);
            // 
            // miAlter00
            // 
            this.miAlter00.MenuItems.Add(this.miAlter01);
            this.miAlter00.MenuItems.Add(this.miAlter02);
            this.miAlter00.MenuItems.Add(this.miDropTable);
            this.miAlter00.Text = "alter>>";
            // 
            // miAlter01
            // 
            this.miAlter01.Text = "alter table add constraint";
            this.miAlter01.Click += new System.EventHandler(this.miAlter01_Click);
            // 
            // miAlter02
            // 
            this.miAlter02.Text = "alter table";
            this.miAlter02.Click += new System.EventHandler(this.miAlter02_Click);
            // 
            // miDropTable
            // 
            this.miDropTable.Text = "drop table";
            this.miDropTable.Click += new System.EventHandler(this.miDropTable_Click);
            // 
            // miCreate00
            // 
            this.miCreate00.MenuItems.Add(this.miCreate01);
            this.miCreate00.MenuItems.Add(this.miCreate02);
            this.miCreate00.Text = "create>>";
            // 
            // miCreate01
            // 
            this.miCreate01.Text = "create table";
            this.miCreate01.Click += new System.EventHandler(this.miCreate01_Click);
            // 
            // miCreate02
            // 
            this.miCreate02.Text = "create trigger";
            this.miCreate02.Click += new System.EventHandler(this.miCreate02_Click);
            // 
            // miSelect00
            // 
            this.miSelect00.MenuItems.Add(this.miSelect01);
            this.miSelect00.MenuItems.Add(this.miSelect02);
            this.miSelect00.MenuItems.Add(this.miSelect03);
            this.miSelect00.MenuItems.Add(this.menuItem1);
            this.miSelect00.MenuItems.Add(this.miSelect04);
            this.miSelect00.Text = "select>>";
            // 
            // miSelect01
            // 
            this.miSelect01.Text = "select * from";
            this.miSelect01.Click += new System.EventHandler(this.miSelect01_Click);
            // 
            // miSelect02
            // 
            this.miSelect02.Text = "select * from  where";
            this.miSelect02.Click += new System.EventHandler(this.miSelect02_Click);
            // 
            // miSelect03
            // 
            this.miSelect03.Text = "select from where";
            this.miSelect03.Click += new System.EventHandler(this.miSelect03_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // miSelect04
            // 
            this.miSelect04.Text = "select * from rdb$  where";
            this.miSelect04.Click += new System.EventHandler(this.miSelect04_Click);
            // 
            // miInsert00
            // 
            this.miInsert00.MenuItems.Add(this.miInsert01);
            this.miInsert00.MenuItems.Add(this.miInsert02);
            this.miInsert00.Text = "insert>>";
            // 
            // miInsert01
            // 
            this.miInsert01.Text = "insert into () values ()";
            this.miInsert01.Click += new System.EventHandler(this.miInsert01_Click);
            // 
            // miInsert02
            // 
            this.miInsert02.Text = "insert into from union";
            this.miInsert02.Click += new System.EventHandler(this.miInsert02_Click);
            // 
            // miDelete00
            // 
            this.miDelete00.Text = "delete from where";
            this.miDelete00.Click += new System.EventHandler(this.miDelete00_Click);
            // 
            // miUpdate00
            // 
            this.miUpdate00.Text = "update set where";
            this.miUpdate00.Click += new System.EventHandler(this.miUpdate00_Click);
            // 
            // miClause
            // 
            this.miClause.MenuItems.Add(this.miClauseGroupBy);
            this.miClause.MenuItems.Add(this.miClauseOrderBy);
            this.miClause.Text = "etc>>";
            // 
            // miClauseGroupBy
            // 
            this.miClauseGroupBy.Text = "group by";
            this.miClauseGroupBy.Click += new System.EventHandler(this.miClauseGroupBy_Click);
            // 
            // miClauseOrderBy
            // 
            this.miClauseOrderBy.Text = "order by";
            this.miClauseOrderBy.Click += new System.EventHandler(this.miClauseOrderBy_Click);
            // 
            // ISQLtabControl
            // 
            this.ISQLtabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ISQLtabControl.Controls.Add(this.tpGlaos);
            this.ISQLtabControl.Controls.Add(this.tpDB);
            this.ISQLtabControl.Controls.Add(this.tpSQL);
            this.ISQLtabControl.Controls.Add(this.tpOutput);
            this.ISQLtabControl.Controls.Add(this.tpStatus);
            this.ISQLtabControl.Dock = System.Windows.Forms.DockStyle.None;
            this.ISQLtabControl.Location = new System.Drawing.Point(0, 0);
            this.ISQLtabControl.Name = "ISQLtabControl";
            this.ISQLtabControl.SelectedIndex = 0;
            this.ISQLtabControl.Size = new System.Drawing.Size(240, 268);
            this.ISQLtabControl.TabIndex = 0;
            this.ISQLtabControl.SelectedIndexChanged += new System.EventHandler(this.ISQLtabControl_SelectedIndexChanged);
            // 
            // tpGlaos
            // 
            this.tpGlaos.AutoScroll = true;
            this.tpGlaos.Controls.Add(this.cbServerType);
            this.tpGlaos.Controls.Add(this.btCancelConnect);
            this.tpGlaos.Controls.Add(this.cbCKFSelector);
            this.tpGlaos.Controls.Add(this.picLogo);
            this.tpGlaos.Controls.Add(this.laLogo);
            this.tpGlaos.Controls.Add(this.btConnectGlaosSrv);
            this.tpGlaos.Controls.Add(this.laIdentify);
            this.tpGlaos.Controls.Add(this.edClientID);
            this.tpGlaos.Controls.Add(this.laClientID);
            this.tpGlaos.Controls.Add(this.laPort);
            this.tpGlaos.Controls.Add(this.edSrvPort);
            this.tpGlaos.Controls.Add(this.laServer);
            this.tpGlaos.Controls.Add(this.edServerName);
            this.tpGlaos.Location = new System.Drawing.Point(0, 0);
            this.tpGlaos.Name = "tpGlaos";
            this.tpGlaos.Size = new System.Drawing.Size(240, 245);
            this.tpGlaos.Text = "Connect to Glaos";
            // 
            // cbServerType
            // 
            this.cbServerType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbServerType.Location = new System.Drawing.Point(3, 91);
            this.cbServerType.Name = "cbServerType";
            this.cbServerType.Size = new System.Drawing.Size(134, 22);
            this.cbServerType.TabIndex = 4;
            this.cbServerType.SelectedValueChanged += new System.EventHandler(this.cbServerType_SelectedValueChanged);
            // 
            // btCancelConnect
            // 
            this.btCancelConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelConnect.Location = new System.Drawing.Point(110, 193);
            this.btCancelConnect.Name = "btCancelConnect";
            this.btCancelConnect.Size = new System.Drawing.Size(123, 20);
            this.btCancelConnect.TabIndex = 7;
            this.btCancelConnect.Text = "Cancel";
            this.btCancelConnect.Click += new System.EventHandler(this.btCancelConnect_Click);
            // 
            // cbCKFSelector
            // 
            this.cbCKFSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCKFSelector.Location = new System.Drawing.Point(3, 19);
            this.cbCKFSelector.Name = "cbCKFSelector";
            this.cbCKFSelector.Size = new System.Drawing.Size(230, 22);
            this.cbCKFSelector.TabIndex = 1;
            this.cbCKFSelector.SelectedIndexChanged += new System.EventHandler(this.cbCKFSelector_SelectedIndexChanged);
            // 
            // picLogo
            // 
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(0, 122);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(100, 100);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // laLogo
            // 
            this.laLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laLogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.laLogo.Location = new System.Drawing.Point(3, 225);
            this.laLogo.Name = "laLogo";
            this.laLogo.Size = new System.Drawing.Size(234, 20);
            this.laLogo.Text = "GLAOS client";
            this.laLogo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btConnectGlaosSrv
            // 
            this.btConnectGlaosSrv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btConnectGlaosSrv.Location = new System.Drawing.Point(110, 167);
            this.btConnectGlaosSrv.Name = "btConnectGlaosSrv";
            this.btConnectGlaosSrv.Size = new System.Drawing.Size(123, 20);
            this.btConnectGlaosSrv.TabIndex = 6;
            this.btConnectGlaosSrv.Text = "Connect";
            this.btConnectGlaosSrv.Click += new System.EventHandler(this.btConnectGlaosSrv_Click);
            // 
            // laIdentify
            // 
            this.laIdentify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laIdentify.Location = new System.Drawing.Point(167, 3);
            this.laIdentify.Name = "laIdentify";
            this.laIdentify.Size = new System.Drawing.Size(66, 13);
            this.laIdentify.Text = "Identify file:";
            this.laIdentify.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // edClientID
            // 
            this.edClientID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edClientID.Location = new System.Drawing.Point(30, 44);
            this.edClientID.Name = "edClientID";
            this.edClientID.Size = new System.Drawing.Size(203, 21);
            this.edClientID.TabIndex = 2;
            this.edClientID.TextChanged += new System.EventHandler(this.edGlaosConnectParam_TextChanged);
            // 
            // laClientID
            // 
            this.laClientID.Location = new System.Drawing.Point(3, 47);
            this.laClientID.Name = "laClientID";
            this.laClientID.Size = new System.Drawing.Size(24, 13);
            this.laClientID.Text = "ID:";
            // 
            // laPort
            // 
            this.laPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laPort.Location = new System.Drawing.Point(143, 94);
            this.laPort.Name = "laPort";
            this.laPort.Size = new System.Drawing.Size(32, 13);
            this.laPort.Text = "Port:";
            this.laPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // edSrvPort
            // 
            this.edSrvPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edSrvPort.Location = new System.Drawing.Point(181, 92);
            this.edSrvPort.Name = "edSrvPort";
            this.edSrvPort.Size = new System.Drawing.Size(52, 21);
            this.edSrvPort.TabIndex = 5;
            this.edSrvPort.TextChanged += new System.EventHandler(this.edGlaosConnectParam_TextChanged);
            // 
            // laServer
            // 
            this.laServer.Location = new System.Drawing.Point(3, 71);
            this.laServer.Name = "laServer";
            this.laServer.Size = new System.Drawing.Size(47, 13);
            this.laServer.Text = "Server:";
            this.laServer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // edServerName
            // 
            this.edServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edServerName.Location = new System.Drawing.Point(50, 68);
            this.edServerName.Name = "edServerName";
            this.edServerName.Size = new System.Drawing.Size(183, 21);
            this.edServerName.TabIndex = 3;
            this.edServerName.TextChanged += new System.EventHandler(this.edGlaosConnectParam_TextChanged);
            // 
            // tpDB
            // 
            this.tpDB.AutoScroll = true;
            this.tpDB.Controls.Add(this.btUpdateDBList);
            this.tpDB.Controls.Add(this.btDPFLogin);
            this.tpDB.Controls.Add(this.tvDBList);
            this.tpDB.Location = new System.Drawing.Point(0, 0);
            this.tpDB.Name = "tpDB";
            this.tpDB.Size = new System.Drawing.Size(240, 245);
            this.tpDB.Text = "DB";
            // 
            // btUpdateDBList
            // 
            this.btUpdateDBList.Location = new System.Drawing.Point(7, 3);
            this.btUpdateDBList.Name = "btUpdateDBList";
            this.btUpdateDBList.Size = new System.Drawing.Size(100, 20);
            this.btUpdateDBList.TabIndex = 8;
            this.btUpdateDBList.Text = "Update List";
            this.btUpdateDBList.Click += new System.EventHandler(this.btUpdateDBList_Click);
            // 
            // btDPFLogin
            // 
            this.btDPFLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDPFLogin.Location = new System.Drawing.Point(133, 3);
            this.btDPFLogin.Name = "btDPFLogin";
            this.btDPFLogin.Size = new System.Drawing.Size(100, 20);
            this.btDPFLogin.TabIndex = 9;
            this.btDPFLogin.Text = "Login";
            this.btDPFLogin.Click += new System.EventHandler(this.btDPFLogin_Click);
            // 
            // tvDBList
            // 
            this.tvDBList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDBList.ContextMenu = this.cmDBTreeView;
            this.tvDBList.Location = new System.Drawing.Point(0, 29);
            this.tvDBList.Name = "tvDBList";
            this.tvDBList.Size = new System.Drawing.Size(240, 214);
            this.tvDBList.TabIndex = 10;
            // 
            // cmDBTreeView
            // 
            this.cmDBTreeView.MenuItems.Add(this.miDPFLogin);
            this.cmDBTreeView.MenuItems.Add(this.miDPFChange);
            this.cmDBTreeView.MenuItems.Add(this.miDPFCopy);
            this.cmDBTreeView.MenuItems.Add(this.miDPFNew);
            this.cmDBTreeView.MenuItems.Add(this.miDPFDelete);
            this.cmDBTreeView.MenuItems.Add(this.miDPFUpdate);
            this.cmDBTreeView.Popup += new System.EventHandler(this.cmDBTreeView_Popup);
            // 
            // miDPFLogin
            // 
            this.miDPFLogin.Text = "Login";
            this.miDPFLogin.Click += new System.EventHandler(this.miDPFLogin_Click);
            // 
            // miDPFChange
            // 
            this.miDPFChange.Text = "Edit";
            this.miDPFChange.Click += new System.EventHandler(this.miDPFChange_Click);
            // 
            // miDPFCopy
            // 
            this.miDPFCopy.Text = "Copy";
            this.miDPFCopy.Click += new System.EventHandler(this.miDPFCopy_Click);
            // 
            // miDPFNew
            // 
            this.miDPFNew.Text = "New";
            this.miDPFNew.Click += new System.EventHandler(this.btDPFNew_Click);
            // 
            // miDPFDelete
            // 
            this.miDPFDelete.Text = "Delete";
            this.miDPFDelete.Click += new System.EventHandler(this.miDPFDelete_Click);
            // 
            // miDPFUpdate
            // 
            this.miDPFUpdate.Text = "Update";
            this.miDPFUpdate.Click += new System.EventHandler(this.miDPFUpdate_Click);
            // 
            // tpSQL
            // 
            this.tpSQL.AutoScroll = true;
            this.tpSQL.Controls.Add(this.dgResult);
            this.tpSQL.Controls.Add(this.edSQL);
            this.tpSQL.Location = new System.Drawing.Point(0, 0);
            this.tpSQL.Name = "tpSQL";
            this.tpSQL.Size = new System.Drawing.Size(232, 242);
            this.tpSQL.Text = "SQL";
            // 
            // dgResult
            // 
            this.dgResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgResult.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.dgResult.Location = new System.Drawing.Point(0, 72);
            this.dgResult.Name = "dgResult";
            this.dgResult.Size = new System.Drawing.Size(232, 167);
            this.dgResult.TabIndex = 1;
            // 
            // edSQL
            // 
            this.edSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edSQL.ContextMenu = this.cmSQLWizard;
            this.edSQL.Location = new System.Drawing.Point(0, 0);
            this.edSQL.Multiline = true;
            this.edSQL.Name = "edSQL";
            this.edSQL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edSQL.Size = new System.Drawing.Size(232, 64);
            this.edSQL.TabIndex = 0;
            // 
            // cmSQLWizard
            // 
            this.cmSQLWizard.MenuItems.Add(this.miCut);
            this.cmSQLWizard.MenuItems.Add(this.miCopy);
            this.cmSQLWizard.MenuItems.Add(this.miPaste);
            this.cmSQLWizard.MenuItems.Add(this.miDelete);
            this.cmSQLWizard.MenuItems.Add(this.miSQLSelectAll);
            this.cmSQLWizard.MenuItems.Add(this.miSeparator1);
            this.cmSQLWizard.MenuItems.Add(this.miAlter00);
            this.cmSQLWizard.MenuItems.Add(this.miCreate00);
            this.cmSQLWizard.MenuItems.Add(this.miSelect00);
            this.cmSQLWizard.MenuItems.Add(this.miInsert00);
            this.cmSQLWizard.MenuItems.Add(this.miUpdate00);
            this.cmSQLWizard.MenuItems.Add(this.miDelete00);
            this.cmSQLWizard.MenuItems.Add(this.miClause);
            this.cmSQLWizard.MenuItems.Add(this.miSeparator2);
            this.cmSQLWizard.MenuItems.Add(this.menuItem3);
            this.cmSQLWizard.MenuItems.Add(this.menuItem4);
            // 
            // miCut
            // 
            this.miCut.Text = "cut";
            this.miCut.Click += new System.EventHandler(this.miCut_Click);
            // 
            // miCopy
            // 
            this.miCopy.Text = "copy";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // miPaste
            // 
            this.miPaste.Text = "paste";
            this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
            // 
            // miDelete
            // 
            this.miDelete.Text = "delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miSQLSelectAll
            // 
            this.miSQLSelectAll.Text = "select all";
            this.miSQLSelectAll.Click += new System.EventHandler(this.miSQLSelectAll_Click);
            // 
            // miSeparator1
            // 
            this.miSeparator1.Text = "-";
            // 
            // miSeparator2
            // 
            this.miSeparator2.Text = "-";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Save script as...";
            this.menuItem3.Click += new System.EventHandler(this.miSQLSaveScript_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Load script from ...";
            this.menuItem4.Click += new System.EventHandler(this.miSQLLoadScript_Click);
            // 
            // tpOutput
            // 
            this.tpOutput.AutoScroll = true;
            this.tpOutput.Controls.Add(this.btSaveLog);
            this.tpOutput.Controls.Add(this.btClearLog);
            this.tpOutput.Controls.Add(this.edOutLog);
            this.tpOutput.Location = new System.Drawing.Point(0, 0);
            this.tpOutput.Name = "tpOutput";
            this.tpOutput.Size = new System.Drawing.Size(232, 242);
            this.tpOutput.Text = "Output";
            // 
            // btSaveLog
            // 
            this.btSaveLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveLog.Location = new System.Drawing.Point(113, 7);
            this.btSaveLog.Name = "btSaveLog";
            this.btSaveLog.Size = new System.Drawing.Size(72, 20);
            this.btSaveLog.TabIndex = 1;
            this.btSaveLog.Text = "Save";
            this.btSaveLog.Click += new System.EventHandler(this.btSaveLog_Click);
            // 
            // btClearLog
            // 
            this.btClearLog.Location = new System.Drawing.Point(43, 7);
            this.btClearLog.Name = "btClearLog";
            this.btClearLog.Size = new System.Drawing.Size(72, 20);
            this.btClearLog.TabIndex = 0;
            this.btClearLog.Text = "Clear";
            this.btClearLog.Click += new System.EventHandler(this.btClearLog_Click);
            // 
            // edOutLog
            // 
            this.edOutLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edOutLog.Location = new System.Drawing.Point(0, 33);
            this.edOutLog.Multiline = true;
            this.edOutLog.Name = "edOutLog";
            this.edOutLog.ReadOnly = true;
            this.edOutLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edOutLog.Size = new System.Drawing.Size(232, 209);
            this.edOutLog.TabIndex = 2;
            // 
            // tpStatus
            // 
            this.tpStatus.AutoScroll = true;
            this.tpStatus.Controls.Add(this.tbConnectionStatus);
            this.tpStatus.Controls.Add(this.tbDBDetails);
            this.tpStatus.Controls.Add(this.tbGlaosStatus);
            this.tpStatus.Controls.Add(this.laGlaosSrv);
            this.tpStatus.Controls.Add(this.btRetrieveStatus);
            this.tpStatus.Location = new System.Drawing.Point(0, 0);
            this.tpStatus.Name = "tpStatus";
            this.tpStatus.Size = new System.Drawing.Size(232, 242);
            this.tpStatus.Text = "Status";
            // 
            // tbConnectionStatus
            // 
            this.tbConnectionStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbConnectionStatus.Location = new System.Drawing.Point(9, 34);
            this.tbConnectionStatus.Multiline = true;
            this.tbConnectionStatus.Name = "tbConnectionStatus";
            this.tbConnectionStatus.ReadOnly = true;
            this.tbConnectionStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbConnectionStatus.Size = new System.Drawing.Size(213, 101);
            this.tbConnectionStatus.TabIndex = 32;
            // 
            // tbDBDetails
            // 
            this.tbDBDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDBDetails.Location = new System.Drawing.Point(9, 141);
            this.tbDBDetails.Multiline = true;
            this.tbDBDetails.Name = "tbDBDetails";
            this.tbDBDetails.ReadOnly = true;
            this.tbDBDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbDBDetails.Size = new System.Drawing.Size(213, 75);
            this.tbDBDetails.TabIndex = 26;
            // 
            // tbGlaosStatus
            // 
            this.tbGlaosStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGlaosStatus.Location = new System.Drawing.Point(58, 7);
            this.tbGlaosStatus.Name = "tbGlaosStatus";
            this.tbGlaosStatus.ReadOnly = true;
            this.tbGlaosStatus.Size = new System.Drawing.Size(164, 21);
            this.tbGlaosStatus.TabIndex = 12;
            this.tbGlaosStatus.Text = "Not connected";
            // 
            // laGlaosSrv
            // 
            this.laGlaosSrv.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.laGlaosSrv.Location = new System.Drawing.Point(6, 7);
            this.laGlaosSrv.Name = "laGlaosSrv";
            this.laGlaosSrv.Size = new System.Drawing.Size(46, 20);
            this.laGlaosSrv.Text = "Glaos:";
            this.laGlaosSrv.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btRetrieveStatus
            // 
            this.btRetrieveStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btRetrieveStatus.Location = new System.Drawing.Point(64, 222);
            this.btRetrieveStatus.Name = "btRetrieveStatus";
            this.btRetrieveStatus.Size = new System.Drawing.Size(109, 20);
            this.btRetrieveStatus.TabIndex = 2;
            this.btRetrieveStatus.Text = "Check Status";
            this.btRetrieveStatus.Click += new System.EventHandler(this.btRetrieveStatus_Click);
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            // 
            // tbMainForm
            // 
            this.tbMainForm.Buttons.Add(this.tbb1RunSQL);
            this.tbMainForm.Buttons.Add(this.tbb2PrevSQL);
            this.tbMainForm.Buttons.Add(this.tbb3NextSQL);
            this.tbMainForm.Buttons.Add(this.tbb4Commit);
            this.tbMainForm.Buttons.Add(this.tbb5Rollback);
            this.tbMainForm.ImageList = this.imageList1;
            this.tbMainForm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbMainForm.Name = "tbMainForm";
            this.tbMainForm.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.SQLtoolBar_ButtonClick);
            // 
            // tbb1RunSQL
            // 
            this.tbb1RunSQL.ImageIndex = 0;
            this.tbb1RunSQL.Visible = false;
            // 
            // tbb2PrevSQL
            // 
            this.tbb2PrevSQL.ImageIndex = 1;
            this.tbb2PrevSQL.Visible = false;
            // 
            // tbb3NextSQL
            // 
            this.tbb3NextSQL.Enabled = false;
            this.tbb3NextSQL.ImageIndex = 2;
            this.tbb3NextSQL.Visible = false;
            // 
            // tbb4Commit
            // 
            this.tbb4Commit.ImageIndex = 3;
            this.tbb4Commit.Visible = false;
            // 
            // tbb5Rollback
            // 
            this.tbb5Rollback.ImageIndex = 4;
            this.tbb5Rollback.Visible = false;
            // 
            // ilLogoList
            // 
            this.ilLogoList.ImageSize = new System.Drawing.Size(100, 100);
            this.ilLogoList.Images.Clear();
            this.ilLogoList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.ilLogoList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.ilLogoList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            // 
            // mainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 296);
            this.Controls.Add(this.ISQLtabControl);
            this.Controls.Add(this.tbMainForm);
            this.Menu = this.mainMenu1;
            this.Name = "mainForm";
            this.Text = "GLaos Client ";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.mainForm_Closing);
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.ISQLtabControl.ResumeLayout(false);
            this.tpGlaos.ResumeLayout(false);
            this.tpDB.ResumeLayout(false);
            this.tpSQL.ResumeLayout(false);
            this.tpOutput.ResumeLayout(false);
            this.tpStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>

        static void Main()
        {
            // Runs the message loop until the form closes; closing goes through mainForm_Closing,
            // which can cancel it.
            Application.Run(new mainForm());
        }

        /// <summary>
        /// Rebuilds a DPFItem from a profile node, reading each field from the value child of the
        /// property node at that field's fixed index.
        /// </summary>
        private DPFItem GetCurNodeDPF(TreeNode CurNode)
        {
            // A null node comes from GetSelectedDBNode when nothing or only the root is selected;
            // LoginCurDPF checks for the null returned here.
            if (CurNode == null) return null;
            DPFItem d = new DPFItem();
            // The type comes from the last property node, whose index depends on the type:
            // Nodes[7] for IBFB with eight properties, Nodes[5] for MySQL and MSSQL with six. The
            // combo text stored there is mapped back to a tag.
            string dbtag = MDLogger.GetDBTypeTagByComboText( CurNode.Nodes[CurNode.Nodes.Count - 1].Nodes[0].Text );
            d.DBTYPE = dbtag;
            d.DBNAME = CurNode.Text;
            // The first four properties sit at the same indexes for all three types: host or
            // server, path or database, user and password.
            d.DBHOST = CurNode.Nodes[0].Nodes[0].Text;
            d.DBPATH = CurNode.Nodes[1].Nodes[0].Text;
            d.USER = CurNode.Nodes[2].Nodes[0].Text;
            d.PSSW = CurNode.Nodes[3].Nodes[0].Text;
            // Index 4 holds the role for IBFB, the port for MySQL and the OS authentication flag
            // for MSSQL. For a tag that matches no case, these fields keep whatever the new
            // DPFItem started with.
            switch (dbtag)
            {
                case MDLogger.contag_IBFB:
                    d.IBROLE = CurNode.Nodes[4].Nodes[0].Text;
                    d.IBSQLDIALECT = CurNode.Nodes[5].Nodes[0].Text;
                    d.IBDEFCHARSET = CurNode.Nodes[6].Nodes[0].Text;
                    break;
                case MDLogger.contag_MYSQL:
                    d.MYDBPORT = CurNode.Nodes[4].Nodes[0].Text;
                    break;
                case MDLogger.contag_MSSQL:
                    d.MSOSAUT = CurNode.Nodes[4].Nodes[0].Text;
                    break;
            }
            return d;
        }

        /// <summary>
        /// Disconnecting and clearing iosl together keep the rule that null means not connected.
        /// </summary>
        private void Logout()
        {
            if (iosl != null)
            {
                iosl.Disconnect();
                iosl = null;
            }
        }

        /// <summary>
        /// Reads the selected .ckf XML file and copies its server, port, type and user ID into the
        /// connect fields.
        /// </summary>
        private void SelectCKF()
        {
            // Defaults used for any element that the file lacks.
            string Server = "127.0.0.1";
            int Port = Convert.ToInt32(MDLogger.conport_IBFB);
            string DType = MDLogger.contag_IBFB;
            string Client = "";
            // Full path of the chosen file, rebuilt from StartupDirectory and the bare name in the
            // combo.
            string FNSOURCE = string.Concat( StartupDirectory, Path.DirectorySeparatorChar, cbCKFSelector.Items[cbCKFSelector.SelectedIndex]);
            // Connect stays disabled after any early return below (missing, damaged or unreadable
            // file) until the user edits one of the three fields.
            btConnectGlaosSrv.Enabled = false;
            if ( !File.Exists(FNSOURCE) )
            {
                LO.DisplayErrMsg(MDLogger.smsg_CKFDoesntExist,MDLogger.smsg_Error);
                return;
            }
            XmlTextReader xmlreader = null;
            try
            {
                xmlreader = new XmlTextReader(FNSOURCE);
                // With no resolver, the reader does not fetch external resources that the file
                // refers to.
                xmlreader.XmlResolver = null;
                // Whitespace text nodes are dropped, so the FirstChild/NextSibling walk below sees
                // only markup nodes.
                xmlreader.WhitespaceHandling = WhitespaceHandling.None;   
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlreader);
                XmlNode node = doc.DocumentElement;
                // The root has to be CONNECT with at least one child. Otherwise DisplayErrMsg is
                // called and the fields keep their current values.
                if (node.Name != "CONNECT" || !node.HasChildNodes)
                {
                    LO.DisplayErrMsg(MDLogger.smsg_DamagedCKF, MDLogger.smsg_CONNECTexpctd);
                    return;
                }
                node = node.FirstChild;
                while (node != null)
                {
                    // Unknown elements are skipped. A repeated element overwrites the earlier
                    // value, so the last one in the file wins.
                    switch (node.Name)
                    {
                        case "SERVER":
                            Server = node.InnerText;
                            break;
                        case "PORT":
                            // A non-numeric or out-of-range PORT falls back to the IBFB default
                            // port instead of failing the whole file.
                            try
                            {
                                Port = Convert.ToInt32(node.InnerText);
                            }
                            catch
                            {
                                Port = Convert.ToInt32(MDLogger.conport_IBFB);
                            }
                            break;
                        case "TYPE":
                            DType = node.InnerText;
                            break;
                        case "USERID":
                            Client = node.InnerText;
                            break;
                        case "USERPW":
                            byte[] userpw = Encoding.Default.GetBytes(node.InnerText);
                            break;
                        case "DECODE_PASSWORD":
                            byte[] decodepw = Encoding.Default.GetBytes(node.InnerText);
                            break;
                        case "ENCODE_PASSWORD":
                            byte[] encpw = Encoding.Default.GetBytes(node.InnerText);
                            break;
                    }
                    node = node.NextSibling;
                }
            }
            catch (Exception e)
            {
                // Any XML or I/O failure calls DisplayErrMsg with the exception text and returns
                // before the fields are touched.
                LO.DisplayErrMsg(e.ToString(), MDLogger.smsg_LoadingCKFError);
                return;
            }
            finally { if (xmlreader != null) xmlreader.Close(); }
            // The type is set before the port. A change of type fires
            // cbServerType_SelectedValueChanged, which writes that type's default port, and the
            // next assignment then replaces it with the port from the file.
            cbServerType.SelectedIndex = cbServerType.Items.IndexOf(MDLogger.GetComboDBTypeText(DType));
            edServerName.Text = Server;
            edSrvPort.Text = Port.ToString();
            edClientID.Text = Client;
            // Same rule as edGlaosConnectParam_TextChanged: Connect is enabled only when server,
            // port and ID are all non-blank after trimming.
            btConnectGlaosSrv.Enabled =
                edServerName.Text.Trim() != "" &&
                edClientID.Text.Trim() != "" &&
                edSrvPort.Text.Trim() != "";
        }

        /// <summary>
        /// Opens a new IOSocketLayer with the values in the connect fields and returns true only
        /// when InitConnection reports no error.
        /// </summary>
        private bool ConnectServerGlaos(DBType CurServerType)
        {
            bool Result = false;
            // During the blocking connect, the button shows the wait text and is disabled; the
            // finally block restores it whatever happens.
            Cursor.Current = Cursors.WaitCursor;
            string but_text = btConnectGlaosSrv.Text;
            btConnectGlaosSrv.Text = MDLogger.smsg_PleaseWait;
            btConnectGlaosSrv.Enabled = false;
            try
            {
                string Server = edServerName.Text;
                // A non-numeric port throws here, before iosl is assigned. The catch then calls
                // DisplayErrMsg, the result stays false and iosl keeps its previous value.
                int Port = Convert.ToInt32(edSrvPort.Text);
                string Client = edClientID.Text;
                byte[] userpw = null;
                byte[] decodepw = null;
                byte[] encpw = null;
                iosl = new IOSocketLayer(LO, Server, Port, Client, userpw, decodepw, encpw, CurServerType);
                string status;
                // InitConnection returns true on failure, not on success. The status text is added
                // to the log in both cases.
                bool Error = iosl.InitConnection(out status);
                LO.Add(status);
                if (Error)
                {
                    // A failed connect clears iosl, so callers that test for null see the client
                    // as not connected.
                    iosl = null;
                    LO.ErrorHasOccured("Connect to GLAOS");
                }
                else
                {
                    // LoadDPF filled the tree before this connect; if its root exists, it is
                    // expanded to show the profiles.
                    if (tvDBList.Nodes.Count > 0)
                        tvDBList.Nodes[0].Expand();
                    Result = true;
                }
            }
            catch (Exception e)
            {
                LO.DisplayErrMsg(e.Message, "Connect");
            }
            finally
            {
                // The button is re-enabled whatever the outcome, even if the fields have been
                // cleared meanwhile.
                btConnectGlaosSrv.Enabled = true;
                btConnectGlaosSrv.Text = but_text;
                Cursor.Current = Cursors.Default;
            }
            return Result;
        }

        /// <summary>
        /// Tests iosl for null and also resets the Status page: both detail boxes are emptied, and
        /// the header shows the server name or "Not connected".
        /// </summary>
        private bool IsGlaosConnected()
        {
            tbConnectionStatus.Text = "";
            tbDBDetails.Text = "";
            bool Result = iosl != null;
            tbGlaosStatus.Text = Result ? iosl.GlaosServer : "Not connected";
            return Result;
        }

        private void RetrieveStatus()
        {
            tbConnectionStatus.Text = "";
            string but_text = btRetrieveStatus.Text;
            btRetrieveStatus.Text = MDLogger.smsg_PleaseWait;
            btRetrieveStatus.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            // There is no catch here. An exception from RetrieveStatus goes to the caller after
            // the finally block restores the button and cursor.
            try
            {
                // IsGlaosConnected also clears the detail boxes. When not connected nothing more
                // runs, and the page shows only "Not connected".
                if( IsGlaosConnected() )
                {
                    string status;
                    // As with the other iosl calls, a true return means an error occurred.
                    bool Error = iosl.RetrieveStatus(out status);
                    tbConnectionStatus.Text = "Current status: " + (iosl.DBConnected ? "Connected" : "Not connected") +"\r\n";
                    if (iosl.DBConnected)
                    {
                        // The layout follows ActiveDBType, the type chosen at connect time, not
                        // the type of the profile that was logged into.
                        switch (this.ActiveDBType)
                        {
                            case DBType.IBFB:
                                tbConnectionStatus.Text = tbConnectionStatus.Text + "Server Interbase:\r\n" + iosl.DBServer + "\r\nUser: " + iosl.DBUser + "\r\nSQL Dialect: " + iosl.DBSQLDialect + "\r\n";
                                break;
                            case DBType.MYSQL:
                                tbConnectionStatus.Text = tbConnectionStatus.Text + "Server MySQL:\r\n" + iosl.DBServer + ":" + iosl.DBServerPort + "\r\nDatabse: " + iosl.DBDBName + "\r\nUser: " + iosl.DBUser + "\r\n";
                                break;
                            case DBType.MSSQL:
                                tbConnectionStatus.Text = tbConnectionStatus.Text + "Server: MSSQL:\r\n" + iosl.DBServer + "\r\nDatabse: " + iosl.DBDBName + "\r\nOS Authent: " + iosl.DBOSAuthent + "\r\n";
                                // The user line is added only when OS authentication is off. "1",
                                // "True" and "Yes" in any case count as on, the same test
                                // LoginCurDPF applies to MSOSAUT: "yes" hides the user, while "No"
                                // or an empty value shows it.
                                if (!string.Equals(iosl.DBOSAuthent, "1", StringComparison.OrdinalIgnoreCase) &&
                                    !string.Equals(iosl.DBOSAuthent, "True", StringComparison.OrdinalIgnoreCase) &&
                                    !string.Equals(iosl.DBOSAuthent, "Yes", StringComparison.OrdinalIgnoreCase))
                                    tbConnectionStatus.Text = tbConnectionStatus.Text + "User: " + iosl.DBUser + "\r\n";
                                break;
                        }
                    }
                    tbDBDetails.Text = iosl.DBParam;
                    if (status != "") LO.Add(status);
                    if (Error) LO.ErrorHasOccured("Retrieve connection status");
                }
            }
            finally
            {
                btRetrieveStatus.Enabled = true;
                btRetrieveStatus.Text = but_text;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds tvDBList from the .dpf XML. It shows profiles of ActiveDBType and sets the
        /// others aside in DPFHideItems.
        /// </summary>
        private void LoadDPF()
        {
            // Cleared first so that repeated loads don't pile up duplicate hidden entries, which
            // SaveDPF would write back.
            DPFHideItems.Clear();
            // Redraw is suspended while nodes are added. The outer finally calls EndUpdate on
            // every path, including the early returns below.
            tvDBList.BeginUpdate();
            try
            {
                tvDBList.Nodes.Clear();
                // The root is added before the file is read, so Nodes[0] exists even when the file
                // is missing or damaged. SaveDPF, CopyCurDPF and AppendNewDPF index it directly.
                tvDBList.Nodes.Add("Available databases");
                TreeNode onetreenode = tvDBList.Nodes[0];
                XmlTextReader xmlreader = null;
                try
                {
                    xmlreader = new XmlTextReader(dpfFilename);
                    xmlreader.XmlResolver = null;
                    xmlreader.WhitespaceHandling = WhitespaceHandling.None;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(xmlreader);
                    XmlNode dbl = doc.DocumentElement;
                    // A wrong root name calls DisplayErrMsg and leaves only the empty root; the
                    // root is not expanded on this or the other early returns.
                    if (dbl.Name != "DBLIST")
                    {
                        LO.DisplayErrMsg(MDLogger.smsg_DamagedDPF, MDLogger.smsg_DBLISTexpctd);
                        return;
                    }
                    if (!dbl.HasChildNodes) return;
                    // One DPFItem is reused for shown entries and cleared for each one. After an
                    // entry is hidden a new one is created, because DPFHideItems keeps a reference
                    // to the old object and clearing it would wipe the hidden entry.
                    DPFItem dpfi = new DPFItem();
                    int TreeItemIndex = 0;
                    dbl = dbl.FirstChild;
                    while (dbl != null)
                    {
                        // Child elements not named DB are skipped.
                        if (dbl.Name == "DB")
                        {
                            dpfi.Clear();
                            // A DB element without a NAME or TYPE attribute throws here, because
                            // the attribute lookup gives null. The catch calls DisplayErrMsg, and
                            // entries added before it stay in the tree.
                            dpfi.DBNAME = dbl.Attributes["NAME"].Value;
                            dpfi.DBTYPE = dbl.Attributes["TYPE"].Value;
                            XmlNode ss = dbl.FirstChild;
                            while (ss != null)
                            {
                                // Every known child is read whatever the type. For example, a PORT
                                // under an IBFB entry goes into MYDBPORT, although that entry's
                                // tree node won't show it.
                                switch (ss.Name)
                                {
                                    case "DBHOST":
                                        dpfi.DBHOST = ss.InnerText;
                                        break;
                                    case "DBPATH":
                                        dpfi.DBPATH = ss.InnerText;
                                        break;
                                    case "USER":
                                        dpfi.USER = ss.InnerText;
                                        break;
                                    case "PSSW":
                                        dpfi.PSSW = ss.InnerText;
                                        break;
                                    case "ROLE":
                                        dpfi.IBROLE = ss.InnerText;
                                        break;
                                    case "SQLDIALECT":
                                        dpfi.IBSQLDIALECT = ss.InnerText;
                                        break;
                                    case "DEFCHARSET":
                                        dpfi.IBDEFCHARSET = ss.InnerText;
                                        break;
                                    case "PORT":
                                        dpfi.MYDBPORT = ss.InnerText;
                                        break;
                                    case "OSAUT":
                                        dpfi.MSOSAUT = ss.InnerText;
                                        break;
                                }
                                ss = ss.NextSibling;
                            }
                        }
                        else { dbl = dbl.NextSibling; continue; }
                        dbl = dbl.NextSibling;
                        // Entries whose type is not ActiveDBType go to DPFHideItems and get no
                        // tree node.
                        if (MDLogger.GetDBTypeByTag(dpfi.DBTYPE) != this.ActiveDBType)
                        {
                            DPFHideItems.Add(dpfi);
                            dpfi = new DPFItem();
                            continue;
                        }
                        // TreeItemIndex counts only shown entries, so it equals the index of the
                        // node just added. With entries A shown, B hidden and C shown, C is added
                        // at index 1 and TreeItemIndex is 1 when it is read.
                        onetreenode.Nodes.Add(dpfi.DBNAME);
                        TreeNode CurDBNode = onetreenode.Nodes[TreeItemIndex];
                        // Property order here has to match AppendNewDPF and the fixed indexes read
                        // by GetCurNodeDPF and ChangeCurDPF. A tag that matches no case still adds
                        // a profile node, but with no property children.
                        switch (dpfi.DBTYPE)
                        {
                            case MDLogger.contag_IBFB:
                                CurDBNode.Nodes.Add("Host");
                                CurDBNode.Nodes.Add("Path");
                                CurDBNode.Nodes.Add("User Name");
                                CurDBNode.Nodes.Add("User Passsword");
                                CurDBNode.Nodes.Add("Role");
                                CurDBNode.Nodes.Add("SQL Dialect");
                                CurDBNode.Nodes.Add("Default charset");
                                CurDBNode.Nodes.Add("DB Kind");
                                CurDBNode.Nodes[0].Nodes.Add(dpfi.DBHOST);
                                CurDBNode.Nodes[1].Nodes.Add(dpfi.DBPATH);
                                CurDBNode.Nodes[2].Nodes.Add(dpfi.USER);
                                CurDBNode.Nodes[3].Nodes.Add(dpfi.PSSW);
                                CurDBNode.Nodes[4].Nodes.Add(dpfi.IBROLE);
                                CurDBNode.Nodes[5].Nodes.Add(dpfi.IBSQLDIALECT);
                                CurDBNode.Nodes[6].Nodes.Add(dpfi.IBDEFCHARSET);
                                CurDBNode.Nodes[7].Nodes.Add(MDLogger.concb_IBFB);
                                break;
                            case MDLogger.contag_MYSQL:
                                CurDBNode.Nodes.Add("Host");
                                CurDBNode.Nodes.Add("Path");
                                CurDBNode.Nodes.Add("User Name");
                                CurDBNode.Nodes.Add("User Passsword");
                                CurDBNode.Nodes.Add("DB Port");
                                CurDBNode.Nodes.Add("DB Kind");
                                CurDBNode.Nodes[0].Nodes.Add(dpfi.DBHOST);
                                CurDBNode.Nodes[1].Nodes.Add(dpfi.DBPATH);
                                CurDBNode.Nodes[2].Nodes.Add(dpfi.USER);
                                CurDBNode.Nodes[3].Nodes.Add(dpfi.PSSW);
                                CurDBNode.Nodes[4].Nodes.Add(dpfi.MYDBPORT);
                                CurDBNode.Nodes[5].Nodes.Add(MDLogger.concb_MYSQL);
                                break;
                            case MDLogger.contag_MSSQL:
                                CurDBNode.Nodes.Add("Server");
                                CurDBNode.Nodes.Add("Database");
                                CurDBNode.Nodes.Add("User Name");
                                CurDBNode.Nodes.Add("User Passsword");
                                CurDBNode.Nodes.Add("OS Authent");
                                CurDBNode.Nodes.Add("DB Kind");
                                CurDBNode.Nodes[0].Nodes.Add(dpfi.DBHOST);
                                CurDBNode.Nodes[1].Nodes.Add(dpfi.DBPATH);
                                CurDBNode.Nodes[2].Nodes.Add(dpfi.USER);
                                CurDBNode.Nodes[3].Nodes.Add(dpfi.PSSW);
                                CurDBNode.Nodes[4].Nodes.Add(dpfi.MSOSAUT);
                                CurDBNode.Nodes[5].Nodes.Add(MDLogger.concb_MSSQL);
                                break;
                        }
                        TreeItemIndex++;
                    }
                }
                catch (Exception e)
                {
                    // A missing file or malformed XML ends here: DisplayErrMsg is called with the
                    // exception text, and the tree keeps the root and whatever was added.
                    LO.DisplayErrMsg(e.ToString(), MDLogger.smsg_LoadingCKFError);
                    return;
                }
                finally
                {
                    if (xmlreader != null) xmlreader.Close();
                }
                // Reached only after the whole file parsed without error.
                tvDBList.Nodes[0].Expand();
            }
            finally
            {
                tvDBList.EndUpdate();
            }
        }

        /// <summary>
        /// Writes one DB element. NAME and TYPE always go out as attributes; each other field
        /// becomes a child element, under the name LoadDPF reads it back from, only when it is not
        /// the empty string.
        /// </summary>
        private void SaveCurDPFItem(XmlTextWriter writer, DPFItem CurDPF)
        {
            writer.WriteStartElement("DB");
            writer.WriteAttributeString("NAME", CurDPF.DBNAME);
            writer.WriteAttributeString("TYPE", CurDPF.DBTYPE);
            if (CurDPF.DBHOST != string.Empty)
            {
                writer.WriteStartElement("DBHOST");
                writer.WriteString(CurDPF.DBHOST);
                writer.WriteEndElement();
            }
            if (CurDPF.DBPATH != string.Empty)
            {
                writer.WriteStartElement("DBPATH");
                writer.WriteString(CurDPF.DBPATH);
                writer.WriteEndElement();
            }
            if (CurDPF.USER != string.Empty)
            {
                writer.WriteStartElement("USER");
                writer.WriteString(CurDPF.USER);
                writer.WriteEndElement();
            }
            if (CurDPF.PSSW != string.Empty)
            {
                writer.WriteStartElement("PSSW");
                writer.WriteString(CurDPF.PSSW);
                writer.WriteEndElement();
            }
            if (CurDPF.IBROLE != string.Empty)
            {
                writer.WriteStartElement("ROLE");
                writer.WriteString(CurDPF.IBROLE);
                writer.WriteEndElement();
            }
            if (CurDPF.IBSQLDIALECT != string.Empty)
            {
                writer.WriteStartElement("SQLDIALECT");
                writer.WriteString(CurDPF.IBSQLDIALECT);
                writer.WriteEndElement();
            }
            if (CurDPF.IBDEFCHARSET != string.Empty)
            {
                writer.WriteStartElement("DEFCHARSET");
                writer.WriteString(CurDPF.IBDEFCHARSET);
                writer.WriteEndElement();
            }
            if (CurDPF.MYDBPORT != string.Empty)
            {
                writer.WriteStartElement("PORT");
                writer.WriteString(CurDPF.MYDBPORT);
                writer.WriteEndElement();
            }
            if (CurDPF.MSOSAUT != string.Empty)
            {
                writer.WriteStartElement("OSAUT");
                writer.WriteString(CurDPF.MSOSAUT);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Rewrites the whole .dpf file from DPFHideItems and the current tree.
        /// </summary>
        private void SaveDPF()
        {
            XmlTextWriter writer = null;
            try
            {
                // Opening the writer replaces whatever the file held before.
                writer = new XmlTextWriter(dpfFilename, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("DBLIST");
                // Hidden profiles are written first, then the visible ones in tree order. After a
                // save, entries of other types therefore come before those of the active type in
                // the file.
                foreach (DPFItem CurDPF in DPFHideItems)
                {
                    SaveCurDPFItem(writer, CurDPF);
                }
                // Relies on the root node that LoadDPF always adds.
                TreeNode FirstNode = tvDBList.Nodes[0];
                if (FirstNode.Nodes.Count > 0)
                {
                    int i = 0;
                    TreeNode CurNode = FirstNode.Nodes[i];
                    // Walks root children from index 0 to Count-1 and stops after the last. Each
                    // node goes through GetCurNodeDPF, which reads its type from its own DB Kind
                    // node.
                    while (CurNode != null)
                    {
                        DPFItem CurDPF = GetCurNodeDPF(CurNode);
                        SaveCurDPFItem(writer, CurDPF);
                        i++;
                        if (i >= FirstNode.Nodes.Count) break;
                        CurNode = FirstNode.Nodes[i];
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (Exception e)
            {
                // A write failure calls DisplayErrMsg; the edits stay in the tree even though the
                // file was not fully written.
                LO.DisplayErrMsg(e.ToString(), MDLogger.smsg_WritingDPFError);
                return;
            }
            finally { if (writer != null) writer.Close(); }
        }

        /// <summary>
        /// Walks up from the selected node to the node whose parent is the root. For a value node
        /// under "Host" of profile X: Host, then X, then the root, which has no parent, so X is
        /// returned. Selecting X itself returns X; selecting the root, or nothing, returns null.
        /// </summary>
        private TreeNode GetSelectedDBNode()
        {
            TreeNode CurNode = null, PreNode = null;
            PreNode = tvDBList.SelectedNode;
            if (PreNode != null)
            {
                CurNode = PreNode.Parent;
                if (CurNode == null) return null;
                while (CurNode.Parent != null)
                {
                    PreNode = CurNode;
                    CurNode = PreNode.Parent;
                }
                return PreNode;
            }
            return null;
        }

        private void ChangeCurDPF()
        {
            TreeNode SelectedDBNode = GetSelectedDBNode();
            if (SelectedDBNode == null) return;
            DPFItem CurDPF = new DPFItem();
            // The type comes from the DB Kind node, the last property, as in GetCurNodeDPF.
            string dbtag = MDLogger.GetDBTypeTagByComboText( SelectedDBNode.Nodes[SelectedDBNode.Nodes.Count - 1].Nodes[0].Text );
            CurDPF.DBTYPE = dbtag;
            CurDPF.DBNAME = SelectedDBNode.Text;
            CurDPF.DBHOST = SelectedDBNode.Nodes[0].Nodes[0].Text;
            CurDPF.DBPATH = SelectedDBNode.Nodes[1].Nodes[0].Text;
            CurDPF.USER = SelectedDBNode.Nodes[2].Nodes[0].Text;
            CurDPF.PSSW = SelectedDBNode.Nodes[3].Nodes[0].Text;
            // Type-specific fields start empty, and only the active type's fields are filled
            // below. SaveCurDPFItem then writes no elements for the other types.
            CurDPF.IBROLE = "";
            CurDPF.IBSQLDIALECT = "";
            CurDPF.IBDEFCHARSET = "";
            CurDPF.MYDBPORT = "";
            CurDPF.MSOSAUT = "";
            // The dialog is chosen by ActiveDBType. LoadDPF shows only profiles of that type, so
            // the node's layout matches the indexes read in each branch.
            if (this.ActiveDBType == DBType.IBFB)
            {
                CurDPF.IBROLE = SelectedDBNode.Nodes[4].Nodes[0].Text;
                CurDPF.IBSQLDIALECT = SelectedDBNode.Nodes[5].Nodes[0].Text;
                CurDPF.IBDEFCHARSET = SelectedDBNode.Nodes[6].Nodes[0].Text;
                dbIBParamChanger dbipc = new dbIBParamChanger(CurDPF);
                // Cancel leaves both the tree and the file untouched. On OK, GetResult copies the
                // edited values back into CurDPF through ref before they are written into the
                // nodes.
                if (DialogResult.OK == dbipc.ShowDialog())
                {
                    dbipc.GetResult(ref CurDPF);
                    SelectedDBNode.Text = CurDPF.DBNAME;
                    SelectedDBNode.Nodes[0].Nodes[0].Text = CurDPF.DBHOST;
                    SelectedDBNode.Nodes[1].Nodes[0].Text = CurDPF.DBPATH;
                    SelectedDBNode.Nodes[2].Nodes[0].Text = CurDPF.USER;
                    SelectedDBNode.Nodes[3].Nodes[0].Text = CurDPF.PSSW;
                    SelectedDBNode.Nodes[4].Nodes[0].Text = CurDPF.IBROLE;
                    SelectedDBNode.Nodes[5].Nodes[0].Text = CurDPF.IBSQLDIALECT;
                    SelectedDBNode.Nodes[6].Nodes[0].Text = CurDPF.IBDEFCHARSET;
                    // Saving rewrites the whole file, hidden profiles included.
                    SaveDPF();
                }
                return;
            }
            if (this.ActiveDBType == DBType.MYSQL)
            {
                CurDPF.MYDBPORT = SelectedDBNode.Nodes[4].Nodes[0].Text;
                dbMyParamChanger dbmpc = new dbMyParamChanger(CurDPF);
                if (DialogResult.OK == dbmpc.ShowDialog())
                {
                    dbmpc.GetResult(ref CurDPF);
                    SelectedDBNode.Text = CurDPF.DBNAME;
                    SelectedDBNode.Nodes[0].Nodes[0].Text = CurDPF.DBHOST;
                    SelectedDBNode.Nodes[1].Nodes[0].Text = CurDPF.DBPATH;
                    SelectedDBNode.Nodes[2].Nodes[0].Text = CurDPF.USER;
                    SelectedDBNode.Nodes[3].Nodes[0].Text = CurDPF.PSSW;
                    SelectedDBNode.Nodes[4].Nodes[0].Text = CurDPF.MYDBPORT;
                    SaveDPF();
                }
                return;
            }
            if (this.ActiveDBType == DBType.MSSQL)
            {
                CurDPF.MSOSAUT = SelectedDBNode.Nodes[4].Nodes[0].Text;
                dbMSParamChanger dbspc = new dbMSParamChanger(CurDPF);
                if (DialogResult.OK == dbspc.ShowDialog())
                {
                    dbspc.GetResult(ref CurDPF);
                    SelectedDBNode.Text = CurDPF.DBNAME;
                    SelectedDBNode.Nodes[0].Nodes[0].Text = CurDPF.DBHOST;
                    SelectedDBNode.Nodes[1].Nodes[0].Text = CurDPF.DBPATH;
                    SelectedDBNode.Nodes[2].Nodes[0].Text = CurDPF.USER;
                    SelectedDBNode.Nodes[3].Nodes[0].Text = CurDPF.PSSW;
                    SelectedDBNode.Nodes[4].Nodes[0].Text = CurDPF.MSOSAUT;
                    SaveDPF();
                }

            }
        }

        /// <summary>
        /// Asks for credentials for the selected profile, connects to the Glaos server if needed
        /// and then opens the database through iosl.ConnectToDB.
        /// </summary>
        private void LoginCurDPF()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Null when no profile is selected, and then nothing happens apart from the cursor
                // change.
                DPFItem CurDPF = GetCurNodeDPF(GetSelectedDBNode());
                if (CurDPF != null)
                {
                    inpassword inpass = new inpassword();
                    inpass.DBPassword = CurDPF.PSSW;
                    inpass.DBUserName = CurDPF.USER;
                    // The OS authentication checkbox starts checked when MSOSAUT is "1", "True" or
                    // "Yes", ignoring case.
                    inpass.OSAuthent = string.Equals(CurDPF.MSOSAUT, "1", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(CurDPF.MSOSAUT, "True", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(CurDPF.MSOSAUT, "Yes", StringComparison.OrdinalIgnoreCase);
                    bool IsMSSQLDB = CurDPF.DBTYPE == MDLogger.contag_MSSQL;
                    bool OSAuthent = false;
                    // The OS authentication checkbox is enabled only for MSSQL profiles.
                    if (IsMSSQLDB)
                    {
                        inpass.SetEnableOSAcb(true);
                    }
                    else inpass.SetEnableOSAcb(false);
                    // Normal cursor while the dialog waits for input.
                    Cursor.Current = Cursors.Default;
                    if (inpass.ShowDialog() == DialogResult.OK)
                    {
                        CurDPF.PSSW = inpass.DBPassword;
                        CurDPF.USER = inpass.DBUserName;
                        // MSSQL stores the choice as "Yes" or "No", which the test above reads
                        // back as on or off; other types get an empty flag.
                        if (IsMSSQLDB)
                        {
                            OSAuthent = inpass.OSAuthent;
                            CurDPF.MSOSAUT = OSAuthent ? "Yes" : "No";
                        }
                        else
                        {
                            CurDPF.MSOSAUT = "";
                        }
                    }
                    else
                    {
                        // Cancel clears the user and leaves OSAuthent false, so the check below
                        // shows "User name is empty!" and stops. Cancelling never connects.
                        CurDPF.USER = "";
                        CurDPF.MSOSAUT = "";
                    }
                    inpass.Dispose();
                    // An empty user is accepted only with OS authentication chosen in the dialog:
                    // an MSSQL profile with the box checked and no name goes on, an IBFB profile
                    // with no name stops. The credentials typed here go only into this CurDPF and
                    // are never written to the tree or file.
                    if (CurDPF.USER == "" && !OSAuthent)
                    {
                        MessageBox.Show("User name is empty!", MDLogger.smsg_Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    string but_text = btDPFLogin.Text;
                    btDPFLogin.Text = MDLogger.smsg_PleaseWait;
                    btDPFLogin.Enabled = false;
                    try
                    {
                        // Connects on demand with ActiveDBType. If that fails, iosl stays null and
                        // the database step is skipped.
                        if (iosl == null)
                        {
                            LO.DisplayMsg(MDLogger.smsg_ToConnectDB, MDLogger.smsg_Warning);
                            this.ConnectServerGlaos(ActiveDBType);
                        }
                        if (iosl != null)
                        {
                            string status;
                            // Error is true when the database connection failed.
                            bool Error = iosl.ConnectToDB(CurDPF, out status);
                            LO.Add(status);
                            if (Error)
                            {
                                LO.ErrorHasOccured("Connect to DB");
                            }
                            else
                            {
                                // Controls.IndexOf gives the SQL page's position in the current
                                // page set, which changes as pages are swapped.
                                ISQLtabControl.SelectedIndex = ISQLtabControl.Controls.IndexOf(tpSQL);
                                LO.MsgDone("Connect to DB");
                            }
                        }
                    }
                    catch
                    {
                        // Any exception during connecting ends here with a generic
                        // connection-error message, and the finally block restores the button.
                        LO.DisplayErrMsg(MDLogger.smsg_ConnectionError, MDLogger.smsg_Error);
                    }
                    finally
                    {
                        btDPFLogin.Enabled = true;
                        btDPFLogin.Text = but_text;
                    }

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes the selected profile at once, without a prompt, and rewrites the file.
        /// </summary>
        private void DeleteCurDPF()
        {
            TreeNode SelectedDBNode = GetSelectedDBNode();
            if (SelectedDBNode != null)
            {
                SelectedDBNode.Remove();
                SaveDPF();
            }
        }

        /// <summary>
        /// TreeNode.Clone copies the profile node with all of its property and value children. The
        /// copy is appended at the end, selected and opened in the edit dialog. If the dialog is
        /// cancelled, the copy stays in the tree and reaches the file only with a later SaveDPF.
        /// </summary>
        private void CopyCurDPF()
        {
            TreeNode SelectedDBNode = GetSelectedDBNode();
            if (SelectedDBNode != null)
            {
                TreeNode newtn = (TreeNode)SelectedDBNode.Clone();
                int i = tvDBList.Nodes[0].Nodes.Add(newtn);
                tvDBList.SelectedNode = tvDBList.Nodes[0].Nodes[i];
                ChangeCurDPF();
            }
        }

        /// <summary>
        /// Builds a profile named "NewDB" with empty values in the active type's layout, which must
        /// match LoadDPF. It then appends the profile, selects it and opens the edit dialog. As
        /// with a copy, cancelling leaves it in the tree without saving.
        /// </summary>
        private void AppendNewDPF()
        {
            TreeNode SelectedDBNode = new TreeNode("NewDB");
            if (this.ActiveDBType == DBType.IBFB)
            {
                SelectedDBNode.Nodes.Add("Host");
                SelectedDBNode.Nodes.Add("Path");
                SelectedDBNode.Nodes.Add("User Name");
                SelectedDBNode.Nodes.Add("User Passsword");
                SelectedDBNode.Nodes.Add("Role");
                SelectedDBNode.Nodes.Add("SQL Dialect");
                SelectedDBNode.Nodes.Add("Default charset");
                SelectedDBNode.Nodes.Add("DB Kind");
                SelectedDBNode.Nodes[0].Nodes.Add("");
                SelectedDBNode.Nodes[1].Nodes.Add("");
                SelectedDBNode.Nodes[2].Nodes.Add("");
                SelectedDBNode.Nodes[3].Nodes.Add("");
                SelectedDBNode.Nodes[4].Nodes.Add("");
                SelectedDBNode.Nodes[5].Nodes.Add("");
                SelectedDBNode.Nodes[6].Nodes.Add("");
                SelectedDBNode.Nodes[7].Nodes.Add(MDLogger.concb_IBFB);
            }
            else if (this.ActiveDBType == DBType.MYSQL)
            {
                SelectedDBNode.Nodes.Add("Host");
                SelectedDBNode.Nodes.Add("Path");
                SelectedDBNode.Nodes.Add("User Name");
                SelectedDBNode.Nodes.Add("User Passsword");
                SelectedDBNode.Nodes.Add("DB Port");
                SelectedDBNode.Nodes.Add("DB Kind");
                SelectedDBNode.Nodes[0].Nodes.Add("");
                SelectedDBNode.Nodes[1].Nodes.Add("");
                SelectedDBNode.Nodes[2].Nodes.Add("");
                SelectedDBNode.Nodes[3].Nodes.Add("");
                SelectedDBNode.Nodes[4].Nodes.Add("");
                SelectedDBNode.Nodes[5].Nodes.Add(MDLogger.concb_MYSQL);
            }
            else if (this.ActiveDBType == DBType.MSSQL)
            {
                SelectedDBNode.Nodes.Add("Server");
                SelectedDBNode.Nodes.Add("Database");
                SelectedDBNode.Nodes.Add("User Name");
                SelectedDBNode.Nodes.Add("User Passsword");
                SelectedDBNode.Nodes.Add("OS Authent");
                SelectedDBNode.Nodes.Add("DB Kind");
                SelectedDBNode.Nodes[0].Nodes.Add("");
                SelectedDBNode.Nodes[1].Nodes.Add("");
                SelectedDBNode.Nodes[2].Nodes.Add("");
                SelectedDBNode.Nodes[3].Nodes.Add("");
                SelectedDBNode.Nodes[4].Nodes.Add("");
                SelectedDBNode.Nodes[5].Nodes.Add(MDLogger.concb_MSSQL);
            }
            int i = tvDBList.Nodes[0].Nodes.Add(SelectedDBNode);
            tvDBList.SelectedNode = tvDBList.Nodes[0].Nodes[i];
            ChangeCurDPF();
        }

        /// <summary>
        /// Downloads the .dpf file from the server over the local copy and reloads the tree,
        /// connecting first if needed.
        /// </summary>
        private void UpdateDPF()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (iosl == null)
                {
                    LO.DisplayMsg(MDLogger.smsg_ToConnectDB, MDLogger.smsg_Warning);
                    this.ConnectServerGlaos(ActiveDBType);
                }
                if (iosl != null)
                {
                    string status;
                    // A true return means the download failed; the tree is then not reloaded.
                    bool Error = iosl.DownloadDPF(dpfFilename, out status);
                    LO.Add(status);
                    if (Error)
                    {
                        LO.ErrorHasOccured("Downloading DPF file");
                    }
                    else LoadDPF();
                }
            }
            catch
            {
                // Any exception during connect or download ends here with a generic
                // connection-error message.
                LO.DisplayErrMsg(MDLogger.smsg_ConnectionError, MDLogger.smsg_Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes pages from the last index down until none are left.
        /// </summary>
        private void RemoveAllTabs()
        {
            // Focus leaves the pages first: under Mono, removing the page that holds the focus throws.
            ISQLtabControl.Focus();
            while (ISQLtabControl.Controls.Count > 0)
            {
                ISQLtabControl.Controls.RemoveAt(ISQLtabControl.Controls.Count - 1);
            }
        }

        /// <summary>
        /// Connect page set: the connect page plus SQL, output and status, without tpDB, which is
        /// added only after a successful connect.
        /// </summary>
        private void InitGlaosConnectPages()
        {
            RemoveAllTabs();
            ISQLtabControl.Controls.Add(tpGlaos);
            ISQLtabControl.Controls.Add(tpSQL);
            ISQLtabControl.Controls.Add(tpOutput);
            ISQLtabControl.Controls.Add(tpStatus);
            ISQLtabControl.SelectedIndex = 0;
        }

        private void cbCKFSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each new .ckf choice reloads the connect fields from that file.
            SelectCKF();
        }

        private void btConnectGlaosSrv_Click(object sender, System.EventArgs e)
        {
            // The caption is the server type's combo text followed by GlaosCaption.
            this.Text = cbServerType.Items[cbServerType.SelectedIndex] + MDLogger.GlaosCaption;
            // This cast relies on the combo index equalling the enum value, which holds because
            // the constructor adds the items in the enum's order.
            ActiveDBType = (DBType)cbServerType.SelectedIndex;
            // LoadDPF runs before connecting because it filters by the ActiveDBType just set, and
            // ConnectServerGlaos expands the tree it builds. The list is loaded even when the
            // connect then fails.
            LoadDPF();
            if (this.ConnectServerGlaos(ActiveDBType))
            {
                // Only on success is the connect page replaced by the database page.
                RemoveAllTabs();
                ISQLtabControl.Controls.Add(tpDB);
                ISQLtabControl.Controls.Add(tpSQL);
                ISQLtabControl.Controls.Add(tpOutput);
                ISQLtabControl.Controls.Add(tpStatus);
                ISQLtabControl.SelectedIndex = 0;
            }
        }

        private void btCancelConnect_Click(object sender, System.EventArgs e)
        {
            // When connected, Cancel returns to the database page set. Otherwise it closes the
            // form, which still asks for confirmation in mainForm_Closing.
            if (iosl != null)
            {
                RemoveAllTabs();
                ISQLtabControl.Controls.Add(tpDB);
                ISQLtabControl.Controls.Add(tpSQL);
                ISQLtabControl.Controls.Add(tpOutput);
                ISQLtabControl.Controls.Add(tpStatus);
                ISQLtabControl.SelectedIndex = 0;

            }
            else this.Close();
        }

        private void edGlaosConnectParam_TextChanged(object sender, System.EventArgs e)
        {
            // Shared TextChanged handler of the server, port and ID fields; Connect is enabled
            // only when all three are non-blank after trimming.
            btConnectGlaosSrv.Enabled =
                edServerName.Text.Trim() != "" &&
                    edClientID.Text.Trim() != "" &&
                    edSrvPort.Text.Trim() != "";

        }

        private void miClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void miConnectGlaos_Click(object sender, System.EventArgs e)
        {
            // Brings back the connect page set, so that the server or profile file can be changed.
            this.InitGlaosConnectPages();
        }

        private void miConfig_Click(object sender, System.EventArgs e)
        {
        }

        private void btClearLog_Click(object sender, System.EventArgs e)
        {
            LO.Clear();
        }

        private void btSaveLog_Click(object sender, System.EventArgs e)
        {
            LO.Save();
        }

        private void ISQLtabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // TabPages.IndexOf gives the SQL page's current position. On that page the toolbar
            // buttons and SQL menu follow tpSQL.Enabled.
            if (ISQLtabControl.SelectedIndex == ISQLtabControl.TabPages.IndexOf(tpSQL))
            {
                miSQL.Enabled = tpSQL.Enabled;
                tbb1RunSQL.Visible = tpSQL.Enabled;
                tbb3NextSQL.Visible = tpSQL.Enabled;
                tbb4Commit.Visible = tpSQL.Enabled;
                tbb5Rollback.Visible = tpSQL.Enabled;
            }
            else
            {
                // On every other page the SQL toolbar is hidden and the SQL menu disabled.
                tbb1RunSQL.Visible = false;
                tbb2PrevSQL.Visible = false;
                tbb3NextSQL.Visible = false;
                tbb4Commit.Visible = false;
                tbb5Rollback.Visible = false;
                miSQL.Enabled = false;
            }
            // Selecting Status refreshes the header and clears the details until Check Status is
            // pressed.
            if (ISQLtabControl.SelectedIndex == ISQLtabControl.TabPages.IndexOf(tpStatus))
            {
                this.IsGlaosConnected();
            }
        }

        private void SQLtoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Connects on demand; if that fails, no button does anything.
            if (iosl == null && !this.ConnectServerGlaos(ActiveDBType)) return;
            if (e.Button == tbb1RunSQL)
            {
                // An editor holding only whitespace sends nothing.
                if (edSQL.Text.Trim() != "")
                {
                    string status = "";
                    // SendSQLCommand fills l_DataSet and returns true on error. Next is enabled
                    // only after a run with no error.
                    bool Error = iosl.SendSQLCommand(edSQL.Text, ref l_DataSet, out status);
                    if (Error) LO.ErrorHasOccured("Run SQL");
                    else tbb3NextSQL.Enabled = true;
                    LO.Add(status);
                }
            }
            else if (e.Button == tbb2PrevSQL)
            {

            }
            else if (e.Button == tbb3NextSQL)
            {
                string status = "";
                // Fetches more rows into the same DataSet; Error is true on failure.
                bool Error = iosl.FetchSQL(ref l_DataSet, out status);
                if (Error) LO.ErrorHasOccured("Fetch");
                LO.Add(status);
            }
            else if (e.Button == tbb4Commit)
            {
                // The reply text is logged. Commit and rollback disable Next until another
                // statement runs without error.
                LO.Add(iosl.sendCommit());
                tbb3NextSQL.Enabled = false;
            }
            else if (e.Button == tbb5Rollback)
            {
                LO.Add(iosl.sendRollBack());
                tbb3NextSQL.Enabled = false;
            }
        }

        private void miCopy_Click(object sender, System.EventArgs e)
        {
            // Copies only the selection; with nothing selected, an empty string goes to the
            // clipboard.
            Clipboard.SetDataObject(edSQL.SelectedText);
        }

        private void miCut_Click(object sender, System.EventArgs e)
        {
            // Cut is a copy followed by clearing the selection.
            Clipboard.SetDataObject(edSQL.SelectedText);
            edSQL.SelectedText = "";
        }

        private void miPaste_Click(object sender, System.EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();

            // Determines whether the data is in a format you can use.
            if (iData.GetDataPresent(DataFormats.Text))
            {
                // Assigning SelectedText replaces the selection, or inserts at the caret when
                // nothing is selected.
                edSQL.SelectedText = (string)(iData.GetData(DataFormats.Text));
            }
        }

        private void miDelete_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "";
        }

        private void miSQLSelectAll_Click(object sender, System.EventArgs e)
        {
            // Focus is moved to the editor before selecting, so the selection appears in the
            // editor the user is working in.
            if (!edSQL.Focused) edSQL.Focus();
            edSQL.SelectAll();
        }

        private void miSelect01_Click(object sender, System.EventArgs e)
        {
            // Like every template item below, this assigns SelectedText, so the skeleton replaces
            // the selection or goes in at the caret, and the user fills in names and conditions.
            edSQL.SelectedText = "select * from ";
        }

        private void miSelect02_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "select * from " + " where ";
        }

        private void miSelect03_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "select " + " from " + " where ";
        }

        private void miSelect04_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "select * from rdb$" + " where ";
        }

        private void miCreate01_Click(object sender, System.EventArgs e)
        {
            // The two line breaks leave an empty line between the parentheses for the column list.
            edSQL.SelectedText = "create table" + " (" + "\r\n" + "\r\n" + ")";
        }

        private void miCreate02_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "create trigger" + " for";
        }

        private void miInsert01_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "insert into () values ()";
        }

        private void miInsert02_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "insert into" + " from" + " union";
        }

        private void miUpdate00_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "update" + " set" + " where";
        }

        private void miDelete00_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "delete" + " from" + " where";
        }

        private void miAlter01_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "alter" + " table" + " add" + " constraint";
        }

        private void miAlter02_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "alter" + " table";
        }

        private void miDropTable_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "drop" + " table";
        }

        private void miClauseGroupBy_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "group" + " by";
        }

        private void miClauseOrderBy_Click(object sender, System.EventArgs e)
        {
            edSQL.SelectedText = "order" + " by";
        }

        private void btDPFLogin_Click(object sender, System.EventArgs e)
        {
            // Same action as the Login item in the tree's context menu.
            this.LoginCurDPF();
        }

        private void btUpdateDBList_Click(object sender, EventArgs e)
        {
            // Same action as the Update item in the tree's context menu.
            this.UpdateDPF();
        }

        private void cmDBTreeView_Popup(object sender, EventArgs e)
        {
            // Login, Edit, Copy and Delete need a selected profile. New and Update don't, so their
            // state is left alone.
            if (GetSelectedDBNode() != null)
            {
                miDPFLogin.Enabled = true;
                miDPFChange.Enabled = true;
                miDPFCopy.Enabled = true;
                miDPFDelete.Enabled = true;
            }
            else
            {
                miDPFLogin.Enabled = false;
                miDPFChange.Enabled = false;
                miDPFCopy.Enabled = false;
                miDPFDelete.Enabled = false;
            }

        }

        private void miDPFLogin_Click(object sender, EventArgs e)
        {
            this.LoginCurDPF();
        }

        private void miDPFChange_Click(object sender, EventArgs e)
        {
            this.ChangeCurDPF();
        }

        private void miDPFCopy_Click(object sender, EventArgs e)
        {
            this.CopyCurDPF();
        }

        private void btDPFNew_Click(object sender, EventArgs e)
        {
            this.AppendNewDPF();
        }

        private void miDPFDelete_Click(object sender, EventArgs e)
        {
            this.DeleteCurDPF();
        }

        private void miDPFUpdate_Click(object sender, EventArgs e)
        {
            this.UpdateDPF();
        }

        private void btRetrieveStatus_Click(object sender, EventArgs e)
        {
            this.RetrieveStatus();
        }

        private void mainForm_Load(object sender, EventArgs e)
        {
            // Replaces the five pages added by the designer with the connect page set before the
            // form is shown.
            InitGlaosConnectPages();
        }

        private void mainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // "No" cancels the close. Any other answer disconnects from the server before the form
            // closes.
            if (DialogResult.No == MessageBox.Show("Do you wish to quit?", "Glaos", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
            {
                e.Cancel = true;
            }
            else
                this.Logout();
        }

        private void miSQLSaveScript_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = "";
            sfd.Filter = "SQL script files (*.sql)|*.sql|All files (*.*)|*.*";
            sfd.FilterIndex = 0;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (sfd.FileName != string.Empty)
                {
                    // CreateText creates the file or overwrites an existing one, and the editor
                    // text is written exactly as it stands.
                    using (StreamWriter sw = File.CreateText(sfd.FileName))
                    {
                        sw.Write(edSQL.Text);
                        sw.Close();
                    }
                }
            }
        }

        private void miSQLLoadScript_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = "";
            ofd.Filter = "SQL script files (*.sql)|*.sql|All files (*.*)|*.*";
            ofd.FilterIndex = 0;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileName != string.Empty)
                {
                    // A name typed in the dialog may not exist; that case calls DisplayErrMsg and
                    // leaves the editor unchanged.
                    if (!File.Exists(ofd.FileName))
                    {
                        LO.DisplayErrMsg(ofd.FileName, "File doesn't exist!");
                        return;
                    }
                    using (StreamReader sw = File.OpenText(ofd.FileName))
                    {
                        // Replaces the whole editor content with the file's text.
                        edSQL.Text = sw.ReadToEnd();
                        sw.Close();
                    }
                }
            }
        }

        private void cbServerType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each type writes its default port into edSrvPort, which fires the connect-field
            // check. SelectCKF sets the port after the type, so the file's port wins over these
            // defaults.
            picLogo.Image = ilLogoList.Images[cbServerType.SelectedIndex];
            if ( cbServerType.SelectedIndex == 0) 
            {   edSrvPort.Text = MDLogger.conport_IBFB;
                picLogo.Image = ilLogoList.Images[0];
            }
            else if (cbServerType.SelectedIndex == 1) 
            {   edSrvPort.Text = MDLogger.conport_MYSQL;
                picLogo.Image = ilLogoList.Images[1];
            }
            else if (cbServerType.SelectedIndex == 2) 
            { edSrvPort.Text = MDLogger.conport_MSSQL;
                picLogo.Image = ilLogoList.Images[2];
            }
        }

        private void miSQLInsertTemplate_Click(object sender, EventArgs e)
        {
            // Shows the editor's context menu at its top-left corner, so the templates can also be
            // reached from the SQL menu.
            cmSQLWizard.Show(this.edSQL , new Point(0,0));
        }

    }
}
