// Stand-in for SQL Server, which cannot run here: a small listener on a loopback port that speaks
// enough of SQL Server's wire protocol (TDS 7.4) for System.Data.SqlClient with Encrypt=false, and
// runs each query for real on a SQLite database file through Mono.Data.Sqlite. It takes no sign-in
// and no encryption. Start it with: mono SqlServer.exe <port> <database file>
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
    /// <summary>Serves SQL Server's protocol on 127.0.0.1 over one SQLite database file.</summary>
    public sealed class TdsServer : IDisposable
    {
        /// <summary>
        /// Each accepted client gets its own background thread and SQLite connection, and the
        /// thread loops reading one whole message, building the complete answer in memory with
        /// Answer, then splitting it into packets with Send. Requests on a connection therefore run
        /// one at a time, and nothing is streamed while a query is still running.
        /// </summary>
        private const byte TabularResult = 0x04;
        private const int PacketSize = 4096;
        private const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

        // SQL_Latin1_General_CP1_CI_AS: LCID 1033 with its comparison flags, then its sort id.
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpListener listener;
        private readonly string databaseFile;

        /// <summary>Starts listening on 127.0.0.1:<paramref name="port"/>.</summary>
        public TdsServer(int port, string databaseFile)
        {
            this.databaseFile = databaseFile;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono SqlServer.exe <port> <database file>");
                Environment.Exit(2);
            }

            using (new TdsServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("Listening on 127.0.0.1:{0} over {1}", args[0], args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception exception) when (exception is SocketException || exception is ObjectDisposedException)
                {
                    return;
                }

                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var connection = new SqliteConnection("Data Source=" + databaseFile))
            {
                try
                {
                    connection.Open();
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        Send(stream, Answer(type, message, connection));
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>Reads the packets of one message up to the one with the end-of-message bit.</summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header))
                {
                    return null;
                }

                // The reset-connection bits (0x08, 0x10) of a pooled connection are ignored.
                type = header[0];
                var body = new byte[((header[2] << 8) | header[3]) - header.Length];
                if (!ReadFully(stream, body))
                {
                    return null;
                }

                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, got; read < buffer.Length; read += got)
            {
                if ((got = stream.Read(buffer, read, buffer.Length - read)) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Sends a response in tabular-result packets of at most 4096 bytes.</summary>
        private static void Send(Stream stream, byte[] payload)
        {
            byte packetId = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + length == payload.Length;
                int total = length + 8;
                // Every packet carries the fixed session id 51, while SQL Server gives each
                // connection its own id.
                stream.Write(new byte[] { TabularResult, (byte)(last ? 1 : 0), (byte)(total >> 8), (byte)total, 0, 51, packetId++, 0 }, 0, 8);
                stream.Write(payload, offset, length);
                offset += length;
            }
            while (offset < payload.Length);
        }

        private static byte[] Answer(byte type, byte[] message, SqliteConnection connection)
        {
            var response = new MemoryStream();
            var writer = new BinaryWriter(response, Encoding.Unicode);
            switch (type)
            {
                // Only prelogin, login, SQL batch, RPC and attention messages get an answer. Any
                // other type, such as bulk load or transaction manager requests that SQL Server
                // accepts, gets an error token.
                case 0x12:
                    // PRELOGIN: VERSION (6 bytes) and ENCRYPTION = not supported, then the terminator.
                    writer.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 });
                    break;
                case 0x10:
                    // Any login is acknowledged without checking its user, password or requested
                    // database, and the session always reports master.
                    WriteLoginAcknowledgement(writer);
                    break;
                case 0x01:
                    int headers = BitConverter.ToInt32(message, 0);
                    Execute(writer, Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<KeyValuePair<string, object>>(), connection);
                    break;
                case 0x03:
                    string statement;
                    List<KeyValuePair<string, object>> parameters;
                    try
                    {
                        statement = ReadExecuteSql(message, out parameters);
                    }
                    catch (NotSupportedException exception)
                    {
                        WriteError(writer, exception.Message);
                        break;
                    }

                    Execute(writer, statement, parameters, connection);
                    break;
                case 0x06:
                    // The attention is acknowledged at once without cancelling anything, since the
                    // previous request was answered in full before this message was read.
                    WriteDone(writer, DoneAttention, 0);
                    break;
                default:
                    WriteError(writer, "The stand-in does not take TDS messages of type " + type + ".");
                    break;
            }

            return response.ToArray();
        }

        private static void WriteLoginAcknowledgement(BinaryWriter writer)
        {
            // ENVCHANGE database, then ENVCHANGE collation (the client needs it for nvarchar
            // parameters), LOGINACK for TDS 7.4, and DONE.
            const string Database = "master", Program = "SqlServerStandIn";
            writer.Write((byte)0xE3);
            writer.Write((ushort)(3 + (2 * Database.Length)));
            writer.Write((byte)1);
            WriteByteString(writer, Database);
            writer.Write((byte)0);

            writer.Write((byte)0xE3);
            writer.Write((ushort)(3 + Collation.Length));
            writer.Write((byte)7);
            writer.Write((byte)Collation.Length);
            writer.Write(Collation);
            writer.Write((byte)0);

            writer.Write((byte)0xAD);
            writer.Write((ushort)(10 + (2 * Program.Length)));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteByteString(writer, Program);
            writer.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            WriteDone(writer, 0, 0);
        }

        /// <summary>Reads an RPC call of sp_executesql: the statement, its declarations, then each parameter.</summary>
        private static string ReadExecuteSql(byte[] message, out List<KeyValuePair<string, object>> parameters)
        {
            int position = BitConverter.ToInt32(message, 0);
            int nameLength = BitConverter.ToUInt16(message, position);
            position += 2;
            if (nameLength == 0xFFFF)
            {
                if (BitConverter.ToUInt16(message, position) != 10)
                {
                    throw new NotSupportedException("The stand-in runs only sp_executesql.");
                }

                position += 2;
            }
            else
            {
                string name = Encoding.Unicode.GetString(message, position, 2 * nameLength);
                if (!name.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException("The stand-in runs only sp_executesql, not " + name + ".");
                }

                position += 2 * nameLength;
            }

            position += 2;
            var values = new List<KeyValuePair<string, object>>();
            while (position < message.Length)
            {
                int chars = message[position++];
                string name = Encoding.Unicode.GetString(message, position, 2 * chars);
                position += (2 * chars) + 1;
                values.Add(new KeyValuePair<string, object>(name, ReadValue(message, ref position)));
            }

            // The first two values, the statement and its declaration list, are dropped. The
            // declarations are never checked against the parameters, as SQL Server would check
            // them, so only the sent values and their names reach SQLite.
            parameters = values.GetRange(Math.Min(2, values.Count), Math.Max(0, values.Count - 2));
            return (string)values[0].Value;
        }

        /// <summary>Reads a parameter's type info and value.</summary>
        private static object ReadValue(byte[] message, ref int position)
        {
            byte type = message[position++];
            int length;
            switch (type)
            {
                case 0x26:
                case 0x6D:
                case 0x68:
                    // INTN, FLTN, BITN: the declared length, then the value's length (0 for null).
                    position++;
                    length = message[position++];
                    int at = position;
                    position += length;
                    if (length == 0)
                    {
                        return null;
                    }

                    if (type == 0x68)
                    {
                        return message[at] != 0;
                    }

                    if (type == 0x6D)
                    {
                        return length == 4 ? BitConverter.ToSingle(message, at) : BitConverter.ToDouble(message, at);
                    }

                    return length == 1 ? message[at] : length == 2 ? BitConverter.ToInt16(message, at) : length == 4 ? BitConverter.ToInt32(message, at) : (object)BitConverter.ToInt64(message, at);
                case 0xE7:
                    // NVARCHAR: the declared length (0xFFFF for nvarchar(max), sent in chunks), the collation.
                    bool chunked = BitConverter.ToUInt16(message, position) == 0xFFFF;
                    position += 2 + Collation.Length;
                    if (!chunked)
                    {
                        length = BitConverter.ToUInt16(message, position);
                        position += 2;
                        return length == 0xFFFF ? null : Text(message, ref position, length);
                    }

                    ulong total = BitConverter.ToUInt64(message, position);
                    position += 8;
                    if (total == ulong.MaxValue)
                    {
                        return null;
                    }

                    var text = new StringBuilder();
                    while ((length = BitConverter.ToInt32(message, position)) != 0)
                    {
                        position += 4;
                        text.Append(Text(message, ref position, length));
                    }

                    position += 4;
                    return text.ToString();
                case 0x63:
                    // NTEXT: the declared length, the collation, then the value's length (-1 for null).
                    position += 4 + Collation.Length;
                    length = BitConverter.ToInt32(message, position);
                    position += 4;
                    return length == -1 ? null : Text(message, ref position, length);
                default:
                    // Only integer, float, bit, nvarchar and ntext parameters are read. Other
                    // types that SQL Server takes, such as datetime, decimal or varbinary, end the
                    // call with this error.
                    throw new NotSupportedException("The stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        private static string Text(byte[] message, ref int position, int length)
        {
            string text = Encoding.Unicode.GetString(message, position, length);
            position += length;
            return text;
        }

        /// <summary>Runs the SQL on SQLite with the parameters bound by name, and writes each result
        /// set; an error goes back as an ERROR token.</summary>
        private static void Execute(BinaryWriter writer, string sql, List<KeyValuePair<string, object>> parameters, SqliteConnection connection)
        {
            var results = new MemoryStream();
            try
            {
                var resultWriter = new BinaryWriter(results, Encoding.Unicode);
                using (var command = new SqliteCommand(sql, connection))
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                    }

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                WriteResultSet(resultWriter, reader);
                            }
                        }
                        while (reader.NextResult());

                        // A single final DONE token gives SQLite's affected count, which is
                        // clamped at 0 when SQLite reports a negative count.
                        WriteDone(resultWriter, DoneCount, Math.Max(0, reader.RecordsAffected));
                    }
                }

                writer.Write(results.ToArray());
            }
            catch (Exception exception) when (exception is SqliteException || exception is InvalidCastException || exception is FormatException)
            {
                WriteError(writer, exception.Message);
            }
        }

        private static void WriteResultSet(BinaryWriter writer, SqliteDataReader reader)
        {
            var types = new Type[reader.FieldCount];
            var rows = new List<object[]>();
            for (int column = 0; column < types.Length; column++)
            {
                types[column] = reader.GetFieldType(column);
            }

            while (reader.Read())
            {
                var row = new object[types.Length];
                reader.GetValues(row);
                rows.Add(row);
            }

            // COLMETADATA: each column nullable, as INTN 4 or 8, FLTN 8, BITN, or NVARCHAR(4000);
            // text longer than 4000 characters goes as nvarchar(max), in chunks.
            var wide = new bool[types.Length];
            writer.Write((byte)0x81);
            writer.Write((ushort)types.Length);
            for (int column = 0; column < types.Length; column++)
            {
                writer.Write(0u);
                writer.Write((ushort)0x0001);
                TypeCode code = Type.GetTypeCode(types[column]);
                if (code == TypeCode.Int64 || code == TypeCode.Int32 || code == TypeCode.Int16 || code == TypeCode.Byte)
                {
                    types[column] = code == TypeCode.Int64 ? typeof(long) : typeof(int);
                    writer.Write(new byte[] { 0x26, (byte)(code == TypeCode.Int64 ? 8 : 4) });
                }
                else if (code == TypeCode.Double || code == TypeCode.Single || code == TypeCode.Decimal)
                {
                    types[column] = typeof(double);
                    writer.Write(new byte[] { 0x6D, 8 });
                }
                else if (code == TypeCode.Boolean)
                {
                    writer.Write(new byte[] { 0x68, 1 });
                }
                else
                {
                    types[column] = typeof(string);
                    // The text decision scans every buffered row, because the whole result set is
                    // read into memory before any metadata is written.
                    wide[column] = rows.Exists(row => row[column] != DBNull.Value && Convert.ToString(row[column]).Length > 4000);
                    writer.Write((byte)0xE7);
                    writer.Write((ushort)(wide[column] ? 0xFFFF : 8000));
                    writer.Write(Collation);
                }

                WriteByteString(writer, reader.GetName(column));
            }

            foreach (object[] row in rows)
            {
                writer.Write((byte)0xD1);
                for (int column = 0; column < types.Length; column++)
                {
                    object value = row[column] == DBNull.Value ? null : Convert.ChangeType(row[column], types[column], CultureInfo.InvariantCulture);
                    WriteValue(writer, value, types[column], wide[column]);
                }
            }

            WriteDone(writer, DoneMore | DoneCount, rows.Count);
        }

        private static void WriteValue(BinaryWriter writer, object value, Type type, bool wide)
        {
            if (type == typeof(string))
            {
                byte[] bytes = value == null ? null : Encoding.Unicode.GetBytes((string)value);
                if (wide)
                {
                    // nvarchar(max): the total length (all ones for null), one chunk, the terminator.
                    writer.Write(bytes == null ? ulong.MaxValue : (ulong)bytes.Length);
                    if (bytes != null)
                    {
                        writer.Write(bytes.Length);
                        writer.Write(bytes);
                        writer.Write(0);
                    }
                }
                else
                {
                    writer.Write(bytes == null ? (ushort)0xFFFF : (ushort)bytes.Length);
                    writer.Write(bytes ?? new byte[0]);
                }
            }
            else if (value == null)
            {
                writer.Write((byte)0);
            }
            else if (type == typeof(bool))
            {
                writer.Write(new byte[] { 1, (bool)value ? (byte)1 : (byte)0 });
            }
            else if (type == typeof(long))
            {
                writer.Write((byte)8);
                writer.Write((long)value);
            }
            else if (type == typeof(double))
            {
                writer.Write((byte)8);
                writer.Write((double)value);
            }
            else
            {
                writer.Write((byte)4);
                writer.Write((int)value);
            }
        }

        private static void WriteError(BinaryWriter writer, string message)
        {
            const string Server = "SqlServerStandIn";
            writer.Write((byte)0xAA);
            // The length covers the error number, state, class, the message with its two-byte
            // length, the server name, an empty procedure name and the line number.
            writer.Write((ushort)(4 + 1 + 1 + 2 + (2 * message.Length) + 1 + (2 * Server.Length) + 1 + 4));
            writer.Write(50000);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)message.Length);
            writer.Write(Encoding.Unicode.GetBytes(message));
            WriteByteString(writer, Server);
            writer.Write((byte)0);
            writer.Write(1);
            WriteDone(writer, DoneError, 0);
        }

        private static void WriteDone(BinaryWriter writer, int status, long rowCount)
        {
            writer.Write((byte)0xFD);
            writer.Write((ushort)status);
            writer.Write((ushort)0);
            writer.Write(rowCount);
        }

        private static void WriteByteString(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
