using System;
using System.IO;
using cleaner.Class;
using Xunit;

namespace Program.Tests
{
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prog-" + Guid.NewGuid().ToString("N"));
        public TempFolder() { Directory.CreateDirectory(Path); }
        public void Dispose() { try { Directory.Delete(Path, true); } catch { } }
    }

    public class ClassValidationTests
    {
        [Fact]
        public void MailChecksAcceptGoodAndRefuseBad()
        {
            Assert.True(ClassValidation.IsValidMailAddress1("user@example.com"));
            Assert.False(ClassValidation.IsValidMailAddress1("not an address"));
            Assert.True(ClassValidation.IsValidMailAddress2("user.name@example.com"));
            Assert.False(ClassValidation.IsValidMailAddress2("user@@example.com"));
        }

        [Fact]
        public void SecondCheckNeedsFinalLabelOfTwoOrThreeCharacters()
        {
            Assert.True(ClassValidation.IsValidMailAddress2("a@b.uk"));
            Assert.False(ClassValidation.IsValidMailAddress2("a@b.info"));
            Assert.False(ClassValidation.IsValidMailAddress2("a@b.c"));
        }
    }

    public class DbconTests
    {
        [Fact]
        public void InsertSelectAndDeleteRewriteTheListFile()
        {
            using var dir = new TempFolder();
            var db = new DBCON { Path = System.IO.Path.Combine(dir.Path, "sub", "list.txt") };
            Assert.Equal("", db.Select("site"));
            Assert.True(File.Exists(db.Path));

            Assert.True(db.InsertEntrie("first", "site;ok"));
            Assert.True(db.Insertlist("other;ok"));
            Assert.Equal("site;ok", db.Select("site"));

            Assert.True(db.DeleteEntrie("site"));
            Assert.Equal("", db.Select("site"));
            Assert.Equal("first\r\nother;ok\r\n", File.ReadAllText(db.Path));
        }
    }

    public class QuickscanTests
    {
        [Fact]
        public void FiledeleteDeletesExactNameButNeverDefFiles()
        {
            using var dir = new TempFolder();
            File.WriteAllText(System.IO.Path.Combine(dir.Path, "a.tmp"), "x");
            File.WriteAllText(System.IO.Path.Combine(dir.Path, "Default.tmp"), "x");

            Assert.Equal(0, Quickscan.Filedelete("A.tmp", dir.Path));
            Assert.Equal(1, Quickscan.Filedelete("a.tmp", dir.Path));
            Assert.False(File.Exists(System.IO.Path.Combine(dir.Path, "a.tmp")));
            Assert.Equal(0, Quickscan.Filedelete("Default.tmp", dir.Path));
            Assert.True(File.Exists(System.IO.Path.Combine(dir.Path, "Default.tmp")));
        }

        [Fact]
        public void FolderdeleteRemovesSubfoldersAndMissingFolderGivesZero()
        {
            using var dir = new TempFolder();
            Directory.CreateDirectory(System.IO.Path.Combine(dir.Path, "one", "deep"));
            File.WriteAllText(System.IO.Path.Combine(dir.Path, "keep.txt"), "x");

            Assert.Equal(1, Quickscan.folderdelete(dir.Path));
            Assert.Empty(Directory.GetDirectories(dir.Path));
            Assert.True(File.Exists(System.IO.Path.Combine(dir.Path, "keep.txt")));
            Assert.Equal(0, Quickscan.folderdelete(System.IO.Path.Combine(dir.Path, "missing")));
            Assert.Equal(0, Quickscan.Filedelete("x", System.IO.Path.Combine(dir.Path, "missing")));
        }
    }
}
