// Stand-in for FastDBF's DbfFile: sequential reading of a dBase III file and in-place record update.
using System;
using System.IO;
using System.Text;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfFile
    {
        private readonly Encoding _encoding;
        private Stream _stream;
        private int _next;

        public DbfHeader Header { get; private set; }

        public DbfFile(Encoding encoding)
        {
            _encoding = encoding;
        }

        public void Open(Stream stream)
        {
            _stream = stream;
            _stream.Seek(0, SeekOrigin.Begin);
            Header = DbfHeader.Read(new BinaryReader(_stream, _encoding), _encoding);
            _next = 0;
        }

        /// <summary>
        /// Reads the next record that is not marked deleted into <paramref name="record"/>;
        /// false at the end of the file.
        /// </summary>
        public bool ReadNext(DbfRecord record)
        {
            while (_next < Header.RecordCount)
            {
                _stream.Seek(Position(_next), SeekOrigin.Begin);
                if (ReadFully(record.Data) < record.Data.Length) return false;
                record.RecordIndex = _next++;
                if (!record.IsDeleted) return true;
            }
            return false;
        }

        /// <summary>Writes the record back at the place it was read from.</summary>
        public void Update(DbfRecord record)
        {
            if (record.RecordIndex < 0 || record.RecordIndex >= Header.RecordCount)
                throw new InvalidOperationException("The record was not read from this file.");
            if (!_stream.CanWrite) throw new InvalidOperationException("The DBF stream is read-only.");
            _stream.Seek(Position(record.RecordIndex), SeekOrigin.Begin);
            _stream.Write(record.Data, 0, record.Data.Length);
            _stream.Flush();
        }

        public void Close()
        {
            _stream?.Dispose();
            _stream = null;
        }

        private long Position(int index) => Header.HeaderLength + (long)index * Header.RecordLength;

        private int ReadFully(byte[] buffer)
        {
            int read = 0, n;
            while (read < buffer.Length && (n = _stream.Read(buffer, read, buffer.Length - read)) > 0) read += n;
            return read;
        }
    }
}
