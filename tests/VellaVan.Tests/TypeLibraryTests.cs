using System.IO;
using VellaVan;
using Xunit;

namespace VellaVan.Tests
{
    public class TypeLibraryTests
    {
        [Fact]
        public void ReadINIFile_reads_a_key_only_within_its_own_section()
        {
            string strPath = Path.GetTempFileName();
            File.WriteAllLines(strPath, new[] { "[SERVER]", "Path=/server", "[USER]", "Name=jsmith", "Path=/users", "[MODULES]", "ContactPath=/c/x.exe" });

            Assert.Equal("/users", TypeLibrary.ReadINIFile(strPath, "USER", "Path"));
            Assert.Equal("/server", TypeLibrary.ReadINIFile(strPath, "SERVER", "Path"));
            Assert.Equal("", TypeLibrary.ReadINIFile(strPath, "SERVER", "Name"));
            Assert.Equal("", TypeLibrary.ReadINIFile(strPath, "OTHER", "Path"));
            File.Delete(strPath);
        }
    }
}
