using System.Data;

namespace cleaner.db
{
    /// <summary>
    /// The in-memory tables that cleaner.Class.Mainclass keeps. Column 0 of each table is its own
    /// auto-numbered key; the other columns are the ones Mainclass writes and filters by name.
    /// </summary>
    public partial class DataSet1 : DataSet
    {
        /// <summary>
        /// Adds the auto-numbered key column "ID" and makes it the primary key.
        /// </summary>
        private static void AddKey(DataTable table)
        {
            // With seed 1 and the default step of 1, new rows get IDs 1, 2, 3 and so on.
            DataColumn columnID = table.Columns.Add("ID", typeof(int));
            columnID.AutoIncrement = true;
            columnID.AutoIncrementSeed = 1;
            columnID.AllowDBNull = false;
            // Unique plus the primary key means a row added with an ID already in use throws a
            // ConstraintException.
            columnID.Unique = true;
            // The primary key lets Rows.Find look up a row by ID.
            table.PrimaryKey = new DataColumn[] { columnID };
        }

        public partial class WebsiteblockDataTable : DataTable
        {
            public WebsiteblockDataTable()
            {
                // Mainclass filters by these names. Two table names are lowercase, so the exact
                // spelling matters.
                TableName = "Websiteblock";
                AddKey(this);
                Columns.Add("Websitename", typeof(string));
                Columns.Add("Status", typeof(string));
            }
        }

        public partial class TaskManagerDataTable : DataTable
        {
            public TaskManagerDataTable()
            {
                TableName = "TaskManager";
                AddKey(this);
                Columns.Add("Name", typeof(string));
                // Number is stored as text, so sorting on it is by string: "10" comes before "9".
                Columns.Add("Number", typeof(string));
                Columns.Add("Status", typeof(string));
            }
        }

        public partial class BackupDataTable : DataTable
        {
            public BackupDataTable()
            {
                TableName = "Backup";
                AddKey(this);
                Columns.Add("Filepath", typeof(string));
                Columns.Add("Status", typeof(string));
            }
        }

        public partial class folderlockDataTable : DataTable
        {
            public folderlockDataTable()
            {
                TableName = "folderlock";
                AddKey(this);
                Columns.Add("Name", typeof(string));
                Columns.Add("Path", typeof(string));
                Columns.Add("Status", typeof(string));
                Columns.Add("Iconpath", typeof(string));
            }
        }

        public partial class folderlocklistDataTable : DataTable
        {
            public folderlocklistDataTable()
            {
                TableName = "folderlocklist";
                AddKey(this);
                Columns.Add("Name", typeof(string));
                Columns.Add("Path", typeof(string));
                Columns.Add("Status", typeof(string));
                // Slno is text as well, with the same string ordering as Number.
                Columns.Add("Slno", typeof(string));
            }
        }
    }
}
