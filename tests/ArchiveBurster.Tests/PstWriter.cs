/*
 * Builds a small Unicode PST file in memory so the tests have real input to read. Folders and
 * messages are collected first, and Save turns each one into nodes: property contexts, plus
 * hierarchy and contents tables for folders. Each node becomes one data block placed after the
 * allocation map page. Leaf entries for the node and block B-trees are gathered along the way and
 * written as pages after the blocks. The allocation map and then the header are written last,
 * because both describe everything written before them. Heap, PropertyContext and TableContext
 * encode the node contents that Save stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ArchiveBurster.Tests
{
    /// <summary>
    /// Writes a minimal Unicode PST file (MS-PST): a message store, the root folder, the IPM
    /// subtree ("Top of Personal Folders") and the folders and messages added, each node one data
    /// block, with one-level or two-level node and block B-trees and an allocation map. Nothing
    /// served writes PST files, so the tests make their own.
    /// </summary>
    public class PstWriter
    {
        /// <summary>
        /// The low five bits of a node id hold its MS-PST node type, 0x02 for folders, the same
        /// value AddFolder sets.
        /// </summary>
        public const uint RootFolderId = 0x122;
        public const uint IpmSubtreeId = 0x8022;
        private const uint MessageStoreId = 0x21;
        private const int PageSize = 512;
        /// <summary>
        /// File offset of the one allocation map page; data blocks begin directly after it, at
        /// 0x4600.
        /// </summary>
        private const long FirstAMap = 0x4400;
        /// <summary>
        /// Written both as the store's record key and inside the IPM subtree entry id, so the two
        /// stay consistent.
        /// </summary>
        private static readonly byte[] ProviderId = Guid.Parse("5a3c6d1e-0b7f-4c2a-9e11-3d4b5c6a7f80").ToByteArray();

        private readonly List<FolderEntry> _folders = new List<FolderEntry>();
        private readonly List<MessageEntry> _messages = new List<MessageEntry>();
        /// <summary>
        /// The first added folder gets (0x402 &lt;&lt; 5) | 0x02 = 0x8042, above the fixed ids
        /// 0x122 and 0x8022.
        /// </summary>
        private uint _nextFolderIndex = 0x402;
        /// <summary>
        /// The first message gets (0x10001 &lt;&lt; 5) | 0x04 = 0x200024.
        /// </summary>
        private uint _nextMessageIndex = 0x10001;

        private class FolderEntry
        {
            public uint Id;
            public uint ParentId;
            public string Name;
        }

        private class MessageEntry
        {
            public uint Id;
            public uint FolderId;
            public string MessageClass;
            public string Subject;
            public DateTime Delivered;
            public string Body;
        }

        public PstWriter()
        {
            // The root folder is its own parent, and Save skips self-parenting when it collects
            // children, so the root does not list itself.
            _folders.Add(new FolderEntry { Id = RootFolderId, ParentId = RootFolderId, Name = "" });
            _folders.Add(new FolderEntry { Id = IpmSubtreeId, ParentId = RootFolderId, Name = "Top of Personal Folders" });
        }

        /// <summary>Adds a folder and returns its node id.</summary>
        public uint AddFolder(uint parentId, string name)
        {
            // The parent id is not checked; a parent that was never added matches no folder, so
            // the new folder appears in no hierarchy table.
            var id = (_nextFolderIndex++ << 5) | 0x02;
            _folders.Add(new FolderEntry { Id = id, ParentId = parentId, Name = name });
            return id;
        }

        /// <summary>Adds a message (a null subject is left out) and returns its node id.</summary>
        public uint AddMessage(uint folderId, string subject, DateTime delivered, string body, string messageClass = "IPM.Note")
        {
            var id = (_nextMessageIndex++ << 5) | 0x04;
            _messages.Add(new MessageEntry { Id = id, FolderId = folderId, MessageClass = messageClass, Subject = subject, Delivered = delivered, Body = body });
            return id;
        }

        /// <summary>
        /// Writes the whole file in one pass, in this order: nodes, data blocks, B-tree pages,
        /// allocation map, header. Folders and messages added after a call are only included by a
        /// later Save.
        /// </summary>
        public void Save(string path)
        {
            // Node id -> (data, parent id)
            var nodes = new SortedDictionary<uint, Tuple<byte[], uint>>();
            // Parent id 0 is written for the store and for the table nodes, which have no parent
            // folder.
            nodes[MessageStoreId] = Tuple.Create(MessageStore(), 0u);
            foreach (var folder in _folders)
            {
                // Children are matched by ParentId; the second condition keeps the root out of its
                // own list.
                var children = _folders.Where(f => f.ParentId == folder.Id && f.Id != folder.Id).ToList();
                var messages = _messages.Where(m => m.FolderId == folder.Id).ToList();
                nodes[folder.Id] = Tuple.Create(FolderProperties(folder, children.Count, messages.Count), folder.ParentId);
                // Adding 11 or 12 turns folder type 0x02 into node type 0x0D (hierarchy table) or
                // 0x0E (contents table), for example 0x8022 becomes 0x802D and 0x802E.
                nodes[folder.Id + 11] = Tuple.Create(HierarchyTable(children), 0u);
                nodes[folder.Id + 12] = Tuple.Create(ContentsTable(messages), 0u);
            }
            foreach (var message in _messages)
                nodes[message.Id] = Tuple.Create(MessageProperties(message), message.FolderId);

            using (var file = new MemoryStream())
            {
                // Reserves the header area and the allocation map page; the gap between them stays
                // zero.
                file.SetLength(FirstAMap + PageSize);
                long position = FirstAMap + PageSize;
                // Block ids step by 4, so their two low bits stay clear and every data block is
                // external.
                ulong nextBlockId = 4;
                ulong nextPageId = 0x10000;
                var blocks = new List<byte[]>();
                var nbtLeaves = new List<byte[]>();
                var allocated = new List<Tuple<long, int>> { Tuple.Create(FirstAMap, PageSize) };

                // SortedDictionary yields nodes in ascending id order, so the NBT leaf entries,
                // and the first key of each leaf, come out sorted.
                foreach (var node in nodes)
                {
                    var data = node.Value.Item1;
                    var bid = nextBlockId;
                    nextBlockId += 4;
                    // Data plus the 16-byte trailer is rounded up to 64 bytes, for example 100
                    // bytes of data gives 116, which becomes a 128-byte block with its trailer at
                    // 112.
                    var size = (data.Length + 16 + 63) / 64 * 64;
                    var block = new byte[size];
                    Buffer.BlockCopy(data, 0, block, 0, data.Length);
                    Put16(block, size - 16, data.Length);
                    // The trailer holds the data size, signature, CRC of the data alone, and block
                    // id.
                    Put16(block, size - 14, Signature(position, bid));
                    Put32(block, size - 12, Crc(data, 0, data.Length));
                    Put64(block, size - 8, bid);
                    Write(file, position, block);
                    allocated.Add(Tuple.Create(position, size));

                    // BBT leaf entry: block id, file offset, data size, and a reference count of
                    // 2.
                    var bbt = new byte[24];
                    Put64(bbt, 0, bid);
                    Put64(bbt, 8, (ulong)position);
                    Put16(bbt, 16, data.Length);
                    Put16(bbt, 18, 2);
                    blocks.Add(bbt);

                    // NBT leaf entry: node id, data block id, a zero subnode block id at 16, and
                    // the parent node id at 24.
                    var nbt = new byte[32];
                    Put64(nbt, 0, node.Key);
                    Put64(nbt, 8, bid);
                    Put32(nbt, 24, node.Value.Item2);
                    nbtLeaves.Add(nbt);
                    position += size;
                }

                // B-tree pages must start on a 512-byte boundary, so the end of the blocks is
                // rounded up.
                position = (position + PageSize - 1) / PageSize * PageSize;
                // A 512-byte page keeps 488 bytes for entries, which fits 15 NBT entries of 32
                // bytes or 20 BBT entries of 24 bytes.
                var nbtRoot = WriteTree(file, ref position, ref nextPageId, nbtLeaves, 0x81, 15, 32, allocated);
                var bbtRoot = WriteTree(file, ref position, ref nextPageId, blocks, 0x80, 20, 24, allocated);
                file.SetLength(position);

                // Runs after the trees because `allocated` only then holds every block and page.
                WriteAMap(file, allocated);
                // The header comes last since it records the end of file, both tree roots, and the
                // next free block and page ids.
                WriteHeader(file, position, nbtRoot, bbtRoot, nextBlockId, nextPageId, allocated);
                File.WriteAllBytes(path, file.ToArray());
            }
        }

        private byte[] MessageStore()
        {
            // Entry id layout: 4 zero flag bytes, the 16-byte provider id, then the node id of the
            // IPM subtree.
            var entryId = new byte[24];
            Buffer.BlockCopy(ProviderId, 0, entryId, 4, 16);
            Put32(entryId, 20, IpmSubtreeId);
            var pc = new PropertyContext();
            pc.Binary(0x0FF9, ProviderId);
            pc.String(0x3001, "Personal Folders");
            pc.Binary(0x35E0, entryId);
            return pc.Build();
        }

        private static byte[] FolderProperties(FolderEntry folder, int subFolders, int messages)
        {
            var pc = new PropertyContext();
            // The root folder has an empty name, so it gets no display name property.
            if (folder.Name.Length > 0)
                pc.String(0x3001, folder.Name);
            pc.Int32(0x3602, messages);
            pc.Int32(0x3603, 0);
            pc.Boolean(0x360A, subFolders > 0);
            pc.String(0x3613, "IPF.Note");
            return pc.Build();
        }

        private static byte[] MessageProperties(MessageEntry message)
        {
            var pc = new PropertyContext();
            pc.String(0x001A, message.MessageClass);
            // A null subject leaves out both the subject and the normalized subject.
            if (message.Subject != null)
            {
                pc.String(0x0037, message.Subject);
                pc.String(0x0E1D, message.Subject);
            }
            pc.Time(0x0039, message.Delivered);
            pc.Time(0x0E06, message.Delivered);
            pc.Int32(0x0E07, 1);
            pc.String(0x0C1A, "Test Sender");
            pc.String(0x0C1F, "sender@example.org");
            pc.String(0x1000, message.Body);
            pc.Time(0x3007, message.Delivered);
            pc.Time(0x3008, message.Delivered);
            return pc.Build();
        }

        private static byte[] HierarchyTable(List<FolderEntry> children)
        {
            // Columns: display name, content count, row id and row version; the content count cell
            // is always 0 here.
            var table = new TableContext(new[] { 0x3001001Fu, 0x36020003u, 0x67F20003u, 0x67F30003u });
            foreach (var child in children)
                table.AddRow(child.Id, new object[] { child.Name, 0, (int)child.Id, 0 });
            return table.Build();
        }

        private static byte[] ContentsTable(List<MessageEntry> messages)
        {
            // Columns: message class, subject, delivery time (8-byte time), row id and row
            // version.
            var table = new TableContext(new[] { 0x001A001Fu, 0x0037001Fu, 0x0E060040u, 0x67F20003u, 0x67F30003u });
            foreach (var message in messages)
                table.AddRow(message.Id, new object[] { message.MessageClass, message.Subject, message.Delivered, (int)message.Id, 0 });
            return table.Build();
        }

        /// <summary>Writes leaf pages (and one intermediate page when needed); returns the root (bid, ib).</summary>
        private static Tuple<ulong, long> WriteTree(MemoryStream file, ref long position, ref ulong nextPageId, List<byte[]> entries, byte type, int perLeaf, int entrySize, List<Tuple<long, int>> allocated)
        {
            // Each tuple holds (first key, page block id, page offset) for one leaf page.
            var level0 = new List<Tuple<ulong, ulong, long>>();
            for (var i = 0; i < entries.Count; i += perLeaf)
            {
                var chunk = entries.Skip(i).Take(perLeaf).ToList();
                var bid = nextPageId++ * 4;
                // The first 8 bytes of any entry are its key, node id or block id, so chunk[0]
                // gives the leaf's lowest key.
                level0.Add(Tuple.Create(BitConverter.ToUInt64(chunk[0], 0), bid, position));
                WritePage(file, position, bid, type, chunk, perLeaf, entrySize, 0, allocated);
                position += PageSize;
            }
            // A single leaf is itself the root, with no level-1 page.
            if (level0.Count == 1)
                return Tuple.Create(level0[0].Item2, level0[0].Item3);
            var keys = level0.Select(l =>
            {
                var entry = new byte[24];
                Put64(entry, 0, l.Item1);
                Put64(entry, 8, l.Item2);
                Put64(entry, 16, (ulong)l.Item3);
                return entry;
            }).ToList();
            // The level-1 page holds one 24-byte entry (key, block id, offset) per leaf, at most
            // 20.
            var rootBid = nextPageId++ * 4;
            var rootPosition = position;
            WritePage(file, position, rootBid, type, keys, 20, 24, 1, allocated);
            position += PageSize;
            return Tuple.Create(rootBid, rootPosition);
        }

        private static void WritePage(MemoryStream file, long position, ulong bid, byte type, List<byte[]> entries, int maxEntries, int entrySize, int level, List<Tuple<long, int>> allocated)
        {
            var page = new byte[PageSize];
            for (var i = 0; i < entries.Count; i++)
                Buffer.BlockCopy(entries[i], 0, page, i * entrySize, entrySize);
            // Bytes 488–491 hold entry count, maximum entries, entry size and level.
            page[488] = (byte)entries.Count;
            page[489] = (byte)maxEntries;
            page[490] = (byte)entrySize;
            page[491] = (byte)level;
            Trailer(page, type, Signature(position, bid), bid);
            Write(file, position, page);
            allocated.Add(Tuple.Create(position, PageSize));
        }

        private static void Trailer(byte[] page, byte type, int signature, ulong bid)
        {
            // The page type is written twice, as type and repeated type; the CRC covers the 496
            // bytes before the trailer.
            page[496] = type;
            page[497] = type;
            Put16(page, 498, signature);
            Put32(page, 500, Crc(page, 0, 496));
            Put64(page, 504, bid);
        }

        /// <summary>One allocation map page at 0x4400: a bit per 64 bytes, set where anything was written.</summary>
        private static void WriteAMap(MemoryStream file, List<Tuple<long, int>> allocated)
        {
            var page = new byte[PageSize];
            foreach (var range in allocated)
            {
                // One bit per 64 bytes from 0x4400, most significant bit first. The map page
                // itself covers units 0–7, setting byte 0 to 0xFF, and a 128-byte block at 0x4600
                // sets units 8 and 9.
                for (var unit = (range.Item1 - FirstAMap) / 64; unit < (range.Item1 - FirstAMap + range.Item2) / 64; unit++)
                    page[unit / 8] |= (byte)(0x80 >> (int)(unit % 8));
            }
            // The allocation map page uses signature 0 and its own file offset as its block id.
            Trailer(page, 0x84, 0, (ulong)FirstAMap);
            Write(file, FirstAMap, page);
        }

        private static void WriteHeader(MemoryStream file, long eof, Tuple<ulong, long> nbt, Tuple<ulong, long> bbt, ulong nextBlockId, ulong nextPageId, List<Tuple<long, int>> allocated)
        {
            var header = new byte[564];
            // Header layout for a Unicode PST: the magic, then a partial CRC at offset 4 and the
            // "SM" client magic at 8.
            Encoding.ASCII.GetBytes("!BDN").CopyTo(header, 0);
            header[8] = (byte)'S';
            header[9] = (byte)'M';
            // Version 23 marks the Unicode format; 19 is the client version.
            Put16(header, 10, 23);
            Put16(header, 12, 19);
            header[14] = 1;
            header[15] = 1;
            // Next page id at 32 and the unique counter at 40, followed by 32 node id counters
            // from offset 44.
            Put64(header, 32, nextPageId * 4);
            Put32(header, 40, 1);
            for (var i = 0; i < 32; i++)
                Put32(header, 44 + i * 4, 0x10000);
            Put64(header, 184, (ulong)eof);
            Put64(header, 192, (ulong)FirstAMap);
            var used = allocated.Sum(a => (long)a.Item2);
            // One map page covers 496 × 8 × 64 = 253952 bytes; the free count is that minus every
            // allocated range.
            Put64(header, 200, (ulong)(496 * 8 * 64 - used));
            Put64(header, 216, nbt.Item1);
            Put64(header, 224, (ulong)nbt.Item2);
            Put64(header, 232, bbt.Item1);
            Put64(header, 240, (ulong)bbt.Item2);
            // Offsets 216–247 hold the NBT and BBT roots as (block id, offset) pairs; 2 at 248
            // marks the allocation map valid.
            header[248] = 2;
            // The two free-map arrays, 128 bytes each, are filled with 0xFF.
            for (var i = 256; i < 512; i++)
                header[i] = 0xFF;
            // Sentinel byte, then encryption method 0, so block data is stored unencoded.
            header[512] = 0x80;
            header[513] = 0;
            Put64(header, 516, nextBlockId);
            // Partial CRC covers the 471 bytes from offset 8; the full CRC at 524 covers 516
            // bytes, and both are computed after every other field is set.
            Put32(header, 4, Crc(header, 8, 471));
            Put32(header, 524, Crc(header, 8, 516));
            Write(file, 0, header);
        }

        private static int Signature(long ib, ulong bid)
        {
            // The low 32 bits of offset XOR block id are folded into 16, for example offset 0x4600
            // with block id 4 gives 0x4604.
            var value = (ulong)ib ^ bid;
            return (int)((ushort)(value >> 16) ^ (ushort)value);
        }

        /// <summary>
        /// Standard reflected CRC-32 table, one entry per byte value.
        /// </summary>
        private static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            var c = (uint)n;
            for (var k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        /// <summary>The PST CRC: CRC-32 (reflected 0xEDB88320) starting from 0, not inverted.</summary>
        private static uint Crc(byte[] data, int offset, int length)
        {
            uint crc = 0;
            for (var i = offset; i < offset + length; i++)
                crc = CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        private static void Write(MemoryStream file, long position, byte[] data)
        {
            file.Position = position;
            file.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Put16 always writes little-endian. Put32 and Put64 follow BitConverter's host byte
        /// order, which matches on little-endian machines.
        /// </summary>
        internal static void Put16(byte[] b, int o, int v) { b[o] = (byte)v; b[o + 1] = (byte)(v >> 8); }
        internal static void Put32(byte[] b, int o, uint v) { BitConverter.GetBytes(v).CopyTo(b, o); }
        internal static void Put64(byte[] b, int o, ulong v) { BitConverter.GetBytes(v).CopyTo(b, o); }

        /// <summary>A heap-on-node: allocations addressed by HIDs, then the page map.</summary>
        private class Heap
        {
            private readonly List<byte[]> _allocations = new List<byte[]>();

            public uint Add(byte[] data)
            {
                _allocations.Add(data);
                // HIDs are 1-based indexes shifted left by 5: the first allocation is 0x20, the
                // second 0x40.
                return (uint)_allocations.Count << 5;
            }

            public byte[] Build(byte clientSignature, uint userRoot)
            {
                var body = new MemoryStream();
                // Placeholder for the 12-byte heap header, filled in once the page map offset is
                // known.
                body.Write(new byte[12], 0, 12);
                var offsets = new List<int>();
                foreach (var allocation in _allocations)
                {
                    offsets.Add((int)body.Length);
                    body.Write(allocation, 0, allocation.Length);
                }
                // One more offset than allocations; the last marks the end of the final
                // allocation, so each size is the difference between neighbours.
                offsets.Add((int)body.Length);
                // Padding keeps the page map on an even offset.
                if (body.Length % 2 != 0)
                    body.WriteByte(0);
                var pageMap = (int)body.Length;
                // Page map: allocation count, a zero free count, then the offsets. One 5-byte
                // allocation gives offsets 12 and 17, padding to 18, and a 26-byte heap.
                var map = new byte[4 + offsets.Count * 2];
                Put16(map, 0, _allocations.Count);
                for (var i = 0; i < offsets.Count; i++)
                    Put16(map, 4 + i * 2, offsets[i]);
                body.Write(map, 0, map.Length);
                var data = body.ToArray();
                // Header: page map offset, heap signature 0xEC, client signature, and the user
                // root HID; the fill-level bytes stay zero.
                Put16(data, 0, pageMap);
                data[2] = 0xEC;
                data[3] = clientSignature;
                Put32(data, 4, userRoot);
                return data;
            }

            /// <summary>A BTH header and its one leaf of sorted records.</summary>
            public uint BTree(int keySize, int valueSize, IEnumerable<byte[]> records)
            {
                var list = records.ToList();
                // All records go into one leaf allocation, and the caller must supply them sorted
                // by key. With no records the root HID is 0 and no leaf is added.
                var leaf = list.Count == 0 ? 0 : Add(list.SelectMany(r => r).ToArray());
                var header = new byte[8];
                header[0] = 0xB5;
                header[1] = (byte)keySize;
                header[2] = (byte)valueSize;
                // Byte 3, the index level count, stays 0 because the leaf is the root.
                Put32(header, 4, leaf);
                return Add(header);
            }
        }

        /// <summary>A property context: a BTH of (property id, type, value or HID) on a heap.</summary>
        private class PropertyContext
        {
            private readonly Heap _heap = new Heap();
            /// <summary>
            /// Keyed by property id so Build gets records in ascending order; setting the same id
            /// again replaces the earlier record.
            /// </summary>
            private readonly SortedDictionary<int, byte[]> _records = new SortedDictionary<int, byte[]>();

            private void Add(int id, int type, uint value)
            {
                var record = new byte[8];
                Put16(record, 0, id);
                Put16(record, 2, type);
                Put32(record, 4, value);
                _records[id] = record;
            }

            public void Int32(int id, int value) { Add(id, 0x0003, (uint)value); }
            public void Boolean(int id, bool value) { Add(id, 0x000B, value ? 1u : 0u); }
            /// <summary>
            /// Strings are stored as UTF-16 with no terminator, and the record holds their HID.
            /// Binary values and 8-byte times are stored in the heap the same way.
            /// </summary>
            public void String(int id, string value) { Add(id, 0x001F, _heap.Add(Encoding.Unicode.GetBytes(value))); }
            public void Binary(int id, byte[] value) { Add(id, 0x0102, _heap.Add(value)); }
            public void Time(int id, DateTime value) { Add(id, 0x0040, _heap.Add(BitConverter.GetBytes(value.ToFileTimeUtc()))); }

            public byte[] Build()
            {
                // Property records use a 2-byte key (property id) and a 6-byte value (type plus
                // 4-byte value or HID).
                var root = _heap.BTree(2, 6, _records.Values);
                return _heap.Build(0xBC, root);
            }
        }

        /// <summary>
        /// A table context: columns (property tags, sorted) laid out in rows as row id, row
        /// version, the other 4- and 8-byte cells, the 1-byte cells, then the cell existence bitmap
        /// (row id bit 0, row version bit 1).
        /// </summary>
        private class TableContext
        {
            private readonly Heap _heap = new Heap();
            private readonly uint[] _tags;
            private readonly int[] _offsets;
        private readonly int[] _bits;
            private readonly int _rowSize;
            private readonly int _end4;
            private readonly int _end1;
            private readonly List<byte[]> _rows = new List<byte[]>();
            private readonly List<uint> _rowIds = new List<uint>();

            /// <summary>
            /// Places the row id at 0 and the version at 4, then 4- and 8-byte cells from 8, then
            /// 1-byte cells, then one existence bit per column. For the hierarchy table columns
            /// this gives cells at 8 and 12, ends at 16 and 16, and a row size of 17.
            /// </summary>
            public TableContext(uint[] tags)
            {
                _tags = tags;
                _offsets = new int[tags.Length];
                _bits = new int[tags.Length];
                var position = 8;
                var bit = 2;
                for (var i = 0; i < tags.Length; i++)
                {
                    // Row id and row version keep the first two existence bits; other columns take
                    // bits from 2 upward in tag order.
                    if (tags[i] == 0x67F20003u)
                        _bits[i] = 0;
                    else if (tags[i] == 0x67F30003u)
                    {
                        _offsets[i] = 4;
                        _bits[i] = 1;
                    }
                    else
                        _bits[i] = bit++;
                    // Row id and version already have fixed offsets, and 1-byte cells are placed
                    // in the next loop.
                    if (tags[i] != 0x67F20003u && tags[i] != 0x67F30003u && Size(tags[i]) != 1)
                    {
                        _offsets[i] = position;
                        position += Size(tags[i]);
                    }
                }
                _end4 = position;
                for (var i = 0; i < tags.Length; i++)
                {
                    if (Size(tags[i]) == 1)
                        _offsets[i] = position++;
                }
                _end1 = position;
                // The existence bitmap takes one byte per 8 columns, rounded up.
                _rowSize = position + (tags.Length + 7) / 8;
            }

            private static int Size(uint tag)
            {
                // Booleans take 1 byte and times 8 bytes. Every other type takes 4, strings
                // included, since they are stored as HIDs.
                switch (tag & 0xFFFF)
                {
                    case 0x000B: return 1;
                    case 0x0040: return 8;
                    default: return 4;
                }
            }

            public void AddRow(uint rowId, object[] values)
            {
                var row = new byte[_rowSize];
                for (var i = 0; i < _tags.Length; i++)
                {
                    var value = values[i];
                    // A null value leaves the cell zero and its existence bit clear, which marks a
                    // missing subject as absent.
                    if (value == null)
                        continue;
                    if (value is string)
                        Put32(row, _offsets[i], _heap.Add(Encoding.Unicode.GetBytes((string)value)));
                    else if (value is DateTime)
                        Put64(row, _offsets[i], (ulong)((DateTime)value).ToFileTimeUtc());
                    else if (value is bool)
                        row[_offsets[i]] = (byte)((bool)value ? 1 : 0);
                    else
                        Put32(row, _offsets[i], (uint)(int)value);
                    // Sets the column's bit, most significant first, for example bit 4 sets 0x08
                    // in the first bitmap byte.
                    row[_end1 + _bits[i] / 8] |= (byte)(0x80 >> (_bits[i] % 8));
                }
                _rows.Add(row);
                _rowIds.Add(rowId);
            }

            public byte[] Build()
            {
                // The row index maps each row id to its insertion position, sorted by row id as
                // the BTH leaf requires, so rows themselves stay in insertion order.
                var index = _rowIds.Select((id, i) =>
                {
                    var record = new byte[8];
                    Put32(record, 0, id);
                    Put32(record, 4, (uint)i);
                    return new { id, record };
                }).OrderBy(r => r.id).Select(r => r.record);
                var rowIndex = _heap.BTree(4, 4, index);
                // All rows are stored as one heap allocation; an empty table stores 0.
                var rows = _rows.Count == 0 ? 0 : _heap.Add(_rows.SelectMany(r => r).ToArray());
                var info = new byte[22 + 8 * _tags.Length];
                info[0] = 0x7C;
                // Boundary offsets: 4/8-byte end, 2-byte end (the same, as there are no 2-byte
                // cells), 1-byte end, and row size. The row index and row data HIDs follow at 10
                // and 14.
                info[1] = (byte)_tags.Length;
                Put16(info, 2, _end4);
                Put16(info, 4, _end4);
                Put16(info, 6, _end1);
                Put16(info, 8, _rowSize);
                Put32(info, 10, rowIndex);
                Put32(info, 14, rows);
                // Column descriptors are written sorted by property id (the tag's high 16 bits),
                // while offsets and bits keep the constructor's assignment.
                var order = Enumerable.Range(0, _tags.Length).OrderBy(i => _tags[i] >> 16).ToList();
                for (var n = 0; n < order.Count; n++)
                {
                    var i = order[n];
                    Put32(info, 22 + n * 8, _tags[i]);
                    Put16(info, 22 + n * 8 + 4, _offsets[i]);
                    info[22 + n * 8 + 6] = (byte)Size(_tags[i]);
                    info[22 + n * 8 + 7] = (byte)_bits[i];
                }
                return _heap.Build(0x7C, _heap.Add(info));
            }
        }
    }
}
