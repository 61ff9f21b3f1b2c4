// Stand-in for the SQL Server that src/OnlineDBService.cs connects to (the setting OnlineDBConnectionString), which
// can't be had here. It speaks as much of SQL Server's wire protocol (TDS 7.4) as Mono's System.Data.SqlClient uses
// for OnlineDBService's calls: pre-login without encryption, login, SQL batches, parameterised commands (the RPC
// sp_executesql), transaction begin/commit/rollback, and the query behind SqlConnection.GetSchema("Tables").
// It runs the statements on a SQLite database for each catalog, <data dir>/<catalog>.db, made on its first login
// from <script dir>/<catalog>.sql, and returns their rows. stubs/start compiles and starts it, stubs/stop stops it:
//     mono SqlServer.exe <port> <script dir> <data dir>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Listens on a loopback port and gives each TCP connection its own thread and Session, which
    /// reads whole requests, dispatches them by packet type and sends back one reply built in
    /// memory. Each session keeps its own catalog, SQLite connection, packet size and transaction
    /// descriptor. Unlike SQL Server, it runs the client's statements through SQLite, so only SQL
    /// that SQLite accepts works, and it checks no credentials at login.
    /// </summary>
    class Session
    {
        static string scripts, data;
        static readonly object creating = new object();
        static long transactions;

        readonly NetworkStream stream;
        SqliteConnection db;
        string catalog;
        int packetSize = 4096;
        byte[] transaction = new byte[8];

        static void Main(string[] args)
        {
            scripts = args[1];
            data = args[2];
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client.GetStream()).Run(client)).Start();
            }
        }

        Session(NetworkStream stream)
        {
            this.stream = stream;
        }

        void Run(TcpClient client)
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = Read(out type)) != null)
                {
                    MemoryStream reply = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
                    try
                    {
                        if (type == 0x12)
                        {
                            // Pre-login: version 11.0 and no encryption, as the option list and its data.
                            w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 });
                        }
                        else if (type == 0x10)
                        {
                            Login(message, w);
                        }
                        else
                        {
                            int pos = BitConverter.ToInt32(message, 0);   // past the ALL_HEADERS
                            if (type == 0x01)
                            {
                                Execute(Encoding.Unicode.GetString(message, pos, message.Length - pos), new List<KeyValuePair<string, object>>(), w);
                            }
                            else if (type == 0x03)
                            {
                                Rpc(message, pos, w);
                            }
                            else if (type == 0x0E)
                            {
                                TransactionRequest(BitConverter.ToUInt16(message, pos), w);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        reply.SetLength(0);
                        Error(w, e.Message);
                    }
                    Send(reply.ToArray());
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
                client.Close();
            }
        }

        // A request: the data of its packets up to the one marked last; null when the client has gone.
        byte[] Read(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!Fill(header))
                {
                    return null;
                }
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(body))
                {
                    return null;
                }
                message.Write(body, 0, body.Length);
            } while ((header[1] & 1) == 0);
            return message.ToArray();
        }

        bool Fill(byte[] buffer)
        {
            for (int done = 0, n; done < buffer.Length; done += n)
            {
                if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        // A reply (tabular result) in packets of the size agreed at login.
        void Send(byte[] reply)
        {
            int id = 1, pos = 0;
            do
            {
                int length = Math.Min(packetSize - 8, reply.Length - pos);
                bool last = pos + length == reply.Length;
                byte[] header = { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, (byte)id++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(reply, pos, length);
                pos += length;
            } while (pos < reply.Length);
        }

        void Login(byte[] login, BinaryWriter w)
        {
            // Only the packet size and the database name are read from the login; the user and
            // password are never looked at, so any login succeeds for a catalog that has a file or
            // a script, unlike SQL Server, which authenticates it.
            packetSize = BitConverter.ToInt32(login, 8);
            catalog = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            string file = Path.Combine(data, catalog + ".db"), script = Path.Combine(scripts, catalog + ".sql");
            lock (creating)
            {
                if (!File.Exists(file))
                {
                    if (!File.Exists(script))
                    {
                        throw new Exception("Cannot open database \"" + catalog + "\" requested by the login.");
                    }
                    using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
                    {
                        conn.Open();
                        new SqliteCommand(File.ReadAllText(script), conn).ExecuteNonQuery();
                    }
                }
            }
            db = new SqliteConnection("Data Source=" + file);
            db.Open();
            EnvChange(w, 1, Text(catalog), Text(""));
            EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[1]);   // collation SQL_Latin1_General_CP1_CI_AS
            EnvChange(w, 4, Text(packetSize.ToString()), Text(""));
            // The server name and version 11.0 are fixed whatever the client sends, where SQL
            // Server reports its own name and build.
            byte[] name = Text("SQL Server stand-in");
            w.Write((byte)0xAD);   // LOGINACK: TDS 7.4, server version 11.0
            w.Write((ushort)(1 + 4 + name.Length + 4));
            w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            w.Write(name);
            w.Write(new byte[] { 11, 0, 0, 0 });
            Done(w, 0, 0);
        }

        // sp_executesql: the statement, the declaration of its parameters, then their values.
        void Rpc(byte[] m, int pos, BinaryWriter w)
        {
            pos += 6;   // the procedure's number (0xFFFF, then 10 for sp_executesql) and its option flags
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            while (pos < m.Length)
            {
                string name = Encoding.Unicode.GetString(m, pos + 1, m[pos] * 2);
                pos += 2 + m[pos] * 2;
                values.Add(new KeyValuePair<string, object>(name, Value(m, ref pos)));
            }
            string sql = (string)values[0].Value;
            values.RemoveRange(0, Math.Min(2, values.Count));
            Execute(sql, values, w);
        }

        // A parameter's value after its type: integers, floats and Unicode strings (also of max length).
        static object Value(byte[] m, ref int pos)
        {
            // Only integer, float and nvarchar parameters are read; any other type, such as
            // datetime or bit, throws here, though SQL Server accepts them.
            byte type = m[pos];
            if (type == 0x26 || type == 0x6D)
            {
                int length = m[pos + 2];
                pos += 3 + length;
                switch (type == 0x26 ? length : -length)
                {
                    case 1: return m[pos - 1];
                    case 2: return BitConverter.ToInt16(m, pos - 2);
                    case 4: return BitConverter.ToInt32(m, pos - 4);
                    case 8: return BitConverter.ToInt64(m, pos - 8);
                    case -4: return BitConverter.ToSingle(m, pos - 4);
                    case -8: return BitConverter.ToDouble(m, pos - 8);
                }
                return null;
            }
            if (type != 0xE7 && type != 0xEF)
            {
                throw new NotSupportedException("The stand-in takes no parameters of type 0x" + type.ToString("X2") + ".");
            }
            bool max = BitConverter.ToUInt16(m, pos + 1) == 0xFFFF;
            pos += 8;
            MemoryStream text = new MemoryStream();
            if (!max)
            {
                int length = BitConverter.ToUInt16(m, pos);
                pos += 2;
                if (length == 0xFFFF)
                {
                    return null;
                }
                text.Write(m, pos, length);
                pos += length;
            }
            else if (BitConverter.ToInt64(m, pos) == -1)
            {
                pos += 8;
                return null;
            }
            else
            {
                pos += 8;
                for (int chunk; (chunk = BitConverter.ToInt32(m, pos)) != 0; pos += chunk)
                {
                    pos += 4;
                    text.Write(m, pos, chunk);
                }
                pos += 4;
            }
            return Encoding.Unicode.GetString(text.ToArray());
        }

        // Begin, commit and rollback, each told back with the transaction's descriptor.
        void TransactionRequest(ushort request, BinaryWriter w)
        {
            if (request == 5)
            {
                new SqliteCommand("begin", db).ExecuteNonQuery();
                transaction = BitConverter.GetBytes(Interlocked.Increment(ref transactions));
                EnvChange(w, 8, Bytes(transaction), new byte[1]);
            }
            else if (request == 7 || request == 8)
            {
                new SqliteCommand(request == 7 ? "commit" : "rollback", db).ExecuteNonQuery();
                EnvChange(w, (byte)(request == 7 ? 9 : 10), new byte[1], Bytes(transaction));
            }
            Done(w, 0, 0);
        }

        // Runs the statements and writes each result set: the columns, typed by the values that SQLite holds in them
        // (bigint if all are integers, float if all are numbers, else nvarchar(max)), and the rows.
        void Execute(string sql, List<KeyValuePair<string, object>> values, BinaryWriter w)
        {
            // GetSchema("Tables") reads INFORMATION_SCHEMA.TABLES: SQLite keeps its tables in sqlite_master.
            string tables = "(select @StandInCatalog as TABLE_CATALOG, 'dbo' as TABLE_SCHEMA, name as TABLE_NAME, " +
                            "'BASE TABLE' as TABLE_TYPE from sqlite_master where type = 'table')";
            using (SqliteCommand cmd = new SqliteCommand(sql.Replace("INFORMATION_SCHEMA.TABLES", tables), db))
            {
                if (sql.Contains("INFORMATION_SCHEMA.TABLES"))
                {
                    cmd.Parameters.AddWithValue("@StandInCatalog", catalog);
                }
                foreach (KeyValuePair<string, object> value in values)
                {
                    cmd.Parameters.AddWithValue(value.Key, value.Value ?? DBNull.Value);
                }
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            ResultSet(reader, w);
                        }
                    } while (reader.NextResult());
                    Done(w, 0x10, reader.RecordsAffected);
                }
            }
        }

        static void ResultSet(SqliteDataReader reader, BinaryWriter w)
        {
            int n = reader.FieldCount;
            List<object[]> rows = new List<object[]>();
            byte[] types = new byte[n];
            while (reader.Read())
            {
                object[] row = new object[n];
                reader.GetValues(row);
                rows.Add(row);
            }
            w.Write((byte)0x81);   // COLMETADATA
            w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                // Column types come from the values returned, not from the declared columns, so a
                // result with no rows gives bigint columns, where SQL Server reports each column's
                // declared type.
                types[i] = 0x26;
                foreach (object[] row in rows)
                {
                    bool number = row[i] is double || row[i] is decimal;   // Mono.Data.Sqlite reads numeric columns as decimal
                    if (number && types[i] == 0x26)
                    {
                        types[i] = 0x6D;
                    }
                    else if (!(number || row[i] is long || row[i] is DBNull))
                    {
                        types[i] = 0xE7;
                    }
                }
                w.Write(0);
                w.Write((ushort)1);   // nullable
                w.Write(types[i]);
                w.Write(types[i] == 0xE7 ? new byte[] { 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 } : new byte[] { 8 });
                w.Write(Text(reader.GetName(i)));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);   // ROW
                for (int i = 0; i < n; i++)
                {
                    if (types[i] == 0xE7 && row[i] is DBNull)
                    {
                        w.Write(-1L);   // a null of max length
                    }
                    else if (types[i] == 0xE7)
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
                        w.Write((long)text.Length);
                        if (text.Length > 0)
                        {
                            w.Write(text.Length);   // in one chunk
                            w.Write(text);
                        }
                        w.Write(0);
                    }
                    else if (row[i] is DBNull)
                    {
                        w.Write((byte)0);
                    }
                    else
                    {
                        w.Write((byte)8);
                        if (types[i] == 0x26)
                        {
                            w.Write((long)row[i]);
                        }
                        else
                        {
                            w.Write(Convert.ToDouble(row[i]));
                        }
                    }
                }
            }
            Done(w, 0x11, rows.Count);   // more results may follow; the count is set
        }

        static void EnvChange(BinaryWriter w, byte type, byte[] now, byte[] before)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + now.Length + before.Length));
            w.Write(type);
            w.Write(now);
            w.Write(before);
        }

        static void Done(BinaryWriter w, int status, long count)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(count);
        }

        // An error of class 16, which the client throws as a SqlException, and the end of the request.
        static void Error(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message), server = Text("stand-in");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            // Every error carries number 50000, state 1 and class 16, where SQL Server gives each
            // error its own number, state and severity.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(text);
            w.Write(server);
            w.Write((byte)0);
            w.Write(0);
            Done(w, 2, 0);
        }

        // B_VARCHAR: the length in characters, then UTF-16.
        static byte[] Text(string s)
        {
            return Bytes(Encoding.Unicode.GetBytes(s), s.Length);
        }

        static byte[] Bytes(byte[] b, int length = -1)
        {
            byte[] r = new byte[b.Length + 1];
            r[0] = (byte)(length < 0 ? b.Length : length);
            b.CopyTo(r, 1);
            return r;
        }
    }
}
