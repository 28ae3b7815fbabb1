// Stand-in for SQL Server, which can't be had here: a TDS 7.4 server on loopback that SqlClient connects to.
// It answers PRELOGIN (no encryption), LOGIN7 (the logins it is given; the database is the login's Initial
// Catalog, one SQLite file each in the data folder), SQL batches, RPC calls of sp_executesql and the connection
// reset of pooled connections, and runs the statements through TSqlEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Accepts TCP clients on loopback, each served on its own background thread, and reassembles
    /// their TDS packets into messages that are dispatched by type. A prelogin gets a fixed reply.
    /// LOGIN7 checks the given logins and opens a session on a SQLite database, which is created
    /// from the scripts on first use and cached in a dictionary shared under a lock. Batches and
    /// sp_executesql RPCs run through TSqlEngine, and TdsWriter turns their results into tokens
    /// that are split into packets of the negotiated size. A request sent before a successful login
    /// closes the connection.
    /// </summary>
    public class TdsServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string strDataPath;
        private readonly string strScriptPath;
        private readonly Dictionary<string, string> logins;
        private readonly Dictionary<string, Database> databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        // strScriptPath holds Schema.sql and the sample data of each database (DB1.sql, …); port 0 takes a free port
        public TdsServer(int intPort, string strDataPath, string strScriptPath, Dictionary<string, string> logins)
        {
            this.strDataPath = strDataPath;
            this.strScriptPath = strScriptPath;
            this.logins = new Dictionary<string, string>(logins, StringComparer.OrdinalIgnoreCase);
            Directory.CreateDirectory(strDataPath);
            // The listener binds to loopback only, unlike SQL Server, which can listen on every
            // interface.
            listener = new TcpListener(IPAddress.Loopback, intPort);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            int intPort = 1433;
            string strData = "data";
            Dictionary<string, string> logins = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") intPort = int.Parse(args[i + 1]);
                else if (args[i] == "--data") strData = args[i + 1];
                else if (args[i] == "--login") logins[args[i + 1].Split(':')[0]] = args[i + 1].Substring(args[i + 1].IndexOf(':') + 1);
            }
            TdsServer server = new TdsServer(intPort, strData, AppDomain.CurrentDomain.BaseDirectory, logins);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port + " with data in " + Path.GetFullPath(strData));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() { listener.Stop(); }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // The database that a login names: its file, made from the schema and its sample data when missing
        private Database GetDatabase(string strName)
        {
            lock (databases)
            {
                if (databases.TryGetValue(strName, out Database db)) return db;
                if (strName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || strName.Contains("..")) return null;
                string strPath = Path.Combine(strDataPath, strName + ".sqlite");
                string strSample = Path.Combine(strScriptPath, strName + ".sql");
                if (!File.Exists(strPath))
                {
                    if (!File.Exists(strSample)) return null;
                    TSqlEngine.Create(strPath, Path.Combine(strScriptPath, "Schema.sql"), strSample);
                }
                db = new Database { Name = strName, Path = strPath };
                databases[strName] = db;
                return db;
            }
        }

        #region Connection

        private class Connection
        {
            public NetworkStream Stream;
            public int PacketSize = 4096;
            public Session Session;
        }

        private void Serve(TcpClient client)
        {
            Connection con = new Connection { Stream = client.GetStream() };
            try
            {
                while (true)
                {
                    byte[] message = ReadMessage(con.Stream, out byte type, out byte status);
                    if (message == null) break;
                    if (type == 0x12) Send(con, PreLoginResponse());
                    else if (type == 0x10)
                    {
                        if (!Login(con, message)) break;
                    }
                    else if (con.Session == null) break;
                    else if (type == 0x01 || type == 0x03)
                    {
                        TdsWriter w = new TdsWriter();
                        if ((status & 0x18) != 0)
                        {
                            con.Session.Reset();
                            w.EnvChange(18, new byte[0], new byte[0]);
                        }
                        if (type == 0x01) Batch(con, message, w);
                        else Rpc(con, message, w);
                        Send(con, w);
                    }
                    else if (type == 0x06)
                    {
                        TdsWriter w = new TdsWriter();
                        w.Done(0x20, 0, 0, 0xFD);
                        Send(con, w);
                    }
                    else break;
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                con.Session?.Dispose();
                client.Close();
            }
        }

        private static byte[] ReadMessage(Stream s, out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            status = 0;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadExactly(s, header, 8)) return null;
                type = header[0];
                status |= header[1];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadExactly(s, body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private static bool ReadExactly(Stream s, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private static void Send(Connection con, TdsWriter w)
        {
            byte[] data = w.ToArray();
            int max = con.PacketSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - offset);
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // Bytes 4 and 5 are left at zero, so no SPID is sent, whereas SQL Server puts the
                // session's SPID there.
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, n);
                con.Stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
        }

        #endregion

        #region Login

        private static TdsWriter PreLoginResponse()
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS, then the terminator
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            TdsWriter w = new TdsWriter();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte((byte)i);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte(0); w.Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] option in options) w.Bytes(option);
            return w;
        }

        private bool Login(Connection con, byte[] login)
        {
            string Field(int at, bool bPassword = false)
            {
                int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2) * 2;
                byte[] text = new byte[length];
                Array.Copy(login, offset, text, 0, length);
                if (bPassword)
                    for (int i = 0; i < text.Length; i++)
                    {
                        int b = text[i] ^ 0xA5;
                        text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                    }
                return Encoding.Unicode.GetString(text);
            }
            // Only the packet size, user, password and database are read from LOGIN7. The client's
            // TDS version, host, application and language are ignored here, while SQL Server uses
            // them.
            int intPacketSize = BitConverter.ToInt32(login, 8);
            string strUser = Field(40), strPassword = Field(44, true), strDatabase = Field(68);
            TdsWriter w = new TdsWriter();
            Database db = null;
            if (!logins.TryGetValue(strUser, out string strExpected) || strExpected != strPassword)
                w.Error(18456, 14, 1, "Login failed for user '" + strUser + "'.");
            else if ((db = GetDatabase(strDatabase == "" ? "master" : strDatabase)) == null)
            {
                w.Error(4060, 11, 1, "Cannot open database \"" + strDatabase + "\" requested by the login. The login failed.");
                w.Error(18456, 14, 1, "Login failed for user '" + strUser + "'.");
            }
            if (db == null)
            {
                w.Done(0x02, 0, 0, 0xFD);
                Send(con, w);
                return false;
            }
            con.Session = TSqlEngine.Open(db);
            if (intPacketSize >= 512 && intPacketSize <= 32767) con.PacketSize = intPacketSize;
            w.EnvChange(1, Encoding.Unicode.GetBytes(db.Name), Encoding.Unicode.GetBytes("master"), true);
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.EnvChange(4, Encoding.Unicode.GetBytes(con.PacketSize.ToString()), Encoding.Unicode.GetBytes("4096"), true);
            w.LoginAck();
            w.Done(0, 0, 0, 0xFD);
            Send(con, w);
            return true;
        }

        #endregion

        #region Requests

        private static int SkipHeaders(byte[] message)
        {
            // ALL_HEADERS: its length comes first and counts itself
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        private void Batch(Connection con, byte[] message, TdsWriter w)
        {
            int start = SkipHeaders(message);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            Answer(con, sql, null, w, false);
        }

        private void Rpc(Connection con, byte[] message, TdsWriter w)
        {
            TdsReader r = new TdsReader(message, SkipHeaders(message));
            ushort nameLength = r.UShort();
            string strProc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
            r.UShort();
            if (!strProc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                w.Error(2812, 16, 62, "Could not find stored procedure '" + strProc + "'.");
                w.Done(0x02, 0, 0, 0xFE);
                return;
            }
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string strName = r.Chars(r.Byte());
                r.Byte();
                parameters.Add(new KeyValuePair<string, object>(strName, r.Value()));
            }
            string sql = Convert.ToString(parameters[0].Value);
            Answer(con, sql, parameters.Skip(2).ToDictionary(p => p.Key, p => p.Value), w, true);
        }

        private void Answer(Connection con, string sql, Dictionary<string, object> parameters, TdsWriter w, bool bRpc)
        {
            byte doneToken = bRpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                List<StatementResult> results = TSqlEngine.Run(con.Session, sql, parameters);
                for (int i = 0; i < results.Count; i++)
                {
                    StatementResult result = results[i];
                    if (result.Columns != null) w.Result(result);
                    ushort status = (ushort)((result.RowCount >= 0 ? 0x10 : 0) | (bRpc || i < results.Count - 1 ? 0x01 : 0));
                    w.Done(status, result.Command, result.RowCount < 0 ? 0 : result.RowCount, doneToken);
                }
                if (results.Count == 0 && !bRpc) w.Done(0, 0, 0, 0xFD);
            }
            catch (SqlError ex)
            {
                // Every engine error is sent with severity 16, whereas SQL Server gives each error
                // its own severity. Any other exception is reported as error 50000.
                w.Error(ex.Number, 16, 1, ex.Message);
                w.Done(0x02, 0, 0, doneToken);
            }
            catch (Exception ex)
            {
                w.Error(50000, 16, 1, ex.Message);
                w.Done(0x02, 0, 0, doneToken);
            }
            if (bRpc)
            {
                w.Byte(0x79);
                w.Int(0);
                w.Done(0, 0xE0, 0, 0xFE);
            }
        }

        #endregion
    }

    // Reads the parameters of an RPC request
    public class TdsReader
    {
        private readonly byte[] data;
        private int at;

        public TdsReader(byte[] data, int at) { this.data = data; this.at = at; }

        public bool End { get { return at >= data.Length; } }
        public byte Byte() { return data[at++]; }
        public ushort UShort() { at += 2; return BitConverter.ToUInt16(data, at - 2); }
        public byte[] Take(int n) { byte[] b = new byte[n]; Array.Copy(data, at, b, 0, n); at += n; return b; }
        public string Chars(int n) { return Encoding.Unicode.GetString(Take(n * 2)); }

        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:   // INTN, BITN, FLTN, DATETIMN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        byte[] b = Take(n);
                        if (type == 0x68) return b[0] != 0;
                        if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                        if (type == 0x6F)
                            return n == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
                        return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                    }
                case 0x30: case 0x34: case 0x38: case 0x7F:   // INT1, INT2, INT4, INT8
                    {
                        int n = type == 0x30 ? 1 : type == 0x34 ? 2 : type == 0x38 ? 4 : 8;
                        byte[] b = Take(n);
                        return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR, NCHAR, VARCHAR, CHAR
                    {
                        bool bUnicode = type == 0xE7 || type == 0xEF;
                        ushort maxLength = UShort();
                        Take(5);
                        byte[] text;
                        if (maxLength == 0xFFFF)
                        {
                            if (BitConverter.ToUInt64(Take(8), 0) == ulong.MaxValue) return null;
                            MemoryStream chunks = new MemoryStream();
                            int n;
                            while ((n = BitConverter.ToInt32(Take(4), 0)) > 0) chunks.Write(Take(n), 0, n);
                            text = chunks.ToArray();
                        }
                        else
                        {
                            ushort n = UShort();
                            if (n == 0xFFFF) return null;
                            text = Take(n);
                        }
                        return bUnicode ? Encoding.Unicode.GetString(text) : Encoding.Default.GetString(text);
                    }
                case 0x63: case 0x23:                          // NTEXT, TEXT
                    {
                        at += 4;
                        Take(5);
                        Take(Byte());
                        int n = BitConverter.ToInt32(Take(4), 0);
                        if (n < 0) return null;
                        return type == 0x63 ? Encoding.Unicode.GetString(Take(n)) : Encoding.Default.GetString(Take(n));
                    }
                default:
                    throw new SqlError(8016, "The incoming RPC parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }
    }

    // Writes the tokens of a response
    public class TdsWriter
    {
        // SQL_Latin1_General_CP1_CI_AS
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream stream = new MemoryStream();

        public byte[] ToArray() { return stream.ToArray(); }
        public void Byte(byte b) { stream.WriteByte(b); }
        public void Bytes(byte[] b) { stream.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue, bool bText = false)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte((byte)(bText ? newValue.Length / 2 : newValue.Length));
            Bytes(newValue);
            Byte((byte)(bText ? oldValue.Length / 2 : oldValue.Length));
            Bytes(oldValue);
        }

        public void LoginAck()
        {
            const string strProgram = "Microsoft SQL Server";
            Byte(0xAD);
            UShort(1 + 4 + 1 + strProgram.Length * 2 + 4);
            Byte(1);
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(strProgram);
            Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Error(int number, byte severity, byte state, string message)
        {
            const string strServer = "127.0.0.1";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + strServer.Length * 2 + 1 + 4);
            Int(number);
            Byte(state);
            Byte(severity);
            USVarChar(message);
            BVarChar(strServer);
            BVarChar("");
            Int(1);
        }

        public void Done(int status, int command, long count, byte token)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Bytes(BitConverter.GetBytes(count));
        }

        public void Result(StatementResult result)
        {
            List<ResultColumn> columns = result.Columns;
            bool[] max = columns.Select((c, i) => c.Type == "nvarchar" && result.Rows.Any(r => r[i] is string s && s.Length > 4000)).ToArray();
            Byte(0x81);
            UShort(columns.Count);
            for (int i = 0; i < columns.Count; i++)
            {
                Int(0);
                UShort(0x0009);   // nullable, updatable unknown
                switch (columns[i].Type)
                {
                    case "tinyint": Byte(0x26); Byte(1); break;
                    case "smallint": Byte(0x26); Byte(2); break;
                    case "int": Byte(0x26); Byte(4); break;
                    case "bigint": Byte(0x26); Byte(8); break;
                    case "bit": Byte(0x68); Byte(1); break;
                    case "float": Byte(0x6D); Byte(8); break;
                    case "datetime": Byte(0x6F); Byte(8); break;
                    // Any type name not listed above is sent as nvarchar. That column becomes
                    // nvarchar(max) only when some returned value is longer than 4000 characters,
                    // whereas SQL Server sends the declared type of each column.
                    default: Byte(0xE7); UShort(max[i] ? 0xFFFF : 8000); Bytes(Collation); break;
                }
                BVarChar(columns[i].Name);
            }
            foreach (object[] row in result.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < columns.Count; i++)
                {
                    object value = row[i];
                    if (columns[i].Type == "nvarchar")
                    {
                        byte[] text = value == null ? null : Encoding.Unicode.GetBytes((string)value);
                        if (max[i])
                        {
                            Bytes(BitConverter.GetBytes(text == null ? ulong.MaxValue : (ulong)text.Length));
                            if (text == null) continue;
                            if (text.Length > 0) { Int(text.Length); Bytes(text); }
                            Int(0);
                        }
                        else if (text == null) UShort(0xFFFF);
                        else { UShort(text.Length); Bytes(text); }
                        continue;
                    }
                    if (value == null) { Byte(0); continue; }
                    switch (columns[i].Type)
                    {
                        case "tinyint": Byte(1); Byte((byte)value); break;
                        case "smallint": Byte(2); Bytes(BitConverter.GetBytes((short)value)); break;
                        case "int": Byte(4); Int((int)value); break;
                        case "bigint": Byte(8); Bytes(BitConverter.GetBytes((long)value)); break;
                        case "bit": Byte(1); Byte((byte)((bool)value ? 1 : 0)); break;
                        case "float": Byte(8); Bytes(BitConverter.GetBytes((double)value)); break;
                        case "datetime":
                            DateTime dt = (DateTime)value;
                            Byte(8);
                            Int((dt.Date - new DateTime(1900, 1, 1)).Days);
                            Bytes(BitConverter.GetBytes((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3)));
                            break;
                    }
                }
            }
        }
    }
}
