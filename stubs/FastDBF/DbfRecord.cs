// Stand-in for FastDBF's DbfRecord: one fixed-width record, read and written as text per column.
using System;
using System.Globalization;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfRecord
    {
        private readonly DbfHeader _header;
        internal readonly byte[] Data;

        /// <summary>Zero-based index of the record in the file, set by ReadNext.</summary>
        public int RecordIndex { get; internal set; } = -1;
        public bool IsDeleted => Data[0] == (byte)'*';
        /// <summary>Numbers with more decimals than the column holds are cut instead of refused.</summary>
        public bool AllowDecimalTruncate { get; set; }

        public DbfRecord(DbfHeader header)
        {
            _header = header;
            Data = new byte[header.RecordLength];
        }

        public string this[string columnName]
        {
            get
            {
                var c = _header[columnName];
                return _header.Encoding.GetString(Data, c.Offset, c.Length);
            }
            set
            {
                var c = _header[columnName];
                var text = value ?? "";
                bool numeric = c.ColumnType == 'N' || c.ColumnType == 'F';
                if (numeric && text.Trim().Length > 0)
                {
                    var n = decimal.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    if (decimal.Round(n, c.DecimalCount) != n && !AllowDecimalTruncate)
                        throw new ArgumentException("Value " + text + " has more decimals than column " + columnName + " allows.");
                    n = decimal.Truncate(n * Pow10(c.DecimalCount)) / Pow10(c.DecimalCount);
                    text = n.ToString("F" + c.DecimalCount, CultureInfo.InvariantCulture);
                }
                // A date column holds yyyyMMdd; a character column takes as much of the text as fits.
                if (c.ColumnType == 'D' && text.Trim().Length > 0)
                    text = DateTime.Parse(text, CultureInfo.CurrentCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                var bytes = _header.Encoding.GetBytes(text);
                if (c.ColumnType == 'C' && bytes.Length > c.Length) Array.Resize(ref bytes, c.Length);
                if (bytes.Length > c.Length)
                    throw new ArgumentException("Value " + text + " is longer than column " + columnName + " (" + c.Length + ").");
                int pad = c.Length - bytes.Length;
                for (int i = 0; i < c.Length; i++) Data[c.Offset + i] = (byte)' ';
                // Numbers are right-aligned, everything else left-aligned.
                Array.Copy(bytes, 0, Data, c.Offset + (numeric ? pad : 0), bytes.Length);
            }
        }

        private static decimal Pow10(int n)
        {
            decimal r = 1;
            for (int i = 0; i < n; i++) r *= 10;
            return r;
        }
    }
}
