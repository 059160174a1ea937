// Stand-in for Microsoft SQL Server: reads the parameters of an RPC request (name, status,
// TYPE_INFO, value), including table-valued parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class RpcParameter
    {
        public string Name { get; set; }

        /// <summary>string, long, double, bool, byte[], DateTime, Guid, TableValue or null.</summary>
        public object Value { get; set; }
    }

    /// <summary>The value of a table-valued parameter: its type name and rows.</summary>
    public sealed class TableValue
    {
        public string Schema { get; set; }
        public string TypeName { get; set; }
        public int ColumnCount { get; set; }
        public List<object[]> Rows { get; } = new List<object[]>();
    }

    public sealed class TdsReader
    {
        private readonly BinaryReader _reader;
        private readonly long _length;

        public TdsReader(byte[] message)
        {
            _reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            _length = message.Length;
        }

        public bool AtEnd => _reader.BaseStream.Position >= _length;

        public void Skip(int count)
        {
            _reader.BaseStream.Position += count;
        }

        public int ReadInt32()
        {
            return _reader.ReadInt32();
        }

        public ushort ReadUInt16()
        {
            return _reader.ReadUInt16();
        }

        public string ReadUnicode(int chars)
        {
            return Encoding.Unicode.GetString(_reader.ReadBytes(chars * 2));
        }

        public RpcParameter ReadParameter()
        {
            string name = ReadUnicode(_reader.ReadByte());
            // The status flags are skipped, so a parameter marked for output is read like an input
            // one, which SQL Server would not do.
            _reader.ReadByte();
            var type = ReadTypeInfo();
            return new RpcParameter { Name = name, Value = ReadValue(type) };
        }

        private sealed class TypeInfo
        {
            public byte Type;
            public int MaxLength;
            public bool Plp;
            public bool Default;
            public TableValue Table;
            public List<TypeInfo> Columns;
        }

        private TypeInfo ReadTypeInfo()
        {
            var info = new TypeInfo { Type = _reader.ReadByte() };
            switch (info.Type)
            {
                case 0x30: // INT1
                case 0x32: // BIT
                    info.MaxLength = 1;
                    break;
                case 0x34: // INT2
                    info.MaxLength = 2;
                    break;
                case 0x38: // INT4
                case 0x3B: // FLT4
                    info.MaxLength = 4;
                    break;
                case 0x7F: // INT8
                case 0x3E: // FLT8
                case 0x3D: // DATETIME
                    info.MaxLength = 8;
                    break;
                case 0x24: // GUIDN
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                    info.MaxLength = _reader.ReadByte();
                    break;
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                    info.MaxLength = _reader.ReadUInt16();
                    info.Plp = info.MaxLength == 0xFFFF;
                    break;
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                    info.MaxLength = _reader.ReadUInt16();
                    info.Plp = info.MaxLength == 0xFFFF;
                    // The five collation bytes are skipped, and Decode reads every varchar and
                    // text value as Latin-1 instead of using the collation's code page as SQL
                    // Server does.
                    _reader.ReadBytes(5);
                    break;
                case 0x23: // TEXT
                case 0x63: // NTEXT
                    info.MaxLength = _reader.ReadInt32();
                    _reader.ReadBytes(5);
                    break;
                case 0x22: // IMAGE
                    info.MaxLength = _reader.ReadInt32();
                    break;
                case 0xF3: // table-valued parameter
                    ReadTableTypeInfo(info);
                    break;
                default:
                    // Types outside this list, among them decimal, numeric, money, date, time,
                    // datetime2 and datetimeoffset, throw here, while SQL Server accepts them.
                    throw new NotSupportedException("The stand-in does not handle parameter data type 0x" + info.Type.ToString("X2") + ".");
            }
            return info;
        }

        /// <summary>Type name, column metadata, optional ordering tokens, end token.</summary>
        private void ReadTableTypeInfo(TypeInfo info)
        {
            ReadUnicode(_reader.ReadByte());
            info.Table = new TableValue
            {
                Schema = ReadUnicode(_reader.ReadByte()),
                TypeName = ReadUnicode(_reader.ReadByte())
            };
            info.Columns = new List<TypeInfo>();
            ushort count = _reader.ReadUInt16();
            if (count == 0xFFFF)
            {
                count = 0;
            }
            for (int i = 0; i < count; i++)
            {
                _reader.ReadUInt32();
                ushort flags = _reader.ReadUInt16();
                var column = ReadTypeInfo();
                // A column flagged as default carries no value in the rows and is stored as null,
                // rather than taking a default value as SQL Server would.
                column.Default = (flags & 0x0200) != 0;
                ReadUnicode(_reader.ReadByte());
                info.Columns.Add(column);
            }
            info.Table.ColumnCount = count;

            byte token;
            while ((token = _reader.ReadByte()) != 0x00)
            {
                ushort entries = _reader.ReadUInt16();
                Skip(entries * (token == 0x10 ? 3 : 2));
            }
        }

        private object ReadValue(TypeInfo info)
        {
            switch (info.Type)
            {
                case 0xF3:
                    while (_reader.ReadByte() == 0x01)
                    {
                        var row = new object[info.Columns.Count];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = info.Columns[i].Default ? null : ReadValue(info.Columns[i]);
                        }
                        info.Table.Rows.Add(row);
                    }
                    return info.Table;
                case 0x23:
                case 0x63:
                case 0x22:
                    int longLength = _reader.ReadInt32();
                    return longLength < 0 ? null : Decode(info.Type, _reader.ReadBytes(longLength));
            }

            if (info.Plp)
            {
                ulong total = _reader.ReadUInt64();
                if (total == ulong.MaxValue)
                {
                    return null;
                }
                var data = new MemoryStream();
                int chunk;
                while ((chunk = _reader.ReadInt32()) != 0)
                {
                    data.Write(_reader.ReadBytes(chunk), 0, chunk);
                }
                return Decode(info.Type, data.ToArray());
            }

            int length;
            switch (info.Type)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3B: case 0x3E: case 0x3D:
                    length = info.MaxLength;
                    break;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    length = _reader.ReadUInt16();
                    if (length == 0xFFFF)
                    {
                        return null;
                    }
                    break;
                default:
                    length = _reader.ReadByte();
                    if (length == 0)
                    {
                        return null;
                    }
                    break;
            }
            return Decode(info.Type, _reader.ReadBytes(length));
        }

        private static object Decode(byte type, byte[] data)
        {
            switch (type)
            {
                case 0xE7: case 0xEF: case 0x63:
                    return Encoding.Unicode.GetString(data);
                case 0xA7: case 0xAF: case 0x23:
                    return Encoding.Latin1.GetString(data);
                case 0xA5: case 0xAD: case 0x22:
                    return data;
                case 0x24:
                    return new Guid(data);
                case 0x32:
                case 0x68:
                    return data[0] != 0;
                case 0x3B:
                    return (double)BitConverter.ToSingle(data, 0);
                case 0x3E:
                    return BitConverter.ToDouble(data, 0);
                case 0x6D:
                    return data.Length == 4 ? BitConverter.ToSingle(data, 0) : BitConverter.ToDouble(data, 0);
                case 0x3D:
                case 0x6F:
                    // Days since 1900-01-01, then 1/300 s (8 bytes) or minutes (4 bytes).
                    return data.Length == 8
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(BitConverter.ToUInt32(data, 4) * 10.0 / 3)
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2));
                default:
                    // Integers of 1, 2, 4 or 8 bytes.
                    long value = 0;
                    for (int i = data.Length - 1; i >= 0; i--)
                    {
                        value = (value << 8) | data[i];
                    }
                    if (data.Length > 1 && data.Length < 8 && (data[data.Length - 1] & 0x80) != 0)
                    {
                        value -= 1L << (8 * data.Length);
                    }
                    return value;
            }
        }
    }
}
