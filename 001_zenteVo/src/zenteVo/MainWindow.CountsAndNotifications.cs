/*
 * Counts the files in eight cleanup folders on a background worker and loads unread notifications
 * from a local SQLite database. Every result goes back to the UI thread through the window's
 * dispatcher. ShowCountAndStatus writes each category count to its card and to a matching registry
 * value. It then picks the dashboard status from the ScanTime1 registry value, the remaining time
 * and the total count. The worker queues one AddNotificationToList call per unread row, or a
 * single empty-state call when there are none. MarkNotificationsRead turns unread rows into read
 * ones, and statusscan and lastscanning redraw the dashboard from stored registry values without
 * listing any folder.
 */
using cleaner;
using cleaner.Helpers;
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs on NotificationWorker's thread, so it never touches a control directly: each UI
        /// change is queued with BeginInvoke on tempfilecount's dispatcher, which belongs to the
        /// window's thread. If anything throws, the empty catch ends the pass, and calls already
        /// queued still run.
        /// </summary>
        private void NotificationWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {

                // unreadCount numbers each unread row as it is queued. anyUnread becomes 1 at the
                // first row and decides between the list calls and the empty-state call.
                int unreadCount = 0;
                int anyUnread = 0;
                // hours, minutes and seconds stay 0 for all eight category calls and are filled
                // from ScanTime1 only for the type 9 call.
                int minutes = 0;
                int hours = 0;
                int seconds = 0;
                // alltotal and totalfile get the same additions: alltotal is passed to the status
                // call, and totalfile is stored in the registry.
                int alltotal = 0;
                // type picks the branch in ShowCountAndStatus: 1 to 8 are the categories in the
                // order scanned below, and 9 and 10 are the two status cases.
                int type = 0;
                // categoryCount is reset at the start of each category, so every call carries only
                // that folder's count and not a running sum.
                int categoryCount = 0;
                int totalfile = 0;

                // A missing folder and an empty folder both skip the call, so that card keeps its
                // earlier text and its registry value is not overwritten. Example: a temp folder
                // with 12 files adds 12 to both totals and queues ShowCountAndStatus(1, 12, 0, 0,
                // 0).
                if (Directory.Exists(temp_file_path))
                {
                    // ListFiles recurses into subfolders, so nested files are counted as well.
                    var tempFiles = ListFiles(temp_file_path, "*.*");
                    if (tempFiles.ToList().Count != 0)
                    {
                        categoryCount = 0;
                        categoryCount += tempFiles.ToList().Count;
                        alltotal += tempFiles.ToList().Count;
                        totalfile += tempFiles.ToList().Count;
                        type = 1;
                        // BeginInvoke returns at once and takes the int arguments by value, so
                        // later changes to categoryCount or type do not reach this queued call.
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Same steps for the Windows temp folder, sent as type 2.
                if (Directory.Exists(windows_temp_path))
                {
                    var windowsTempFiles = ListFiles(windows_temp_path, "*.*");
                    if (windowsTempFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += windowsTempFiles.ToList().Count;
                        alltotal += windowsTempFiles.ToList().Count;
                        totalfile += windowsTempFiles.ToList().Count;
                        type = 2;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Same steps for the search-history folder, sent as type 3.
                if (Directory.Exists(Searchhistory))
                {
                    var searchFiles = ListFiles(Searchhistory, "*.*");
                    if (searchFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += searchFiles.ToList().Count;
                        totalfile += searchFiles.ToList().Count;
                        alltotal += searchFiles.ToList().Count;
                        type = 3;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Only files ending in .log are counted here, so other files in the logs folder do
                // not add to the card or the totals.
                if (Directory.Exists(WindowsLogs))
                {
                    var logFiles = ListFiles(WindowsLogs, "*.log");
                    if (logFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += logFiles.ToList().Count;
                        totalfile += logFiles.ToList().Count;
                        alltotal += logFiles.ToList().Count;
                        type = 4;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Only .pf files count in the prefetch folder, sent as type 5.
                if (Directory.Exists(prefetch))
                {
                    var prefetchFiles = ListFiles(prefetch, "*.pf");
                    if (prefetchFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += prefetchFiles.ToList().Count;
                        totalfile += prefetchFiles.ToList().Count;
                        alltotal += prefetchFiles.ToList().Count;
                        type = 5;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Same steps for the recent-items folder, sent as type 6.
                if (Directory.Exists(recent_path))
                {
                    var recentFiles = ListFiles(recent_path, "*.*");
                    if (recentFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += recentFiles.ToList().Count;
                        totalfile += recentFiles.ToList().Count;
                        alltotal += recentFiles.ToList().Count;
                        type = 6;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Same steps for the error-reporting folder, sent as type 7.
                if (Directory.Exists(windowsErrorReporting))
                {
                    var errorReportFiles = ListFiles(windowsErrorReporting, "*.*");
                    if (errorReportFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += errorReportFiles.ToList().Count;
                        totalfile += errorReportFiles.ToList().Count;
                        alltotal += errorReportFiles.ToList().Count;
                        type = 7;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }
                // Same steps for the thumbnail cache, sent as type 8, the last category.
                if (Directory.Exists(ThumbnailCache))
                {
                    var thumbnailFiles = ListFiles(ThumbnailCache, "*.*");
                    if (thumbnailFiles.Count() != 0)
                    {
                        categoryCount = 0;
                        categoryCount += thumbnailFiles.ToList().Count;
                        totalfile += thumbnailFiles.ToList().Count;
                        alltotal += thumbnailFiles.ToList().Count;
                        type = 8;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, categoryCount, hours, minutes, seconds);
                    }
                }

                // A zero total leaves the stored total as it was. The delegate captures totalfile,
                // which does not change after this point, so the value written is the final sum.
                if (totalfile != 0)
                {
                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    System.Action action = delegate
                    {
                        StoreTotalFileCount(totalfile);
                    };
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, null);
                }
                var dt = DateTime.Now.AddHours(1);
                var dt1 = DateTime.Now;
                var time = dt.Subtract(dt1);
                // ScanTime1 is written by a clean. If it is present the call is type 9 with the
                // time left until it; if it is absent the call is type 10 and the times are not
                // used.
                if (RegistryManager.Exists("ScanTime1"))
                {
                    DateTime goodUntil = Convert.ToDateTime(RegistryManager.Get("ScanTime1").ToString());
                    DateTime now = DateTime.Now;

                    // TimeSpan's Hours, Minutes and Seconds are parts of the span, not totals, and
                    // all share its sign. Example: 40 minutes left gives 0, 40, 0, so the minutes
                    // branch applies. Ten minutes past gives 0, -10, 0, and the status then falls
                    // through to the count tests.
                    TimeSpan timeLeft = goodUntil - now;


                    hours = timeLeft.Hours;
                    minutes = timeLeft.Minutes;
                    seconds = timeLeft.Seconds;
                    type = 9;
                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    Action<int, int, int, int, int> action = ShowCountAndStatus;
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, type, alltotal, hours, minutes, seconds);

                }
                else
                {
                    type = 10;

                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    Action<int, int, int, int, int> action = ShowCountAndStatus;
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, type, alltotal, hours, minutes, seconds);
                }
                // CreateDirectory does nothing when the folder already exists, so the folder for
                // the database file is always there before the connection opens it.
                Directory.CreateDirectory("C:\\Windows\\Soldavio");
                using SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\" + "Windows\\Soldavio\\" + "Database.sqlite;Version=3;New=True;Compress=True;");
                // A newly built connection starts closed, so Open runs on every pass.
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                // A new database has no inbox yet: the table is made empty, so the list shows no notices.
                using (SQLiteCommand create = new SQLiteCommand("CREATE TABLE IF NOT EXISTS Notification (Slno TEXT, Title TEXT, Message TEXT, Url TEXT, Status TEXT)", conn))
                    create.ExecuteNonQuery();

                // Only rows whose Status is 'Unread' are read. Title, Message and Url are cast to
                // string, so a NULL in any of them throws, and the catch ends the pass with only
                // the rows queued so far.
                using (SQLiteCommand command = conn.CreateCommand())
                {

                    string unreadStatus = "Unread";
                    command.CommandText = "SELECT Title,Message,Url,Status FROM Notification where Status='" + unreadStatus + "'";


                    using SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        anyUnread = 1;
                        // checkvisible is a field of the window that is set to 1 whenever at least
                        // one unread row exists.
                        checkvisible = 1;
                        string title = (string)reader["Title"];
                        string message = (string)reader["Message"];
                        string url = (string)reader["Url"];
                        // Each queued call carries the running number, and each call overwrites
                        // the badge, so the badge ends at the full unread count. Example: three
                        // rows queue counts 1, 2 and 3, and the badge shows 3.
                        unreadCount++;


                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<string, string, string, int, int> action = AddNotificationToList;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        // All rows are queued at the same priority on one dispatcher, so the items
                        // appear in the order the reader returned them.
                        dispatcher.BeginInvoke(action, priority, title, message, url, unreadCount, anyUnread);



                    }

                    conn.Close();
                }



                // With no unread row, one call with anyUnread 0 switches the panel to its empty
                // state. The "0" strings are never shown, because that branch does not read them.
                if (anyUnread == 0)
                {
                    string title = "0";
                    string message = "0";
                    string url = "0";
                    anyUnread = 0;
                    unreadCount = 0;
                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    System.Action action = delegate
                    {
                        AddNotificationToList(title, message, url, unreadCount, anyUnread);
                    };
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, null);
                }







            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs on the UI thread. A nonzero anyUnread appends one item, sets the badge to count and
        /// hides the empty-state text. Zero shows the empty state and hides the badge and the list
        /// but does not remove items, which is why leftnoticlose clears listbox1 before it reruns
        /// the worker.
        /// </summary>
        private void AddNotificationToList(String title, String message, String url, int count, int anyUnread)
        {
            if (anyUnread != 0)
            {
                NotificationItem item = new NotificationItem()
                {

                    Title = title,
                    Message = message,
                    Link = url,
                };

                notinotfound.Visibility = Visibility.Collapsed;
                noti32.Text = count.ToString();
                noti32.UserImgRockVisibility = Visibility.Visible;
                messlist.Visibility = Visibility.Visible;

                listbox1.Items.Add(item);
            }

            else
            {
                notinotfound.Visibility = Visibility.Visible;
                noti32.Text = "0";
                noti32.UserImgRockVisibility = Visibility.Hidden;
                messlist.Visibility = Visibility.Hidden;

            }
        }
        /// <summary>
        /// Delete followed by Set replaces the stored total. The empty catch keeps a registry
        /// failure from escaping the dispatcher call. statusscan reads this value back.
        /// </summary>
        private void StoreTotalFileCount(int totalFiles)
        {
            try
            {
                RegistryManager.Delete("totalfile");
                RegistryManager.Set("totalfile", totalFiles);
            }
            catch
            {

            }



        }
        /// <summary>
        /// Shows the dashboard status the way the count pass does: good until the ScanTime1 that a
        /// clean stores, afterwards by the stored file total.
        /// </summary>
        public void statusscan()
        {
            // This reads the stored total instead of listing folders, so the status can be drawn
            // at once. A missing value counts as 0.
            int count = Convert.ToInt32(RegistryManager.Get("totalfile") ?? 0);
            if (RegistryManager.Exists("ScanTime1"))
            {
                // The time left is split into parts the same way the worker splits it. Once
                // ScanTime1 has passed, every part is zero or negative, and type 9 then rates by
                // the count alone.
                TimeSpan left = Convert.ToDateTime(RegistryManager.Get("ScanTime1").ToString()) - DateTime.Now;
                ShowCountAndStatus(9, count, left.Hours, left.Minutes, left.Seconds);
            }
            else
            {
                ShowCountAndStatus(10, count, 0, 0, 0);
            }
        }
        /// <summary>
        /// Shows the date of the last clean; allfix stores ScanTime1 one hour after it.
        /// </summary>
        public void lastscanning()
        {
            // A missing value leaves the text empty. The date shown is ScanTime1 minus one hour,
            // so a ScanTime1 at half past midnight shows the previous day.
            string scanTime = RegistryManager.GetString("ScanTime1");
            txtlastscan.Text = scanTime == null ? "" : Convert.ToDateTime(scanTime).AddHours(-1).ToString("dd/MM/yyyy");
        }
        private void ShowCountAndStatus(int type, int count, int hours, int minutes, int seconds)
        {

            // txtitems is looked up in the window's resources. If it is missing or is not a
            // string, itemsText is null and the card shows the number followed by a space.
            object itemsResource = base.Resources["txtitems"];
            string itemsText = itemsResource as string;
            // Each of types 1 to 8 sets its card's text and replaces its own registry value with
            // the count, so the registry keeps the last nonzero count per category.
            if (type == 1)
            {

                ui1.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("tottemp");
                RegistryManager.Set("tottemp", reg);

            }
            else if (type == 2)
            {
                ui2.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totcache");
                RegistryManager.Set("totcache", reg);
            }
            else if (type == 3)
            {
                ui3.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totSearch");
                RegistryManager.Set("totSearch", reg);

            }
            else if (type == 4)
            {
                ui4.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totLog");
                RegistryManager.Set("totLog", reg);

            }
            else if (type == 5)
            {
                ui5.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totprefetch");
                RegistryManager.Set("totprefetch", reg);

            }
            else if (type == 6)
            {
                ui6.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totrecent");
                RegistryManager.Set("totrecent", reg);
            }
            else if (type == 7)
            {
                ui7.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totwindowsError");
                RegistryManager.Set("totwindowsError", reg);
            }
            else if (type == 8)
            {
                ui8.DescriptionText = count.ToString() + " " + itemsText;
                int reg = count;
                RegistryManager.Delete("totThumbnail");
                RegistryManager.Set("totThumbnail", reg);
            }
            // A separate if rather than else-if, but types 1 to 8 never equal 9 or 10, so only one
            // part runs per call.
            if (type == 9)
            {
                // Because the parts share the TimeSpan's sign, any positive part means ScanTime1
                // is still ahead, and the good status text and image are shown. The file count
                // decides only when all three parts are zero or negative.
                if (hours > 0)
                {
                    var statusResource = base.Resources["txtstatus"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (minutes > 0)
                {
                    var statusResource = base.Resources["txtstatus"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (seconds > 0)
                {
                    var statusResource = base.Resources["txtstatus"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (count > 500)
                {
                    var statusResource = base.Resources["txtstatus1"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                }
                else if (count < 500)
                {
                    var statusResource = base.Resources["txtstatus"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }

                else
                {
                    var statusResource = base.Resources["txtstatus1"];
                    var statusText = statusResource as string;
                    txtstatus.Text = statusText;
                    statusopti.Text = statusText;
                }
            }
            // Type 10 means no ScanTime1 is stored: it always shows the txtstatus1 text, whatever
            // the count, and leaves the status image as it is.
            if (type == 10)
            {
                var statusResource = base.Resources["txtstatus1"];
                var statusText = statusResource as string;
                txtstatus.Text = statusText;
                statusopti.Text = statusText;
            }
        }
        /// <summary>
        /// The clicked button's Tag holds the target, which the shell opens. A null Tag or a failed
        /// start is caught and ignored.
        /// </summary>
        private void download_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = (sender as System.Windows.Controls.Button).Tag.ToString(), UseShellExecute = true });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the unread serial numbers and updates each row by Slno through parameters, using
        /// the same connection while the reader is still open. The table is not created here, so if
        /// it is missing the select throws and the catch ends the call.
        /// </summary>
        public void MarkNotificationsRead()
        {

            try
            {
                using SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\" + "Windows\\Soldavio\\" + "Database.sqlite;Version=3;New=True;Compress=True;");
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SQLiteCommand command = conn.CreateCommand())
                {

                    string unreadStatus = "Unread";
                    command.CommandText = "SELECT Slno FROM Notification where Status='" + unreadStatus + "'";


                    using SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {

                        // Rows that share a Slno are all set to Read by the first update, and
                        // later updates for that serial number change nothing more.
                        string serialNo = (string)reader["slno"];
                        string readStatus = "Read";

                        using SQLiteCommand update = new SQLiteCommand(conn);
                        update.CommandText = "Update Notification set Status=@status where Slno=@slno";
                        update.Parameters.AddWithValue("@status", readStatus);
                        update.Parameters.AddWithValue("@slno", serialNo);
                        update.ExecuteNonQuery();

                    }
                }
                conn.Close();
            }
            catch
            {

            }
        }

    }


}
