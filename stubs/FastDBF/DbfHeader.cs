// Stand-in for FastDBF's DbfHeader: the dBase III file header and its field descriptors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfColumn
    {
        public string Name { get; internal set; }
        public char ColumnType { get; internal set; }
        public int Length { get; internal set; }
        public int DecimalCount { get; internal set; }
        public int Offset { get; internal set; }
    }

    public class DbfHeader
    {
        public int RecordCount { get; private set; }
        public int HeaderLength { get; private set; }
        public int RecordLength { get; private set; }
        public Encoding Encoding { get; private set; }
        private readonly List<DbfColumn> _columns = new List<DbfColumn>();
        private readonly Dictionary<string, DbfColumn> _byName = new Dictionary<string, DbfColumn>(StringComparer.OrdinalIgnoreCase);
        public IList<DbfColumn> Columns => _columns;

        internal DbfColumn this[string name]
        {
            get
            {
                if (!_byName.TryGetValue(name, out var c))
                    throw new ArgumentException("Column " + name + " not found in the DBF file.");
                return c;
            }
        }

        // Layout: 32-byte header (record count at 4, header length at 8, record length at 10),
        // 32-byte field descriptors (name 11 bytes, type at 11, length at 16, decimals at 17), 0x0D.
        internal static DbfHeader Read(BinaryReader reader, Encoding encoding)
        {
            var h = new DbfHeader { Encoding = encoding };
            var fixedPart = reader.ReadBytes(32);
            if (fixedPart.Length < 32) throw new InvalidDataException("DBF header is truncated.");
            h.RecordCount = BitConverter.ToInt32(fixedPart, 4);
            h.HeaderLength = BitConverter.ToUInt16(fixedPart, 8);
            h.RecordLength = BitConverter.ToUInt16(fixedPart, 10);
            int offset = 1; // the deletion flag comes first in each record
            while (true)
            {
                var first = reader.ReadByte();
                if (first == 0x0D) break;
                var d = new byte[32];
                d[0] = first;
                reader.ReadBytes(31).CopyTo(d, 1);
                var name = Encoding.ASCII.GetString(d, 0, 11).TrimEnd('\0', ' ');
                var c = new DbfColumn { Name = name, ColumnType = (char)d[11], Length = d[16], DecimalCount = d[17], Offset = offset };
                offset += c.Length;
                h._columns.Add(c);
                h._byName[name] = c;
            }
            if (offset != h.RecordLength) throw new InvalidDataException("DBF field lengths do not add up to the record length.");
            return h;
        }
    }
}
