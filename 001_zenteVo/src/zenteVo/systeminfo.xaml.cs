using cleaner.Class;
using cleaner.Helpers;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for systeminfo.xaml
    /// </summary>
    public partial class systeminfo : Window
    {
        /// <summary>
        /// Win32 values for a non-client left-button press on the caption, used together with
        /// SendMessage and ReleaseCapture.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;

        public const int HT_CAPTION = 2;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        public systeminfo()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// The window has no system title bar. Dragging the top strip with the left button held
        /// moves the window.
        /// </summary>
        private void StackPanel_MouseMove_1(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        private void Close_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            base.Close();

        }
        /// <summary>
        /// Builds the weekly day set from the seven check boxes.
        /// </summary>
        private DaysOfTheWeek GetTaskDays()
        {
            var Days = DaysOfTheWeek.AllDays;
            // Clearing every bit of AllDays leaves an empty set. Each ticked box then ORs in its
            // day, so ticking Monday and Friday gives Monday | Friday.
            Days &= ~DaysOfTheWeek.AllDays;
            if (chkbMonday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Monday;
            if (chkbSaturday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Saturday;
            if (chkbSunday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Sunday;
            if (chkbThursday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Thursday;
            if (chkbTuestday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Tuesday;
            if (chkbWednesday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Wednesday;
            if (chkbFriday.IsChecked == true)
                Days = Days | DaysOfTheWeek.Friday;
            return Days;
        }

        /// <summary>
        /// The order is language dictionary, then schedule state, then default times, then default
        /// mode. RefreshInfo reads the "Nextsedulerun" string from the merged dictionary, so the
        /// dictionary must be loaded first. Any failure is swallowed, and the window still opens.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {
                SetLanguageDictionary();

                RefreshInfo();

                showtime();

                defaltShow();
            }
            catch { }

        }

        /// <summary>
        /// Opens on the one-time mode with its panel visible. The mode buttons may still be
        /// disabled by RefreshInfo.
        /// </summary>
        public void defaltShow()
        {
            try
            {
                OnTime.IsChecked = true;
                ontimepanel.Visibility = Visibility.Visible;
                textdayandtime.Visibility = Visibility.Visible;
            }
            catch { }
        }

        /// <summary>
        /// Prefills all three time pickers with the current hour and minute, and the date picker
        /// with today.
        /// </summary>
        public void showtime()
        {
            try
            {
                DateTime dt = DateTime.Now;
                var hourString = DateTime.Now.ToString("HH");
                var minutString = DateTime.Now.ToString("mm");
                var secondString = DateTime.Now.ToString("ss");
                int daily_hours = int.Parse(hourString);
                int daily_minutes = int.Parse(minutString);
                int daily_seconds = int.Parse(secondString);
                startTime.Hours = daily_hours;
                startTime.Minutes = daily_minutes;
                WeekTime.Hours = daily_hours;
                WeekTime.Minutes = daily_minutes;
                OnTimeset.Hours = daily_hours;
                OnTimeset.Minutes = daily_minutes;
                datepic.SelectedDate = DateTime.Today;
            }
            catch { }

        }
        void SetLanguageDictionary()
        {
            try
            {
                ResourceDictionary dict = new ResourceDictionary();

                // Unknown or missing codes fall back to the en-GB strings, the same file used for
                // "US".
                switch (RegistryManager.GetString("Language"))
                {
                    case "US":
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;

                    case "ZH":
                        dict.Source = new Uri("..\\Resources\\StringResources.zh-CN.xaml", UriKind.Relative);
                        break;

                    case "RU":
                        dict.Source = new Uri("..\\Resources\\StringResources.ru-RU.xaml", UriKind.Relative);
                        break;
                    case "ES":
                        dict.Source = new Uri("..\\Resources\\StringResources.es-ES.xaml", UriKind.Relative);
                        break;
                    case "FR":
                        dict.Source = new Uri("..\\Resources\\StringResources.fr-FR.xaml", UriKind.Relative);
                        break;
                    case "JP":
                        dict.Source = new Uri("..\\Resources\\StringResources.ja-JP.xaml", UriKind.Relative);
                        break;
                    case "AE":
                        dict.Source = new Uri("..\\Resources\\StringResources.ar-AE.xaml", UriKind.Relative);
                        break;
                    case "DE":
                        dict.Source = new Uri("..\\Resources\\StringResources.de-DE.xaml", UriKind.Relative);
                        break;

                    default:
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;
                }

                // The dictionary is merged into this window's resources only, so lookups such as
                // "sysinfomess" resolve from it.
                this.Resources.MergedDictionaries.Add(dict);
            }
            catch { }
        }

        public void RefreshInfo()
        {
            try
            {
                // "tasksedule" is the on/off flag written by registry(): "1" after a task is set
                // or enabled, "0" after it is disabled. The toggle is checked only when the flag
                // is "1" and a next run is known.
                if (RegistryManager.GetString("tasksedule") == "1")
                {
                    string getNexSedule = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();

                    // "Not Set" is the text GetNextScheduleTaskDate returns when there is no next
                    // run. In that case the mode buttons stay disabled even though the flag says
                    // enabled.
                    if (getNexSedule == "Not Set")
                    {
                        nextsedule.Text = "";
                        OnTime.IsEnabled = false;
                        Everyday.IsEnabled = false;
                        weeklly.IsEnabled = false;
                    }
                    else
                    {
                        var nexttime = this.Resources["Nextsedulerun"] as string;
                        nextsedule.Text = nexttime + " : " + getNexSedule;
                        // Setting IsChecked raises chkbScheduler_Checked_1. It makes no change at
                        // this point because the flag already reads "1".
                        chkbScheduler.IsChecked = true;
                    }

                }
                else
                {
                    nextsedule.Text = "";
                    OnTime.IsEnabled = false;
                    Everyday.IsEnabled = false;
                    weeklly.IsEnabled = false;
                }

            }
            catch { }
        }
        /// <summary>
        /// Records the schedule state under HKCU\SOFTWARE\WelveDor\Protection. action
        /// "Enable" sets the flag to "1". Any other action sets it to "0".
        /// </summary>
        public void registry(string action, string status)
        {
            try
            {
                if (action == "Enable")
                {

                    using RegistryKey objKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    if (objKey != null)
                    {
                        // The old flag and status are deleted and then written again. Values in a
                        // key that does not exist yet are skipped by the null check, and
                        // RegistryManager.Set below creates the key.
                        objKey.DeleteValue("tasksedule", false);
                        // An empty status, as passed by the toggle handler, keeps the mode
                        // ("Daily", "Weekly", "OneTime") stored by the last Submit.
                        if (!string.IsNullOrEmpty(status))
                        {
                            objKey.DeleteValue("tasksedulestatus", false);
                            objKey.SetValue("tasksedulestatus", status);
                        }
                    }

                    RegistryManager.Set("tasksedule", "1");

                }
                else
                {
                    using RegistryKey objKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    if (objKey != null)
                    {
                        objKey.DeleteValue("tasksedule", false);
                        objKey.DeleteValue("tasksedulestatus", false);
                        // On disable, the status is replaced by the passed value, which is empty
                        // when it comes from the toggle handler.
                        objKey.SetValue("tasksedulestatus", status);
                    }

                    RegistryManager.Set("tasksedule", "0");
                }
            }
            catch { }
        }

        private void Submit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is scheduled while the master toggle is off.
                if (chkbScheduler.IsChecked == false) return;
                if (Everyday.IsChecked == true)
                {
                    DateTime selectedTime = DateTime.Now;
                    // min stays 0 for Custom, so the interval block below is skipped and Custom
                    // creates only one daily task.
                    int min = 0;

                    if (r10.IsChecked == true)
                        min = 10;
                    else if (r20.IsChecked == true)
                        min = 20;
                    else if (r30.IsChecked == true)
                        min = 30;
                    else if (r60.IsChecked == true)
                        min = 60;
                    else if (r120.IsChecked == true)
                        min = 120;
                    else if (r180.IsChecked == true)
                        min = 180;
                    else if (r240.IsChecked == true)
                        min = 240;
                    else if (r300.IsChecked == true)
                        min = 300;
                    else if (Custom.IsChecked == true)
                    {
                        try
                        {
                            selectedTime = DateTime.Now;
                            // Custom uses today's date at midnight plus the picked hours and
                            // minutes. For example, 14 and 30 give today at 14:30.
                            selectedTime = selectedTime.Date;
                            selectedTime = selectedTime.AddHours(startTime.Hours);
                            var abc = selectedTime.AddMinutes(startTime.Minutes);
                            cleaner.Class.ClassSchedulerTask.SetDailyCustomTask(string.Empty, abc, true);

                            registry("Enable", "Daily");
                            RefreshInfo();
                            new Notificationpopup(this.Resources["sysinfomess"] as string).Show();
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }


                    }
                    else
                        return;
                    if (min != 0)
                    {
                        try
                        {
                            // The interval is passed in minutes. The 1 to 5 hour buttons map to 60
                            // to 300.
                            cleaner.Class.ClassSchedulerTask.SetDailyTask(string.Empty, min, true);

                            registry("Enable", "Daily");
                            RefreshInfo();
                            new Notificationpopup(this.Resources["sysinfomess"] as string).Show();
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }
                    }
                }
                else if (weeklly.IsChecked == true)
                {
                    var days = GetTaskDays();

                    // An empty day set means no box is ticked. In that case nothing is scheduled,
                    // nothing is written and no message is shown.
                    if (days != 0)
                    {
                        try
                        {
                            // For the weekly mode, only the time of day matters. Today's date
                            // serves as the base that the hours and minutes are added to.
                            var selectedTime = DateTime.Now;
                            selectedTime = selectedTime.Date;
                            selectedTime = selectedTime.AddHours(WeekTime.Hours);
                            var full_datetime = selectedTime.AddMinutes(WeekTime.Minutes);
                            cleaner.Class.ClassSchedulerTask.SetTask(string.Empty, full_datetime, days, true);

                            registry("Enable", "Weekly");
                            RefreshInfo();
                            new Notificationpopup(this.Resources["sysinfomess"] as string).Show();
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }
                    }
                }
                else if (OnTime.IsChecked == true)
                {
                    // Value throws if no date is chosen. The outer catch then shows that message.
                    // defaltShow preselects today's date so a date is normally present.
                    var selectedTime = datepic.SelectedDate.Value;
                    selectedTime = selectedTime.Date;
                    selectedTime = selectedTime.AddHours(OnTimeset.Hours);
                    var full_datetime = selectedTime.AddMinutes(OnTimeset.Minutes);
                    // The full date and time is passed to SetOnTimeTask. For example, 5 March plus
                    // 09:15 gives 5 March 09:15.
                    cleaner.Class.ClassSchedulerTask.SetOnTimeTask(string.Empty, full_datetime, true);

                    registry("Enable", "OneTime");
                    RefreshInfo();
                    new Notificationpopup(this.Resources["sysinfomess"] as string).Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void chkbScheduler_Checked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string nextReun = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();
                if (nextReun != "Not Set")
                {
                    using RegistryKey objKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    // Reads "tasksedule" straight from the key, so this path expects the
                    // Protection key and value to exist already; any exception here is swallowed
                    // by the catch below.
                    string status = objKey.GetValue("tasksedule").ToString();
                    // "0" means the task exists but was turned off by the toggle. The task is
                    // re-enabled and the flag rewritten only then, so checking the toggle during
                    // RefreshInfo (flag already "1") does not start SCHTASKS a second time.
                    if (status == "0")
                    {
                        OnTime.IsEnabled = true;
                        Everyday.IsEnabled = true;
                        weeklly.IsEnabled = true;
                        updateUserTaskInScheduler("Enable");
                        registry("Enable", "");
                        RefreshInfo();
                    }

                }
                else
                {
                    OnTime.IsEnabled = true;
                    Everyday.IsEnabled = true;
                    weeklly.IsEnabled = true;
                }


            }
            catch { }
        }

        private void chkbScheduler_Unchecked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string nextReun = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();
                // The task is disabled only when one exists. Otherwise only the mode buttons are
                // greyed out.
                if (nextReun != "Not Set")
                {
                    OnTime.IsEnabled = false;
                    Everyday.IsEnabled = false;
                    weeklly.IsEnabled = false;
                    updateUserTaskInScheduler("Disable");
                    registry("Disable", "");
                    RefreshInfo();
                }
                else
                {
                    OnTime.IsEnabled = false;
                    Everyday.IsEnabled = false;
                    weeklly.IsEnabled = false;
                }

            }
            catch { }
        }
        /// <summary>
        /// Turns the existing scheduled task named "zenteVo" on or off through SCHTASKS.
        /// Process.Start does not wait for the command to finish, and its exit code is never read.
        /// Any action other than "Disable" or "Enable" does nothing.
        /// </summary>
        public static void updateUserTaskInScheduler(string action)
        {
            try
            {
                if (action == "Disable")
                {
                    var pro = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "cmd.exe",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/C SCHTASKS.EXE /Change /TN \"zenteVo\" /DISABLE"
                    };
                    System.Diagnostics.Process.Start(pro);
                }
                else if (action == "Enable")
                {
                    var pro = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "cmd.exe",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/C SCHTASKS.EXE /Change /TN \"zenteVo\" /ENABLE"
                    };
                    System.Diagnostics.Process.Start(pro);
                }
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message);
            }
        }

        private void Everyday_Checked_1(object sender, RoutedEventArgs e)
        {
            dailypanel.Visibility = Visibility.Visible;
            textdayandtime.Visibility = Visibility.Visible;
        }

        private void Everyday_Unchecked_1(object sender, RoutedEventArgs e)
        {
            dailypanel.Visibility = Visibility.Hidden;
            textdayandtime.Visibility = Visibility.Hidden;
        }

        private void weeklly_Checked_1(object sender, RoutedEventArgs e)
        {
            weekllypanel.Visibility = Visibility.Visible;
            textdayandtime.Visibility = Visibility.Visible;
        }

        private void weeklly_Unchecked_1(object sender, RoutedEventArgs e)
        {
            weekllypanel.Visibility = Visibility.Hidden;
            textdayandtime.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The custom time picker can be edited only while Custom is the chosen interval.
        /// </summary>
        private void Custom_Checked_1(object sender, RoutedEventArgs e)
        {
            startTime.IsEnabled = true;
        }

        private void Custom_Unchecked_1(object sender, RoutedEventArgs e)
        {
            startTime.IsEnabled = false;
        }

        private void OnTime_Checked_1(object sender, RoutedEventArgs e)
        {
            ontimepanel.Visibility = Visibility.Visible;
            textdayandtime.Visibility = Visibility.Visible;
        }

        private void OnTime_Unchecked_1(object sender, RoutedEventArgs e)
        {
            ontimepanel.Visibility = Visibility.Hidden;
            textdayandtime.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// These handlers are wired to no control in this window's XAML.
        /// </summary>
        private void Notnow_Checked_1(object sender, RoutedEventArgs e)
        {
            textdayandtime.Visibility = Visibility.Hidden;
        }

        private void Notnow_Unchecked_1(object sender, RoutedEventArgs e)
        {
            textdayandtime.Visibility = Visibility.Visible;
        }
    }
}
