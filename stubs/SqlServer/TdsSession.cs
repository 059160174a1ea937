// Stand-in for Microsoft SQL Server: one client connection speaking TDS 7.4 (PRELOGIN without
// encryption, LOGIN7 with SQL logins, SQL batches and sp_executesql RPC calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class TdsSession
    {
        private const byte PacketSqlBatch = 0x01;
        private const byte PacketRpc = 0x03;
        private const byte PacketReply = 0x04;
        private const byte PacketAttention = 0x06;
        private const byte PacketLogin7 = 0x10;
        private const byte PacketPrelogin = 0x12;
        /// <summary>
        /// Replies always use this packet size, and the size the client asks for in LOGIN7 is never
        /// read, whereas SQL Server negotiates the packet size with the client.
        /// </summary>
        private const int PacketSize = 4096;
        private const ushort ProcIdExecuteSql = 10;

        private static int _nextSpid = 51;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly Dictionary<string, string> _logins;
        private readonly SqliteBackend _backend;
        private readonly ushort _spid;
        private SqliteSession _database;

        public TdsSession(TcpClient client, Dictionary<string, string> logins, SqliteBackend backend)
        {
            _client = client;
            _stream = client.GetStream();
            _logins = logins;
            _backend = backend;
            _spid = (ushort)Interlocked.Increment(ref _nextSpid);
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case PacketPrelogin:
                            Send(PreloginReply());
                            break;
                        case PacketLogin7:
                            if (!Login(message))
                            {
                                return;
                            }
                            break;
                        case PacketSqlBatch when _database != null:
                            Send(SqlBatch(message));
                            break;
                        case PacketRpc when _database != null:
                            Send(Rpc(message));
                            break;
                        // Each request is answered before the next one is read, so no batch is
                        // running when an attention arrives and this only acknowledges it; SQL
                        // Server would cancel the request in progress.
                        case PacketAttention:
                            var attention = new TokenWriter();
                            attention.Done(TokenWriter.DoneToken, TokenWriter.DoneAttention, 0, 0);
                            Send(attention.ToArray());
                            break;
                        default:
                            var error = new TokenWriter();
                            error.Error(4002, 1, 16, "The incoming tabular data stream (TDS) protocol stream is incorrect.");
                            error.Done(TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
                            Send(error.ToArray());
                            break;
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Session " + _spid + " ended: " + ex);
            }
            finally
            {
                _database?.Dispose();
                _client.Close();
            }
        }

        /// <summary>Reads packets up to the one marked end-of-message and joins their payloads.</summary>
        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            var payload = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8))
                {
                    return null;
                }
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                {
                    return null;
                }
                payload.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return payload.ToArray();
                }
            }
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>Sends a reply message, split into packets of at most PacketSize bytes.</summary>
        private void Send(byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + chunk >= payload.Length;
                var packet = new byte[chunk + 8];
                packet[0] = PacketReply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[4] = (byte)(_spid >> 8);
                packet[5] = (byte)_spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                _stream.Write(packet, 0, packet.Length);
                offset += chunk;
            }
            while (offset < payload.Length);
            _stream.Flush();
        }

        /// <summary>VERSION, ENCRYPTION = NOT_SUP (no TLS at all), INSTOPT, THREADID, MARS off.</summary>
        private static byte[] PreloginReply()
        {
            var options = new List<(byte Token, byte[] Data)>
            {
                (0x00, new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 })
            };
            var result = new MemoryStream();
            int offset = options.Count * 5 + 1;
            foreach (var option in options)
            {
                result.WriteByte(option.Token);
                result.WriteByte((byte)(offset >> 8));
                result.WriteByte((byte)offset);
                result.WriteByte((byte)(option.Data.Length >> 8));
                result.WriteByte((byte)option.Data.Length);
                offset += option.Data.Length;
            }
            result.WriteByte(0xFF);
            foreach (var option in options)
            {
                result.Write(option.Data, 0, option.Data.Length);
            }
            return result.ToArray();
        }

        private bool Login(byte[] login)
        {
            bool integrated = (login[25] & 0x80) != 0;
            string user = LoginString(login, 40);
            string password = DecodePassword(login, 44);
            string database = LoginString(login, 68);
            var reply = new TokenWriter();

            // Integrated (Windows) authentication is always refused here, while SQL Server can
            // accept it for logins from a trusted domain.
            if (integrated)
            {
                reply.Error(18452, 1, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
            }
            else if (!_logins.TryGetValue(user, out string expected) || expected != password)
            {
                reply.Error(18456, 1, 14, "Login failed for user '" + user + "'.");
            }
            else
            {
                // An empty database name always opens master, whereas SQL Server would use the
                // default database configured for the login.
                _database = _backend.Open(string.IsNullOrEmpty(database) ? "master" : database);
                if (_database == null)
                {
                    reply.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                    reply.Error(18456, 1, 14, "Login failed for user '" + user + "'.");
                }
            }

            if (_database == null)
            {
                reply.Done(TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
                Send(reply.ToArray());
                return false;
            }

            reply.EnvChange(1, _database.Catalog, "master");
            reply.EnvChangeCollation();
            reply.EnvChange(4, PacketSize.ToString(), "8000");
            reply.LoginAck();
            reply.Done(TokenWriter.DoneToken, 0, 0, 0);
            Send(reply.ToArray());
            return true;
        }

        private static string LoginString(byte[] login, int position)
        {
            int offset = BitConverter.ToUInt16(login, position);
            int length = BitConverter.ToUInt16(login, position + 2);
            return Encoding.Unicode.GetString(login, offset, length * 2);
        }

        /// <summary>The client swaps the nibbles of each password byte and XORs it with 0xA5.</summary>
        private static string DecodePassword(byte[] login, int position)
        {
            int offset = BitConverter.ToUInt16(login, position);
            int length = BitConverter.ToUInt16(login, position + 2) * 2;
            var bytes = new byte[length];
            for (int i = 0; i < length; i++)
            {
                int b = login[offset + i] ^ 0xA5;
                bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        private byte[] SqlBatch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            var reply = new TokenWriter();
            Execute(reply, sql, new List<RpcParameter>(), false);
            return reply.ToArray();
        }

        private byte[] Rpc(byte[] message)
        {
            var reader = new TdsReader(message);
            reader.Skip(reader.ReadInt32() - 4);
            var reply = new TokenWriter();

            string procName = null;
            ushort nameLength = reader.ReadUInt16();
            ushort procId = 0;
            if (nameLength == 0xFFFF)
            {
                procId = reader.ReadUInt16();
            }
            else
            {
                procName = reader.ReadUnicode(nameLength);
            }
            reader.ReadUInt16();

            var parameters = new List<RpcParameter>();
            try
            {
                while (!reader.AtEnd)
                {
                    parameters.Add(reader.ReadParameter());
                }
            }
            catch (NotSupportedException ex)
            {
                reply.Error(8016, 1, 16, ex.Message);
                reply.Done(TokenWriter.DoneProcToken, TokenWriter.DoneError, 0xE0, 0);
                return reply.ToArray();
            }

            bool executeSql = procId == ProcIdExecuteSql
                || string.Equals(procName, "sp_executesql", StringComparison.OrdinalIgnoreCase);
            // Only sp_executesql is carried out; any other procedure, including one that ships
            // with SQL Server, gets error 2812 as if it did not exist.
            if (!executeSql || parameters.Count == 0 || !(parameters[0].Value is string))
            {
                reply.Error(2812, 62, 16, "Could not find stored procedure '" + (procName ?? "#" + procId) + "'.");
                reply.Done(TokenWriter.DoneProcToken, TokenWriter.DoneError, 0xE0, 0);
                return reply.ToArray();
            }

            // sp_executesql: the statement, then (when there are any) the declarations, then the
            // named values.
            var statement = (string)parameters[0].Value;
            var values = parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2));
            Execute(reply, statement, values, true);
            return reply.ToArray();
        }

        /// <summary>
        /// Runs the SQL on the catalog's SQLite database and writes its result sets; a failure
        /// becomes an ERROR token followed by a DONE carrying the error bit.
        /// </summary>
        private void Execute(TokenWriter reply, string sql, List<RpcParameter> parameters, bool inProcedure)
        {
            byte doneToken = inProcedure ? TokenWriter.DoneInProcToken : TokenWriter.DoneToken;
            try
            {
                int recordsAffected;
                List<ResultSet> results = _database.Execute(sql, parameters, out recordsAffected);
                foreach (var result in results)
                {
                    reply.ResultSet(result);
                    reply.Done(doneToken, (ushort)(TokenWriter.DoneMore | TokenWriter.DoneCount), 0xC1, result.Rows.Count);
                }
                if (results.Count == 0)
                {
                    reply.Done(doneToken, (ushort)(TokenWriter.DoneMore | TokenWriter.DoneCount), 0xC3, Math.Max(recordsAffected, 0));
                }
                if (inProcedure)
                {
                    reply.ReturnStatus(0);
                    reply.Done(TokenWriter.DoneProcToken, 0, 0xE0, 0);
                }
                else
                {
                    reply.Done(TokenWriter.DoneToken, 0, 0, 0);
                }
            }
            catch (SqlFailure ex)
            {
                reply.Error(ex.Number, 1, 16, ex.Message);
                reply.Done(inProcedure ? TokenWriter.DoneProcToken : TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
            }
        }
    }
}
