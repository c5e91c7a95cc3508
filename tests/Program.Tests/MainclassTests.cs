using System.Data;
using cleaner.Class;
using Xunit;

namespace Program.Tests
{
    public class MainclassTests
    {
        [Fact]
        public void WebsiteInsertGetByStatusAndDeleteByName()
        {
            Mainclass.insertwebsite("a.example", "block");
            Mainclass.insertwebsite("b.example", "allow");

            DataTable blocked = Mainclass.getwebsite("block");
            Assert.Single(blocked.Rows);
            Assert.Equal("a.example", blocked.Rows[0]["Websitename"]);

            Assert.Equal(1, Mainclass.deletewebsite("a.example"));
            Assert.Equal(0, Mainclass.deletewebsite("a.example"));
            Assert.Empty(Mainclass.getwebsite("block").Rows);
        }

        [Fact]
        public void QuoteInNameGivesZeroAndNullThroughTheCatch()
        {
            Assert.Equal(0, Mainclass.deletetaskmg("it's"));
            Assert.Null(Mainclass.gettaskmg("it's"));
        }

        [Fact]
        public void LockListIsDeletedByTheSlnoItWasInsertedWith()
        {
            Mainclass.insertlocklist("docs", "C:\\docs", "locked", "7");
            Assert.Equal(new object[] { "7", "docs", "C:\\docs" }, Mainclass.getlocklist("locked").Rows[0].ItemArray);
            Assert.Equal(1, Mainclass.deletelocklist("7"));
            Assert.Empty(Mainclass.getlocklist("locked").Rows);
        }

        [Fact]
        public void FolderLockAndBackupNamedWithAnApostropheAreDeletedByName()
        {
            Mainclass.insertfolderlock("John's", "C:\\John's", "locked", "icon");
            Assert.Equal(1, Mainclass.deletefolderlock("John's"));
            Mainclass.insertback("C:\\John's\\a.txt", "saved");
            Assert.Equal(1, Mainclass.deleteback("C:\\John's\\a.txt"));
        }
    }
}
