/*
 * UI tests for mainForm that reach private fields and methods through the reflection helpers Get
 * and Call, which GatewayTests also uses. ClosedPort and ClosingDialogs let connection code that
 * would block on a modal dialog run to its result. Tests read the configuration files beside the
 * application, TELDEREL.ckf and the database list file, and rewrite them in place. The original
 * contents are restored in finally blocks so later tests see the same files.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using Xunit;

namespace TELDEREL.Tests
{
    public class MainFormTests
    {
        internal static object Get(object o, string name)
        {
            // Only private or internal instance fields are found; an unknown name makes GetField
            // return null, and the call then throws NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            // args must match the method's parameters. An exception thrown inside the method
            // surfaces wrapped in TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        internal static int ClosedPort()
        {
            // The OS hands out a free port, which is released at once, so a connect to it is
            // normally refused.
            System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            return ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
        }

        /// <summary>
        /// Runs an action that shows message boxes, closing each from a timer in its modal loop.
        /// </summary>
        internal static void ClosingDialogs(Action act)
        {
            // A Windows Forms timer ticks through the UI thread's message loop, which a modal
            // dialog keeps pumping, so every 100 ms it closes each modal form while act is still
            // blocked. The forms are copied with ToArray because closing one changes OpenForms
            // during enumeration. Disposing the timer after act stops the ticks.
            using (Timer t = new Timer())
            {
                t.Interval = 100;
                t.Tick += delegate { foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal).ToArray()) d.Close(); };
                t.Start();
                act();
            }
        }

        [Fact]
        public void StartFillsConnectionFromCkf()
        {
            using (mainForm f = new mainForm())
            {
                Assert.Equal("TELDEREL.ckf", ((ComboBox)Get(f, "cbCKFSelector")).Text);
                Assert.Equal("127.0.0.1", ((TextBox)Get(f, "edServerName")).Text);
                Assert.Equal("37977", ((TextBox)Get(f, "edSrvPort")).Text);
                Assert.Equal("handheld-01", ((TextBox)Get(f, "edClientID")).Text);
                Assert.Equal("Interbase", ((ComboBox)Get(f, "cbServerType")).Text);
                Assert.True(((Button)Get(f, "btConnectGlaosSrv")).Enabled);
            }

            // The same settings file is then edited so its type is OR; the server-type box still
            // shows Interbase.
            string ckf = Path.Combine(mainForm.StartupDirectory, "TELDEREL.ckf");
            string saved = File.ReadAllText(ckf);
            try
            {
                File.WriteAllText(ckf, saved.Replace("<TYPE>IB</TYPE>", "<TYPE>OR</TYPE>"));
                using (mainForm f = new mainForm())
                    Assert.Equal("Interbase", ((ComboBox)Get(f, "cbServerType")).Text);
            }
            finally
            {
                File.WriteAllText(ckf, saved);
            }
        }

        [Fact]
        public void ConnectFailureLeavesClientUnconnected()
        {
            using (mainForm f = new mainForm())
            {
                // Both a non-numeric port and a port with no listener must fail the connect.
                foreach (string port in new[] { "abc", ClosedPort().ToString() })
                {
                    ((TextBox)Get(f, "edSrvPort")).Text = port;
                    object connected = null;
                    ClosingDialogs(() => connected = Call(f, "ConnectServerGlaos", DBType.IBFB));
                    // Call returns the boxed bool, so the comparison is against false as an
                    // object.
                    Assert.Equal(false, connected);
                    Assert.Null(Get(f, "iosl"));
                }
            }
        }

        [Fact]
        public void DatabaseListLoadsSavesAndDeletes()
        {
            using (mainForm f = new mainForm())
            {
                string saved = File.ReadAllText(f.dpfFilename);
                try
                {
                    // Three entries, one each for IB, MY and MS. With the default Interbase type
                    // active, the tree shows only the IB entry, and DPFHideItems holds two items.
                    File.WriteAllText(f.dpfFilename, "<DBLIST>" +
                        "<DB NAME=\"ibdb\" TYPE=\"IB\"><DBHOST>h1</DBHOST><DBPATH>/db/ib.gdb</DBPATH><USER>SYSDBA</USER><PSSW>pw</PSSW><ROLE>r</ROLE><SQLDIALECT>3</SQLDIALECT><DEFCHARSET>WIN1250</DEFCHARSET></DB>" +
                        "<DB NAME=\"mydb\" TYPE=\"MY\"><DBHOST>h2</DBHOST><DBPATH>shop</DBPATH><USER>root</USER><PORT>3306</PORT></DB>" +
                        "<DB NAME=\"msdb\" TYPE=\"MS\"><DBHOST>h3</DBHOST><DBPATH>sales</DBPATH><OSAUT>Yes</OSAUT></DB>" +
                        "</DBLIST>");
                    Call(f, "LoadDPF");
                    TreeView tv = (TreeView)Get(f, "tvDBList");
                    Assert.Single(tv.Nodes[0].Nodes);
                    TreeNode ib = tv.Nodes[0].Nodes[0];
                    Assert.Equal("ibdb", ib.Text);
                    // Child positions of an entry node: 1 holds the path, 6 the charset and 7 the
                    // type's display name.
                    Assert.Equal("/db/ib.gdb", ib.Nodes[1].Nodes[0].Text);
                    Assert.Equal("WIN1250", ib.Nodes[6].Nodes[0].Text);
                    Assert.Equal("Interbase", ib.Nodes[7].Nodes[0].Text);
                    Assert.Equal(2, ((System.Collections.ArrayList)Get(f, "DPFHideItems")).Count);

                    // The saved file must still hold all three entries, including the two hidden
                    // from the tree, with their type-specific fields intact.
                    Call(f, "SaveDPF");
                    XmlDocument doc = new XmlDocument();
                    doc.Load(f.dpfFilename);
                    Assert.Equal(3, doc.SelectNodes("/DBLIST/DB").Count);
                    Assert.Equal("3306", doc.SelectSingleNode("/DBLIST/DB[@NAME='mydb' and @TYPE='MY']/PORT").InnerText);
                    Assert.Equal("Yes", doc.SelectSingleNode("/DBLIST/DB[@NAME='msdb' and @TYPE='MS']/OSAUT").InnerText);
                    XmlNode ibn = doc.SelectSingleNode("/DBLIST/DB[@NAME='ibdb' and @TYPE='IB']");
                    Assert.Equal("h1|/db/ib.gdb|SYSDBA|pw|r|3|WIN1250", string.Join("|",
                        new[] { "DBHOST", "DBPATH", "USER", "PSSW", "ROLE", "SQLDIALECT", "DEFCHARSET" }
                        .Select(n => ibn.SelectSingleNode(n).InnerText)));

                    // Selecting a value leaf deep under the IB entry is enough for DeleteCurDPF to
                    // remove the whole entry from the file.
                    tv.SelectedNode = ib.Nodes[2].Nodes[0];
                    Call(f, "DeleteCurDPF");
                    doc.Load(f.dpfFilename);
                    Assert.Null(doc.SelectSingleNode("/DBLIST/DB[@NAME='ibdb']"));
                    Assert.Equal(2, doc.SelectNodes("/DBLIST/DB").Count);
                }
                finally
                {
                    File.WriteAllText(f.dpfFilename, saved);
                }
            }
        }

        [Fact]
        public void ParameterDialogsGiveFieldsBack()
        {
            DPFItem rec = new DPFItem();
            rec.DBTYPE = "IB"; rec.DBNAME = "n"; rec.DBHOST = "h"; rec.DBPATH = "p"; rec.USER = "u"; rec.PSSW = "w";
            rec.IBROLE = "r"; rec.IBSQLDIALECT = "3"; rec.IBDEFCHARSET = "WIN1251"; rec.MYDBPORT = "3306"; rec.MSOSAUT = "Yes";

            DPFItem ib = new DPFItem();
            // Each dialog returns the shared fields plus only its own type's fields; DBTYPE comes
            // back empty from all three.
            new dbIBParamChanger(rec).GetResult(ref ib);
            Assert.Equal("|n|h|p|u|w|r|3|WIN1251||", Join(ib));

            DPFItem my = new DPFItem();
            new dbMyParamChanger(rec).GetResult(ref my);
            Assert.Equal("|n|h|p|u|w||||3306|", Join(my));

            DPFItem ms = new DPFItem();
            new dbMSParamChanger(rec).GetResult(ref ms);
            Assert.Equal("|n|h|p|u|w|||||Yes", Join(ms));
        }

        static string Join(DPFItem d)
        {
            // Field order for comparison: type, name, host, path, user, password, role, dialect,
            // charset, MySQL port, OS authentication.
            return string.Join("|", d.DBTYPE, d.DBNAME, d.DBHOST, d.DBPATH, d.USER, d.PSSW,
                d.IBROLE, d.IBSQLDIALECT, d.IBDEFCHARSET, d.MYDBPORT, d.MSOSAUT);
        }

        [Fact]
        public void SqlTemplateFillsEditorAndLogClears()
        {
            using (mainForm f = new mainForm())
            {
                Call(f, "miSelect02_Click", f, EventArgs.Empty);
                // The template leaves two spaces where the table name goes.
                Assert.Equal("select * from  where ", ((TextBox)Get(f, "edSQL")).Text);

                ((MDLogger)Get(f, "LO")).Add("some output");
                TextBox log = (TextBox)Get(f, "edOutLog");
                Assert.Contains("some output", log.Text);
                Call(f, "btClearLog_Click", f, EventArgs.Empty);
                Assert.Equal("", log.Text);
            }
        }
    }
}
