/*
 * Integration tests that drive IOSocketLayer against a separately built gateway process, which
 * GatewayFixture starts once for the whole class. The fixture picks a base port whose next two
 * ports are also free, and each DBType is served at that base plus its integer value. Most tests
 * log in through InitConnection and then ConnectToDB, run SQL with SendSQLCommand and FetchSQL
 * into a one-table DataSet, and check the gateway's answers. The layer's flag-returning methods
 * return true on failure, so success is asserted with Assert.False. One test plays the server side
 * of the byte protocol by hand over a raw TcpListener.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TELDEREL.Tests
{
    /// <summary>
    /// Starts the gateway stand-in, as built beside the tests, on three free ports and an empty
    /// data folder, and stops it afterwards.
    /// </summary>
    public class GatewayFixture : IDisposable
    {
        /// <summary>
        /// Base port: the IBFB, MYSQL and MSSQL listeners sit at Port + 0, + 1 and + 2, matching
        /// how Layer adds (int)type.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// Random path under the temp folder, passed to the gateway with --data and deleted
        /// recursively in Dispose.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process gateway;

        public GatewayFixture()
        {
            // For a test assembly in tests/bin/Debug/net10.0, bin.Parent.Name is "Debug" and four
            // parents up is the folder holding tests, so the gateway is looked for in
            // stubs/gateway/bin/Debug/net10.0.
            DirectoryInfo bin = new DirectoryInfo(Path.GetDirectoryName(typeof(GatewayFixture).Assembly.Location));
            string dll = Path.Combine(bin.Parent.Parent.Parent.Parent.FullName, "stubs", "gateway", "bin", bin.Parent.Name, "net10.0", "Gateway.dll");
            Port = FreePorts();
            // Paths are quoted so folders with spaces reach the gateway as single arguments.
            ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " --data \"" + data + "\"");
            psi.UseShellExecute = false;
            // Standard output is redirected so the constructor can block until the gateway reports
            // that it is listening.
            psi.RedirectStandardOutput = true;
            gateway = Process.Start(psi);
            // Its first line comes once the ports are open.
            Assert.Contains("listening", gateway.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Asks the OS for a free loopback port by binding port 0, then binds the next two to show
        /// they are free as well. If either is taken, the SocketException is swallowed and the loop
        /// retries with a new port. For example, the OS gives 50000 and 50001 and 50002 are probed.
        /// All three listeners are released before returning, so the gateway can bind them.
        /// </summary>
        static int FreePorts()
        {
            while (true)
            {
                TcpListener first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                try
                {
                    TcpListener second = new TcpListener(IPAddress.Loopback, port + 1);
                    TcpListener third = new TcpListener(IPAddress.Loopback, port + 2);
                    second.Start();
                    third.Start();
                    second.Stop();
                    third.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // Runs on both the success and the retry path, so the first port is always
                    // released.
                    first.Stop();
                }
            }
        }

        public void Dispose()
        {
            // The process is waited on after Kill so it has exited before its data folder is
            // deleted.
            gateway.Kill();
            gateway.WaitForExit();
            Directory.Delete(data, true);
        }
    }

    /// <summary>
    /// One fixture per class means every test shares one gateway and its data, which is why each
    /// test creates its own table name.
    /// </summary>
    public class GatewayTests : IClassFixture<GatewayFixture>
    {
        readonly GatewayFixture gw;
        /// <summary>
        /// Logger writing into a TextBox that is on no form; tests never read it.
        /// </summary>
        readonly MDLogger LO = new MDLogger(new TextBox());

        public GatewayTests(GatewayFixture fixture)
        {
            gw = fixture;
        }

        /// <summary>
        /// The client id defaults to one the gateway accepts; a different id such as "stranger" is
        /// refused.
        /// </summary>
        IOSocketLayer Layer(DBType type, string client = "handheld-01")
        {
            return new IOSocketLayer(LO, "localhost", gw.Port + (int)type, client, null, null, null, type);
        }

        IOSocketLayer LoggedIn()
        {
            string text;
            return LoggedIn(out text);
        }

        /// <summary>
        /// Opens a new session on the IB listener and logs into ib.db as SYSDBA with dialect 3.
        /// Each call starts a separate session, which the rollback test uses to check from a fresh
        /// login what was committed. text returns the login answer.
        /// </summary>
        IOSocketLayer LoggedIn(out string text)
        {
            IOSocketLayer iosl = Layer(DBType.IBFB);
            Assert.False(iosl.InitConnection(out text));
            DPFItem db = new DPFItem();
            db.DBTYPE = "IB";
            db.DBHOST = "localhost";
            db.DBPATH = "ib.db";
            db.USER = "SYSDBA";
            db.IBSQLDIALECT = "3";
            Assert.False(iosl.ConnectToDB(db, out text), text);
            return iosl;
        }

        /// <summary>
        /// Query results are read from the first table of this set.
        /// </summary>
        static DataSet NewDataSet()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(new DataTable("ISQL"));
            return ds;
        }

        /// <summary>
        /// Fails the test if the command reports failure, using the gateway's text as the assertion
        /// message, and otherwise returns that text.
        /// </summary>
        static string Run(IOSocketLayer iosl, string sql, DataSet ds = null)
        {
            string text;
            if (ds == null) ds = NewDataSet();
            Assert.False(iosl.SendSQLCommand(sql, ref ds, out text), text);
            return text;
        }

        [Fact]
        public void ConnectGreetsOnEachServerType()
        {
            // DBType values 0, 1 and 2 correspond in order to these names in the greeting.
            string[] names = { "Interbase", "MySQL", "MSSQL" };
            for (int type = 0; type < names.Length; type++)
            {
                string text;
                Assert.False(Layer((DBType)type).InitConnection(out text));
                Assert.Contains("handheld-01", text);
                Assert.Contains(names[type], text);
            }
        }

        [Fact]
        public void UpdateListDownloadsTheGatewaysDatabases()
        {
            using (mainForm f = new mainForm())
            {
                // The test overwrites the database list file with the gateway's copy, so the
                // original contents are saved here and written back in finally.
                string saved = File.ReadAllText(f.dpfFilename);
                try
                {
                    IOSocketLayer iosl = Layer(DBType.MSSQL);
                    string text;
                    Assert.False(iosl.InitConnection(out text));
                    Assert.False(iosl.DownloadDPF(f.dpfFilename, out text));
                    // The private active type is set to MSSQL before LoadDPF; the tree then shows
                    // the MSSQL entry and DPFHideItems holds two items.
                    typeof(mainForm).GetField("ActiveDBType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(f, DBType.MSSQL);
                    MainFormTests.Call(f, "LoadDPF");
                    TreeNode ms = ((TreeView)MainFormTests.Get(f, "tvDBList")).Nodes[0].Nodes[0];
                    Assert.Equal("MSSQL demo", ms.Text);
                    Assert.Equal("ms.db", ms.Nodes[1].Nodes[0].Text);
                    Assert.Equal(2, ((System.Collections.ArrayList)MainFormTests.Get(f, "DPFHideItems")).Count);

                    // Each character of a BIN node is one byte of the file.
                    CmdDecoder dec = new CmdDecoder(LO);
                    // The two character references decode to the characters U+00C3 and U+00A9, and
                    // the file must hold exactly the bytes C3 A9 rather than a UTF-8 encoding of
                    // those characters, which would take four bytes.
                    dec.LoadCMD("<REPLAY><BIN>&#xC3;&#xA9;</BIN></REPLAY>");
                    Assert.False(dec.DecodeToFile(f.dpfFilename, out text));
                    Assert.Equal(new byte[] { 0xC3, 0xA9 }, File.ReadAllBytes(f.dpfFilename));
                }
                finally
                {
                    File.WriteAllText(f.dpfFilename, saved);
                }
            }
        }

        [Fact]
        public void LoginOpensTheDatabase()
        {
            string text;
            LoggedIn(out text);
            Assert.Contains("Connected", text);
        }

        [Fact]
        public void RunSqlFillsTheFirstPage()
        {
            IOSocketLayer iosl = LoggedIn();
            Run(iosl, "create table run_t(id integer, name text)");
            // The recursive query yields i = 1 through 25, so 25 rows are inserted.
            Assert.Contains("25 rows", Run(iosl, "with recursive c(i) as (select 1 union all select i+1 from c where i<25) insert into run_t select i, 'n' || i from c"));
            DataSet ds = NewDataSet();
            // Only a first page of 20 rows comes back, so row index 19 is id 20 with name "n20".
            // Values arrive as strings.
            Assert.StartsWith("Added 20 rows.", Run(iosl, "select id, name from run_t order by id", ds));
            Assert.Equal(2, ds.Tables[0].Columns.Count);
            Assert.Equal("name", ds.Tables[0].Columns[1].ColumnName);
            Assert.Equal("n20", ds.Tables[0].Rows[19][1]);
            // The same DataSet is filled again; the first ordered row pairs r.id 1 with t.id 2, so
            // column 1 of row 0 reads "2".
            Run(iosl, "select r.id, t.id from run_t r join run_t t on t.id = r.id + 1 order by r.id", ds);
            Assert.Equal("2", ds.Tables[0].Rows[0][1]);
        }

        [Fact]
        public void NextGivesTheFollowingRows()
        {
            IOSocketLayer iosl = LoggedIn();
            Run(iosl, "create table next_t(id integer)");
            // 23 rows are inserted: one full page of 20 plus 3 more.
            Run(iosl, "with recursive c(i) as (select 1 union all select i+1 from c where i<23) insert into next_t select i from c");
            DataSet ds = NewDataSet();
            Run(iosl, "select id from next_t order by id", ds);
            string text;
            // Each fetch replaces the table's rows rather than appending, so this page holds rows
            // 21 to 23, three in all.
            Assert.False(iosl.FetchSQL(ref ds, out text), text);
            Assert.Equal(3, ds.Tables[0].Rows.Count);
            Assert.Equal("21", ds.Tables[0].Rows[0][0]);
            // A fetch past the end leaves the table empty and reports success with a "No more
            // rows" text.
            Assert.False(iosl.FetchSQL(ref ds, out text), text);
            Assert.Empty(ds.Tables[0].Rows.Cast<DataRow>());
            Assert.Contains("No more rows", text);
        }

        [Fact]
        public void RollbackDropsAndCommitKeepsAnInsert()
        {
            IOSocketLayer iosl = LoggedIn();
            Run(iosl, "create table tx_t(id integer)");
            // The create is committed first so the rollback below undoes only the insert.
            iosl.sendCommit();
            Run(iosl, "insert into tx_t values (1)");
            Assert.Contains("rolled back", iosl.sendRollBack());
            DataSet ds = NewDataSet();
            Run(iosl, "select id from tx_t", ds);
            Assert.Empty(ds.Tables[0].Rows.Cast<DataRow>());
            Run(iosl, "insert into tx_t values (2)");
            Assert.Contains("committed", iosl.sendCommit());

            // A new session sees only the committed insert, and Single proves exactly one row
            // exists.
            iosl = LoggedIn();
            Run(iosl, "select id from tx_t", ds);
            Assert.Equal("2", ds.Tables[0].Rows.Cast<DataRow>().Single()[0]);
        }

        [Fact]
        public void CheckStatusReportsTheOpenDatabase()
        {
            IOSocketLayer iosl = LoggedIn();
            string text;
            Assert.False(iosl.RetrieveStatus(out text), text);
            Assert.True(iosl.DBConnected);
            // The server is reported as the login host followed by a colon.
            Assert.Equal("localhost:", iosl.DBServer);
            Assert.Equal("ib.db", iosl.DBDBName);
            Assert.Equal("SYSDBA", iosl.DBUser);
            Assert.Equal("3", iosl.DBSQLDialect);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            IOSocketLayer iosl = LoggedIn();
            iosl.Disconnect();
            string text;
            // After Disconnect, the status request reports failure and its text mentions LOGIN.
            Assert.True(iosl.RetrieveStatus(out text));
            Assert.False(iosl.DBConnected);
            Assert.Contains("LOGIN", text);
        }

        /// <summary>
        /// SendData reports refusals by throwing, not through a flag.
        /// </summary>
        [Fact]
        public void SendDataRefusesUnknownClientAndWrongServerType()
        {
            byte[] login = Encoding.UTF8.GetBytes("<CMD>LOGIN</CMD>");
            Exception e = Assert.ThrowsAny<Exception>(() => Layer(DBType.IBFB, "stranger").SendData(login));
            Assert.Contains("Authentication failed", e.Message);
            // A MYSQL layer aimed at the base port reaches the IB listener, which rejects the
            // mismatched type.
            IOSocketLayer wrong = new IOSocketLayer(LO, "localhost", gw.Port, "handheld-01", null, null, null, DBType.MYSQL);
            e = Assert.ThrowsAny<Exception>(() => wrong.SendData(login));
            Assert.Contains("MYSQL expected", e.Message);
        }

        [Fact]
        public void NotReadyAnswerClosesTheConnection()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                IOSocketLayer iosl = new IOSocketLayer(LO, "localhost", ((IPEndPoint)server.LocalEndpoint).Port, "handheld-01", null, null, null, DBType.IBFB);
                // ReceiveData sends CmdID to the server, so a 16-byte id is set through reflection
                // before the call.
                typeof(IOSocketLayer).GetField("CmdID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(iosl, new byte[16]);
                // ReceiveData blocks on the socket while this thread answers as the server, so it
                // runs on a worker task and Record.Exception captures what it throws.
                System.Threading.Tasks.Task<Exception> receive = System.Threading.Tasks.Task.Run(() => Record.Exception(() => iosl.ReceiveData()));
                using (Socket s = server.AcceptSocket())
                using (NetworkStream ns = new NetworkStream(s))
                {
                    // The timeout keeps a protocol mismatch from hanging the test.
                    ns.ReadTimeout = 5000;
                    BinaryReader r = new BinaryReader(ns);
                    Assert.Equal(IOSocketLayer.SR_DATA, r.ReadByte());
                    s.Send(new byte[] { IOSocketLayer.SR_GLAOS_IB, IOSocketLayer.SR_IDENTIFY_YS });
                    // The client sends a block prefixed by a little-endian Int32 length, which
                    // BinaryReader reads before skipping the block.
                    r.ReadBytes(r.ReadInt32());
                    s.Send(new byte[] { IOSocketLayer.SR_OK });
                    r.ReadBytes(16);
                    // After the 16-byte id, a not-ready answer must make the client throw and
                    // close the socket, so the next read sees end of stream (-1).
                    s.Send(new byte[] { IOSocketLayer.SR_DATANOTREADY });
                    Assert.Contains("not ready", receive.Result.Message);
                    Assert.Equal(-1, ns.ReadByte());
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void RefusedSqlAnswersError()
        {
            IOSocketLayer iosl = LoggedIn();
            DataSet ds = NewDataSet();
            string text;
            // A failed statement returns true, with ERROR and the database's own message in text.
            Assert.True(iosl.SendSQLCommand("select * from nowhere", ref ds, out text));
            Assert.Contains("ERROR", text);
            Assert.Contains("no such table", text);
        }

        [Fact]
        public void LoginToAPathNotInTheListFails()
        {
            IOSocketLayer iosl = Layer(DBType.IBFB);
            string text;
            Assert.False(iosl.InitConnection(out text));
            DPFItem db = new DPFItem();
            db.DBTYPE = "IB";
            db.DBPATH = "other.db";
            // Logging into a path the gateway does not list fails with ERROR, yet the status
            // request still succeeds and shows no open database.
            Assert.True(iosl.ConnectToDB(db, out text));
            Assert.Contains("ERROR", text);
            Assert.False(iosl.RetrieveStatus(out text));
            Assert.False(iosl.DBConnected);

            // So does any login once the gateway is gone.
            db.DBPATH = "ib.db";
            bool failed = false;
            // With no listener on the port, the connect attempt shows message boxes, which
            // ClosingDialogs closes so the call can return its failure flag.
            MainFormTests.ClosingDialogs(() => failed = new IOSocketLayer(LO, "localhost", MainFormTests.ClosedPort(), "handheld-01", null, null, null, DBType.IBFB).ConnectToDB(db, out text));
            Assert.True(failed);
        }
    }
}
