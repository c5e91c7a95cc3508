/*
 * Cleans Firefox and Opera files in the background, reports the result, and handles the side
 * menu's clicks. For each browser, a BackgroundWorker lists files on a worker thread and posts
 * each one through allsta's Dispatcher to a UI-thread method. That method deletes the file and
 * adds one to a count kept as the text of a TextBlock. The completion handlers form a chain: the
 * Firefox handler starts the Opera worker when Opera and one of its categories are on, or the
 * summary worker when Opera is off; the Opera handler starts the summary worker, whose completion
 * adds up the four browser counts, resets them and switches to the finish panel. Both workers
 * write their listings into the shared field filesListforBrowserCache, while the side-menu
 * handlers open modal dialogs behind the shadow overlay, open a folder or web pages, and swap
 * images on hover.
 */
using cleaner.Helpers;
using zenteVo.Customtool;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Windows.Threading;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs on the UI thread when the Firefox pass ends. It is one link in a chain: Firefox,
        /// then Opera if it is selected, then BrowserCleanDoneWorker, which shows the summary. A cancelled run
        /// stops the chain here, so no summary panel is shown.
        /// </summary>
        private void MozillaWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // On the cancelled path none of the Firefox result controls are touched here, so the
            // spinner keeps whatever visibility it had.
            if (!e.Cancelled)
            {
                 // The Firefox count is kept only as the text of Firefoxtotclen, which
                 // CleanFirefoxFile raises by one per deleted file. "0" therefore means
                 // nothing was deleted in this pass.
                 if (Firefoxtotclen.Text=="0")
                 {
                    FirefoxCircleload.Visibility = Visibility.Hidden;
                    // With nothing deleted, a non-zero mozillaskip1 means the pass never ran, so
                    // the result row is collapsed rather than showing the ok mark.
                    if (mozillaskip1 == 0 )
                    {
                        Firefoxok.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Firefoxresult1.Visibility = Visibility.Collapsed;
                    }
                 }
                 else
                 {
                    FirefoxCircleload.Visibility = Visibility.Hidden;
                    Firefoxok.Visibility = Visibility.Visible;
                    Firefoxresult1.Visibility = Visibility.Visible;
                    // The suffix comes from the window's resources; if the key is missing the
                    // as-cast gives null and the concatenation leaves just the count and a space.
                    // For example, a count of "12" gives "12 " followed by the txtitemsfix text.
                    string itemsfix = Resources["txtitemsfix"] as string;
                    Firefoxresult1.FixText = Firefoxtotclen.Text + " " + itemsfix;
                }

                // The Opera pass starts only if Opera is enabled and at least one of its five
                // categories is selected. Otherwise nothing further starts, so the summary from
                // BrowserCleanDoneWorker only comes after an Opera pass ends.
                if (Opera)
                  {
                    if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
                    {
                        // IsBusy is asked of the running worker; a fresh one is made for each run,
                        // so the handlers are attached exactly once to it.
                        if (!OperaWorkerClean.IsBusy)
                        {
                        OperaWorkerClean = new BackgroundWorker();
                        Operaresult1.Visibility = Visibility.Visible;
                        // BrowseCleanstop is set to 4 before the Opera pass starts.
                        BrowseCleanstop = 4;
                        Operatotfile.Visibility = Visibility.Hidden;
                        OperaCircleload.Visibility = Visibility.Visible;
                        OperaWorkerClean.DoWork += OperaWorkerClean_DoWork;
                        OperaWorkerClean.RunWorkerCompleted += OperaWorkerClean_RunWorkerCompleted;
                        // Cancellation support lets a CancelAsync call set CancellationPending,
                        // which OperaWorkerClean_DoWork checks once per posted file.
                        OperaWorkerClean.WorkerSupportsCancellation = true;
                        OperaWorkerClean.RunWorkerAsync();
                    }
                 }
               }
                 else
                 {
                    // When Opera is off, the summary worker starts straight after the Firefox
                    // pass, with no Opera pass in between.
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
        /// Runs on a worker thread. It only lists files and paces the work; each deletion is posted
        /// to the UI thread through CleanFirefoxFile. Nothing runs when mozillaskip1 is
        /// non-zero. stepCount and runningProgress are shared by the cache phase and the profile phase, so
        /// progress carries over from one phase to the next.
        /// </summary>
        private void MozillaWorkerClean_DoWork(object sender, DoWorkEventArgs e)
        {
            // These three are locals, so each run begins at zero. progress is the value sent with
            // each file and only changes when one of the two step rules below fires, so between
            // steps the last value is sent again.
            int stepCount=0;
            int progress=0;
            int runningProgress=0;
            if (mozillaskip1 == 0)
            {
                // The cache folder is scanned only when category FirefoxCacheOn is selected. The profile
                // folder below is scanned when any of FirefoxHistoryOn to FirefoxLoginDataOn is selected.
                if (Directory.Exists(Mozillacache) && FirefoxCacheOn)
                {
                    // The listing goes into the field filesListforBrowserCache, which the profile
                    // phase below and the Opera worker also assign, so after this method it holds
                    // the last list that was read.
                    filesListforBrowserCache = ListFiles(Mozillacache, "*.*");
                    foreach (string file in filesListforBrowserCache)
                    {
                        // At 50 ms per file, 200 cache files take at least 10 seconds in this
                        // phase alone.
                        Thread.Sleep(50);//slow step
                        stepCount++;
                        int totalFiles = filesListforBrowserCache.Count();
                        // Progress rises by one for every totalFiles/100 files. For example, 250
                        // files gives 250/100 = 2, so progress steps up on every second file and stepCount
                        // restarts from 0.
                        if ((totalFiles / 100) == stepCount)
                        {
                            // Below 100 files totalFiles/100 is 0, and stepCount is at least 1
                            // after its increment, so this branch runs only for 100 files or more.
                            // With 150 files the step size is 1, so every file adds one.
                            runningProgress++;
                            progress = runningProgress;
                            stepCount = 0;
                        }
                        // When there are fewer than 100 files, each file adds the whole-number
                        // share 100/totalFiles instead. For example, 40 files add 100/40 = 2 each.
                        // totalFiles is at least 1 inside the loop, so the division always has a
                        // divisor.
                        if (totalFiles < 100)
                        {
                            // Integer division drops the remainder, so the phase adds 100 in all
                            // only when totalFiles divides 100; for example, 30 files add 3 each,
                            // 90 in all.
                            int increase = 100 / totalFiles;
                            runningProgress = runningProgress + increase;
                            progress = runningProgress;
                        }
                        // Cancellation is tested before the file is posted, so the file in hand is
                        // left alone. Files posted earlier are still in the dispatcher queue and
                        // are handled on the UI thread.
                        if (MozillaWorkerClean.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // BeginInvoke queues CleanFirefoxFile without waiting, so the worker can
                        // run ahead of the deletions, which happen one by one in queue order on
                        // allsta's thread.
                        allsta.Dispatcher.BeginInvoke(new FirefoxCleanFileCallback(CleanFirefoxFile), DispatcherPriority.Normal, stepCount, file, progress);
                    }
                }
                // This phase does not depend on the cache phase: it runs whenever the profile
                // folder exists and one of its four categories is on.
                if (Directory.Exists(Mozillaall))
                {
                    if (FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
                    {
                        filesListforBrowserCache = ListFiles(Mozillaall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            // Profile files are paced at 10 ms each, five times faster than cache
                            // files.
                            Thread.Sleep(10);
                            stepCount++;
                            int totalFiles = filesListforBrowserCache.Count();
                            // The step size here is totalFiles/50, so 500 files give a step every
                            // 10 files. Below 50 files the divisor is 0 and the test never
                            // matches, as stepCount is at least 1.
                            if ((totalFiles / 50) == stepCount)
                            {
                                runningProgress++;
                                progress = runningProgress;
                                stepCount = 0;
                            }
                            if (totalFiles < 100)
                            {
                                // 50/totalFiles is 0 above 50 files, so this adds only for 50
                                // files or fewer; for example, 20 files add 2 each. From 51 to 99
                                // files only the step rule above moves progress.
                                int increase = 50 / totalFiles;
                                runningProgress = runningProgress + increase;
                                progress = runningProgress;
                            }
                            if (MozillaWorkerClean.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            // stepCount is passed after any reset, so it arrives as 0 with each
                            // file on which progress stepped.
                            allsta.Dispatcher.BeginInvoke(new FirefoxCleanFileCallback(CleanFirefoxFile), DispatcherPriority.Normal, stepCount, file, progress);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread for one file at a time, in the order the worker posted them. It
        /// shows the txtCleanfor text with " Firefox", the file name and the progress value, then
        /// deletes the file if it is still there and raises Firefoxtotclen by one.
        /// </summary>
        private void CleanFirefoxFile(int i,string file,int progress)
        {
            string onlyFile = Path.GetFileName(file);
            // The path is split into name and folder. The name is shown, and the two are joined
            // again with Path.Combine for the exists test and the delete.
            string onlyDirectory = System.IO.Path.GetDirectoryName(file);
            string cleaningText = Resources["txtCleanfor"] as string;
            BrowserCleenFiletype.Text = cleaningText + " Firefox";
            BrowserCleenFileName.Text = onlyFile.ToString();
            // The progress value goes to the circle as it is; no range check is made here.
            Browsermaincircle1.Value= progress;
            try
            {
                // The file may have gone since the listing was made, so a missing file is skipped
                // and not counted.
                if (File.Exists(Path.Combine(onlyDirectory, onlyFile)))
                {
                    try
                    {
                        // Any exception from the delete or the count update, such as a locked or
                        // protected file, is swallowed by the bare catch, so the file is skipped
                        // and the pass goes on.
                        File.Delete(Path.Combine(onlyDirectory, onlyFile));
                        // The count lives only in the TextBlock text, so it is read back, raised
                        // and written again. Because this runs on the UI thread, two posted calls
                        // cannot interleave here.
                        int cleanedCount = int.Parse(Firefoxtotclen.Text) + 1;
                        Firefoxtotclen.Text = cleanedCount.ToString();
                    }
                    catch { }
                }
            }
            catch (IOException)
            { }
        }


        //Opera Process
        private void OperaWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // This mirrors the Firefox completion step. After Opera, the chain always continues to
            // BrowserCleanDoneWorker, which shows the summary.
            if (!e.Cancelled)
            {
                if (Operatotclen.Text == "0")
                {
                    OperaCircleload.Visibility = Visibility.Hidden;
                    // As with Firefox, a count of "0" with operaskip1 non-zero means the Opera
                    // pass never ran, so the result row is collapsed.
                    if (operaskip1 == 0)
                    {
                        Operaok.Visibility = Visibility.Visible;
                    }else
                    {
                        Operaresult1.Visibility = Visibility.Collapsed;
                    }
                
                }else
                {
                    OperaCircleload.Visibility = Visibility.Hidden;
                    Operaok.Visibility = Visibility.Visible;
                    Operaresult1.Visibility = Visibility.Visible;
                    string itemsfix = Resources["txtitemsfix"] as string;
                    Operaresult1.FixText = Operatotclen.Text + " " + itemsfix;
                }
                // Unlike the Firefox handler, this one starts the summary worker with no condition
                // beyond it not being busy.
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
        /// Worker-thread counterpart of MozillaWorkerClean_DoWork for Opera, with a cache phase and
        /// then four passes over the profile folder. Each pass relists the folder and posts only
        /// files whose name without extension is in its set. The four passes show progress as
        /// runningProgress plus a fixed offset of 60, 70, 80 or 90.
        /// </summary>
        private void OperaWorkerClean_DoWork(object sender, DoWorkEventArgs e)
        {
            
            int stepCount = 0;
            int progress = 0;
            int runningProgress = 0;
            // With operaskip1 non-zero nothing is listed or posted, so the completion handler
            // finds a count of "0".
            if (operaskip1 == 0)
            {
                if (Directory.Exists(Operacache) && OperaCacheOn)
                {
                    filesListforBrowserCache = ListFiles(Operacache, "*.*");
                    foreach (string file in filesListforBrowserCache)
                    {
                        // Cache files are paced at 50 ms each, as in the Firefox cache phase.
                        Thread.Sleep(50);//slow step
                        stepCount++;
                        int totalFiles = filesListforBrowserCache.Count();
                        // Each step covers totalFiles/60 cache files. For example, 120 files gives
                        // a step every 2 files.
                        if ((totalFiles / 60) == stepCount)
                         {
                            // Below 60 files the divisor is 0 and this never matches. From 60 to
                            // 119 files the step size is 1, so every file adds one.
                            runningProgress++;
                            progress = runningProgress;
                            stepCount = 0;
                         }
                        // Below 60 files, each file adds 50/totalFiles. For example, 25 files add
                        // 2 each.
                        if (totalFiles < 60)
                        {
                            // The threshold is 60 but the share is 50/totalFiles, so from 51 to 59
                            // files both rules give 0. For example, 55 files leave progress at 0
                            // through this phase.
                            int increase = 50 / totalFiles;
                            runningProgress = runningProgress + increase;
                            progress = runningProgress;
                        }
                        if (OperaWorkerClean.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        allsta.Dispatcher.BeginInvoke(new OperaCleanFileCallback(CleanOperaFile), DispatcherPriority.Normal, stepCount, file, progress);
                    }
                }
                // Each of the four passes below lists the whole folder again and is gated by its
                // own flag, so the folder is read once per selected category.
                if (Directory.Exists(Operaall))
                {
                    if (OperaHistoryOn)
                    {
                        filesListforBrowserCache = ListFiles(Operaall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            // Matching is on the name without its extension, so a file named
                            // History with any extension, or none, is posted. Other files in the
                            // listing are passed over with no sleep and no step.
                            string fileName = Path.GetFileNameWithoutExtension(file);
                            if (fileName == "History" || fileName == "History Provider Cache" || fileName == "History-journal")
                            {
                                Thread.Sleep(10);
                                stepCount++;
                                // stepCount and runningProgress keep the values left by the cache
                                // phase and any earlier pass.
                                int totalFiles = filesListforBrowserCache.Count();
                                // totalFiles is the size of the whole folder listing, not just the
                                // matching files. For example, 400 files gives a step every 40
                                // matching files.
                                if ((totalFiles / 10) == stepCount)
                                {
                                    runningProgress++;
                                    // runningProgress is not reset between bands, so the value shown is
                                    // 60 plus everything counted so far.
                                    progress = 60 + runningProgress;
                                    stepCount = 0;
                                }
                                // With fewer than 10 files in the whole folder, each match adds
                                // 10/totalFiles; for example, 4 files add 2 each.
                                if (totalFiles < 10)
                                {
                                    int increase = 10 / totalFiles;
                                    runningProgress = runningProgress + increase;
                                    progress = 60 + runningProgress;
                                }
                                if (OperaWorkerClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                allsta.Dispatcher.BeginInvoke(new OperaCleanFileCallback(CleanOperaFile), DispatcherPriority.Normal, stepCount, file, progress);
                                
                            }
                        }
                    }
                    // The bookmarks pass matches Bookmarks and BookmarksExtras by name without
                    // extension, and shows progress with an offset of 70.
                    if (OperaBookmarksOn)
                    {
                        filesListforBrowserCache = ListFiles(Operaall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(file);
                            if (fileName == "Bookmarks" || fileName == "BookmarksExtras")
                            {
                                Thread.Sleep(10);
                                stepCount++;
                                int totalFiles = filesListforBrowserCache.Count();
                                if ((totalFiles / 10) == stepCount)
                                {
                                    runningProgress++;
                                    // For example, a runningProgress of 3 here sets the circle to
                                    // 73.
                                    progress = 70 + runningProgress;
                                    stepCount = 0;
                                }
                                if (totalFiles < 10)
                                {
                                    int increase = 10 / totalFiles;
                                    runningProgress = runningProgress + increase;
                                    progress = 70 + runningProgress;
                                }
                                if (OperaWorkerClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                allsta.Dispatcher.BeginInvoke(new OperaCleanFileCallback(CleanOperaFile), DispatcherPriority.Normal, stepCount, file, progress);
                            }
                        }
                    }
                    
                    // This pass runs when OperaExtensionsOn is set. It matches Cookies,
                    // Cookies-journal and Current Session, and shows progress with an offset of
                    // 80.
                    if (OperaExtensionsOn)
                    {
                        filesListforBrowserCache = ListFiles(Operaall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(file);
                            if (fileName == "Cookies" || fileName == "Cookies-journal" || fileName == "Current Session")
                            {
                                Thread.Sleep(10);
                                stepCount++;
                                int totalFiles = filesListforBrowserCache.Count();
                                if ((totalFiles / 10) == stepCount)
                                {
                                    runningProgress++;
                                    progress = 80 + runningProgress;
                                    stepCount = 0;
                                }
                                if (totalFiles < 10)
                                {
                                    int increase = 10 / totalFiles;
                                    runningProgress = runningProgress + increase;
                                    progress = 80 + runningProgress;
                                }
                                if (OperaWorkerClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                allsta.Dispatcher.BeginInvoke(new OperaCleanFileCallback(CleanOperaFile), DispatcherPriority.Normal, stepCount, file, progress);
                            }
                        }
                    }
                    
                    // This pass runs when OperaLoginDataOn is set. It matches Login Data, Login
                    // Data-journal and Last Session, and shows progress with an offset of 90.
                    if (OperaLoginDataOn)
                    {
                        filesListforBrowserCache = ListFiles(Operaall, "*.*");
                        foreach (string file in filesListforBrowserCache)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(file);
                            if (fileName == "Login Data" || fileName == "Login Data-journal" || fileName == "Last Session")
                            {
                                Thread.Sleep(10);
                                stepCount++;
                                int totalFiles = filesListforBrowserCache.Count();
                                if ((totalFiles / 10) == stepCount)
                                {
                                    runningProgress++;
                                    // For example, a runningProgress of 5 here sets the circle to
                                    // 95.
                                    progress = 90 + runningProgress;
                                    stepCount = 0;
                                }
                                if (totalFiles < 10)
                                {
                                    int increase = 10 / totalFiles;
                                    runningProgress = runningProgress + increase;
                                    progress = 90 + runningProgress;
                                }
                                if (OperaWorkerClean.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                allsta.Dispatcher.BeginInvoke(new OperaCleanFileCallback(CleanOperaFile), DispatcherPriority.Normal, stepCount, file, progress);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This matches CleanFirefoxFile but labels the work as Opera and raises the Opera
        /// count.
        /// </summary>
        private void CleanOperaFile(int i, string file, int progress)
        {
            string onlyFile = Path.GetFileName(file);
            string onlyDirectory = System.IO.Path.GetDirectoryName(file);
            string cleaningText = Resources["txtCleanfor"] as string;
            BrowserCleenFiletype.Text = cleaningText + " Opera";
            BrowserCleenFileName.Text = onlyFile.ToString();
            Browsermaincircle1.Value = progress;
            try
            {
                if (File.Exists(Path.Combine(onlyDirectory, onlyFile)))
                {
                    try
                    {
                        // As with Firefox, a failed delete or count update leaves Operatotclen
                        // unchanged and the pass continues.
                        File.Delete(Path.Combine(onlyDirectory, onlyFile));
                        int cleanedCount = int.Parse(Operatotclen.Text) + 1;
                        Operatotclen.Text = cleanedCount.ToString();
                    }
                    catch { }
                 
                }
            }
            catch (IOException)
            { }
        }

        /// <summary>
        /// Runs on the UI thread after the summary worker ends, as the last link of the
        /// browser-clean chain. It sets browserCheckFix to "off" and chooses between the
        /// browserresult view and the Browsernotfix view from the sum of the four per-browser
        /// counts. Finally, it swaps the cleaning panel for the finish panel.
        /// </summary>
        private void BrowserCleanDoneWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string browserCheckFix = "browserCheckFix";
            if (RegistryManager.GetString(browserCheckFix, null) != null)
            {
                // Deleting first only matters when the value exists; either way it ends up as
                // "off".
                RegistryManager.Delete(browserCheckFix);
            }
            RegistryManager.Set("browserCheckFix","off");
            // The four counts are parsed from their TextBlocks. For example, Chrome 3, Internet 0,
            // Firefox 12 and Opera 0 sum to 15, which takes this branch.
            if (int.Parse(Chrometotclen.Text) + int.Parse(internettotclen.Text) + int.Parse(Firefoxtotclen.Text) + int.Parse(Operatotclen.Text) != 0)
            {
                browserresult.Visibility = Visibility.Visible;
                Browsernotfix.Visibility = Visibility.Hidden;
                string itemsfixcom = Resources["txtitemsfixcom"] as string;
                Browsertotitem1.Text = itemsfixcom;
                // Resetting to "0" lets the next run count from zero, and lets the Firefox and
                // Opera completion handlers read "0" as nothing deleted.
                Chrometotclen.Text = "0";
                internettotclen.Text = "0";
                Firefoxtotclen.Text = "0";
                Operatotclen.Text = "0";
                // The popup appears only when the Browserfix value is "1"; a missing value gives
                // null and skips it.
                if (RegistryManager.GetString("Browserfix", null) == "1")
                {
                    Notificationpopup notificationpopup = new Notificationpopup("Browser " + itemsfixcom);
                    notificationpopup.Show();
                }
            }
            else
            {
                // A sum of 0 shows the Browsernotfix view and clears the total text.
                browserresult.Visibility = Visibility.Hidden;
                Browsernotfix.Visibility = Visibility.Visible;
                Browsertotitem1.Text = "";
            }
            BrowserCleenPanel.Visibility = Visibility.Hidden;
            BrowserFinishpanel.Visibility = Visibility.Visible;
        }

        private void BrowserCleanDoneWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Posts BrowserCleanDoneStep to the UI thread once, with a value of 1. The summary itself is
            // built in the completion handler.
            allsta.Dispatcher.BeginInvoke(new BrowserCleanDoneStepCallback(BrowserCleanDoneStep), DispatcherPriority.Normal, 1);
        }

        private void BrowserCleanDoneStep(int i)
        {

        }

        /// <summary>
        /// Shows the days left until the stored licence expiry ("Expire", dd/MM/yyyy), or nothing
        /// when there is none.
        /// </summary>
        public void dayfetch()
        {
            // Subtracting today's midnight from the parsed expiry gives whole days. An expiry 30
            // days ahead shows "30", today shows "0" and a past expiry a negative number. A stored
            // value not in that form makes ParseExact throw FormatException, which is not caught
            // here.
            string expire = RegistryManager.GetString("Expire");
            sidemenuday.Text = expire == null ? "" : (DateTime.ParseExact(expire, "dd/MM/yyyy", null) - DateTime.Today).Days.ToString();
        }

        /// <summary>
        /// Opens the Language dialog from the side menu and, after it closes, reloads the language
        /// and refreshes the screen text. The whole body sits in a try with a bare catch, so any
        /// failure is swallowed.
        /// </summary>
        private void uc4_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The side menu's close storyboard is begun first. If the key is missing, the cast
                // gives null and Begin throws into the catch.
                Storyboard closeSidemenu = Resources["CloseSidemenu"] as Storyboard;
                closeSidemenu.Begin();
                Language language = new Language
                {
                    Owner = Window.GetWindow(this)
                };
                DoubleAnimation fadeIn = new DoubleAnimation();
                fadeIn.From = 0.0;
                fadeIn.To = 1;
                fadeIn.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                // The fade starts before ShowDialog, so the window appears at opacity 0 and
                // reaches 1 over 0.2 seconds.
                language.BeginAnimation(Window.OpacityProperty, fadeIn);
                // The shadow overlay covers the main window only while the modal dialog is open,
                // and is hidden again after ShowDialog returns.
                shadow.Visibility = Visibility.Visible;
                // ShowDialog blocks here until the dialog closes, so the calls below see whatever
                // language was chosen.
                language.ShowDialog();
                // SetLanguageDictionary runs before the three refresh calls so that their text
                // comes from the new language.
                SetLanguageDictionary();
                statusscan();
                dayfetch();
                lastscanning();
                if (protectSelected == 1)
                 {
                    string refreshValueName = "refreshValuse";
                    // refreshValuse is reset to 1 only when it already exists; an absent value
                    // stays absent.
                    if (RegistryManager.GetString(refreshValueName, null) != null)
                     {
                      RegistryManager.Delete(refreshValueName);
                      RegistryManager.Set("refreshValuse", 1);
                     }
                    zenteVo.Protect protectView = new zenteVo.Protect();
                    // When protectSelected is 1, the main area is rebuilt with a new Protect view so that
                    // view picks up the new language.
                    mainload.Children.Clear();
                    mainload.Children.Add(protectView);
                 }
                shadow.Visibility = Visibility.Hidden;
            }
            catch { }
        }

        /// <summary>
        /// Opens the systeminfo dialog with the same close-menu, fade-in and shadow steps as the
        /// Language handler, but refreshes nothing afterwards. Failures are swallowed.
        /// </summary>
        private void uc_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Storyboard closeSidemenu = Resources["CloseSidemenu"] as Storyboard;
                closeSidemenu.Begin();
                systeminfo win = new systeminfo()
                {
                    Owner = Window.GetWindow(this)
                };
                DoubleAnimation fadeIn = new DoubleAnimation();
                fadeIn.From = 0.0;
                fadeIn.To = 1;
                fadeIn.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                win.BeginAnimation(Window.OpacityProperty, fadeIn);
                shadow.Visibility = Visibility.Visible;
                win.ShowDialog();
                shadow.Visibility = Visibility.Hidden;
            }catch { }
        }
        
        private void uc1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try {
                // Opens a fixed log folder in Explorer. Unlike the other side-menu handlers, an
                // exception here is shown with its full text in a message box.
                Process.Start(@"explorer.exe", @"C:\Windows\Soldavio\Logfile");
            }catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }
        /// <summary>
        /// Chooses by the registry Condition value: "Trial" opens the Activation dialog,
        /// "ACTIVATED" checks the expiry first, and any other value, including none, does nothing.
        /// </summary>
        private void uc2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
           {
            Storyboard sb1 = Resources["CloseSidemenu"] as Storyboard;
            sb1.Begin();
                string condition = RegistryManager.GetString("Condition", null);
               if (condition == "Trial")
               {
                Activation win = new Activation();
                DoubleAnimation da = new DoubleAnimation();
                da.From = 0.0;
                da.To = 1;
                da.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                win.BeginAnimation(Window.OpacityProperty, da);
                shadow.Visibility = Visibility.Visible;
                win.ShowDialog();
                    shadow.Visibility = Visibility.Hidden;
               }
               else if(condition == "ACTIVATED")
                {
                    string ExpireDate = RegistryManager.GetString("Expire", null);
                    // Today is formatted and parsed back so that dt2 is today at midnight,
                    // matching the midnight that ParseExact gives for the expiry.
                    string presentDate = System.DateTime.Now.ToString("dd/MM/yyyy");
                    DateTime dt1 = DateTime.ParseExact(ExpireDate, "dd/MM/yyyy", null);
                    DateTime dt2 = DateTime.ParseExact(presentDate, "dd/MM/yyyy", null);
                    TimeSpan difference =  dt1- dt2;
                    // Both dates are midnights, so TotalDays is a whole number whose text
                    // int.Parse accepts: 15 days left gives 15, and an expired date a negative
                    // number. A missing Expire value makes ParseExact throw, which the outer catch
                    // swallows.
                    int result1 = int.Parse(difference.TotalDays.ToString());
                    // Zero counts as still active, so an expiry of today shows the notice rather
                    // than the dialog.
                    if (0 <= result1)
                    {
                        Notificationpopup notificationpopup = new Notificationpopup("Your version already activated");
                        notificationpopup.Show();
                    }
                    else
                     {
                        Activation win = new Activation();
                        DoubleAnimation da = new DoubleAnimation();
                        da.From = 0.0;
                        da.To = 1;
                        da.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                        win.BeginAnimation(Window.OpacityProperty, da);
                        shadow.Visibility = Visibility.Visible;
                        win.ShowDialog();
                        shadow.Visibility = Visibility.Hidden;
                     } 
              }
            }catch { }
}

        private void uc5_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the site's about page. Trimming a trailing slash from both parts and
                // joining them with one '/' keeps a single separator, even when the base ends in
                // '/'.
                string siteUrl = "https://www.optimizer.example";
                string path = "about";
                var url = siteUrl.TrimEnd('/') + '/' + path.TrimEnd('/');
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };
                // UseShellExecute hands the address to the shell, which opens it in the default
                // browser; any exception is swallowed.
                System.Diagnostics.Process.Start(startInfo);

            }
            catch { }
        }
        private void uc6_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same steps as the about handler, but the path is "reviews".
                string siteUrl = "https://www.optimizer.example";
                string path = "reviews";
                var url = siteUrl.TrimEnd('/') + '/' + path.TrimEnd('/');
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };
                System.Diagnostics.Process.Start(startInfo);
            }
            catch { }
        }
        private void pro2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same steps as the about handler, but the path is "privacy-policy".
                string siteUrl = "https://www.optimizer.example";
                string path = "privacy-policy";
                var url = siteUrl.TrimEnd('/') + '/' + path.TrimEnd('/');
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                };
                System.Diagnostics.Process.Start(startInfo);
            }
            catch { }
        }
        /// <summary>
        /// imageScanIcon
        /// </summary>
        private void imgfirst_MouseEnter_1(object sender, MouseEventArgs e)
        {
             // Each hover pair swaps the image for another packaged image on enter and restores it
             // on leave, building a new BitmapImage on every event.
             imgfirst.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_scan-button-with-icon2_25022021.png", UriKind.RelativeOrAbsolute));
        }
        private void imgfirst_MouseLeave_1(object sender, MouseEventArgs e)
        {
            imgfirst.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_scan_Blue.png", UriKind.RelativeOrAbsolute));
        }

        private void mainimg_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // Same enter and leave swap for mainimg.
            mainimg.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_withoutscan_Glow_1_25022021.png", UriKind.RelativeOrAbsolute));
        }

        private void mainimg_MouseLeave_1(object sender, MouseEventArgs e)
        {
            mainimg.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_main.png", UriKind.RelativeOrAbsolute));
        }

        private void regimg_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // Same enter and leave swap for regimg.
            regimg.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_scan-button-with-icon_25022021.png", UriKind.RelativeOrAbsolute));
        }

        private void regimg_MouseLeave_1(object sender, MouseEventArgs e)
        {
            regimg.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("menuicon/scan/SoldaVio_scan_red.png", UriKind.RelativeOrAbsolute));
        }
    }
}
