/*
 * Stand-in for the gateway server that the client reaches through IOSocketLayer. It listens on
 * three loopback ports, one for each server type it answers as (Interbase, MySQL, MSSQL), speaks
 * the client's protocol, and runs the SQL in SQLite: one database file per entry of the database
 * list in gateway.xml, in its data folder. Each client ID has one session on each port.
 *
 * Arguments: --port N (first port, default 37977; the next two follow), --settings FILE (default
 * gateway.xml beside the program), --data DIR (default data/ beside the program).
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;

namespace Gateway
{
    /// <summary>
    /// Serves each connection as one exchange: a mode byte, a two-byte reply, then a
    /// length-prefixed client ID that must match a CLIENT element. Mode 1 chains an XML command
    /// onto its client's session for that port, so a session's commands run one after another, and
    /// returns a 16-byte token at once. Mode 2 trades a token for up to 20 rows or the command's
    /// messages, or answers 3 while the command still runs, then issues a token for the next page.
    /// A session keeps its SQLite connection and a transaction begun at CONNECT and renewed after
    /// COMMIT or ROLLBACK.
    /// </summary>
    class Session
    {
        public string Client;
        public string TypeName;
        public Task Tail = Task.CompletedTask;
        public bool LoggedIn;
        public XElement Connect;
        public XElement Entry;
        public SqliteConnection Db;
        public SqliteTransaction Tx;

        public void Close()
        {
            if (Db == null) return;
            Db.Dispose();
            Db = null;
            Tx = null;
            Connect = null;
            Entry = null;
        }
    }

    class Result
    {
        public const int PageSize = 20;
        public volatile bool Ready;
        public List<XElement> Items = new List<XElement>();
        public List<string> Columns;
        public List<string[]> Rows;

        public XElement Render(int offset)
        {
            XElement reply = new XElement("REPLAY");
            if (Columns == null)
            {
                reply.Add(offset == 0 ? (object)Items : new XElement("TXT", "No more rows."));
                return reply;
            }
            foreach (string c in Columns)
                reply.Add(new XElement("FLD", c));
            foreach (string[] row in Rows.Skip(offset).Take(PageSize))
            {
                foreach (string v in row)
                    reply.Add(new XElement("VAL", v));
                reply.Add(new XElement("NL"));
            }
            if (offset >= Rows.Count)
                reply.Add(new XElement("TXT", "No more rows."));
            return reply;
        }
    }

    class Program
    {
        static readonly string[] TypeNames = { "Interbase", "MySQL", "MSSQL" };
        static XElement Settings;
        static string DataDir;
        static readonly ConcurrentDictionary<string, Session> Sessions = new ConcurrentDictionary<string, Session>();
        static readonly ConcurrentDictionary<string, KeyValuePair<Result, int>> Tokens = new ConcurrentDictionary<string, KeyValuePair<Result, int>>();

        static void Main(string[] args)
        {
            int port = 37977;
            string settings = Path.Combine(AppContext.BaseDirectory, "gateway.xml");
            DataDir = Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--settings": settings = args[i + 1]; break;
                    case "--data": DataDir = args[i + 1]; break;
                }
            }
            Settings = XElement.Load(settings);
            Directory.CreateDirectory(DataDir);
            foreach (XElement db in Settings.Element("DBLIST").Elements("DB"))
            {
                // SQLite takes an empty file for an empty database.
                string file = Path.Combine(DataDir, (string)db.Element("DBPATH"));
                if (!File.Exists(file)) File.Create(file).Dispose();
            }
            Task[] listeners = new Task[3];
            for (int t = 0; t < 3; t++)
                listeners[t] = Listen(port + t, t);
            Console.WriteLine("Gateway listening on 127.0.0.1 ports {0} (Interbase), {1} (MySQL), {2} (MSSQL); data in {3}", port, port + 1, port + 2, DataDir);
            Task.WaitAll(listeners);
        }

        static async Task Listen(int port, int type)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client, type));
            }
        }

        static byte[] Read(Stream s, int size)
        {
            byte[] buffer = new byte[size];
            s.ReadExactly(buffer, 0, size);
            return buffer;
        }

        static byte[] ReadSized(Stream s)
        {
            return Read(s, BinaryPrimitives.ReadInt32LittleEndian(Read(s, 4)));
        }

        static byte[] Sized(byte[] data)
        {
            byte[] block = new byte[4 + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(block, data.Length);
            data.CopyTo(block, 4);
            return block;
        }

        static byte[] NewToken(Result r, int offset)
        {
            byte[] token = RandomNumberGenerator.GetBytes(16);
            Tokens[Convert.ToHexString(token)] = new KeyValuePair<Result, int>(r, offset);
            return token;
        }

        static void Serve(TcpClient client, int type)
        {
            using (client)
            using (NetworkStream s = client.GetStream())
            {
                try
                {
                    int mode = s.ReadByte();
                    s.Write(new byte[] { (byte)(17 + type), 1 });
                    string id = Encoding.UTF8.GetString(ReadSized(s));
                    if (!Settings.Elements("CLIENT").Any(c => c.Value == id))
                    {
                        s.WriteByte(4);
                        return;
                    }
                    s.WriteByte(0);
                    if (mode == 1)
                    {
                        string cmd = Encoding.UTF8.GetString(ReadSized(s));
                        Session ses = Sessions.GetOrAdd(type + "/" + id, k => new Session { Client = id, TypeName = TypeNames[type] });
                        Result r = new Result();
                        lock (ses)
                            ses.Tail = ses.Tail.ContinueWith(_ => { Execute(ses, cmd, r); r.Ready = true; });
                        s.WriteByte(0);
                        s.Write(NewToken(r, 0));
                    }
                    else if (mode == 2)
                    {
                        KeyValuePair<Result, int> page;
                        string key = Convert.ToHexString(Read(s, 16));
                        if (!Tokens.TryGetValue(key, out page))
                        {
                            Result unknown = new Result { Ready = true };
                            unknown.Items.Add(new XElement("ERR", "Unknown result token."));
                            page = new KeyValuePair<Result, int>(unknown, 0);
                        }
                        if (!page.Key.Ready)
                        {
                            s.WriteByte(3);
                            return;
                        }
                        s.WriteByte(2);
                        s.Write(Sized(Encoding.UTF8.GetBytes(page.Key.Render(page.Value).ToString(SaveOptions.DisableFormatting))));
                        s.ReadByte();
                        Tokens.TryRemove(key, out page);
                        s.Write(NewToken(page.Key, page.Value + Result.PageSize));
                    }
                }
                catch (IOException)
                {
                    // The client went away; its command, if any, still runs.
                }
            }
        }

        static string Attr(XElement e, string name)
        {
            return e == null ? "" : (string)e.Attribute(name) ?? "";
        }

        static void Execute(Session ses, string text, Result r)
        {
            try
            {
                XElement cmd = XElement.Parse(text);
                string name = cmd.Name == "CMD" ? cmd.Value : cmd.Name.LocalName;
                if (name != "LOGIN" && !ses.LoggedIn)
                    throw new InvalidOperationException("No session: LOGIN first.");
                switch (name)
                {
                    case "LOGIN":
                        ses.Close();
                        ses.LoggedIn = true;
                        r.Items.Add(new XElement("TXT", "Hello " + ses.Client + ", this is the " + ses.TypeName + " gateway."));
                        break;
                    case "LOGOUT":
                        ses.Close();
                        ses.LoggedIn = false;
                        r.Items.Add(new XElement("TXT", "Bye " + ses.Client + "."));
                        break;
                    case "CONNECT":
                        string path = Attr(cmd, "DBNAME");
                        XElement entry = Settings.Element("DBLIST").Elements("DB").FirstOrDefault(d =>
                            Attr(d, "TYPE") == Attr(cmd, "DBTYPE") && (string)d.Element("DBPATH") == path);
                        if (entry == null)
                            throw new InvalidOperationException("No " + Attr(cmd, "DBTYPE") + " database " + path + " in the gateway's list.");
                        SqliteConnection db = new SqliteConnection(new SqliteConnectionStringBuilder {
                            DataSource = Path.Combine(DataDir, path), Mode = SqliteOpenMode.ReadWrite }.ToString());
                        db.Open();
                        ses.Close();
                        ses.Db = db;
                        ses.Tx = db.BeginTransaction(true);
                        ses.Connect = cmd;
                        ses.Entry = entry;
                        r.Items.Add(new XElement("TXT", "Connected to " + Attr(entry, "NAME") + " (" + path + ") as " + Attr(cmd, "USER") + "."));
                        break;
                    case "GETCPARAM":
                        r.Items.AddRange(new[] { new XElement("DBSERVER", Attr(ses.Connect, "DBSERVER")),
                            new XElement("DBNAME", Attr(ses.Connect, "DBNAME")),
                            new XElement("DBUSER", Attr(ses.Connect, "USER")),
                            new XElement("DBCON", ses.Db == null ? "0" : "1"),
                            new XElement("SQLDL", Attr(ses.Connect, "SQLDIALECT")),
                            new XElement("PORT", Attr(ses.Connect, "DBPORT")),
                            new XElement("OSAUT", Attr(ses.Connect, "OSAUT")),
                            new XElement("DBPARAM", ses.Db == null ? "" : "Engine: SQLite " + ses.Db.ServerVersion +
                                "\r\nEntry: " + Attr(ses.Entry, "NAME") + "\r\nFile: " + ses.Db.DataSource) });
                        break;
                    case "GETDBLIST":
                        // The file's UTF-8 bytes, one character for each.
                        r.Items.Add(new XElement("BIN", Encoding.Latin1.GetString(Encoding.UTF8.GetBytes(Settings.Element("DBLIST").ToString()))));
                        break;
                    case "SQL":
                        RunSQL(ses, cmd.Value, r);
                        break;
                    case "COMMIT":
                    case "ROLLBACK":
                        if (ses.Db == null)
                            throw new InvalidOperationException("No database open.");
                        if (name == "COMMIT") ses.Tx.Commit(); else ses.Tx.Rollback();
                        ses.Tx = ses.Db.BeginTransaction(true);
                        r.Items.Add(new XElement("TXT", name == "COMMIT" ? "Transaction committed." : "Transaction rolled back."));
                        break;
                    default:
                        throw new InvalidOperationException("Unknown command " + name + ".");
                }
            }
            catch (Exception e)
            {
                r.Items.Add(new XElement("ERR", e.Message));
            }
        }

        static void RunSQL(Session ses, string sql, Result r)
        {
            if (ses.Db == null)
                throw new InvalidOperationException("No database open: log in to a database first.");
            using (SqliteCommand q = ses.Db.CreateCommand())
            {
                q.Transaction = ses.Tx;
                q.CommandText = sql;
                using (SqliteDataReader rd = q.ExecuteReader())
                {
                    if (rd.FieldCount == 0)
                    {
                        rd.Close();
                        r.Items.Add(new XElement("TXT", Math.Max(rd.RecordsAffected, 0) + " rows changed."));
                        return;
                    }
                    List<string> columns = new List<string>();
                    for (int i = 0; i < rd.FieldCount; i++)
                        columns.Add(rd.GetName(i));
                    List<string[]> rows = new List<string[]>();
                    while (rd.Read())
                    {
                        string[] row = new string[rd.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = rd.IsDBNull(i) ? "" : Convert.ToString(rd.GetValue(i), CultureInfo.InvariantCulture);
                        rows.Add(row);
                    }
                    r.Rows = rows;
                    r.Columns = columns;
                }
            }
        }
    }
}
