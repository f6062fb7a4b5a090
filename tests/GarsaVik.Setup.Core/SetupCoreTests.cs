using System.IO;
using GarsaVik.Setup.Core;
using Xunit;

namespace Tests.SetupCore
{
    public class SetupCoreTests
    {
        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "setupcore-" + Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void ZipKeepsVersionAndUnzipsTheFolder()
        {
            string root = NewFolder();
            string source = Path.Combine(root, "src");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "alpha");
            string tmp = Directory.CreateDirectory(Path.Combine(root, "tmp")).FullName;
            string output = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;

            ZipHelper.ZipAllPath(source, "pack.zip", tmp, output, "1.2.3");
            string zip = Path.Combine(output, "pack.zip");

            Assert.False(File.Exists(Path.Combine(tmp, "pack.zip")));
            Assert.Equal("1.2.3", ZipHelper.GetZipVersionInfoFromComment(zip));
            Assert.True(ZipHelper.UnZipAll(zip, Path.Combine(root, "unzipped")));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(root, "unzipped", "sub", "a.txt")));
            Assert.False(ZipHelper.UnZipAll(Path.Combine(root, "missing.zip"), root));
            FileHelper.DeleteFolder(root);
        }

        [Fact]
        public void CopyOverReadOnlyTargetThenDeleteReadOnlyFolder()
        {
            string root = NewFolder();
            string source = Path.Combine(root, "a.bin");
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
            string target = Path.Combine(root, "deep", "b.bin");
            FileHelper.CopyFile(source, target, false);
            FileHelper.SetReadOnlyFolder(root, true);

            File.SetAttributes(source, FileAttributes.Normal);
            File.WriteAllBytes(source, new byte[] { 1, 2, 4 });
            Assert.False(FileHelper.BinaryCompare(source, target));
            FileHelper.CopyFile(source, target, true);
            Assert.True(FileHelper.BinaryCompare(source, target));

            FileHelper.DeleteFolder(root);
            Assert.False(Directory.Exists(root));
        }
    }
}
