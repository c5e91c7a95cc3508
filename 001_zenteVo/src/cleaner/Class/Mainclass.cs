/*
 * Keeps five typed in-memory tables in static fields, shared by every caller in the process, with
 * add, remove and query helpers for each. Insert methods fill columns by position from 1 upward
 * and return the shared table itself. Delete methods pick rows with a DataTable.Select filter on a
 * named column and call Delete on each. Get methods copy the chosen columns of matching rows into
 * a new untyped table. Nothing here calls AcceptChanges or writes the tables to storage.
 */
using System;
using System.Data;

namespace cleaner.Class
{
    internal class Mainclass
    {
        /// <summary>
        /// These tables are static and created once when the type loads, so rows added by one
        /// caller stay visible to every other caller until removed.
        /// </summary>
        public static cleaner.db.DataSet1.WebsiteblockDataTable websiteblock = new cleaner.db.DataSet1.WebsiteblockDataTable();
        public static cleaner.db.DataSet1.TaskManagerDataTable taskmanager = new cleaner.db.DataSet1.TaskManagerDataTable();
        public static cleaner.db.DataSet1.BackupDataTable backup = new cleaner.db.DataSet1.BackupDataTable();
        public static cleaner.db.DataSet1.folderlockDataTable folderlock = new cleaner.db.DataSet1.folderlockDataTable();
        public static cleaner.db.DataSet1.folderlocklistDataTable folderlocklist = new cleaner.db.DataSet1.folderlocklistDataTable();

        /// <summary>
        /// Column 0 is left unset; name goes to column 1 and status to column 2, the positions
        /// getwebsite reads back. Returns the shared table, not a copy, or null if adding the row
        /// throws.
        /// </summary>
        public static DataTable insertwebsite(string name, string status)
        {
            try
            {
                DataRow row = websiteblock.NewRow();
                row[1] = name;
                row[2] = status;
                websiteblock.Rows.Add(row);
                return websiteblock;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 1 when at least one row matched, and 0 otherwise or on error. A row still in the
        /// Added state, as every row added here stays until AcceptChanges runs, is removed at once.
        /// An unchanged row is only marked Deleted, and either way it no longer shows in Select
        /// results.
        /// </summary>
        public static int deletewebsite(string name)
        {
            int result = 0;
            try
            {
                DataRow[] rows;
                rows = websiteblock.Select("Websitename='" + name + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                        result = 1;
                    }
                }
                return result;
            }
            catch
            {
                result = 0;
                return result;
            }
        }

        /// <summary>
        /// With no matching row the result is a table with no columns and no rows, not null. Null
        /// comes back only when evaluating the filter throws.
        /// </summary>
        public static DataTable getwebsite(string status)
        {
            DataTable websites = new DataTable();
            try
            {

                DataRow[] rows;
                rows = websiteblock.Select("Status='" + status + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    websites.Columns.Add("Websitename", typeof(string));
                    foreach (DataRow row in rows)
                    {
                        // Copies only column 1, so Status is not carried into the result.
                        websites.Rows.Add(new Object[] { row[1] });
                    }
                }
                return websites;
            }
            catch
            {
                websites = null;
                return null;
            }
        }

        /// <summary>
        /// Stores name, number and status in columns 1 to 3; gettaskmg reads columns 1 and 2 back
        /// as Name and Number.
        /// </summary>
        public static DataTable inserttaskmg(string name, string number, string status)
        {
            try
            {
                DataRow row = taskmanager.NewRow();
                row[1] = name;
                row[2] = number;
                row[3] = status;
                taskmanager.Rows.Add(row);
                return taskmanager;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same contract as deletewebsite, matching on the Name column.
        /// </summary>
        public static int deletetaskmg(string name)
        {
            int result = 0;
            try
            {
                DataRow[] rows;
                rows = taskmanager.Select("Name='" + name + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                        result = 1;
                    }
                }
                return result;
            }
            catch
            {
                return result;

            }
        }

        /// <summary>
        /// Returns two string columns, Name and Number, for rows whose Status equals the argument;
        /// empty and null results follow getwebsite.
        /// </summary>
        public static DataTable gettaskmg(string status)
        {
            DataTable tasks = new DataTable();
            try
            {

                DataRow[] rows;
                rows = taskmanager.Select("Status='" + status + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    tasks.Columns.Add("Name", typeof(string));
                    tasks.Columns.Add("Number", typeof(string));
                    foreach (DataRow row in rows)
                    {
                        tasks.Rows.Add(new Object[] { row[1], row[2] });
                    }
                }
                return tasks;
            }
            catch
            {
                tasks = null;
                return null;
            }
        }

        /// <summary>
        /// Stores the file path in column 1 and the status in column 2; deleteback later filters on
        /// Filepath and getback copies column 1.
        /// </summary>
        public static DataTable insertback(string name, string status)
        {
            try
            {
                DataRow row = backup.NewRow();
                row[1] = name;
                row[2] = status;
                backup.Rows.Add(row);
                return backup;
            }
            catch
            {
                return null;
            }
        }

        public static int deleteback(string name)
        {
            int result = 0;
            try
            {
                DataRow[] rows;
                // Doubling each apostrophe keeps a path such as C:\it's\a.txt inside the quoted
                // filter literal, giving Filepath='C:\it''s\a.txt'.
                rows = backup.Select("Filepath='" + name.Replace("'", "''") + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                        result = 1;
                    }
                }
                return result;
            }
            catch
            {
                return result;

            }
        }

        public static DataTable getback(string status)
        {
            DataTable backups = new DataTable();
            try
            {

                DataRow[] rows;
                rows = backup.Select("Status='" + status + "'");
                if ((rows != null) && (rows.Length != 0))
                {
                    backups.Columns.Add("Filepath", typeof(string));
                    foreach (DataRow row in rows)
                    {

                        backups.Rows.Add(new Object[] { row[1] });
                    }
                }
                return backups;
            }
            catch
            {
                backups = null;
                return null;
            }
        }
        /// <summary>
        /// Unlike the helpers above, the folder lock methods have no catch, so a failing row add or
        /// filter throws to the caller instead of returning null or 0. Columns 1 to 4 hold name,
        /// path, status and icon path.
        /// </summary>
        public static DataTable insertfolderlock(string name,string path,string status,string iconpath)
        {
            DataRow row = folderlock.NewRow();
            row[1] = name;
            row[2] = path;
            row[3] = status;
            row[4] = iconpath;
            folderlock.Rows.Add(row);
            return folderlock;
        }
        public static int deletefolderlock(string name)
        {
            int result = 0;
            DataRow[] rows;
            // Apostrophes are doubled here as in deleteback, so a name such as it's matches
            // literally.
            rows = folderlock.Select("Name='" + name.Replace("'", "''") + "'");
            if ((rows != null) && (rows.Length != 0))
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                    result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// Copies columns 1, 2 and 4 as Name, Path and Iconpath and drops the status in column 3.
        /// No match gives a table with no columns.
        /// </summary>
        public static DataTable getfolderlock(string status)
        {
            DataTable folders = new DataTable();
            DataRow[] rows;
            rows = folderlock.Select("Status='" + status + "'");
            if ((rows != null) && (rows.Length != 0))
            {
                folders.Columns.Add("Name", typeof(string));
                folders.Columns.Add("Path", typeof(string));
                folders.Columns.Add("Iconpath", typeof(string));
                foreach (DataRow row in rows)
                {
                    folders.Rows.Add(new Object[] { row[1], row[2], row[4] });
                }
            }
            return folders;
        }
        /// <summary>
        /// Removes every row whose Status equals the argument and returns 1 if there was at least
        /// one.
        /// </summary>
        public static int deleteallfolderlock(string status)
        {
            int result = 0;
            DataRow[] rows;
            rows = folderlock.Select("Status='" + status + "'");
            if ((rows != null) && (rows.Length != 0))
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                    result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// slno sits in column 4, after name, path and status, so it is last in the stored row but
        /// first in the getlocklist output.
        /// </summary>
        public static DataTable insertlocklist(string name, string path,string status, string slno)
        {
            DataRow row = folderlocklist.NewRow();
            row[1] = name;
            row[2] = path;
            row[3] = status;
            row[4] = slno;
            folderlocklist.Rows.Add(row);
            return folderlocklist;
        }
        /// <summary>
        /// Matches column Slno, where insertlocklist writes slno (column 4).
        /// </summary>
        public static int deletelocklist(string slno)
        {
            int result = 0;
            DataRow[] rows;
            rows = folderlocklist.Select("Slno='" + slno + "'");
            if ((rows != null) && (rows.Length != 0))
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                    result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// Reorders the copy to Slno, Name, Path by reading columns 4, 1 and 2, for rows whose
        /// Status matches.
        /// </summary>
        public static DataTable getlocklist(string status)
        {
            DataTable lockList = new DataTable();
            DataRow[] rows;
            rows = folderlocklist.Select("Status='" + status + "'");
            if ((rows != null) && (rows.Length != 0))
            {
                lockList.Columns.Add("Slno", typeof(string));
                lockList.Columns.Add("Name", typeof(string));
                lockList.Columns.Add("Path", typeof(string));
                foreach (DataRow row in rows)
                {
                    lockList.Rows.Add(new Object[] { row[4], row[1], row[2] });
                }

            }
            return lockList;
        }

    }
}
