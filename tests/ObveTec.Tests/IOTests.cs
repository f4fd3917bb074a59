using ObveTec.IO;

namespace ObveTec.Tests
{
    public class IOTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "obvetec-" + Guid.NewGuid().ToString("N"));

        public IOTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
            foreach (var name in new[] { "a.txt", "b.log", "sub/c.txt", "sub/d.log", "sub/deeper/e.txt" })
                File.WriteAllText(Path.Combine(root, name), name);
        }

        public void Dispose() => Directory.Delete(root, true);

        private string[] Relative(List<string> files) => files.Select(f => f.Substring(root.Length + 1).Replace('\\', '/')).ToArray();

        [Fact]
        public void GetFilesMatchesThePatternAndWalksSubfoldersOnlyForAllDirectories()
        {
            Assert.Equal(new[] { "a.txt" }, Relative(SmarterFileSystem.GetFiles(root, "*.txt", SearchOption.TopDirectoryOnly)));
            Assert.Equal(new[] { "a.txt", "sub/c.txt", "sub/deeper/e.txt" }, Relative(SmarterFileSystem.GetFiles(root, "*.txt", SearchOption.AllDirectories)));
        }
    }
}
