/*
 * Runs the browser part of the main window: it finishes the last browser scan, stops scans and
 * cleans, and deletes files for each selected browser in turn. A clean starts in browserclean,
 * which stores the notification settings, ends the browser processes, resets the on-screen
 * counters and starts the worker for the first selected browser; the completed handlers then start
 * the next selected browser. Each worker runs on a background thread and only lists files and
 * paces them; it posts every file through Dispatcher.BeginInvoke to a UI-thread method that
 * deletes the file and raises that browser's count. The count text blocks (Chrometotclen,
 * internettotclen and the others) also act as shared state, because the completed handlers read
 * them back. The registry values "browserCheck" and "browserCheckFix" hold "on" or "off" for a
 * scan and a clean, and the fields Browsescantype and BrowseCleanstop tell the stop buttons which
 * worker to cancel.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.Management;
using System.ComponentModel;
using System.Data;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Data.SQLite;
using System.ServiceProcess;
using System.Runtime;
using Microsoft.Win32.TaskScheduler;
using System.Security.Permissions;
using CircularProgressBar;
using Newtonsoft.Json;
using Microsoft.Win32.SafeHandles;
using Microsoft.Toolkit.Uwp.Notifications;
using System.Windows.Automation;
using System.Security.Principal;
using System.Windows.Media.Media3D;
using System.Net.Http;
using System.Net.Http.Json;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Runs on the UI thread after the last scan step and decides between the summary view and
        /// the nothing-found view. It does this from the four found-file counts, which it reads
        /// from the browser labels rather than from fields.
        /// </summary>
        private void lastscan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {


            // The scan flag is deleted when present and then written, so it ends as "off" whether
            // or not it existed before.
            if (cleaner.Helpers.RegistryManager.Get("browserCheck") != null)
            {
                cleaner.Helpers.RegistryManager.Delete("browserCheck");
            }

            cleaner.Helpers.RegistryManager.Set("browserCheck", "off");

            // Each label's Content must hold a whole number, or int.Parse throws. For example, 3 +
            // 0 + 5 + 0 = 8, which is not 0, so the summary branch runs.
            if (int.Parse(Chrometotfile.Content.ToString()) + int.Parse(internettotfile.Content.ToString()) + int.Parse(Firefoxtotfile.Content.ToString()) + int.Parse((Operatotfile.Content.ToString())) != 0)
            {
                int totalItems = int.Parse(Chrometotfile.Content.ToString()) + int.Parse(internettotfile.Content.ToString()) + int.Parse(Firefoxtotfile.Content.ToString()) + int.Parse((Operatotfile.Content.ToString()));

                string itemsText = Resources["txtitems"] as string;
                // With the total 8 the text becomes "8 " followed by the txtitems resource string.
                Browsertotitem.Text = totalItems.ToString() + " " + itemsText;
                BrowserSummarypanel.Visibility = Visibility.Visible;


                // A missing Browserscan value is treated as "0", so the popup appears only when
                // "1" was stored, as registrybrowser does when the setting is on.
                if ((cleaner.Helpers.RegistryManager.Get("Browserscan")?.ToString() ?? "0") == "1")
                {
                    string popupItemsText = Resources["txtitems"] as string;
                    Notificationpopup popup = new Notificationpopup(totalItems.ToString() + " " + popupItemsText);
                    popup.Show();
                }
            }
            else
            {
                // No files were found in any browser, so the finish panel shows the nothing-to-fix
                // view and the item text is cleared.
                BrowserFinishpanel.Visibility = Visibility.Visible;
                browserresult.Visibility = Visibility.Hidden;
                Browsernotfix.Visibility = Visibility.Visible;
                Browsertotitem1.Text = "";
            }
        }

        /// <summary>
        /// Does no real work on the worker thread. It only posts ShowBrowserScanSummary to the UI
        /// thread, because the circle and status text may only be changed there. The argument 1 is
        /// passed but never read.
        /// </summary>
        private void lastscan_DoWork(object sender, DoWorkEventArgs e)
        {
            BrowserScanSummaryCallback showSummary = new BrowserScanSummaryCallback(ShowBrowserScanSummary);
            allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, showSummary, 1);
        }

        /// <summary>
        /// Sets the scan circle to full and shows the summary status text taken from the window
        /// resources.
        /// </summary>
        private void ShowBrowserScanSummary(int i)
        {
            Browsermaincircle.Value = 100;
            string summaryText = Resources["btnscannSummary"] as string;
            Browserstatus.Text = summaryText;
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending; the worker stops at its next check.
        /// Chromeskip1 = 1 also makes googleClean_DoWork skip all Chrome work, and makes
        /// googleClean_RunWorkerCompleted collapse the Chrome result when nothing was cleaned.
        /// </summary>
        private void Chromeskip_Click_1(object sender, RoutedEventArgs e)
        {
            MyWorker.CancelAsync();
            Chromeskip1 = 1;
        }

        /// <summary>
        /// internetskip1 = 1 makes InternetexplWorkerClean_DoWork skip the folder, and makes its
        /// completed handler collapse the result when the count is still "0".
        /// </summary>
        private void stopbuttoninternet_Click_1(object sender, RoutedEventArgs e)
        {
            internetskip1 = 1;
            InternetexplWorker.CancelAsync();
        }

        /// <summary>
        /// Marks Opera as skipped and asks the Opera scan worker to stop at its next cancellation
        /// check.
        /// </summary>
        private void stopbuttonopera_Click_1(object sender, RoutedEventArgs e)
        {
            operaskip1 = 1;
            OperaWorker.CancelAsync();
        }

        /// <summary>
        /// Marks Firefox as skipped and asks the Firefox scan worker to stop at its next
        /// cancellation check.
        /// </summary>
        private void stopbuttonMozilla_Click_1(object sender, RoutedEventArgs e)
        {
            mozillaskip1 = 1;
            MozillaWorker.CancelAsync();
        }

        /// <summary>
        /// Cancels only the scan worker that Browsescantype names (11 MyWorker, 12
        /// InternetexplWorker, 13 MozillaWorker, 14 OperaWorker). Any other value cancels nothing,
        /// but the flag, stop marker and view are still reset below.
        /// </summary>
        private void stopAll_Click_1(object sender, RoutedEventArgs e)
        {
            if (Browsescantype == 11)
            {
                MyWorker.CancelAsync();
            }

            if (Browsescantype == 12)
            {
                InternetexplWorker.CancelAsync();
            }

            if (Browsescantype == 13)
            {
                MozillaWorker.CancelAsync();
            }

            if (Browsescantype == 14)
            {
                OperaWorker.CancelAsync();
            }
            // As in lastscan_RunWorkerCompleted, the flag is removed and then set to "off", so a
            // stopped scan leaves the same state as a finished one.
            if (cleaner.Helpers.RegistryManager.GetString("browserCheck", null) != null)
            {
                cleaner.Helpers.RegistryManager.Delete("browserCheck");
            }
            cleaner.Helpers.RegistryManager.Set("browserCheck", "off");
            // Browsescanstop = 1 records that the scan was stopped by the user. clickbrowser and
            // the hide storyboard then return to the browser page.
            Browsescanstop = 1;
            clickbrowser();
            Storyboard hidescan = (Storyboard)Resources["BrowserScanhide"];
            hidescan.Begin();
        }

        /// <summary>
        /// Closes the clean prompt without cleaning. It hides the message overlay, sets scan back
        /// to 0 and plays the same hide storyboard as a stopped scan.
        /// </summary>
        private void Browsercleencancel_Click_1(object sender, RoutedEventArgs e)
        {
            // Any exception is swallowed, so a failure part way through leaves the later steps
            // undone and shows no message.
            try
            {
                messageclose.Visibility = Visibility.Hidden;
                rectanglenoti.Visibility = Visibility.Hidden;
                scan = 0;
                Storyboard hidescan = (Storyboard)Resources["BrowserScanhide"];
                hidescan.Begin();
                clickbrowser();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Hides the prompt overlay and starts the clean. An exception thrown out of browserclean
        /// is swallowed here, so the panels may be left half switched.
        /// </summary>
        private void Browserclean_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                messageclose.Visibility = Visibility.Hidden;
                rectanglenoti.Visibility = Visibility.Hidden;
                browserclean();
            }
            catch
            {

            }
        }

        /// <summary>
        /// BrowseCleanstop holds the browser whose clean worker is running (1 Chrome, 2 IE, 3
        /// Firefox, 4 Opera). The value 0 means none, so nothing is cancelled.
        /// </summary>
        private void BrowserCleenStop_Click_1(object sender, RoutedEventArgs e)
        {
            // When a clean worker is cancelled, its completed handler sees e.Cancelled and starts
            // no further browser, so cancelling here ends the whole chain.
            if (BrowseCleanstop == 1)
            {
                googleClean.CancelAsync();
            }
            else if (BrowseCleanstop == 2)
            {
                InternetexplWorkerClean.CancelAsync();
            }
            else if (BrowseCleanstop == 3)
            {
                MozillaWorkerClean.CancelAsync();
            }

            else if (BrowseCleanstop == 4)
            {
                OperaWorkerClean.CancelAsync();
            }
            // The clean flag goes from "on" back to "off" here, mirroring what browserclean sets
            // when it starts.
            if (cleaner.Helpers.RegistryManager.GetString("browserCheckFix", null) != null)
            {
                cleaner.Helpers.RegistryManager.Delete("browserCheckFix");
            }
            cleaner.Helpers.RegistryManager.Set("browserCheckFix", "off");
            // Resetting to 0 means a second press before a new clean cancels nothing.
            BrowseCleanstop = 0;
            BrowserCleenPanel.Visibility = Visibility.Hidden;
            BrowserCleenStop.Visibility = Visibility.Hidden;
            Storyboard hidescan = (Storyboard)Resources["BrowserScanhide"];
            hidescan.Begin();
        }
        /// <summary>
        /// Starts the clean chain. Only the first selected browser is started here, and each
        /// completed handler starts the next one in the fixed order Chrome, IE, Firefox, Opera,
        /// then BrowserCleanDoneWorker.
        /// </summary>
        public void browserclean()
        {
            // The settings are written before any worker starts, so the completed handlers read
            // the current notification choices.
            registrybrowser();
            // The browsers are ended first so that their cache and profile files are not held open
            // while they are deleted.
            KillProcess("FireFox");
            KillProcess("Chrome");
            KillProcess("iexplore");
            KillProcess("MicrosoftEdge");
            KillProcess("Opera");
            // All four result rows are hidden, and only the browser whose worker starts here shows
            // its row again.
            Chromeresult1.Visibility = Visibility.Hidden;
            Explorerresult1.Visibility = Visibility.Hidden;
            Firefoxresult1.Visibility = Visibility.Hidden;
            Operaresult1.Visibility = Visibility.Hidden;
            BrowserCleenPanel.Visibility = Visibility.Visible;
            BrowserSummarypanel.Visibility = Visibility.Hidden;
            Browserscanresult.Visibility = Visibility.Hidden;
            Browsernotfix.Visibility = Visibility.Collapsed;
            Browsermaincircle1.Value = 0;
            // The counters are reset to "0" because the clean methods parse and increment this
            // text, and the completed handlers compare it with "0".
            Chrometotclen.Text = "0";
            internettotclen.Text = "0";
            Firefoxtotclen.Text = "0";
            Operatotclen.Text = "0";
            // The clean flag is removed and then set to "on"; BrowserCleenStop sets it back to
            // "off".
            if (cleaner.Helpers.RegistryManager.GetString("browserCheckFix", null) != null)
            {
                cleaner.Helpers.RegistryManager.Delete("browserCheckFix");
            }
            cleaner.Helpers.RegistryManager.Set("browserCheckFix", "on");
            BrowserCleenStop.Visibility = Visibility.Visible;
            // This is an else-if chain. When Google is true but none of its five options is on,
            // this branch starts nothing and the later browsers are not tried, so no worker runs.
            if (Google)
            {
                if (GoogleCacheOn || GoogleHistoryOn || GoogleBookmarksOn || GoogleExtensionsOn || GoogleLoginDataOn)
                {
                    // A worker that is still busy is left alone. Otherwise a fresh
                    // BackgroundWorker is made, so the handlers below are attached to it only once
                    // and do not run twice.
                    if (!googleClean.IsBusy)
                    {
                        googleClean = new BackgroundWorker();
                        Chromeresult1.Visibility = Visibility.Visible;
                        // BrowseCleanstop = 1 lets BrowserCleenStop cancel googleClean while it
                        // runs.
                        BrowseCleanstop = 1;
                        Chrometotfile.Visibility = Visibility.Hidden;
                        ChromeCircleload.Visibility = Visibility.Visible;
                        googleClean.DoWork += googleClean_DoWork;
                        googleClean.RunWorkerCompleted += googleClean_RunWorkerCompleted;
                        // Cancellation must be enabled before RunWorkerAsync, because CancelAsync
                        // on a worker without it throws InvalidOperationException.
                        googleClean.WorkerSupportsCancellation = true;
                        googleClean.RunWorkerAsync();
                    }
                }
            }

            else if (Internet)
            {
                if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn)
                {
                    if (!InternetexplWorkerClean.IsBusy)
                    {
                        InternetexplWorkerClean = new BackgroundWorker();
                        BrowseCleanstop = 2;
                        Explorerresult1.Visibility = Visibility.Visible;
                        internettotfile.Visibility = Visibility.Hidden;
                        internetCircleload.Visibility = Visibility.Visible;
                        InternetexplWorkerClean.DoWork += InternetexplWorkerClean_DoWork;
                        InternetexplWorkerClean.RunWorkerCompleted += InternetexplWorkerClean_RunWorkerCompleted;
                        InternetexplWorkerClean.WorkerSupportsCancellation = true;
                        InternetexplWorkerClean.RunWorkerAsync();
                    }
                }
            }
            else if (Firefox)
            {
                if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
                {
                    if (!MozillaWorkerClean.IsBusy)
                    {
                        MozillaWorkerClean = new BackgroundWorker();
                        BrowseCleanstop = 3;
                        Firefoxresult1.Visibility = Visibility.Visible;
                        Firefoxtotfile.Visibility = Visibility.Hidden;
                        FirefoxCircleload.Visibility = Visibility.Visible;
                        MozillaWorkerClean.DoWork += MozillaWorkerClean_DoWork;
                        MozillaWorkerClean.RunWorkerCompleted += MozillaWorkerClean_RunWorkerCompleted;
                        MozillaWorkerClean.WorkerSupportsCancellation = true;
                        MozillaWorkerClean.RunWorkerAsync();
                    }
                }
            }
            else if (Opera)
            {
                if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
                {
                    if (!OperaWorkerClean.IsBusy)
                    {
                        OperaWorkerClean = new BackgroundWorker();
                        BrowseCleanstop = 4;
                        Operaresult1.Visibility = Visibility.Visible;
                        Operatotfile.Visibility = Visibility.Hidden;
                        OperaCircleload.Visibility = Visibility.Visible;
                        OperaWorkerClean.DoWork += OperaWorkerClean_DoWork;
                        OperaWorkerClean.RunWorkerCompleted += OperaWorkerClean_RunWorkerCompleted;
                        OperaWorkerClean.WorkerSupportsCancellation = true;
                        OperaWorkerClean.RunWorkerAsync();
                    }
                }
            }
            else
            {
                // No browser is selected, so the final step runs at once with no browser cleaned.
                if (!BrowserCleanDoneWorker.IsBusy)
                {
                    BrowserCleanDoneWorker = new BackgroundWorker();
                    BrowserCleanDoneWorker.DoWork += BrowserCleanDoneWorker_DoWork;
                    BrowserCleanDoneWorker.RunWorkerCompleted += BrowserCleanDoneWorker_RunWorkerCompleted;
                    BrowserCleanDoneWorker.WorkerSupportsCancellation = true;
                    BrowserCleanDoneWorker.RunWorkerAsync();
                }
            }

        }
        /// <summary>
        /// Stores the browser notification choices the browser code reads back: "Browserscan"
        /// (lastscan_RunWorkerCompleted) and "Browserfix" (BrowserCleanDoneWorker_RunWorkerCompleted), "1" for
        /// each that is on in the saved settings (the side-menu boxes show them only once opened).
        /// </summary>
        private void registrybrowser()
        {
            // The ternaries store the text "1" or "0", which the readers compare as strings.
            cleaner.Helpers.RegistryManager.Set("Browserscan", cleaner.Properties.Settings.Default.isBrowserscan ? "1" : "0");
            cleaner.Helpers.RegistryManager.Set("Browserfix", cleaner.Properties.Settings.Default.isBrowserfix ? "1" : "0");
        }

        /// <summary>
        /// Ends every process of the named browser (any case), and waits up to two seconds for each
        /// to exit, so its files are free to delete.
        /// </summary>
        private void KillProcess(string name)
        {
            // GetProcessesByName takes the name without ".exe" and returns an empty array when no
            // such process runs, so the loop may do nothing.
            foreach (var process in System.Diagnostics.Process.GetProcessesByName(name))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(2000);
                }
                catch
                {
                    // A process this user may not end is left running; the clean goes on.
                }
                // Close sits outside the try, so the Process handle is released even when Kill or
                // WaitForExit fails.
                process.Close();
            }
        }
        /// <summary>
        /// Runs on the UI thread after googleClean ends. When the worker was cancelled, nothing is
        /// updated here, so the spinner stays and no later browser starts.
        /// </summary>
        private void googleClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // A count of "0" means either nothing was deleted or Chrome was skipped.
                // Chromeskip1 tells the two apart: show the ok mark, or collapse the Chrome row.
                if (Chrometotclen.Text == "0")
                {

                    ChromeCircleload.Visibility = Visibility.Hidden;
                    if (Chromeskip1 == 0)
                    {
                        Chromeok.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Chromeresult1.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {

                    ChromeCircleload.Visibility = Visibility.Hidden;
                    Chromeok.Visibility = Visibility.Visible;
                    Chromeresult1.Visibility = Visibility.Visible;

                    string itemclean = Resources["txtitemsfix"] as string;
                    // With 12 files deleted, the row shows "12 " followed by the txtitemsfix
                    // resource string.
                    Chromeresult1.FixText = Chrometotclen.Text + " " + itemclean;
                }

                // From here on the handler hands off to the next selected browser in order, or to
                // BrowserCleanDoneWorker when none is left.
                if (Internet)
                {
                    if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn)
                    {
                        if (!InternetexplWorkerClean.IsBusy)
                        {
                            // Same start sequence as in browserclean; BrowseCleanstop = 2 moves
                            // the stop button on to this worker.
                            InternetexplWorkerClean = new BackgroundWorker();
                            BrowseCleanstop = 2;
                            Explorerresult1.Visibility = Visibility.Visible;
                            internettotfile.Visibility = Visibility.Hidden;
                            internetCircleload.Visibility = Visibility.Visible;
                            InternetexplWorkerClean.DoWork += InternetexplWorkerClean_DoWork;
                            InternetexplWorkerClean.RunWorkerCompleted += InternetexplWorkerClean_RunWorkerCompleted;
                            InternetexplWorkerClean.WorkerSupportsCancellation = true;
                            InternetexplWorkerClean.RunWorkerAsync();
                        }
                    }
                }
                else if (Firefox)
                {
                    if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
                    {
                        if (!MozillaWorkerClean.IsBusy)
                        {
                            // BrowseCleanstop = 3 moves the stop button on to the Firefox clean
                            // worker.
                            MozillaWorkerClean = new BackgroundWorker();
                            BrowseCleanstop = 3;
                            Firefoxresult1.Visibility = Visibility.Visible;
                            Firefoxtotfile.Visibility = Visibility.Hidden;
                            FirefoxCircleload.Visibility = Visibility.Visible;
                            MozillaWorkerClean.DoWork += MozillaWorkerClean_DoWork;
                            MozillaWorkerClean.RunWorkerCompleted += MozillaWorkerClean_RunWorkerCompleted;
                            MozillaWorkerClean.WorkerSupportsCancellation = true;
                            MozillaWorkerClean.RunWorkerAsync();
                        }
                    }
                }
                else if (Opera)
                {
                    if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
                    {
                        if (!OperaWorkerClean.IsBusy)
                        {
                            // BrowseCleanstop = 4 moves the stop button on to the Opera clean
                            // worker.
                            OperaWorkerClean = new BackgroundWorker();
                            BrowseCleanstop = 4;
                            Operaresult1.Visibility = Visibility.Visible;
                            Operatotfile.Visibility = Visibility.Hidden;
                            OperaCircleload.Visibility = Visibility.Visible;

                            OperaWorkerClean.DoWork += OperaWorkerClean_DoWork;
                            OperaWorkerClean.RunWorkerCompleted += OperaWorkerClean_RunWorkerCompleted;
                            OperaWorkerClean.WorkerSupportsCancellation = true;
                            OperaWorkerClean.RunWorkerAsync();
                        }
                    }
                }
                else
                {
                    if (!BrowserCleanDoneWorker.IsBusy)
                    {
                        // No later browser is selected, so the final step runs next.
                        BrowserCleanDoneWorker = new BackgroundWorker();
                        BrowserCleanDoneWorker.DoWork += BrowserCleanDoneWorker_DoWork;
                        BrowserCleanDoneWorker.RunWorkerCompleted += BrowserCleanDoneWorker_RunWorkerCompleted;
                        BrowserCleanDoneWorker.WorkerSupportsCancellation = true;
                        BrowserCleanDoneWorker.RunWorkerAsync();
                    }
                }
            }
        }
        string BrowserDB = "";
        /// <summary>
        /// The field is static and is reassigned by every listing in the Chrome and Internet
        /// Explorer workers. A running foreach keeps the array it started with, so a reassignment
        /// does not change a loop in progress.
        /// </summary>
        public static string[] filesListforBrowserCache;
        /// <summary>
        /// Runs on a worker thread. It only enumerates and paces files; each deletion and count
        /// update happens on the UI thread in CleanChromeFile.
        /// </summary>
        private void googleClean_DoWork(object sender, DoWorkEventArgs e)
        {
            // cacheCount counts cache files sent, progress is the percent sent to the UI, and the
            // other three fields track the step size for one percent.
            int cacheCount = 0;
            int progress = 0;
            int smallFolderProgress = 0;
            int stepThreshold = 0;

            int firstStepDone = 0;
            int filesPerPercent = 0;
            // When Chrome was skipped the worker ends at once, and the completed handler then
            // finds the count still "0".
            if (Chromeskip1 == 0)
            {
                #region basicfiles
                //basic cache
                if (System.IO.Directory.Exists(GooglePath))
                {
                    if (GoogleCacheOn)
                    {
                        // ListFiles passes over subfolders that cannot be read.
                        filesListforBrowserCache = ListFiles(GooglePath, "*.*");

                        // total is the file count before the Bookmarks and Login Data names are
                        // left out, so the percent is paced on the full list.
                        int total = filesListforBrowserCache.Count();
                        // stepThreshold is the file count per one percent of progress. With total = 250
                        // it is 2.
                        stepThreshold = total / 100;

                        foreach (string file in filesListforBrowserCache)
                        {
                            string filename = Path.GetFileNameWithoutExtension(file);
                            // Bookmarks and Login Data are kept out of the cache pass; their own
                            // options below decide whether they are deleted.
                            if (filename != "Bookmarks" && filename != "Login Data")
                            {
                                // The 10 ms pause per file paces the visible progress; 250 cache
                                // files take at least 2.5 seconds.
                                Thread.Sleep(10);
                                cacheCount++;
                                // The first time cacheCount passes stepThreshold, progress becomes 1, stepThreshold doubles (2
                                // → 4) and filesPerPercent keeps the step (2). After that, each
                                // crossing adds one step (4 → 6 → 8) and raises progress by 1, capped
                                // at 100.
                                if (cacheCount > stepThreshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // With 150 files the step is 1: progress becomes 1 at file
                                        // 2, then rises by one per file and stops at 100.
                                        stepThreshold = filesPerPercent + stepThreshold;
                                        if (progress != 100)
                                        {
                                            progress++;

                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        progress = progress + 1;
                                        stepThreshold += stepThreshold;
                                        filesPerPercent = total / 100;
                                    }
                                }
                                // Below 100 files, each file adds 100 / total instead, and this
                                // overwrites the step result. With 30 files each adds 3, so
                                // progress ends at 90, not 100.
                                if (total < 100)
                                {
                                    int increase = 100 / total;
                                    smallFolderProgress = smallFolderProgress + increase;
                                    progress = smallFolderProgress;
                                }


                                // Cancellation is checked only before a file is posted, so files
                                // already queued to the UI thread are still deleted after a stop.
                                if (googleClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                                // BeginInvoke queues the deletion without waiting for it, so the
                                // worker thread never touches the files or the counter itself.
                                allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, progress);
                            }
                        }
                    }
                }
                #endregion 

                #region xtendfiles  
                int extraCount = 0;
                if (System.IO.Directory.Exists(GooglePathExtall))
                {
                    // When all three options are on, this pass posts all six names, and the three
                    // single-option passes below post them again. The File.Exists check in
                    // CleanChromeFile turns the repeats into no-ops, so each file is counted once.
                    if (GoogleHistoryOn && GoogleBookmarksOn && GoogleLoginDataOn)
                    {
                        filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            string filename = Path.GetFileNameWithoutExtension(file);

                            if (filename == "History" || filename == "History-journal" || filename == "History Provider Cache" || filename == "Bookmarks" || filename == "Login Data" || filename == "Login Data-journal")
                            {
                                Thread.Sleep(10);
                                extraCount++;
                                int total = filesListforBrowserCache.Count();
                                // Files outside the cache pass report a fixed progress of 100.
                                progress = 100;
                                if (googleClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                                // cacheCount from the cache pass is passed on, and CleanChromeFile
                                // does not read it.
                                allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, progress);
                            }
                        }
                    }
                    if (GoogleHistoryOn)
                    {

                        filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {

                            string filename = Path.GetFileNameWithoutExtension(file);
                            // History matches only these three exact names, because
                            // GetFileNameWithoutExtension drops everything after the last dot.
                            if (filename == "History" || filename == "History-journal" || filename == "History Provider Cache")
                            {
                                int fullProgress = 100;
                                if (googleClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                                allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, fullProgress);
                            }
                        }
                    }
                    if (GoogleBookmarksOn)
                    {
                        filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {

                            string filename = Path.GetFileNameWithoutExtension(file);
                            // Only the file named Bookmarks matches; any backup with another name
                            // stays.
                            if (filename == "Bookmarks")
                            {
                                int fullProgress = 100;
                                if (googleClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                                allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, fullProgress);
                            }
                        }
                    }
                    if (GoogleLoginDataOn)
                    {


                        filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            string filename = Path.GetFileNameWithoutExtension(file);
                            // Both the Login Data file and its journal are matched, so the pair is
                            // removed together.
                            if (filename == "Login Data" || filename == "Login Data-journal")
                            {
                                int fullProgress = 100;
                                if (googleClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                                allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, fullProgress);
                            }

                        }
                    }
                }
                #endregion 
                //extnesion cache deleting
                #region extn
                if (System.IO.Directory.Exists(GooglePathExt))
                {
                    if (GoogleExtensionsOn)
                    {
                        // Every file under the extension path is posted with no name filter, so
                        // the whole folder's contents are deleted.
                        filesListforBrowserCache = ListFiles(GooglePathExt, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {

                            string filename = Path.GetFileNameWithoutExtension(file);
                            int fullProgress = 100;
                            if (googleClean.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            ChromeCleanFileCallback deleteFile = new ChromeCleanFileCallback(CleanChromeFile);
                            allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, cacheCount, file, fullProgress);
                        }
                    }
                }
                #endregion 


            }



        }
        string valforregis = "";
        /// <summary>
        /// Runs on the UI thread for each file posted by googleClean_DoWork. It shows the file name
        /// and progress, then deletes the file and raises the Chrome count. The first argument is
        /// not used.
        /// </summary>
        private void CleanChromeFile(int i, string file, int progress)
        {
            string fileName = Path.GetFileName(file);
            string folder = Path.GetDirectoryName(file);

            string cleaningText = Resources["txtCleanfor"] as string;

            // The text is shown exactly as it stands in the code.
            BrowserCleenFiletype.Text = cleaningText + " Chorme";
            BrowserCleenFileName.Text = fileName.ToString();

            Browsermaincircle1.Value = progress;

            try
            {
                // A file that is already gone, for example one posted twice by the History and
                // Bookmarks passes, is skipped and not counted.
                if (System.IO.File.Exists(Path.Combine(folder, fileName)))
                {

                    try
                    {

                        // The count is raised only after File.Delete returns. A locked or denied
                        // file is caught by the inner catch and leaves the count unchanged.
                        File.Delete(Path.Combine(folder, fileName));
                        // The counter text starts at "0" from browserclean, so with 4 files
                        // deleted it reads "4".
                        int cleanedCount = int.Parse(Chrometotclen.Text) + 1;
                        Chrometotclen.Text = cleanedCount.ToString();
                    }
                    catch { }
                }
            }
            catch (IOException)
            {

            }
        }
        /// <summary>
        /// Same pattern as the Chrome handler: show the result and, unless cancelled, start
        /// Firefox, then Opera, then BrowserCleanDoneWorker.
        /// </summary>
        private void InternetexplWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When cancelled, the handler does nothing: the spinner stays visible and no later
            // browser starts.
            if (!e.Cancelled)
            {
                if (internettotclen.Text == "0")
                {
                    internetCircleload.Visibility = Visibility.Hidden;
                    // internetskip1 works like Chromeskip1: 0 shows the ok mark for an empty
                    // result, and any other value collapses the row.
                    if (internetskip1 == 0)
                    {
                        internetok.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Explorerresult1.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    internetCircleload.Visibility = Visibility.Hidden;
                    internetok.Visibility = Visibility.Visible;
                    Explorerresult1.Visibility = Visibility.Visible;
                    string itemclean = Resources["txtitemsfix"] as string;
                    // For example, with 7 files deleted the row shows "7 " followed by the
                    // txtitemsfix resource string.
                    Explorerresult1.FixText = this.internettotclen.Text + " " + itemclean;
                }


                if (Firefox)
                {
                    if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
                    {
                        if (!MozillaWorkerClean.IsBusy)
                        {
                            MozillaWorkerClean = new BackgroundWorker();
                            BrowseCleanstop = 3;
                            Firefoxresult1.Visibility = Visibility.Visible;
                            Firefoxtotfile.Visibility = Visibility.Hidden;
                            FirefoxCircleload.Visibility = Visibility.Visible;
                            MozillaWorkerClean.DoWork += MozillaWorkerClean_DoWork;
                            MozillaWorkerClean.RunWorkerCompleted += MozillaWorkerClean_RunWorkerCompleted;
                            MozillaWorkerClean.WorkerSupportsCancellation = true;
                            MozillaWorkerClean.RunWorkerAsync();
                        }
                    }
                }
                else if (Opera)
                {
                    if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
                    {
                        if (!OperaWorkerClean.IsBusy)
                        {
                            OperaWorkerClean = new BackgroundWorker();
                            BrowseCleanstop = 4;
                            Operaresult1.Visibility = Visibility.Visible;
                            Operatotfile.Visibility = Visibility.Hidden;
                            OperaCircleload.Visibility = Visibility.Visible;
                            OperaWorkerClean.DoWork += OperaWorkerClean_DoWork;
                            OperaWorkerClean.RunWorkerCompleted += OperaWorkerClean_RunWorkerCompleted;
                            OperaWorkerClean.WorkerSupportsCancellation = true;
                            OperaWorkerClean.RunWorkerAsync();
                        }
                    }
                }
                else
                {
                    if (!BrowserCleanDoneWorker.IsBusy)
                    {
                        BrowserCleanDoneWorker = new BackgroundWorker();
                        BrowserCleanDoneWorker.DoWork += BrowserCleanDoneWorker_DoWork;
                        BrowserCleanDoneWorker.RunWorkerCompleted += BrowserCleanDoneWorker_RunWorkerCompleted;
                        BrowserCleanDoneWorker.WorkerSupportsCancellation = true;
                        BrowserCleanDoneWorker.RunWorkerAsync();
                    }
                }
            }
        }
        /// <summary>
        /// Runs on a worker thread and posts every file under InternetEx to
        /// CleanInternetExplorerFile, with a progress figure for each one.
        /// </summary>
        private void InternetexplWorkerClean_DoWork(object sender, DoWorkEventArgs e)
        {
            int stepCount = 0;
            int progress = 0;
            int runningProgress = 0;
            if (internetskip1 == 0)
            {
                if (System.IO.Directory.Exists(InternetEx))
                {
                    // Any one of the five options is enough, and the whole folder is listed with
                    // no name filter, so every option deletes the same files.
                    if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn)
                    {
                        filesListforBrowserCache = ListFiles(InternetEx, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            // The 50 ms pause per file makes this pass five times slower per file
                            // than the Chrome cache pass.
                            Thread.Sleep(50);
                            stepCount++;
                            int total = filesListforBrowserCache.Count();
                            // Progress rises by 1 each time total / 100 files have passed, and
                            // then stepCount restarts. With 500 files that is every 5 files. Because stepCount is
                            // reset, the stepCount sent to the UI is the position within the current step.
                            if (total / 100 == stepCount)
                            {
                                progress = progress + 1;
                                runningProgress = progress;
                                stepCount = 0;
                            }
                            // Below 100 files total / 100 is 0, and stepCount is never 0 after the
                            // increment, so only this branch moves progress. With 40 files each
                            // adds 2, so progress ends at 80.
                            if (total < 100)
                            {
                                int increase = 100 / total;
                                runningProgress = runningProgress + increase;
                                progress = runningProgress;
                            }
                            // A stop is seen before the next file is posted; files already queued
                            // are still deleted on the UI thread.
                            if (InternetexplWorkerClean.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            InternetExplorerCleanFileCallback deleteFile = new InternetExplorerCleanFileCallback(CleanInternetExplorerFile);
                            // stepCount is passed as the first argument, which
                            // CleanInternetExplorerFile does not read.
                            allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, deleteFile, stepCount, file, progress);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// The Internet Explorer version of CleanChromeFile: it shows the file and progress,
        /// deletes the file if it still exists, and raises internettotclen only when File.Delete
        /// succeeds.
        /// </summary>
        private void CleanInternetExplorerFile(int i, string file, int progress)
        {
            string fileName = Path.GetFileName(file);
            string folder = Path.GetDirectoryName(file);
            string cleaningText = Resources["txtCleanfor"] as string;

            BrowserCleenFiletype.Text = cleaningText + " Internet Explorer";
            BrowserCleenFileName.Text = fileName.ToString();
            Browsermaincircle1.Value = progress;
            try
            {
                // A path already removed, or missing for any other reason, is skipped without
                // counting.
                if (System.IO.File.Exists(Path.Combine(folder, fileName)))
                {

                    try
                    {

                        File.Delete(Path.Combine(folder, fileName));

                        // The count is parsed from the text block and written back, so it must
                        // still hold the number that browserclean reset to "0".
                        int cleanedCount = int.Parse(internettotclen.Text) + 1;
                        internettotclen.Text = cleanedCount.ToString();
                    }
                    catch { }
                }
            }
            catch (IOException)
            {

            }
        }
    }
}
