// Stands in for java.io (Mono.Android's Java.IO) with Java's behaviour over System.IO: File, FileWriter,
// FileInputStream, RandomAccessFile and IOException.
using System;
using System.Collections.Generic;
using System.Text;
using SysFile = System.IO.File;
using SysDirectory = System.IO.Directory;
using SysPath = System.IO.Path;

namespace Java.IO
{
    public class IOException : System.IO.IOException
    {
        public IOException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A path name, normalised as Java does ("a//b/" becomes "a/b"). The file-system methods report
    /// failure by their result, as Java's do, except CreateNewFile, which throws when the parent is missing.
    /// </summary>
    public class File
    {
        readonly string path;

        public File(string pathname)
        {
            if (pathname == null)
                throw new ArgumentNullException(nameof(pathname));
            path = Normalize(pathname);
        }

        public File(string parent, string child)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            path = parent == null ? Normalize(child) : Resolve(Normalize(parent), Normalize(child));
        }

        public File(File parent, string child) : this(parent == null ? null : parent.path, child)
        {
        }

        static string Normalize(string p)
        {
            var sb = new StringBuilder(p.Length);
            foreach (char c in p)
            {
                if (c == '/' && sb.Length > 0 && sb[sb.Length - 1] == '/')
                    continue;
                sb.Append(c);
            }
            if (sb.Length > 1 && sb[sb.Length - 1] == '/')
                sb.Length--;
            return sb.ToString();
        }

        static string Resolve(string parent, string child)
        {
            if (child.Length == 0)
                return parent.Length == 0 ? "/" : parent;
            if (parent.Length == 0)
                return child[0] == '/' ? child : "/" + child;
            if (child[0] == '/')
                return parent == "/" ? child : parent + child;
            return parent == "/" ? parent + child : parent + "/" + child;
        }

        public string Path
        {
            get { return path; }
        }

        public string AbsolutePath
        {
            get { return SysPath.IsPathRooted(path) ? path : SysPath.Combine(SysDirectory.GetCurrentDirectory(), path); }
        }

        public bool IsDirectory
        {
            get { return path.Length > 0 && SysDirectory.Exists(path); }
        }

        public bool IsFile
        {
            get { return path.Length > 0 && SysFile.Exists(path); }
        }

        public bool Exists()
        {
            return IsFile || IsDirectory;
        }

        /// <summary>Deletes the file or the empty directory; false if it is missing or not empty.</summary>
        public bool Delete()
        {
            try
            {
                if (IsFile)
                {
                    SysFile.Delete(path);
                    return true;
                }
                if (IsDirectory)
                {
                    using (var entries = SysDirectory.EnumerateFileSystemEntries(path).GetEnumerator())
                    {
                        if (entries.MoveNext())
                            return false;
                    }
                    SysDirectory.Delete(path);
                    return true;
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return false;
        }

        /// <summary>Creates this directory; false if something is already there or the parent is missing.</summary>
        public bool Mkdir()
        {
            if (path.Length == 0 || Exists())
                return false;
            string parent = SysPath.GetDirectoryName(AbsolutePath);
            if (parent != null && !SysDirectory.Exists(parent))
                return false;
            return Mkdirs();
        }

        /// <summary>Creates this directory and its missing parents; false if it already exists or cannot be made.</summary>
        public bool Mkdirs()
        {
            if (path.Length == 0 || Exists())
                return false;
            try
            {
                SysDirectory.CreateDirectory(path);
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Creates an empty file if nothing is there; false if something is. IOException if the parent is missing.</summary>
        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            try
            {
                new System.IO.FileStream(path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write).Dispose();
                return true;
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                throw new IOException("No such file or directory: " + path);
            }
            catch (UnauthorizedAccessException)
            {
                throw new IOException("Permission denied: " + path);
            }
        }

        /// <summary>Renames this file or directory; an existing file at dest is replaced.</summary>
        public bool RenameTo(File dest)
        {
            if (dest == null)
                throw new ArgumentNullException(nameof(dest));
            try
            {
                if (IsFile)
                {
                    SysFile.Move(path, dest.path, true);
                    return true;
                }
                if (IsDirectory && !dest.Exists())
                {
                    SysDirectory.Move(path, dest.path);
                    return true;
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return false;
        }

        /// <summary>The entries of this directory; null if this is not a directory.</summary>
        public File[] ListFiles()
        {
            if (!IsDirectory)
                return null;
            var files = new List<File>();
            foreach (string entry in SysDirectory.EnumerateFileSystemEntries(path))
                files.Add(new File(this, SysPath.GetFileName(entry)));
            return files.ToArray();
        }

        public override string ToString()
        {
            return path;
        }

        public override bool Equals(object obj)
        {
            return obj is File other && other.path == path;
        }

        public override int GetHashCode()
        {
            return path.GetHashCode();
        }
    }

    /// <summary>Writes text to a file in UTF-8 without a byte order mark, replacing what was there.</summary>
    public class FileWriter
    {
        readonly System.IO.StreamWriter writer;

        public FileWriter(File file)
        {
            writer = new System.IO.StreamWriter(new System.IO.FileStream(file.Path, System.IO.FileMode.Create, System.IO.FileAccess.Write), new UTF8Encoding(false));
        }

        public void Write(string str)
        {
            writer.Write(str);
        }

        public void Flush()
        {
            writer.Flush();
        }

        public void Close()
        {
            writer.Dispose();
        }
    }

    public class FileInputStream
    {
        readonly System.IO.FileStream stream;

        public FileInputStream(string name)
        {
            stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }

        /// <summary>Reads up to buffer.Length bytes; -1 at the end of the file.</summary>
        public int Read(byte[] buffer)
        {
            if (buffer.Length == 0)
                return 0;
            int n = stream.Read(buffer, 0, buffer.Length);
            return n == 0 ? -1 : n;
        }

        public void Close()
        {
            stream.Dispose();
        }
    }

    public class RandomAccessFile
    {
        readonly System.IO.FileStream stream;

        /// <summary>mode "r" opens for reading, "rw" for reading and writing (creating the file).</summary>
        public RandomAccessFile(string name, string mode)
        {
            if (mode == "r")
                stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            else if (mode == "rw")
                stream = new System.IO.FileStream(name, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
            else
                throw new ArgumentException("Illegal mode \"" + mode + "\"", nameof(mode));
        }

        /// <summary>
        /// Reads one line, each byte taken as one character, ended by "\n", "\r" or "\r\n" (not
        /// included); null at the end of the file.
        /// </summary>
        public string ReadLine()
        {
            var sb = new StringBuilder();
            int c = stream.ReadByte();
            if (c < 0)
                return null;
            while (c >= 0 && c != '\n')
            {
                if (c == '\r')
                {
                    int next = stream.ReadByte();
                    if (next >= 0 && next != '\n')
                        stream.Seek(-1, System.IO.SeekOrigin.Current);
                    break;
                }
                sb.Append((char)c);
                c = stream.ReadByte();
            }
            return sb.ToString();
        }

        public void Close()
        {
            stream.Dispose();
        }
    }
}
