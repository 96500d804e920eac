/*
 * Checks that ZenterixShortcut edits a .lnk file only after Load has bound it to a path, and that
 * Save writes the edits so a fresh instance reads them back.
 */
using System;
using System.IO;
using NorleVio;
using Xunit;

namespace Voco.Tests
{
    public class ShortcutTests
    {
        [Fact]
        public void EditedShortcutIsReadBackAfterSave()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lnk");
            try
            {
                var sc = new ZenterixShortcut();
                // Load returns true for a path that does not exist yet, and Save then creates the
                // file there.
                Assert.True(sc.Load(path));
                sc.Arguments = "--room 42";
                sc.Description = "Voco";
                sc.Save();

                var again = new ZenterixShortcut();
                Assert.True(again.Load(path));
                Assert.Equal(path, again.FullName);
                Assert.Equal("--room 42", again.Arguments);
                Assert.Equal("Voco", again.Description);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void SettersChangeNothingBeforeLoad()
        {
            var sc = new ZenterixShortcut();
            sc.Arguments = "--room 42";
            sc.Description = "Voco";
            // Before Load, the setters and Save have no effect, so both properties stay null.
            sc.Save();
            Assert.Null(sc.Arguments);
            Assert.Null(sc.Description);

            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lnk");
            // Loading a missing path succeeds without creating a file, and the value set earlier
            // is not carried over.
            Assert.True(sc.Load(path));
            Assert.NotEqual("--room 42", sc.Arguments);
            Assert.False(File.Exists(path));
        }
    }
}
