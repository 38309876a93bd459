// Stands in for java.util.zip's ZipOutputStream and ZipEntry (Mono.Android's Java.Util.Zip), writing
// real zip files through System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace Java.Util.Zip
{
    public class ZipEntry
    {
        public ZipEntry(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }
    }

    /// <summary>
    /// Writes entries one after another: PutNextEntry closes the entry still open, and Close finishes
    /// the archive and closes the underlying stream (closing that stream again afterwards does no harm).
    /// </summary>
    public class ZipOutputStream
    {
        readonly ZipArchive archive;
        Stream entryStream;

        public ZipOutputStream(Stream stream)
        {
            archive = new ZipArchive(stream, ZipArchiveMode.Create, false);
        }

        public void PutNextEntry(ZipEntry entry)
        {
            CloseEntry();
            entryStream = archive.CreateEntry(entry.Name).Open();
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (entryStream == null)
                throw new IOException("no current ZIP entry");
            entryStream.Write(buffer, offset, count);
        }

        public void CloseEntry()
        {
            if (entryStream != null)
            {
                entryStream.Dispose();
                entryStream = null;
            }
        }

        public void Close()
        {
            CloseEntry();
            archive.Dispose();
        }
    }
}
