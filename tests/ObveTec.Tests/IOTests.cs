/*
 * Tests SmarterFileSystem and UIcon against a throwaway folder tree. xUnit makes a new instance
 * for each test, so the constructor builds a fresh tree and Dispose removes it. The tree holds
 * five files over three levels, and a few tests add more. Relative turns the absolute results of
 * GetFiles into forward-slash paths below the root. The icon tests use the nested HostResources
 * class, whose ResourceManager answers only two names.
 */
using System.Globalization;
using System.Resources;
using ObveTec.IO;

namespace ObveTec.Tests
{
    public class IOTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so each instance gets its own
        /// folder and parallel tests never share files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "obvetec-" + Guid.NewGuid().ToString("N"));

        public IOTests()
        {
            // Creating the deepest folder also creates "sub", and both must exist before the files
            // below them are written.
            Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
            // Each file's content is its own relative name.
            foreach (var name in new[] { "a.txt", "b.log", "sub/c.txt", "sub/d.log", "sub/deeper/e.txt" })
                File.WriteAllText(Path.Combine(root, name), name);
        }

        /// <summary>
        /// The delete is recursive, so it also removes files the tests add, such as report.txt and
        /// other/f.txt.
        /// </summary>
        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// The + 1 skips the separator after the root. For example, root + "\sub\c.txt" becomes
        /// "sub/c.txt".
        /// </summary>
        private string[] Relative(List<string> files) => files.Select(f => f.Substring(root.Length + 1).Replace('\\', '/')).ToArray();

        [Fact]
        public void GetFilesWalksBreadthFirstAndGivesNothingForAMissingFolder()
        {
            Directory.CreateDirectory(Path.Combine(root, "other"));
            File.WriteAllText(Path.Combine(root, "other", "f.txt"), "f");
            // The depth is the number of '/' in the relative path: a.txt and b.log give 0,
            // sub/c.txt, sub/d.log and other/f.txt give 1, and sub/deeper/e.txt gives 2.
            var depths = Relative(SmarterFileSystem.GetFiles(root, "*", SearchOption.AllDirectories)).Select(f => f.Count(c => c == '/')).ToArray();
            Assert.Equal(new[] { 0, 0, 1, 1, 1, 2 }, depths.OrderBy(d => d));
            // Comparing the depths with their sorted copy proves that no deeper file comes before
            // a shallower one, which is the breadth-first order.
            Assert.Equal(depths.OrderBy(d => d), depths);
            // A folder that does not exist gives an empty list rather than an exception.
            Assert.Empty(SmarterFileSystem.GetFiles(Path.Combine(root, "missing"), "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void AccessibleOnlyForPresentPaths()
        {
            var file = Path.Combine(root, "a.txt");
            Assert.True(SmarterFileSystem.IsFileAccessible(file));
            Assert.False(SmarterFileSystem.IsFileAccessible(Path.Combine(root, "none.txt")));
            // A whitespace-only path counts as inaccessible.
            Assert.False(SmarterFileSystem.IsFileAccessible(" "));
            Assert.False(SmarterFileSystem.IsFileAccessible(root));
            Assert.True(SmarterFileSystem.IsDirectoryAccessible(root));
            Assert.False(SmarterFileSystem.IsDirectoryAccessible(Path.Combine(root, "none")));
            Assert.False(SmarterFileSystem.IsDirectoryAccessible(""));
            Assert.False(SmarterFileSystem.IsDirectoryAccessible(file));
        }

        [Fact]
        public void CleanFilenameReplacesDotsAndInvalidCharacters()
        {
            // Both the dot and the slash become the default replacement "-".
            Assert.Equal("a-b-c", SmarterFileSystem.CleanFilename("a.b/c"));
            Assert.Equal("a_b_c", SmarterFileSystem.CleanFilename("a.b/c", replaceChar: "_"));
            // A whitespace-only name falls back to "untitled", and the next line shows that the
            // second argument replaces that fallback.
            Assert.Equal("untitled", SmarterFileSystem.CleanFilename("  "));
            Assert.Equal("none", SmarterFileSystem.CleanFilename(null, "none"));
        }

        [Fact]
        public void AutoFilenameCountsUpToTheFirstFreeName()
        {
            var name = Path.Combine(root, "report.txt");
            // A name that is not taken comes back unchanged.
            Assert.Equal(name, SmarterFileSystem.AutoFilename(name));
            File.WriteAllText(name, "0");
            var first = SmarterFileSystem.AutoFilename(name);
            // Once the name is taken, " (1)" goes before the extension, and the number rises until
            // a name is free.
            Assert.Equal(root + "\\report (1).txt", first);
            File.WriteAllText(first, "1");
            Assert.Equal(root + "\\report (2).txt", SmarterFileSystem.AutoFilename(name));

            // The current directory is process-wide, so the finally block puts it back even if the
            // assertion fails.
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = root;
            try
            {
                // A relative name gives a relative result, resolved against the current directory,
                // where report.txt and report (1).txt already exist.
                Assert.Equal("report (2).txt", SmarterFileSystem.AutoFilename("report.txt"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        /// <summary>A resources class of the host's own: a bitmap for "trash", a string for "folder".</summary>
        public class HostResources
        {
            /// <summary>
            /// A single shared instance, so the Assert.Same below can check that the host's own
            /// object is returned.
            /// </summary>
            public static readonly Bitmap Trash = new Bitmap(4, 4);

            public static ResourceManager ResourceManager { get; } = new HostManager();

            private class HostManager : ResourceManager
            {
                /// <summary>
                /// "folder" maps to a string, not an image, and every other name maps to null.
                /// </summary>
                public override object GetObject(string name, CultureInfo culture) => name == "trash" ? Trash : name == "folder" ? "text" : null;
            }
        }

        [Fact]
        public void GetIconMapsTheStateToTheResourceName()
        {
            var idle = (Bitmap)UIcon.GetIcon("plus-circle", UIcon.IconState.Idle);
            var hover = UIcon.GetIcon("plus-circle", UIcon.IconState.Hover);
            // Idle and Hover must give different images, which the pixel at (0,0) shows.
            Assert.NotEqual(idle.GetPixel(0, 0), ((Bitmap)hover).GetPixel(0, 0));
            Assert.Null(UIcon.GetIcon("plus-circle", UIcon.IconState.Active));
            Assert.Null(UIcon.GetIcon("plus-circle", UIcon.IconState.Inverted));
        }

        [Fact]
        public void GetIconLooksInTheGivenClassFirstThenInUIResource1()
        {
            Assert.Same(HostResources.Trash, UIcon.GetIcon(typeof(HostResources), "trash"));
            // The host's "folder" entry is a string, yet a non-null result is expected for size 16
            // and the Hover state.
            Assert.NotNull(UIcon.GetIcon(typeof(HostResources), "folder", 16, UIcon.IconState.Hover));
            Assert.Null(UIcon.GetIcon(typeof(HostResources), "unknown"));
            // typeof(object) has no resources of its own, so finding "trash" depends on the
            // fallback lookup.
            Assert.NotNull(UIcon.GetIcon(typeof(object), "trash"));
            Assert.Null(UIcon.GetIcon(typeof(object), "unknown"));
        }

        [Fact]
        public void GetFilesMatchesThePatternAndWalksSubfoldersOnlyForAllDirectories()
        {
            // TopDirectoryOnly yields only a.txt, because b.log fails the pattern and the
            // subfolders are not searched.
            Assert.Equal(new[] { "a.txt" }, Relative(SmarterFileSystem.GetFiles(root, "*.txt", SearchOption.TopDirectoryOnly)));
            Assert.Equal(new[] { "a.txt", "sub/c.txt", "sub/deeper/e.txt" }, Relative(SmarterFileSystem.GetFiles(root, "*.txt", SearchOption.AllDirectories)));
        }
    }
}
