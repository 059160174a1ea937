// Stand-in for Microsoft SQL Server: writes the TDS reply tokens (ENVCHANGE, LOGINACK, ERROR,
// COLMETADATA, ROW, DONE, RETURNSTATUS).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TokenWriter
    {
        public const byte DoneToken = 0xFD;
        public const byte DoneProcToken = 0xFE;
        public const byte DoneInProcToken = 0xFF;
        public const ushort DoneMore = 0x01;
        public const ushort DoneError = 0x02;
        public const ushort DoneCount = 0x10;
        public const ushort DoneAttention = 0x20;

        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _buffer = new MemoryStream();

        public byte[] ToArray()
        {
            return _buffer.ToArray();
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var body = new MemoryStream();
            body.WriteByte(type);
            WriteBVarchar(body, newValue);
            WriteBVarchar(body, oldValue);
            WriteToken(0xE3, body);
        }

        /// <summary>
        /// Always reports the same collation, whatever the database, where SQL Server reports the
        /// collation of the database it switched to.
        /// </summary>
        public void EnvChangeCollation()
        {
            var body = new MemoryStream();
            body.WriteByte(7);
            body.WriteByte((byte)Collation.Length);
            body.Write(Collation, 0, Collation.Length);
            body.WriteByte(0);
            WriteToken(0xE3, body);
        }

        /// <summary>
        /// The TDS and server version bytes are fixed here, where SQL Server sends the values of
        /// its own build.
        /// </summary>
        public void LoginAck()
        {
            var body = new MemoryStream();
            body.WriteByte(1);
            body.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            WriteBVarchar(body, "Microsoft SQL Server");
            body.Write(new byte[] { 16, 0, 0x07, 0xD0 }, 0, 4);
            WriteToken(0xAD, body);
        }

        public void Error(int number, byte state, byte severity, string message)
        {
            var body = new MemoryStream();
            body.Write(BitConverter.GetBytes(number), 0, 4);
            body.WriteByte(state);
            body.WriteByte(severity);
            var text = Encoding.Unicode.GetBytes(message);
            body.Write(BitConverter.GetBytes((ushort)(text.Length / 2)), 0, 2);
            body.Write(text, 0, text.Length);
            // The server name and the line number are fixed and the procedure name is empty, where
            // SQL Server fills them in from the actual server and statement.
            WriteBVarchar(body, "127.0.0.1");
            WriteBVarchar(body, "");
            body.Write(BitConverter.GetBytes(1), 0, 4);
            WriteToken(0xAA, body);
        }

        public void Done(byte token, ushort status, ushort command, long rowCount)
        {
            _buffer.WriteByte(token);
            Write(BitConverter.GetBytes(status));
            Write(BitConverter.GetBytes(command));
            Write(BitConverter.GetBytes(rowCount));
        }

        public void ReturnStatus(int value)
        {
            _buffer.WriteByte(0x79);
            Write(BitConverter.GetBytes(value));
        }

        /// <summary>COLMETADATA followed by one ROW token per row.</summary>
        public void ResultSet(ResultSet result)
        {
            _buffer.WriteByte(0x81);
            Write(BitConverter.GetBytes((ushort)result.Columns.Count));
            foreach (var column in result.Columns)
            {
                // Every column is sent with user type 0 and marked nullable, where SQL Server
                // flags NOT NULL columns as such.
                Write(BitConverter.GetBytes(0));
                Write(BitConverter.GetBytes((ushort)0x0001));
                _buffer.WriteByte((byte)column.Type);
                switch (column.Type)
                {
                    case ColumnType.BigInt:
                    case ColumnType.Float:
                        _buffer.WriteByte(8);
                        break;
                    case ColumnType.NVarChar:
                        Write(BitConverter.GetBytes((ushort)(column.Long ? 0xFFFF : 8000)));
                        Write(Collation);
                        break;
                    case ColumnType.VarBinary:
                        Write(BitConverter.GetBytes((ushort)(column.Long ? 0xFFFF : 8000)));
                        break;
                }
                WriteBVarchar(_buffer, column.Name);
            }

            foreach (var row in result.Rows)
            {
                _buffer.WriteByte(0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    WriteValue(result.Columns[i], row[i]);
                }
            }
        }

        private void WriteValue(ResultColumn column, object value)
        {
            switch (column.Type)
            {
                case ColumnType.BigInt:
                case ColumnType.Float:
                    if (value == null)
                    {
                        _buffer.WriteByte(0);
                        return;
                    }
                    _buffer.WriteByte(8);
                    Write(column.Type == ColumnType.BigInt
                        ? BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture))
                        : BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                    return;
                default:
                    byte[] data = value == null
                        ? null
                        : value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    if (!column.Long)
                    {
                        Write(BitConverter.GetBytes((ushort)(data == null ? 0xFFFF : data.Length)));
                    }
                    else if (data == null)
                    {
                        Write(BitConverter.GetBytes(ulong.MaxValue));
                    }
                    else
                    {
                        // PLP: total length, one chunk, then the zero-length terminator.
                        Write(BitConverter.GetBytes((ulong)data.Length));
                        if (data.Length > 0)
                        {
                            Write(BitConverter.GetBytes(data.Length));
                            Write(data);
                        }
                        Write(BitConverter.GetBytes(0));
                        return;
                    }
                    if (data != null)
                    {
                        Write(data);
                    }
                    return;
            }
        }

        private void Write(byte[] bytes)
        {
            _buffer.Write(bytes, 0, bytes.Length);
        }

        private void WriteToken(byte token, MemoryStream body)
        {
            _buffer.WriteByte(token);
            Write(BitConverter.GetBytes((ushort)body.Length));
            body.WriteTo(_buffer);
        }

        private static void WriteBVarchar(Stream stream, string value)
        {
            var bytes = Encoding.Unicode.GetBytes(value ?? "");
            stream.WriteByte((byte)(bytes.Length / 2));
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public enum ColumnType : byte
    {
        BigInt = 0x26,
        Float = 0x6D,
        VarBinary = 0xA5,
        NVarChar = 0xE7
    }

    public sealed class ResultColumn
    {
        public string Name { get; set; }
        public ColumnType Type { get; set; }

        /// <summary>Sent as (n)varchar(max)/varbinary(max), i.e. as partially length-prefixed data.</summary>
        public bool Long { get; set; }
    }

    public sealed class ResultSet
    {
        public List<ResultColumn> Columns { get; } = new List<ResultColumn>();
        public List<object[]> Rows { get; } = new List<object[]>();
    }

    /// <summary>A failure reported to the client as an ERROR token.</summary>
    public sealed class SqlFailure : Exception
    {
        public SqlFailure(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; }
    }
}
