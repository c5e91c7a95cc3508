/*
 * Runs a borderless window where the user schedules automatic runs through the Windows Task
 * Scheduler library. On load it merges a language dictionary picked from a registry setting, reads
 * the next scheduled run to fill a label and lock or unlock the mode buttons, fills the time
 * pickers with the current hour and minute, and preselects the one-time mode. Submit reads the
 * checked mode (daily interval, daily custom time, weekly days or one time), passes the computed
 * time to ClassSchedulerTask, records the mode under the Protection registry key, refreshes the
 * label and shows a popup. The scheduler checkbox turns the existing task on or off through
 * SCHTASKS and keeps the registry flag "tasksedule" in step. RefreshInfo reads that flag back, so
 * each registry write comes before the refresh that follows it.
 */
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
        /// Win32 message id for a left button press in the non-client area, paired with the
        /// HT_CAPTION hit-test value below.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;

        public const int HT_CAPTION = 2;

        /// <summary>
        /// user32 imports for sending a window message and releasing mouse capture.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        public systeminfo()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// Lets the borderless window be dragged from its panel. DragMove is called only while the
        /// left button is down, because WPF throws if it is called without the button pressed.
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
        /// Builds the weekly day set from the seven checkboxes. A result of zero means no day was
        /// ticked, and Submit then schedules nothing.
        /// </summary>
        private DaysOfTheWeek GetTaskDays()
        {
            var days = DaysOfTheWeek.AllDays;
            // Clearing every bit of AllDays leaves an empty set, so days starts at zero. Example:
            // ticking Monday and Friday returns Monday | Friday.
            days &= ~DaysOfTheWeek.AllDays;
            if (chkbMonday.IsChecked == true)
                days = days | DaysOfTheWeek.Monday;
            if (chkbSaturday.IsChecked == true)
                days = days | DaysOfTheWeek.Saturday;
            if (chkbSunday.IsChecked == true)
                days = days | DaysOfTheWeek.Sunday;
            if (chkbThursday.IsChecked == true)
                days = days | DaysOfTheWeek.Thursday;
            if (chkbTuestday.IsChecked == true)
                days = days | DaysOfTheWeek.Tuesday;
            if (chkbWednesday.IsChecked == true)
                days = days | DaysOfTheWeek.Wednesday;
            if (chkbFriday.IsChecked == true)
                days = days | DaysOfTheWeek.Friday;
            return days;
        }

        /// <summary>
        /// The dictionary is merged before RefreshInfo because RefreshInfo looks up the
        /// Nextsedulerun string in Resources. Each step catches its own exceptions, so a failing
        /// step does not stop the ones after it.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {
                SetLanguageDictionary();

                RefreshInfo();

                FillCurrentTime();

                ShowDefaultMode();
            }
            catch { }

        }

        /// <summary>
        /// Makes one-time the starting mode. Checking OnTime also raises OnTime_Checked_1, which
        /// shows the same two panels.
        /// </summary>
        public void ShowDefaultMode()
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
        /// Fills all three time pickers with the current hour and minute and the date picker with
        /// today, so a Submit without edits schedules for the present time. Example: at 14:05:30,
        /// "HH" gives "14" and "mm" gives "05", so Hours is 14 and Minutes is 5. Seconds are parsed
        /// but not used.
        /// </summary>
        public void FillCurrentTime()
        {
            try
            {
                DateTime now = DateTime.Now;
                var hourString = DateTime.Now.ToString("HH");
                var minuteString = DateTime.Now.ToString("mm");
                var secondString = DateTime.Now.ToString("ss");
                int hours = int.Parse(hourString);
                int minutes = int.Parse(minuteString);
                int seconds = int.Parse(secondString);
                startTime.Hours = hours;
                startTime.Minutes = minutes;
                WeekTime.Hours = hours;
                WeekTime.Minutes = minutes;
                OnTimeset.Hours = hours;
                OnTimeset.Minutes = minutes;
                datepic.SelectedDate = DateTime.Today;
            }
            catch { }

        }
        /// <summary>
        /// Maps the two-letter Language registry value to a string resource file. US, a missing
        /// value and any unknown value all load the en-GB file.
        /// </summary>
        void SetLanguageDictionary()
        {
            try
            {
                ResourceDictionary dict = new ResourceDictionary();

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

                // The dictionary is merged only into this window's resources, which is where
                // lookups such as this.Resources["sysinfomess"] find the localized text.
                this.Resources.MergedDictionaries.Add(dict);
            }
            catch { }
        }

        /// <summary>
        /// Sets the label and the mode buttons from the registry flag and the next run text. This
        /// method only ever disables the mode buttons. Enabling them is left to the scheduler
        /// checkbox handler.
        /// </summary>
        public void RefreshInfo()
        {
            try
            {
                if (RegistryManager.GetString("tasksedule") == "1")
                {
                    string nextRun = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();

                    // "Not Set" is the text GetNextScheduleTaskDate returns when it finds no run.
                    // Even with the flag at "1", the label is then cleared and the modes are
                    // locked.
                    if (nextRun == "Not Set")
                    {
                        nextsedule.Text = "";
                        OnTime.IsEnabled = false;
                        Everyday.IsEnabled = false;
                        weeklly.IsEnabled = false;
                    }
                    else
                    {
                        // Example: with a label resource "Next run" and a run text R, the label
                        // reads "Next run : R". Setting IsChecked here raises
                        // chkbScheduler_Checked_1 when the box was unchecked.
                        var nextRunLabel = this.Resources["Nextsedulerun"] as string;
                        nextsedule.Text = nextRunLabel + " : " + nextRun;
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

                    using RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    if (key != null)
                    {
                        // The old flag and status are deleted and then written again. Values in a
                        // key that does not exist yet are skipped by the null check, and
                        // RegistryManager.Set below creates the key.
                        key.DeleteValue("tasksedule", false);
                        if (!string.IsNullOrEmpty(status))
                        {
                            key.DeleteValue("tasksedulestatus", false);
                            key.SetValue("tasksedulestatus", status);
                        }
                    }

                    // RegistryManager.Set runs even when OpenSubKey returned null, so the flag is
                    // written in both cases.
                    RegistryManager.Set("tasksedule", "1");

                }
                else
                {
                    using RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    // Unlike the Enable branch, this branch always rewrites the status, even with
                    // an empty string.
                    if (key != null)
                    {
                        key.DeleteValue("tasksedule", false);
                        key.DeleteValue("tasksedulestatus", false);
                        key.SetValue("tasksedulestatus", status);
                    }

                    RegistryManager.Set("tasksedule", "0");
                }
            }
            catch { }
        }

        /// <summary>
        /// Schedules according to the checked mode and does nothing while the scheduler box is
        /// unchecked. Each successful branch runs the same steps: create the task, record the mode
        /// through registry, call RefreshInfo so the label shows the new run, then show the
        /// confirmation popup.
        /// </summary>
        private void Submit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chkbScheduler.IsChecked == false) return;
                if (Everyday.IsChecked == true)
                {
                    DateTime selectedTime = DateTime.Now;
                    // intervalMinutes stays 0 for Custom, so the interval block below is skipped and Custom
                    // creates only one daily task.
                    int intervalMinutes = 0;

                    // The first checked interval wins. For example, r30 sets 30, which is later
                    // passed to SetDailyTask. If none of the options, Custom included, is checked,
                    // the method returns without scheduling.
                    if (r10.IsChecked == true)
                        intervalMinutes = 10;
                    else if (r20.IsChecked == true)
                        intervalMinutes = 20;
                    else if (r30.IsChecked == true)
                        intervalMinutes = 30;
                    else if (r60.IsChecked == true)
                        intervalMinutes = 60;
                    else if (r120.IsChecked == true)
                        intervalMinutes = 120;
                    else if (r180.IsChecked == true)
                        intervalMinutes = 180;
                    else if (r240.IsChecked == true)
                        intervalMinutes = 240;
                    else if (r300.IsChecked == true)
                        intervalMinutes = 300;
                    else if (Custom.IsChecked == true)
                    {
                        try
                        {
                            // Builds today's date at the picker time. Example: startTime 07:45
                            // gives midnight today plus 7 hours plus 45 minutes, which is 07:45
                            // today.
                            selectedTime = DateTime.Now;
                            selectedTime = selectedTime.Date;
                            selectedTime = selectedTime.AddHours(startTime.Hours);
                            var customTime = selectedTime.AddMinutes(startTime.Minutes);
                            cleaner.Class.ClassSchedulerTask.SetDailyCustomTask(string.Empty, customTime, true);

                            registry("Enable", "Daily");
                            RefreshInfo();
                            new Notificationpopup(this.Resources["sysinfomess"] as string).Show();
                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }


                    }
                    else
                        return;
                    // Errors in this block appear in their own message box and do not reach the
                    // outer catch.
                    if (intervalMinutes != 0)
                    {
                        try
                        {
                            cleaner.Class.ClassSchedulerTask.SetDailyTask(string.Empty, intervalMinutes, true);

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

                    // An empty day set schedules nothing and shows no message.
                    if (days != 0)
                    {
                        try
                        {
                            // Same date arithmetic as the custom daily time, using WeekTime. Only
                            // the time of day comes from the picker. The days flag chooses the
                            // weekdays.
                            var selectedTime = DateTime.Now;
                            selectedTime = selectedTime.Date;
                            selectedTime = selectedTime.AddHours(WeekTime.Hours);
                            var runTime = selectedTime.AddMinutes(WeekTime.Minutes);
                            cleaner.Class.ClassSchedulerTask.SetTask(string.Empty, runTime, days, true);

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
                    // ShowDefaultMode preselects today's date so a date is normally present.
                    var selectedTime = datepic.SelectedDate.Value;
                    // Any time part of the picked date is dropped before the picker time is added.
                    // Example: a picked day with OnTimeset 22:10 gives that day at 22:10.
                    selectedTime = selectedTime.Date;
                    selectedTime = selectedTime.AddHours(OnTimeset.Hours);
                    var runTime = selectedTime.AddMinutes(OnTimeset.Minutes);
                    cleaner.Class.ClassSchedulerTask.SetOnTimeTask(string.Empty, runTime, true);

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

        /// <summary>
        /// Re-enables a task that exists but was switched off. Only when a run is found and the
        /// flag reads "0" does it run SCHTASKS /ENABLE and set the flag to "1". With no task it
        /// only unlocks the mode buttons. When RefreshInfo ticks the box the flag is already "1",
        /// so this branch does nothing.
        /// </summary>
        private void chkbScheduler_Checked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string nextRun = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();
                if (nextRun != "Not Set")
                {
                    using RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
                    // The flag is compared as text. Any value other than "0" leaves the task and
                    // the buttons as they are.
                    string status = key.GetValue("tasksedule").ToString();
                    if (status == "0")
                    {
                        OnTime.IsEnabled = true;
                        Everyday.IsEnabled = true;
                        weeklly.IsEnabled = true;
                        updateUserTaskInScheduler("Enable");
                        // Passing an empty status keeps the stored status, because registry
                        // rewrites the status only when it is non-empty.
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

        /// <summary>
        /// Counterpart of the checked handler. When a run exists it disables the task and clears
        /// the flag without first reading the flag. Without a run it only locks the mode buttons.
        /// </summary>
        private void chkbScheduler_Unchecked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string nextRun = cleaner.Class.ClassSchedulerTask.GetNextScheduleTaskDate();
                if (nextRun != "Not Set")
                {
                    OnTime.IsEnabled = false;
                    Everyday.IsEnabled = false;
                    weeklly.IsEnabled = false;
                    updateUserTaskInScheduler("Disable");
                    // Sets the flag to "0", so the RefreshInfo call that follows clears the label
                    // and keeps the modes locked.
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
                // cmd /C runs the SCHTASKS command and then exits. The hidden window style keeps a
                // console from appearing.
                if (action == "Disable")
                {
                    var startInfo = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "cmd.exe",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/C SCHTASKS.EXE /Change /TN \"zenteVo\" /DISABLE"
                    };
                    System.Diagnostics.Process.Start(startInfo);
                }
                else if (action == "Enable")
                {
                    var startInfo = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "cmd.exe",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/C SCHTASKS.EXE /Change /TN \"zenteVo\" /ENABLE"
                    };
                    System.Diagnostics.Process.Start(startInfo);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each mode radio button shows its own panel when checked and hides it when unchecked. The
        /// shared day-and-time text follows the same pattern.
        /// </summary>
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
        /// The start time picker can be edited only while the Custom interval is selected. The
        /// interval options leave it disabled.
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
        /// Notnow hides only the shared text. Submit has no branch for this mode, so pressing it
        /// while Notnow is checked schedules nothing.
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
