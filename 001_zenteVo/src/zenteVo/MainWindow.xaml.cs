/*
 * Holds the main window's setup and most of its page handlers. The constructor builds each
 * background worker and loads the eight scan-category boxes. Their Checked and Unchecked handlers
 * keep the Is... flags and the dim state of the cards in step with those boxes. Loading the window
 * fills the dashboard and starts the notification count pass, and the side-menu boxes save to
 * application settings or the registry and are reloaded each time the menu opens. Reset methods
 * (finishreset, cancelfileopti, BrowserReset) put pages and counters back to their start, and the
 * helpers list files, add up sizes and format byte counts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Text.Json;
using System.Collections.ObjectModel;
using System.Management.Automation;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Json;
using zenteVo.Customtool;
using Properties = cleaner.Properties;

namespace zenteVo
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // InitializeComponent must come first, because categoryload below sets boxes it
            // creates, and their Checked handlers call ui1 to ui8.
            InitializeComponent();
            // Each worker exists from the start, so a stop or skip before its first run finds it;
            // the places that start a worker may make a fresh one with the same handlers.
            System.ComponentModel.BackgroundWorker Worker(System.ComponentModel.DoWorkEventHandler work, System.ComponentModel.RunWorkerCompletedEventHandler done)
            {
                // Each worker reports progress and supports cancellation, so ReportProgress and
                // CancelAsync are allowed on every one of them.
                var worker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                worker.DoWork += work;
                worker.RunWorkerCompleted += done;
                return worker;
            }
            FirstWorker = Worker(FirstWorker_DoWork, FirstWorker_RunWorkerCompleted);
            tempWorkerClean = Worker(tempWorkerClean_DoWork, tempWorkerClean_RunWorkerCompleted);
            Cachework = Worker(Cachework_DoWork, Cachework_RunWorkerCompleted);
            SearchHistorywork = Worker(SearchHistorywork_DoWork, SearchHistorywork_RunWorkerCompleted);
            Log = Worker(Log_DoWork, Log_RunWorkerCompleted);
            prefetchwork = Worker(PrefetchClean_DoWork, PrefetchWorkerClean_RunWorkerCompleted);
            RecentFilework = Worker(RecentFilework_DoWork, RecentFilework_RunWorkerCompleted);
            windowsErrorReportingwork = Worker(ErrorReportingClean_DoWork, ErrorReportingWorkerClean_RunWorkerCompleted);
            Thumbnailwork = Worker(Thumbnailwork_DoWork, Thumbnailwork_RunWorkerCompleted);
            Completework = Worker(Completework_DoWork, Completework_RunWorkerCompleted);
            Cleanallwork = Worker(Cleanallwork_DoWork, Cleanallwork_RunWorkerCompleted);
            Cleantextallwork = Worker(Cleantextallwork_DoWork, Cleantextallwork_RunWorkerCompleted);
            MyWorker = Worker(MyWorker_DoWork, MyWorker_RunWorkerCompleted);
            InternetexplWorker = Worker(InternetexplWorker_DoWork, InternetexplWorker_RunWorkerCompleted);
            MozillaWorker = Worker(MozillaWorker_DoWork, MozillaWorker_RunWorkerCompleted);
            OperaWorker = Worker(OperaWorker_DoWork, OperaWorker_RunWorkerCompleted);
            lastscan = Worker(lastscan_DoWork, lastscan_RunWorkerCompleted);
            googleClean = Worker(googleClean_DoWork, googleClean_RunWorkerCompleted);
            InternetexplWorkerClean = Worker(InternetexplWorkerClean_DoWork, InternetexplWorkerClean_RunWorkerCompleted);
            MozillaWorkerClean = Worker(MozillaWorkerClean_DoWork, MozillaWorkerClean_RunWorkerCompleted);
            OperaWorkerClean = Worker(OperaWorkerClean_DoWork, OperaWorkerClean_RunWorkerCompleted);
            BrowserCleanDoneWorker = Worker(BrowserCleanDoneWorker_DoWork, BrowserCleanDoneWorker_RunWorkerCompleted);
            // categoryload runs before the window has loaded. Setting a box to true fires its
            // Checked handler, so the Is... flags and the cards follow the saved choice from the
            // start.
            categoryload();
            // The tray popup reuses the application's main window, so each MainWindow registers as it.
            Application.Current.MainWindow = this;
            // Activated can fire before Loaded. The IsLoaded test leaves that first page opening
            // to Window_Loaded_1, and every later activation opens the passed page again.
            Activated += (s, e) => { if (IsLoaded) OpenPassedPage(); };
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // SetLanguageDictionary runs before allwork, because the status calls that allwork
            // starts read string resources such as txtstatus and txtitems.
            SetLanguageDictionary();
            RightMenu.Visibility = Visibility.Collapsed;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            mainOpen.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            // allwork draws the dashboard from stored values at once and starts the count pass in
            // the background.
            allwork();
            OpenPassedPage();
        }

        /// <summary>
        /// Fills the dashboard (status, last-scan date, licence days, user name) and starts the
        /// worker that counts each category's files and loads the unread notifications.
        /// </summary>
        public void allwork()
        {
            statusscan();
            lastscanning();
            dayfetch();
            usernameget();
            // A new worker is made on each call, so starting a pass while an older one is still
            // running does not throw, and both then queue their own UI calls. It has no completion
            // handler: its results reach the UI only through its own dispatcher calls.
            NotificationWorker = new System.ComponentModel.BackgroundWorker();
            NotificationWorker.DoWork += NotificationWorker_DoWork;
            NotificationWorker.RunWorkerAsync();
        }
        Mainwork mainwork = new Mainwork();



        /// <summary>
        /// Runs five powercfg commands in turn, each in its own PowerShell instance on the UI
        /// thread, so the window waits for all of them. The first makes the scheme with the given
        /// GUID active. The next three set the AC standby, monitor and disk timeouts to 0, which
        /// powercfg treats as never.
        /// </summary>
        private void PowerPlan_Click(object sender, RoutedEventArgs e)
        {
            using (PowerShell ps = PowerShell.Create())
            {
                string command = "powercfg /s dae1b787-2370-4457-bc62-adceced3cae1";
                ps.AddScript(command);
                ps.Invoke();
            }
            //실행
            using (PowerShell ps = PowerShell.Create())
            {
                string command = "powercfg /change -standby-timeout-ac 0";
                ps.AddScript(command);
                ps.Invoke();
            }
            using (PowerShell ps = PowerShell.Create())
            {
                string command = "powercfg /change -monitor-timeout-ac 0";
                ps.AddScript(command);
                ps.Invoke();
            }
            using (PowerShell ps = PowerShell.Create())
            {
                string command = "powercfg /change -disk-timeout-ac 0";
                ps.AddScript(command);
                ps.Invoke();
            }
            //고성능 프로필 활성화 됨
            using (PowerShell ps = PowerShell.Create())
            {
                string command = "powercfg /waketimers";
                ps.AddScript(command);
                // powercfg /waketimers lists the active wake timers. Each output line goes to the
                // console, but only the first goes into the dialog, or "No Data" when the output
                // is empty.
                Collection<PSObject> results = ps.Invoke();

                foreach (var obj in results)
                {
                    Console.WriteLine(obj.ToString());
                }

                var dialogLines = new[] { "고성능", (results.Count == 0 ? "No Data" : results[0].ToString()) };
                frmmsg.ShowDialog("", dialogLines, 350);
                // After one run the button is hidden and disabled and the activated panel is shown
                // in its place.
                PowerPlan.Visibility = Visibility.Collapsed;
                activatedPlanStack.Visibility = Visibility.Visible;
                PowerPlan.IsEnabled = false;
            } //command-line 값을 루프를 돌며 받아옴
        }

        // -------------------- 최적화 -----------------

        private void cheTempFile_Checked_1(object sender, RoutedEventArgs e)
        {
            // The flag records the choice for later passes such as cancelfileopti, which resets
            // only the flagged rows. Ticking the box shows the row's card in full.
            Ischetemp = true;
            ui1.UndimCard();

        }

        private void cheTempFile_Unchecked_1(object sender, RoutedEventArgs e)
        {
            // Clearing the box clears the flag and calls DimCard, the mirror of the Checked
            // handler.
            Ischetemp = false;
            ui1.DimCard();

        }

        /// <summary>
        /// The remaining seven category pairs follow the same pattern as the temp-file pair, each
        /// with its own flag and card.
        /// </summary>
        private void cheCacheFile2_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischecache = true;
            ui2.UndimCard();
        }

        private void cheCacheFile2_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischecache = false;
            ui2.DimCard();
        }

        private void cheSearchFile3_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischesearch = true;
            ui3.UndimCard();
        }

        private void cheSearchFile3_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischesearch = false;
            ui3.DimCard();
        }

        private void cheLogFile4_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischelog = true;
            ui4.UndimCard();
        }

        private void cheLogFile4_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischelog = false;
            ui4.DimCard();
        }

        private void chePrefetchFile5_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischeprefetch = true;
            ui5.UndimCard();
        }

        private void chePrefetchFile5_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischeprefetch = false;
            ui5.DimCard();
        }

        private void cheRecentFile6_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischerecent = true;
            ui6.UndimCard();
        }

        private void cheRecentFile6_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischerecent = false;
            ui6.DimCard();
        }

        private void cheErrorFile7_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischeerror = true;
            ui7.UndimCard();
        }

        private void cheErrorFile7_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischeerror = false;
            ui7.DimCard();
        }

        private void cheThumbFile8_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischethumb = true;
            ui8.UndimCard();
        }

        private void cheThumbFile8_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischethumb = false;
            ui8.DimCard();
        }



        // --------------- 메뉴 -------------------

        private void StackPanel_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            // Window.GetWindow(this) returns this window itself. DragMove requires the left button
            // to be down, which this MouseLeftButtonDown event ensures.
            Window win = Window.GetWindow(this);
            win.DragMove();
        }

        private void StackPanel_MouseMove_1(object sender, MouseEventArgs e)
        {
            // Moves the window by hand while the left button is held: a maximized window is first
            // restored, then placed so the pointer sits 45 px from its left edge and 20 px below
            // its top.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                base.Activate();
                this.WindowState = System.Windows.WindowState.Normal;
                System.Windows.Point mouse = PointToScreen(e.GetPosition(this));
                this.Left = mouse.X - 45; // 창 이동
                this.Top = mouse.Y - 20;
            }
        }
        private void btnLinkShow_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens the support page through the shell, which uses the default browser.
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://helpdesk.example/support/?index_login_action=connect", UseShellExecute = true });
        }

        /// <summary>
        /// A side-menu widget box stores its value under the name in its Tag, which the floating
        /// widget reads; the widget is shown while any of the three is on.
        /// </summary>
        private void WidgetOption_Changed(object sender, RoutedEventArgs e)
        {
            // The Tag names the registry value, and the value is written as the string "1" or "0".
            // Example: ticking cpuUsage alone stores "1" and shows the widget, and clearing all
            // three boxes hides it.
            cleaner.Helpers.RegistryManager.Set((string)((CheckBox)sender).Tag, ((CheckBox)sender).IsChecked == true ? "1" : "0");
            if (ramUsage.IsChecked == true || cpuUsage.IsChecked == true || internetSpeed.IsChecked == true)
                cleaner.widget.WidgetManager.ShowWidget();
            else
                cleaner.widget.WidgetManager.HideWidget();
        }

        /// <summary>
        /// A side-menu option box stores its value in the setting named in its Tag, and as "1"/"0"
        /// under its own name, which the scan and clean summaries read (optimizescan, optimizefix,
        /// Browserscan, Browserfix).
        /// </summary>
        private void SettingOption_Changed(object sender, RoutedEventArgs e)
        {
            // CategoryOption_Changed returns before load, but the registry write below does not
            // check IsLoaded. So values set while the window is being built are still copied to
            // the registry under the box's name.
            CategoryOption_Changed(sender, e);
            CheckBox box = (CheckBox)sender;
            cleaner.Helpers.RegistryManager.Set(box.Name, box.IsChecked == true ? "1" : "0");
        }

        /// <summary>
        /// A side-menu category box stores its value in the setting named in its Tag, which the
        /// menu loads each time it opens. The boxes set from the settings while the window is
        /// built write nothing back.
        /// </summary>
        private void CategoryOption_Changed(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded)
                return;
            // The Tag must name an existing bool setting in the application's Settings. For a
            // CheckBox raising its own Checked or Unchecked event, OriginalSource is the box
            // itself.
            CheckBox box = (CheckBox)e.OriginalSource;
            Properties.Settings.Default[(string)box.Tag] = box.IsChecked == true;
            // Save persists immediately, so every click is kept even if the process later ends
            // through Environment.Exit.
            Properties.Settings.Default.Save();
        }

        private void btnLeftMenuShow_Click_1(object sender, RoutedEventArgs e)
        {
            // The storyboard starts before the boxes are reloaded. Because the window has loaded,
            // any box whose value changes fires its Changed handler, which writes the same value
            // back.
            Storyboard openMenu = (Storyboard)FindResource("OpenSidemenu");
            openMenu.Begin();
            ramUsage.IsChecked = cleaner.Helpers.RegistryManager.GetString("widget_ram_usage") == "1";
            cpuUsage.IsChecked = cleaner.Helpers.RegistryManager.GetString("widget_cpu_usage") == "1";
            internetSpeed.IsChecked = cleaner.Helpers.RegistryManager.GetString("widget_internet_speed") == "1";
            startup.IsChecked = Properties.Settings.Default.isStartup;
            warning.IsChecked = Properties.Settings.Default.isWarning;
            optimizescan.IsChecked = Properties.Settings.Default.isOptiFix;
            optimizeFix.IsChecked = Properties.Settings.Default.isOptiScan;
            Browserscan.IsChecked = Properties.Settings.Default.isBrowserscan;
            Browserfix.IsChecked = Properties.Settings.Default.isBrowserfix;
            // categoryload sets the eight scan boxes again from the settings, and any box that
            // changes updates its flag and card through its handlers.
            categoryload();

            cheControlFile12.IsChecked = Properties.Settings.Default.ControlFile;
            cheLogFile16.IsChecked = Properties.Settings.Default.InstallerFile;
            cheLogFile17.IsChecked = Properties.Settings.Default.WindowsUpdateFile;
            cheLogFile18.IsChecked = Properties.Settings.Default.RamFile;
            cheLogFile181.IsChecked = Properties.Settings.Default.StartupFile;
            cheLogFile121.IsChecked = Properties.Settings.Default.OfficeFile;
            cheLogFile161.IsChecked = Properties.Settings.Default.UWPFile;
            cheLogFile171.IsChecked = Properties.Settings.Default.MSInstallerFile;
            cheLogFile1813.IsChecked = Properties.Settings.Default.UpdateFile;
            cheLogFile1811.IsChecked = Properties.Settings.Default.ApplicationFile;
        }

        /// <summary>
        /// Sets the eight scan-category boxes from the saved settings: at start, so the one-click
        /// scan takes the saved choice, and each time the menu opens.
        /// </summary>
        private void categoryload()
        {
            // Setting IsChecked to the value it already has raises no event. Only a real change
            // runs the Checked or Unchecked handler, which updates the flag and the card.
            cheTempFile.IsChecked = Properties.Settings.Default.TempFile;
            cheCacheFile2.IsChecked = Properties.Settings.Default.cacheFile;
            cheSearchFile3.IsChecked = Properties.Settings.Default.SearchFile;
            cheLogFile4.IsChecked = Properties.Settings.Default.LogFile;
            chePrefetchFile5.IsChecked = Properties.Settings.Default.PrefetchFile;
            cheRecentFile6.IsChecked = Properties.Settings.Default.RecentFile;
            cheErrorFile7.IsChecked = Properties.Settings.Default.ErrorFile;
            cheThumbFile8.IsChecked = Properties.Settings.Default.ThumbFile;
        }

        // ------------- 메뉴 --------
        private void leftnoticlose_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            Storyboard closeMenu = (Storyboard)FindResource("CloseSidemenu");
            closeMenu.Begin();
            // Opening the list marked its notices read; the notification worker now reloads the
            // badge and the list from what is still unread.
            if (!NotificationWorker.IsBusy)
            {
                // AddNotificationToList only appends, so without this Clear each reload would
                // repeat the items. The IsBusy test keeps RunWorkerAsync from throwing on a
                // running worker, so closing the menu during a pass skips the reload.
                listbox1.Items.Clear();
                NotificationWorker.RunWorkerAsync();
            }
        }



        private void BrowserBack_Click_3(object sender, RoutedEventArgs e)
        {
            Browserbackmessage.Visibility = Visibility.Collapsed;
        }

        private void BrowserBack_Click_2(object sender, RoutedEventArgs e)
        {
            // Opens a mail draft to the support address through the shell, then hides the message.
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "mailto:support@helpdesk.example?subject=Help center Request&body=", UseShellExecute = true });
            Browserbackmessage.Visibility = Visibility.Collapsed;
        }


        private void BrowseronAllCancel_Click_1(object sender, RoutedEventArgs e)
        {
            // Processcheck updates browserrunning and the findBrowser notice before the panel
            // closes.
            Processcheck();
            BrowseronAllpanel.Visibility = Visibility.Collapsed;
            rectanglenoti1.Visibility = Visibility.Collapsed;
        }

        private void BrowseronAllStop_Click_1(object sender, RoutedEventArgs e)
        {

            // The running browser scan is stopped as the scan page's Stop does.
            stopAll_Click_1(sender, e);
            // BrowserReset runs after the stop, so the counters and text left by the stopped scan
            // are cleared.
            BrowserReset();

            Processcheck();
            BrowseronAllpanel.Visibility = Visibility.Collapsed;
            rectanglenoti1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Checks whether any of the browsers browserclean ends is still running; browserrunning and
        /// the findBrowser notice say so.
        /// </summary>
        private void Processcheck()
        {
            // Names are matched without ".exe", and Any stops at the first name that has a running
            // process. Example: with only Chrome open the result is true and the notice is shown.
            browserrunning = new[] { "FireFox", "Chrome", "iexplore", "MicrosoftEdge", "Opera" }.Any(n => Process.GetProcessesByName(n).Length > 0);
            findBrowser.Visibility = browserrunning ? Visibility.Visible : Visibility.Collapsed;
        }

        // ------------ 결과 -------------
        #region mainop
        private void Finish_Click_1(object sender, RoutedEventArgs e)
        {
            finishreset();
        }

        /// <summary>
        /// Leaves the finished clean the way optimizeback_Click_2 leaves a scan.
        /// </summary>
        private void finishreset()
        {
            hide();
            scan = 0;
            (Resources["Scanhide"] as Storyboard).Begin();
            onclick();
        }





        /// <summary>
        /// Puts each row whose flag is set into an idle, finished look: tick image, "N/A" count,
        /// zero sizes and a disabled Skip button. Rows whose flag is clear are left unchanged. It
        /// then re-enables optimize and ticks all eighteen option boxes.
        /// </summary>
        private void cancelfileopti_Click_1(object sender, RoutedEventArgs e)
        {
            if (Ischetemp)
            {
                tempok.Visibility = Visibility.Visible;
                tempCircleload.Visibility = Visibility.Collapsed;
                tempproductnum.Visibility = Visibility.Visible;
                Tasktxt.Text = "observing...";
                tempfilecount.Content = "N/A";
                temptotmb.Text = "0";
                temptotclen.Text = "0";
                temptotfile.Visibility = Visibility.Collapsed;
                imgtemp.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                tempSkip.Visibility = Visibility.Visible;
                tempSkip.IsEnabled = false;
                tempstatus.Visibility = Visibility.Visible;
                Resulttemp.Text = "Finish";
                // Every flagged row shows refreshstatus, so it becomes visible when at least one
                // flag is set and otherwise keeps its current state.
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischecache)
            {
                cacheok.Visibility = Visibility.Visible;
                CacheCircleload.Visibility = Visibility.Collapsed;
                cacheproductnum.Visibility = Visibility.Visible;
                CacheTasktxt.Text = "observing....";
                Cachefilecount.Content = "N/A";
                Cachetotmb.Text = "0";
                Cachetotclen.Text = "0";
                Cachetotfile.Visibility = Visibility.Collapsed;
                imgCache.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                CacheSkip.Visibility = Visibility.Visible;
                CacheSkip.IsEnabled = false;
                Cachestatus.Visibility = Visibility.Visible;
                Resultcache.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischesearch)
            {
                Searchok.Visibility = Visibility.Visible;
                SearchCircleload.Visibility = Visibility.Collapsed;
                Searchproductnum.Visibility = Visibility.Visible;
                SearchTasktxt.Text = "observing....";
                Searchfilecount.Content = "N/A";
                Searchtotmb.Text = "0";
                Searchtotclen.Text = "0";
                Searchtotfile.Visibility = Visibility.Collapsed;
                imgUndo.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                SearchSkip.Visibility = Visibility.Visible;
                SearchSkip.IsEnabled = false;
                Searchstatus.Visibility = Visibility.Visible;
                Resultsearch.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            if (Ischelog)
            {
                Logok.Visibility = Visibility.Visible;
                LogCircleload.Visibility = Visibility.Collapsed;
                Logproductnum.Visibility = Visibility.Visible;
                LogTasktxt.Text = "observing....";
                Logfilecount.Content = "N/A";
                Logtotmb.Text = "0";
                Logtotclen.Text = "0";
                Logtotfile.Visibility = Visibility.Collapsed;
                imgLog.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                LogSkip.Visibility = Visibility.Visible;
                LogSkip.IsEnabled = false;
                Logstatus.Visibility = Visibility.Visible;
                Resultlog.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            if (Ischeprefetch)
            {

                Prefetchok.Visibility = Visibility.Visible;
                PrefetchCircleload.Visibility = Visibility.Collapsed;
                Prefetchproductnum.Visibility = Visibility.Visible;
                PrefetchTasktxt.Text = "observing....";
                Prefetchfilecount.Content = "N/A";
                Prefetchtotmb.Text = "0";
                Prefetchtotclen.Text = "0";
                Prefetchtotfile.Visibility = Visibility.Collapsed;
                imgPrefetch.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                PrefetchSkip.Visibility = Visibility.Visible;
                PrefetchSkip.IsEnabled = false;
                Prefetchstatus.Visibility = Visibility.Visible;
                Resultprefetch.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischerecent)
            {
                Recentok.Visibility = Visibility.Visible;
                RecentCircleload.Visibility = Visibility.Collapsed;
                Recentproductnum.Visibility = Visibility.Visible;
                RecentTasktxt.Text = "observing....";
                Recentfilecount.Content = "N/A";
                Recenttotmb.Text = "0";
                Recenttotclen.Text = "0";
                Recenttotfile.Visibility = Visibility.Collapsed;
                imgOffice.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                RecentSkip.Visibility = Visibility.Visible;
                RecentSkip.IsEnabled = false;
                Recentstatus.Visibility = Visibility.Visible;
                Resultrecent.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischeerror)
            {
                Errorok.Visibility = Visibility.Visible;
                ErrorCircleload.Visibility = Visibility.Collapsed;
                Errorproductnum.Visibility = Visibility.Visible;
                ErrorTasktxt.Text = "observing....";
                Errorfilecount.Content = "N/A";
                Errortotmb.Text = "0";
                Errortotclen.Text = "0";
                Errortotfile.Visibility = Visibility.Collapsed;
                imgStore.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                ErrorSkip.Visibility = Visibility.Visible;
                ErrorSkip.IsEnabled = false;
                Errorstatus.Visibility = Visibility.Visible;
                Resulterror.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischethumb)
            {
                Thumbnailok.Visibility = Visibility.Visible;
                ThumbnailCircleload.Visibility = Visibility.Collapsed;
                Thumbnailproductnum.Visibility = Visibility.Visible;
                ThumbnailTasktxt.Text = "observing....";
                Thumbnailfilecount.Content = "N/A";
                Thumbnailtotmb.Text = "0";
                Thumbnailtotclen.Text = "0";
                Thumbnailtotfile.Visibility = Visibility.Collapsed;
                imgSetup.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                ThumbnailSkip.Visibility = Visibility.Visible;
                ThumbnailSkip.IsEnabled = false;
                Thumbnailstatus.Visibility = Visibility.Visible;
                Resultthumb.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            optimize.IsEnabled = true;
            cheTempFile11.IsChecked = true;
            cheCacheFile21.IsChecked = true;
            cheSearchFile31.IsChecked = true;
            cheLogFile41.IsChecked = true;
            chePrefetchFile51.IsChecked = true;
            cheRecentFile61.IsChecked = true;
            cheErrorFile71.IsChecked = true;
            cheThumbFile81.IsChecked = true;
            cheControlFile12.IsChecked = true;
            cheLogFile16.IsChecked = true;
            cheLogFile17.IsChecked = true;
            cheLogFile18.IsChecked = true;
            cheLogFile181.IsChecked = true;
            cheLogFile121.IsChecked = true;
            cheLogFile161.IsChecked = true;
            cheLogFile171.IsChecked = true;
            cheLogFile1813.IsChecked = true;
            cheLogFile1811.IsChecked = true;

        }
        #endregion
        #region Browser
        /// <summary>
        /// The four browser flags start false, and BrowserReset clears all of them together.
        /// </summary>
        bool ischrome = false;
        bool isEdge = false;
        bool isfox = false;
        bool isopera = false;

        #endregion
        #region cleen page function        

        private void btn_Click(object sender, RoutedEventArgs e)
        {
        }


        private void uc_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc4_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc5_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc6_Click(object sender, RoutedEventArgs e)
        {
        }

        private void pro2_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region cleen result Back


        private void ShowBrowserFreedSpace()
        {
            // The size shown is the sum of the four per-browser counters. BrowserReset zeroes them
            // before calling this, so a reset run adds 0 to globalCleanfileSize.
            var total = Chrometotclean + internettotclean + Firefoxtotclean + Operatotclean;
            // The checks are separate ifs, and total is divided inside each block, so the later
            // checks see the divided value. Counters below 1024 are labelled KB. Example: 1536
            // becomes 1.5, shows "1.50 MB" and adds 1 to globalCleanfileSize, and 1.5 then fails
            // the larger checks.
            if (total < 1024)
            {
                txtstatus.Text = total.ToString("F2") + " KB";
                txtmb.Text = "KB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                // Flooring, writing with a plain NumberFormatInfo and parsing back with
                // GetRealFileCount gives the same whole number. globalCleanfileSize is floored
                // before the sum. Example: total 700.6 with globalCleanfileSize 10.9 gives 700 +
                // 10 = 710.
                globalCleanfileSize = GetRealFileCount(Math.Floor(total).ToString(numberFormatInfo)) + Math.Floor(globalCleanfileSize);

            }
            if (total >= 1024 && total < 1048576)
            {

                total = total / 1024;

                txtstatus.Text = total.ToString("F2") + " MB";
                txtmb.Text = "MB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();

                globalCleanfileSize = GetRealFileCount(Math.Floor(total).ToString(numberFormatInfo)) + Math.Floor(globalCleanfileSize);


            }
            if (total >= 1048576 && total < 1073741824)
            {
                total = total / 1024 / 1024;
                // Unlike the KB and MB text, the GB and TB text has no unit suffix; txtmb alone
                // names the unit. "#.##" drops trailing zeros, so an exact 1 GB shows "1".
                txtstatus.Text = total.ToString("#.##");
                txtmb.Text = "GB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                globalCleanfileSize = GetRealFileCount(Math.Floor(total).ToString(numberFormatInfo)) + Math.Floor(globalCleanfileSize);
            }
            if (total >= 1073741824)
            {
                total = total / 1024 / 1024 / 1024;
                txtstatus.Text = total.ToString("#.##");
                txtmb.Text = "TB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                globalCleanfileSize = GetRealFileCount(Math.Floor(total).ToString(numberFormatInfo)) + Math.Floor(globalCleanfileSize);
            }
        }

        /// <summary>
        /// Reads back a number written with the invariant NumberFormatInfo.
        /// </summary>
        private double GetRealFileCount(string count)
        {
            // InvariantInfo reads "." as the decimal point under any culture. Text that is not a
            // number throws FormatException.
            return double.Parse(count, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Formats a byte count as B, KB, MB or GB, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public string ToFileSize(double bytes)
        {
            string[] units = { "B", "KB", "MB", "GB" };
            int unit = 0;
            // Division stops at GB. Example: 5,000,000,000 bytes is divided three times to about
            // 4.66 and shows "4.66 GB", while 2 TB shows "2048 GB". Zero stays at "0 B".
            while (bytes >= 1024 && unit < units.Length - 1)
            {
                bytes /= 1024;
                unit++;
            }
            return bytes.ToString("0.##") + " " + units[unit];
        }

        /// <summary>
        /// Lists the files that match the pattern in a folder and all its subfolders, as
        /// Directory.GetFiles does, but passes over subfolders that cannot be read and gives none
        /// when the folder is absent, so one such folder does not end a scan or its result.
        /// </summary>
        private static string[] ListFiles(string path, string pattern)
        {
            // The Exists test covers the absent folder, where GetFiles would throw
            // DirectoryNotFoundException.
            if (!Directory.Exists(path))
            {
                return new string[0];
            }
            // EnumerationOptions skips unreadable folders by default through IgnoreInaccessible.
            // AttributesToSkip = 0 keeps the hidden and system files that the default options
            // would skip. MatchType.Win32 keeps the older wildcard rules, so "*.*" also matches
            // names with no dot.
            return Directory.GetFiles(path, pattern, new EnumerationOptions { RecurseSubdirectories = true, MatchType = MatchType.Win32, AttributesToSkip = 0 });
        }

        /// <summary>
        /// Ends a single-category scan that leaves nothing to fix: the finish panel in place of
        /// the results, which each handler hides or collapses as it always has.
        /// </summary>
        private void nothingfound(Visibility results)
        {
            // The caller chooses whether cleenresultall is Hidden or Collapsed. The item total
            // text is emptied, since nothing was found.
            status.Text = Resources["btnscannSummary"] as string;
            cleenresultall.Visibility = results;
            Finishpanel.Visibility = Visibility.Visible;
            notfix.Visibility = Visibility.Visible;
            totitem1.Text = "";
        }

        /// <summary>
        /// The summed size in bytes of the files; a file removed since it was listed counts 0.
        /// </summary>
        private static long FilesSize(IEnumerable<string> files)
        {
            // A long holds totals above 2 GB. Any path that no longer exists adds nothing, so the
            // sum only covers files still present.
            long size = 0;
            foreach (string file in files)
            {
                FileInfo info = new FileInfo(file);
                if (info.Exists)
                {
                    size += info.Length;
                }
            }
            return size;
        }
        /// <summary>
        /// Rates the system again: the dashboard status from the stored scan results.
        /// </summary>
        private void Rerating()
        {
            statusscan();
        }

        /// <summary>
        /// Rates the browsers again: the status the Browser page shows.
        /// </summary>
        private void ratingbrowsing()
        {
            browserstatus();
        }

        private void BrowserReset()
        {
            // Clears all four browser counters and text before ShowBrowserFreedSpace runs, so the summary
            // is recomputed from zero. It then resets the skip flags and the ratings.
            BrowserCleenStop.Visibility = Visibility.Collapsed;
            Browserstatus.Visibility = Visibility.Collapsed;
            novistring = false;
            Chrometotmb.Text = "0";
            internettotmb.Text = "0";
            Firefoxtotmb.Text = "0";
            Operatotmb.Text = "0";

            Chrometotclen.Text = "0 KB";
            internettotclen.Text = "0 KB";
            Firefoxtotclen.Text = "0 KB";
            Operatotclen.Text = "0 KB";

            Chrometotclean = 0;
            internettotclean = 0;
            Firefoxtotclean = 0;
            Operatotclean = 0;

            ShowBrowserFreedSpace();

            Browserscantatus.Text = "Cleen Result";
            Browsertotitem.Text = "-개";

            Browserbackmessage.Visibility = Visibility.Collapsed;
            BrowserSummarypanel.Visibility = Visibility.Visible;
            txt.Text = "Fix this issue";
            ischrome = false;
            isEdge = false;
            isfox = false;
            isopera = false;
            // With every counter now at zero, the dashboard status and the browser status are
            // drawn again.
            Rerating();

            ratingbrowsing();
            findBrowser.Visibility = Visibility.Collapsed;
            BrowserFix.Visibility = Visibility.Visible;
            BrowserBack.Visibility = Visibility.Visible;
            // Clearing browserrunning marks that no browser scan is active.
            browserrunning = false;
            Browsermessage.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region cleenresult

        private void BrowserFix_Click_1(object sender, RoutedEventArgs e)
        {
            // browserclean starts before the panel is shown; the circle animation starts from 0.
            browserclean();
            // The panel is shown after browserclean has been called. The circle animation is
            // restarted from 0 so it does not continue from an earlier run.
            BrowserCleenPanel.Visibility = Visibility.Visible;
            Browsermaincircle1.scanAnimation(0);


            Settingmess.Visibility = Visibility.Collapsed;
            mainop.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;
            Btnstartscan.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            // Hidden, unlike Collapsed, keeps noti0's space in the layout, so nothing around it
            // moves.
            noti0.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Finish leaves the browser scan page for the browser page, as the summary's Cancel does.
        /// </summary>
        private void BrowserFinish_Click_1(object sender, RoutedEventArgs e)
        {
            scan = 0;
            ((Storyboard)Resources["BrowserScanhide"]).Begin();
            clickbrowser();
        }

        private void BrowserBack_Click_1(object sender, RoutedEventArgs e)
        {
            // Leaves the finish view and re-enables BrowserFix, so another clean can be started
            // from the browser page.
            BrowserBack.Visibility = Visibility.Visible;
            BrowserFinishpanel.Visibility = Visibility.Collapsed;
            backbrowserpanel.Visibility = Visibility.Collapsed;
            BrowserFinish.Visibility = Visibility.Collapsed;

            mainop.Visibility = Visibility.Collapsed;
            BrowserSummarypanel.Visibility = Visibility.Collapsed;
            BrowserFix.IsEnabled = true;
            detailpage.Visibility = Visibility.Collapsed;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            // Setting the side menu's width to 0 as well as collapsing it closes it without
            // running the CloseSidemenu storyboard.
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;

        }
        #endregion







        #region
        #endregion
        private void Back_Click_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void Btnexit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shutdown asks WPF to close the application. Environment.Exit in finally then
                // ends the process with code 0 whether or not Shutdown threw.
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception a)
            {

            }
            finally
            {
                Environment.Exit(0);
            }
        }
        private void Btndownbtn_Click_1(object sender, RoutedEventArgs e)
        {
            Schedulertask.Visibility = Visibility.Collapsed;
            chipFinish.Visibility = Visibility.Collapsed;
            _runtimeView1.Visibility = Visibility.Collapsed;
        }

        private void Btntopbtn_Click_1(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void Btnstartscan_Click_1(object sender, RoutedEventArgs e)
        {
            // scanback runs before the panels are hidden, and the side options and side menu are
            // closed the same way as in Back_Click_2.
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            mainop.Visibility = Visibility.Collapsed;
            Btnstartscan.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            backpanel.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;

        }

        private void License_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's Tag holds the target, which the shell opens. A missing Tag
                // or a failed start is caught and ignored.
                Process.Start(new ProcessStartInfo { FileName = ((System.Windows.Controls.Button)sender).Tag.ToString(), UseShellExecute = true });
            }
            catch (Exception)
            {

            }
        }


        private void ListBoxItem_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens a fixed web page through the shell. A failed start is caught and ignored.
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://www.autoit.kr/moveArticle.do?at_id=121425&bo_id=17035", UseShellExecute = true }); // 1번째줄

            }
            catch (Exception ex)
            {
            }
        }

        private void Stopsub_Click_1(object sender, RoutedEventArgs e)
        {
            // stop_Click_1 receives null for both its sender and its arguments here, so it has to
            // work without them.
            stop_Click_1(null, null);
        }

        private void Skip_Click_1(object sender, RoutedEventArgs e)
        {
            // stopskip_Click_1 is likewise called with null for both arguments.
            stopskip_Click_1(null, null);
        }

        private void Goto_Click_1(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo { FileName = "https://registry.example/regist-management/LayoutC.do", UseShellExecute = true });
        }

        /// <summary>
        /// Back_Click_2 and Back_Click_3 both return to the main page with scanback. Only
        /// Back_Click_2 also hides backpanel, noti31, the side options and the side menu.
        /// </summary>
        private void Back_Click_2(object sender, RoutedEventArgs e)
        {
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            mainop.Visibility = Visibility.Visible;
            fixStatus.Visibility = Visibility.Collapsed;
            Fix.Visibility = Visibility.Collapsed;
            Back.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            Btnstartscan.Visibility = Visibility.Collapsed;
            backpanel.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
        }

        private void Back_Click_3(object sender, RoutedEventArgs e)
        {
            // Unlike Back_Click_2, this leaves backpanel, noti31, the option buttons and the side
            // menu visible as they were, and changes only their widths.
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            mainop.Visibility = Visibility.Visible;
            fixStatus.Visibility = Visibility.Collapsed;
            Fix.Visibility = Visibility.Collapsed;
            Back.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            Btnstartscan.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;



            noti0.Visibility = Visibility.Hidden;
        }
    }


}
