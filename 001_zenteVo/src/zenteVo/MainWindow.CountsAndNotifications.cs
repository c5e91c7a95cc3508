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
        private void NotificationWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {

                int ithems = 0;
                int ithems1 = 0;
                int min = 0;
                int hou = 0;
                int sec = 0;
                int alltotal = 0;
                int type = 0;
                int idx = 0;
                int totalfile = 0;

                if (Directory.Exists(temp_file_path))
                {
                    var tot1 = ListFiles(temp_file_path, "*.*");
                    if (tot1.ToList().Count != 0)
                    {
                        idx = 0;
                        idx += tot1.ToList().Count;
                        alltotal += tot1.ToList().Count;
                        totalfile += tot1.ToList().Count;
                        type = 1;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(windows_temp_path))
                {
                    var tot = ListFiles(windows_temp_path, "*.*");
                    if (tot.Count() != 0)
                    {
                        idx = 0;
                        idx += tot.ToList().Count;
                        alltotal += tot.ToList().Count;
                        totalfile += tot.ToList().Count;
                        type = 2;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(Searchhistory))
                {
                    var tot8 = ListFiles(Searchhistory, "*.*");
                    if (tot8.Count() != 0)
                    {
                        idx = 0;
                        idx += tot8.ToList().Count;
                        totalfile += tot8.ToList().Count;
                        alltotal += tot8.ToList().Count;
                        type = 3;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(WindowsLogs))
                {
                    var tot3 = ListFiles(WindowsLogs, "*.log");
                    if (tot3.Count() != 0)
                    {
                        idx = 0;
                        idx += tot3.ToList().Count;
                        totalfile += tot3.ToList().Count;
                        alltotal += tot3.ToList().Count;
                        type = 4;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(prefetch))
                {
                    var tot4 = ListFiles(prefetch, "*.pf");
                    if (tot4.Count() != 0)
                    {
                        idx = 0;
                        idx += tot4.ToList().Count;
                        totalfile += tot4.ToList().Count;
                        alltotal += tot4.ToList().Count;
                        type = 5;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(recent_path))
                {
                    var tot5 = ListFiles(recent_path, "*.*");
                    if (tot5.Count() != 0)
                    {
                        idx = 0;
                        idx += tot5.ToList().Count;
                        totalfile += tot5.ToList().Count;
                        alltotal += tot5.ToList().Count;
                        type = 6;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(windowsErrorReporting))
                {
                    var tot6 = ListFiles(windowsErrorReporting, "*.*");
                    if (tot6.Count() != 0)
                    {
                        idx = 0;
                        idx += tot6.ToList().Count;
                        totalfile += tot6.ToList().Count;
                        alltotal += tot6.ToList().Count;
                        type = 7;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }
                if (Directory.Exists(ThumbnailCache))
                {
                    var tot7 = ListFiles(ThumbnailCache, "*.*");
                    if (tot7.Count() != 0)
                    {
                        idx = 0;
                        idx += tot7.ToList().Count;
                        totalfile += tot7.ToList().Count;
                        alltotal += tot7.ToList().Count;
                        type = 8;
                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<int, int, int, int, int> action = ShowCountAndStatus;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, type, idx, hou, min, sec);
                    }
                }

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
                if (RegistryManager.Exists("ScanTime1"))
                {
                    DateTime dateTime1 = Convert.ToDateTime(RegistryManager.Get("ScanTime1").ToString());
                    DateTime dateTime2 = DateTime.Now;

                    TimeSpan dateTime3 = dateTime1 - dateTime2;


                    hou = dateTime3.Hours;
                    min = dateTime3.Minutes;
                    sec = dateTime3.Seconds;
                    type = 9;
                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    Action<int, int, int, int, int> action = ShowCountAndStatus;
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, type, alltotal, hou, min, sec);

                }
                else
                {
                    type = 10;

                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    Action<int, int, int, int, int> action = ShowCountAndStatus;
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, type, alltotal, hou, min, sec);
                }
                Directory.CreateDirectory("C:\\Windows\\Soldavio");
                using SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\" + "Windows\\Soldavio\\" + "Database.sqlite;Version=3;New=True;Compress=True;");
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                // A new database has no inbox yet: the table is made empty, so the list shows no notices.
                using (SQLiteCommand create = new SQLiteCommand("CREATE TABLE IF NOT EXISTS Notification (Slno TEXT, Title TEXT, Message TEXT, Url TEXT, Status TEXT)", conn))
                    create.ExecuteNonQuery();

                using (SQLiteCommand command = conn.CreateCommand())
                {

                    string a1 = "Unread";
                    command.CommandText = "SELECT Title,Message,Url,Status FROM Notification where Status='" + a1 + "'";


                    using SQLiteDataReader reader2 = command.ExecuteReader();
                    while (reader2.Read())
                    {
                        ithems1 = 1;
                        checkvisible = 1;
                        string a = (string)reader2["Title"];
                        string b = (string)reader2["Message"];
                        string c = (string)reader2["Url"];
                        ithems++;


                        Dispatcher dispatcher = tempfilecount.Dispatcher;
                        Action<string, string, string, int, int> action = AddNotificationToList;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        dispatcher.BeginInvoke(action, priority, a, b, c, ithems, ithems1);



                    }

                    conn.Close();
                }



                if (ithems1 == 0)
                {
                    string a1 = "0";
                    string b = "0";
                    string c = "0";
                    ithems1 = 0;
                    ithems = 0;
                    Dispatcher dispatcher = tempfilecount.Dispatcher;
                    System.Action action = delegate
                    {
                        AddNotificationToList(a1, b, c, ithems, ithems1);
                    };
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    dispatcher.BeginInvoke(action, priority, null);
                }







            }
            catch
            {

            }
        }
        private void AddNotificationToList(String titel1, String message1, String url1, int count, int countall)
        {
            if (countall != 0)
            {
                NotificationItem i = new NotificationItem()
                {

                    Title = titel1,
                    Message = message1,
                    Link = url1,
                };

                notinotfound.Visibility = Visibility.Collapsed;
                noti32.Text = count.ToString();
                noti32.UserImgRockVisibility = Visibility.Visible;
                messlist.Visibility = Visibility.Visible;

                listbox1.Items.Add(i);
            }

            else
            {
                notinotfound.Visibility = Visibility.Visible;
                noti32.Text = "0";
                noti32.UserImgRockVisibility = Visibility.Hidden;
                messlist.Visibility = Visibility.Hidden;

            }
        }
        private void StoreTotalFileCount(int tot)
        {
            try
            {
                RegistryManager.Delete("totalfile");
                RegistryManager.Set("totalfile", tot);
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
            int count = Convert.ToInt32(RegistryManager.Get("totalfile") ?? 0);
            if (RegistryManager.Exists("ScanTime1"))
            {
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
            string scanTime = RegistryManager.GetString("ScanTime1");
            txtlastscan.Text = scanTime == null ? "" : Convert.ToDateTime(scanTime).AddHours(-1).ToString("dd/MM/yyyy");
        }
        private void ShowCountAndStatus(int type, int count, int hou, int min, int sec)
        {

            object txt = base.Resources["txtitems"];
            string txt1 = txt as string;
            if (type == 1)
            {

                ui1.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("tottemp");
                RegistryManager.Set("tottemp", reg);

            }
            else if (type == 2)
            {
                ui2.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totcache");
                RegistryManager.Set("totcache", reg);
            }
            else if (type == 3)
            {
                ui3.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totSearch");
                RegistryManager.Set("totSearch", reg);

            }
            else if (type == 4)
            {
                ui4.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totLog");
                RegistryManager.Set("totLog", reg);

            }
            else if (type == 5)
            {
                ui5.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totprefetch");
                RegistryManager.Set("totprefetch", reg);

            }
            else if (type == 6)
            {
                ui6.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totrecent");
                RegistryManager.Set("totrecent", reg);
            }
            else if (type == 7)
            {
                ui7.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totwindowsError");
                RegistryManager.Set("totwindowsError", reg);
            }
            else if (type == 8)
            {
                ui8.DescriptionText = count.ToString() + " " + txt1;
                int reg = count;
                RegistryManager.Delete("totThumbnail");
                RegistryManager.Set("totThumbnail", reg);
            }
            if (type == 9)
            {
                if (hou > 0)
                {
                    var tots = base.Resources["txtstatus"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (min > 0)
                {
                    var tots = base.Resources["txtstatus"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (sec > 0)
                {
                    var tots = base.Resources["txtstatus"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }
                else if (count > 500)
                {
                    var tots = base.Resources["txtstatus1"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                }
                else if (count < 500)
                {
                    var tots = base.Resources["txtstatus"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                    image.EndInit();
                    statusimg.Source = image;
                }

                else
                {
                    var tots = base.Resources["txtstatus1"];
                    var tot = tots as string;
                    txtstatus.Text = tot;
                    statusopti.Text = tot;
                }
            }
            if (type == 10)
            {
                var tots = base.Resources["txtstatus1"];
                var tot = tots as string;
                txtstatus.Text = tot;
                statusopti.Text = tot;
            }
        }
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

        public void MarkNotificationsRead()
        {

            try
            {
                using SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\" + "Windows\\Soldavio\\" + "Database.sqlite;Version=3;New=True;Compress=True;");
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                using (SQLiteCommand command = conn.CreateCommand())
                {

                    string a1 = "Unread";
                    command.CommandText = "SELECT Slno FROM Notification where Status='" + a1 + "'";


                    using SQLiteDataReader reader2 = command.ExecuteReader();
                    while (reader2.Read())
                    {

                        string a = (string)reader2["slno"];
                        string stat = "Read";

                        using SQLiteCommand command1 = new SQLiteCommand(conn);
                        command1.CommandText = "Update Notification set Status=@status where Slno=@slno";
                        command1.Parameters.AddWithValue("@status", stat);
                        command1.Parameters.AddWithValue("@slno", a);
                        command1.ExecuteNonQuery();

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
