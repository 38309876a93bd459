/*
 * Checks that ImeiService.ZipFile builds ZENVARO_DB.zip in the documents folder from the TMEDB
 * folder's current files, so a file deleted since the last zip no longer appears in it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using RalbeTo.Droid;
using Xunit;

namespace RalbeTo.Tests
{
    // The mail jobs attach ZENVARO_DB.zip, which ImeiService.ZipFile builds from the data folder.
    public class ImeiServiceTests
    {
        [Fact]
        public void ZipFile_archives_the_current_files_of_the_database_folder()
        {
            // A throwaway home folder whose TMEDB subfolder holds a 3000-character data file and a
            // small config file.
            var home = Directory.CreateTempSubdirectory("ralbeto-zip").FullName;
            var tmedb = Directory.CreateDirectory(Path.Combine(home, "TMEDB")).FullName;
            File.WriteAllText(Path.Combine(tmedb, "data.mdb"), new string('x', 3000));
            File.WriteAllText(Path.Combine(tmedb, "Config.txt"), "<Root/>");
            var old = Environment.GetEnvironmentVariable("XDG_DOCUMENTS_DIR");
            // ImeiService takes its folder from XDG_DOCUMENTS_DIR, as the GetDirectory assertion
            // confirms, so the variable is pointed at the temp home and restored in finally for
            // later tests.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            try
            {
                var service = new ImeiService();
                Assert.Equal(home, service.GetDirectory());
                Assert.True(service.ZipFile());
                // Zipping again after the delete shows that the archive is rebuilt from what the
                // folder holds now, with no entries kept from the first zip.
                File.Delete(Path.Combine(tmedb, "Config.txt"));
                Assert.True(service.ZipFile());

                using var zip = ZipFile.OpenRead(Path.Combine(home, "ZENVARO_DB.zip"));
                var entry = Assert.Single(zip.Entries);
                Assert.Equal("data.mdb", entry.Name);
                using var reader = new StreamReader(entry.Open());
                // Reading the whole entry back checks that the content survived, not just that the
                // name is there.
                Assert.Equal(new string('x', 3000), reader.ReadToEnd());
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", old);
            }
        }
    }
}
