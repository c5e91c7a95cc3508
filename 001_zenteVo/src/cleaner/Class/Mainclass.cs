using System;
using System.Data;

namespace cleaner.Class
{
    internal class Mainclass
    {
        /// <summary>
        /// Process-wide tables shared by every caller. None of this access is synchronised.
        /// </summary>
        public static cleaner.db.DataSet1.WebsiteblockDataTable wb = new cleaner.db.DataSet1.WebsiteblockDataTable();
        public static cleaner.db.DataSet1.TaskManagerDataTable taskmg = new cleaner.db.DataSet1.TaskManagerDataTable();
        public static cleaner.db.DataSet1.BackupDataTable back = new cleaner.db.DataSet1.BackupDataTable();
        public static cleaner.db.DataSet1.folderlockDataTable folderlock = new cleaner.db.DataSet1.folderlockDataTable();
        public static cleaner.db.DataSet1.folderlocklistDataTable folderlocklist = new cleaner.db.DataSet1.folderlocklistDataTable();

        /// <summary>
        /// Column 0 is left for the table's own key. Returns the whole table, or null if the row is
        /// rejected.
        /// </summary>
        public static DataTable insertwebsite(string name, string st)
        {
            try
            {
                DataRow dr = wb.NewRow();
                dr[1] = name;
                dr[2] = st;
                wb.Rows.Add(dr);
                return wb;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 1 if at least one matching row was marked deleted, else 0. A quote in name
        /// breaks the filter, and the catch turns that into 0.
        /// </summary>
        public static int deletewebsite(string name)
        {
            int ris = 0;
            try
            {
                DataRow[] dr;
                // Delete only marks rows; for rows added and never accepted it removes them at
                // once, which is safe here because Select already copied them into an array.
                dr = wb.Select("Websitename='" + name + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    foreach (DataRow r in dr)
                    {
                        r.Delete();
                        ris = 1;
                    }
                }
                return ris;
            }
            catch
            {
                ris = 0;
                return ris;
            }
        }

        /// <summary>
        /// Returns an empty table with no columns when nothing matches, and null on a filter error.
        /// </summary>
        public static DataTable getwebsite(string type)
        {
            DataTable w = new DataTable();
            try
            {

                DataRow[] dr;
                dr = wb.Select("Status='" + type + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    w.Columns.Add("Websitename", typeof(string));
                    foreach (DataRow r in dr)
                    {
                        w.Rows.Add(new Object[] { r[1] });
                    }
                }
                return w;
            }
            catch
            {
                w = null;
                return null;
            }
        }

        /// <summary>
        /// Number is stored as text in column 2, status in column 3.
        /// </summary>
        public static DataTable inserttaskmg(string name, string number, string status)
        {
            try
            {
                DataRow dr = taskmg.NewRow();
                dr[1] = name;
                dr[2] = number;
                dr[3] = status;
                taskmg.Rows.Add(dr);
                return taskmg;
            }
            catch
            {
                return null;
            }
        }

        public static int deletetaskmg(string name)
        {
            int ris = 0;
            try
            {
                DataRow[] dr;
                dr = taskmg.Select("Name='" + name + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    foreach (DataRow r in dr)
                    {
                        r.Delete();
                        ris = 1;
                    }
                }
                return ris;
            }
            catch
            {
                return ris;

            }
        }

        /// <summary>
        /// Result columns are Name and Number only; Status is dropped.
        /// </summary>
        public static DataTable gettaskmg(string type)
        {
            DataTable t = new DataTable();
            try
            {

                DataRow[] dr;
                dr = taskmg.Select("Status='" + type + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    t.Columns.Add("Name", typeof(string));
                    t.Columns.Add("Number", typeof(string));
                    foreach (DataRow r in dr)
                    {
                        t.Rows.Add(new Object[] { r[1], r[2] });
                    }
                }
                return t;
            }
            catch
            {
                t = null;
                return null;
            }
        }

        /// <summary>
        /// Column 1 holds the file path that deleteback matches on.
        /// </summary>
        public static DataTable insertback(string name, string status)
        {
            try
            {
                DataRow dr = back.NewRow();
                dr[1] = name;
                dr[2] = status;
                back.Rows.Add(dr);
                return back;
            }
            catch
            {
                return null;
            }
        }

        public static int deleteback(string name)
        {
            int ris = 0;
            try
            {
                DataRow[] dr;
                dr = back.Select("Filepath='" + name.Replace("'", "''") + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    foreach (DataRow r in dr)
                    {
                        r.Delete();
                        ris = 1;
                    }
                }
                return ris;
            }
            catch
            {
                return ris;

            }
        }

        public static DataTable getback(string type)
        {
            DataTable b = new DataTable();
            try
            {

                DataRow[] dr;
                dr = back.Select("Status='" + type + "'");
                if ((dr != null) && (dr.Length != 0))
                {
                    b.Columns.Add("Filepath", typeof(string));
                    foreach (DataRow r in dr)
                    {

                        b.Rows.Add(new Object[] { r[1] });
                    }
                }
                return b;
            }
            catch
            {
                b = null;
                return null;
            }
        }
        /// <summary>
        /// Unlike the methods above, these folder-lock helpers have no try/catch, so a bad value or
        /// filter throws to the caller.
        /// </summary>
        public static DataTable insertfolderlock(string name,string path,string status,string iconpath)
        {
            DataRow dr = folderlock.NewRow();
            dr[1] = name;
            dr[2] = path;
            dr[3] = status;
            dr[4] = iconpath;
            folderlock.Rows.Add(dr);
            return folderlock;
        }
        public static int deletefolderlock(string name)
        {
            int ris = 0;
            DataRow[] dr;
            dr = folderlock.Select("Name='" + name.Replace("'", "''") + "'");
            if ((dr != null) && (dr.Length != 0))
            {
                foreach (DataRow r in dr)
                {
                    r.Delete();
                    ris = 1;
                }
            }
            return ris;
        }
        public static DataTable getfolderlock(string type)
        {
            DataTable f = new DataTable();
            DataRow[] dr;
            dr = folderlock.Select("Status='" + type + "'");
            if ((dr != null) && (dr.Length != 0))
            {
                f.Columns.Add("Name", typeof(string));
                f.Columns.Add("Path", typeof(string));
                f.Columns.Add("Iconpath", typeof(string));
                foreach (DataRow r in dr)
                {
                    f.Rows.Add(new Object[] { r[1], r[2], r[4] });
                }
            }
            return f;
        }
        /// <summary>
        /// Marks every row with the given status; returns 1 if any existed.
        /// </summary>
        public static int deleteallfolderlock(string type)
        {
            int ris = 0;
            DataRow[] dr;
            dr = folderlock.Select("Status='" + type + "'");
            if ((dr != null) && (dr.Length != 0))
            {
                foreach (DataRow r in dr)
                {
                    r.Delete();
                    ris = 1;
                }
            }
            return ris;
        }
        public static DataTable insertlocklist(string name, string path,string status, string slno)
        {
            DataRow dr = folderlocklist.NewRow();
            dr[1] = name;
            dr[2] = path;
            dr[3] = status;
            dr[4] = slno;
            folderlocklist.Rows.Add(dr);
            return folderlocklist;
        }
        /// <summary>
        /// Matches column Slno, where insertlocklist writes slno (column 4).
        /// </summary>
        public static int deletelocklist(string slno)
        {
            int ris = 0;
            DataRow[] dr;
            dr = folderlocklist.Select("Slno='" + slno + "'");
            if ((dr != null) && (dr.Length != 0))
            {
                foreach (DataRow r in dr)
                {
                    r.Delete();
                    ris = 1;
                }
            }
            return ris;
        }
        public static DataTable getlocklist(string type)
        {
            DataTable l = new DataTable();
            DataRow[] dr;
            dr = folderlocklist.Select("Status='" + type + "'");
            if ((dr != null) && (dr.Length != 0))
            {
                l.Columns.Add("Slno", typeof(string));
                l.Columns.Add("Name", typeof(string));
                l.Columns.Add("Path", typeof(string));
                foreach (DataRow r in dr)
                {
                    // Output order is slno, name, path, which differs from the stored column
                    // order.
                    l.Rows.Add(new Object[] { r[4], r[1], r[2] });
                }

            }
            return l;
        }

    }
}
