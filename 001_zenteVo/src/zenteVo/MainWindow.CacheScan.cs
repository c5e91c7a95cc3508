/*
 * Scans the Windows temp folder as one step of a multi-step scan and shows what it found.
 * Cachework_DoWork walks the folder on a worker thread and queues each file to AddCacheScanFile on
 * the UI thread, which fills the list, the progress ring and a running byte total kept as text in
 * Cachetotmb. Cachework_RunWorkerCompleted then builds the result text and adds to Allcountscan.
 * When subscan is 1 the scan stops there with a summary; otherwise it starts the next step chosen
 * from registry flags. The skip button cancels the worker, and the completed handler then takes
 * its cancelled branch.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Text;

namespace zenteVo
{
    public partial class MainWindow
    {
        private void TempScanEmpty(int i)
        {
        }
        /// <summary>
        /// CancelAsync only raises CancellationPending on tempWorkerClean; that worker stops only
        /// when its own loop checks the flag.
        /// </summary>
        private void stopskip_Click_1(object sender, RoutedEventArgs e)
        {
            tempskip1 = 1;
            tempWorkerClean.CancelAsync();
        }
        /// <summary>
        /// Runs on the UI thread once Cachework_DoWork returns. e.Cancelled is true only when
        /// DoWork set e.Cancel after a skip; exceptions inside DoWork are caught there, so they
        /// arrive here as a normal finish.
        /// </summary>
        private void Cachework_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Puts the cache tile back to #2A374B; the tile of whichever step starts below is set
            // to #454D73.
            cache.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
            if (e.Cancelled == false)
            {
                // The first branch lists the folder again and works out count and size here; the
                // else branch reuses the totals that the queued AddCacheScanFile calls built up.
                if (Cachefilecount.Content == "0")
                {
                    // subscan of 1 is the cache-only scan (see the summary branch further down);
                    // there Allcountscan is set, not added to.
                    if (subscan == 1)
                    {
                        // Lists the folder again on the UI thread to get a count. A missing folder
                        // gives no files.
                        var files = ListFiles(windows_temp_path, "*.*");
                        if (files.Count() != 0)
                        {
                            Cachefilecount.Content = files.Count();
                            // cacheskip1 is 0 when the step has files to show and 1 when it found
                            // none or was skipped.
                            cacheskip1 = 0;
                            cacheresult.Visibility = Visibility.Visible;
                            string foundText = Resources["lblresulttext"] as string;
                            string diskSpaceText = Resources["lblresulttext1"] as string;
                            // Size comes from FilesSize over this fresh listing, so it reflects
                            // the folder as it is now rather than the worker's running total.
                            var sizeText = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            // In the cache-only scan SizeText holds just the size; the multi-step
                            // branch also puts the category name and file count in front.
                            cacheresult.SizeText = sizeText.ToString() + "";
                            cacheresult.Text = files.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                            CacheCircleload.Visibility = Visibility.Hidden;
                            Cachetotfile.Content = files.Count();
                            Cachetotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // Assigned rather than added because no earlier step contributes to
                            // the total in a cache-only scan.
                            Allcountscan = files.Count();
                        }
                        else
                        {
                            // Nothing found: the result row is hidden and the OK mark is shown
                            // instead, with the ring at 100.
                            cacheresult.Visibility = Visibility.Collapsed;
                            CacheCircleload.Visibility = Visibility.Hidden;
                            Cacheok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            cacheskip1 = 1;
                            Cachefilecount.Content = "0";
                            ui2.DescriptionText = "";
                            int resetTotal = 0;
                            // The stored "totcache" value is removed and then written again as 0,
                            // so a later read sees zero.
                            cleaner.Helpers.RegistryManager.Delete("totcache");
                            cleaner.Helpers.RegistryManager.Set("totcache", resetTotal);

                        }
                    }
                    else
                    {
                        // Same listing as above, but for a scan where more steps follow.
                        var files = ListFiles(windows_temp_path, "*.*");
                        if (files.Count() != 0)
                        {
                            Cachefilecount.Content = files.Count();
                            cacheskip1 = 0;
                            string foundText = Resources["lblresulttext"] as string;
                            string diskSpaceText = Resources["lblresulttext1"] as string;
                            // The category name prefixes SizeText so the row can be told apart
                            // from the other steps' rows in the combined result.
                            string categoryName = Resources["btnoptimize2"] as string;
                            cacheresult.Visibility = Visibility.Visible;
                            var sizeText = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            cacheresult.SizeText = categoryName + " (" + files.Count().ToString() + ") " + sizeText.ToString();
                            cacheresult.Text = files.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                            CacheCircleload.Visibility = Visibility.Hidden;
                            Cachetotfile.Content = files.Count();
                            Cachetotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // Added to, because earlier steps of the multi-step scan may already
                            // have counted files.
                            Allcountscan += files.Count();
                        }
                        else
                        {
                            cacheresult.Visibility = Visibility.Collapsed;
                            CacheCircleload.Visibility = Visibility.Hidden;
                            Cacheok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            cacheskip1 = 1;
                            Cachefilecount.Content = "0";
                            ui2.DescriptionText = "";
                            int resetTotal = 0;
                            cleaner.Helpers.RegistryManager.Delete("totcache");
                            cleaner.Helpers.RegistryManager.Set("totcache", resetTotal);
                        }
                    }
                }
                else
                {
                    // AddCacheScanFile filled Cachefilecount and Cachetotmb while the worker ran, so
                    // those values are reused here rather than listing the folder again.
                    cacheskip1 = 0;
                    string foundText = Resources["lblresulttext"] as string;
                    string diskSpaceText = Resources["lblresulttext1"] as string;
                    string categoryName = Resources["btnoptimize2"] as string;
                    cacheresult.Visibility = Visibility.Visible;

                    // Cachetotmb.Text holds a plain byte count built by AddCacheScanFile; for
                    // example files of 100, 250 and 50 bytes leave "400", which ToFileSize then
                    // formats.
                    var sizeText = ToFileSize(Convert.ToDouble(Cachetotmb.Text)).ToString();
                    cacheresult.SizeText = categoryName + " (" + Cachefilecount.Content.ToString() + ") " + sizeText.ToString();
                    cacheresult.Text = "" + Cachefilecount.Content.ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                    CacheCircleload.Visibility = Visibility.Hidden;
                    Cachetotfile.Content = "" + Cachefilecount.Content.ToString() + "";
                    Cachetotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    // This adds to the total of the other steps, unlike the single-step branch.
                    // int.Parse needs Cachefilecount to hold digits only.
                    Allcountscan = Allcountscan + int.Parse(Cachefilecount.Content.ToString());
                }

                // Multi-step scan: the next step is picked from registry flags in a fixed order:
                // search, log, prefetch, recent, error, thumbnail. Only the first flag whose value
                // is "1" starts its worker. A missing value comes back as null and never matches,
                // and when no flag matches, Completework runs instead.
                if (subscan != 1)
                {
                    string filesearch = cleaner.Helpers.RegistryManager.GetString("FileSearch", null);
                    string filelog = cleaner.Helpers.RegistryManager.GetString("FileLog", null);
                    string fileprefetch = cleaner.Helpers.RegistryManager.GetString("FilePrefetch", null);
                    string filerecent = cleaner.Helpers.RegistryManager.GetString("FileRecent", null);
                    string fileerror = cleaner.Helpers.RegistryManager.GetString("FileError", null);
                    string filethumb = cleaner.Helpers.RegistryManager.GetString("FileThumb", null);
                    if (filesearch == "1")
                    {
                        // A new worker is made for each run, so the handlers attached below are
                        // attached exactly once to this instance.
                        SearchHistorywork = new BackgroundWorker();
                        if (SearchHistorywork.IsBusy != true)
                        {
                            // scantype records which step is running: 3 here, then 4 to 8 for the
                            // later steps in the same order.
                            scantype = 3;
                            // The step's count and byte labels start from "0" before its worker
                            // runs, in the same way Cachetotmb is used as a numeric starting text
                            // by AddCacheScanFile.
                            Searchfilecount.Content = "0";
                            Searchtotmb.Text = "0";
                            SearchFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            SearchCircleload.Visibility = Visibility.Visible;
                            Searchskip.Visibility = Visibility.Visible;
                            // The ring is reset so the new step's progress starts from empty; the
                            // cache step left it at 100.
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype2"] as string;
                            searchFiletype.Text = scanTypeText;
                            SearchHistorywork.DoWork += SearchHistorywork_DoWork;
                            SearchHistorywork.RunWorkerCompleted += SearchHistorywork_RunWorkerCompleted;
                            // Must be set before RunWorkerAsync for the step's skip button to
                            // work, because BackgroundWorker.CancelAsync throws
                            // InvalidOperationException when cancellation is not supported.
                            SearchHistorywork.WorkerSupportsCancellation = true;
                            SearchHistorywork.RunWorkerAsync();
                        }
                    }
                    else if (filelog == "1")
                    {
                        // Log step, scantype 4, started only when the search flag is not "1".
                        Log = new BackgroundWorker();
                        if (Log.IsBusy != true)
                        {
                            scantype = 4;
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype3"] as string;
                            searchFiletype.Text = scanTypeText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            Log.WorkerSupportsCancellation = true;
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (fileprefetch == "1")
                    {
                        // Prefetch step, scantype 5, reached only when neither search nor log is
                        // enabled.
                        prefetchwork = new System.ComponentModel.BackgroundWorker();
                        if (prefetchwork.IsBusy != true)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype4"] as string;
                            searchFiletype.Text = scanTypeText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (filerecent == "1")
                    {
                        // Recent-files step, scantype 6.
                        RecentFilework = new BackgroundWorker();
                        if (RecentFilework.IsBusy != true)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype5"] as string;
                            searchFiletype.Text = scanTypeText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileerror == "1")
                    {
                        // Error-report step, scantype 7.
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (windowsErrorReportingwork.IsBusy != true)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype6"] as string;
                            searchFiletype.Text = scanTypeText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (filethumb == "1")
                    {
                        // Thumbnail step, scantype 8, the last optional step in the order.
                        Thumbnailwork = new BackgroundWorker();
                        if (Thumbnailwork.IsBusy != true)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype7"] as string;
                            searchFiletype.Text = scanTypeText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // No optional step is enabled, so the scan goes straight to Completework.
                        Completework = new BackgroundWorker();
                        if (Completework.IsBusy != true)
                        {
                            Completework.DoWork += Completework_DoWork;
                            Completework.RunWorkerCompleted += Completework_RunWorkerCompleted;
                            Completework.WorkerSupportsCancellation = true;
                            Completework.RunWorkerAsync();
                        }
                    }
                }
                else
                {
                    // End of a cache-only scan: either the nothing-found panel or a summary with
                    // the cache file count.
                    if (Cachefilecount.Content == "0")
                    {
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        string itemsText = Resources["txtitems"] as string;
                        string summaryText = Resources["btnscannSummary"] as string;
                        status.Text = summaryText;
                        // Shows the count from Cachefilecount followed by the localized "items"
                        // text, for example "42 items".
                        totitem.Text = Cachefilecount.Content.ToString() + " " + itemsText;
                        Summarypanel.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // When scanstop is 1 only the spinner and count are reset, and no later step is
                // started.
                if (scanstop == 1)
                {
                    CacheCircleload.Visibility = Visibility.Hidden;
                    Cachefilecount.Content = "0";
                }
                else
                {
                    // A skipped cache step shows the skip mark and a zero count, then moves on to
                    // the next enabled step as a finished one would.
                    cacheresult.Visibility = Visibility.Collapsed;
                    CacheSkip.Visibility = Visibility.Visible;
                    CacheCircleload.Visibility = Visibility.Hidden;
                    Cachefilecount.Content = "0";
                    // Cache-only scan: show the "nothing to fix" panel and start no other step.
                    if (subscan == 1)
                    {
                        nothingfound(Visibility.Collapsed);
                        return;
                    }
                    // Same flag order and start-up as the finished branch above.
                    string filesearch = cleaner.Helpers.RegistryManager.GetString("FileSearch", null);
                    string filelog = cleaner.Helpers.RegistryManager.GetString("FileLog", null);
                    string fileprefetch = cleaner.Helpers.RegistryManager.GetString("FilePrefetch", null);
                    string filerecent = cleaner.Helpers.RegistryManager.GetString("FileRecent", null);
                    string fileerror = cleaner.Helpers.RegistryManager.GetString("FileError", null);
                    string filethumb = cleaner.Helpers.RegistryManager.GetString("FileThumb", null);
                    if (filesearch == "1")
                    {
                        SearchHistorywork = new BackgroundWorker();
                        if (SearchHistorywork.IsBusy != true)
                        {
                            scantype = 3;
                            Searchfilecount.Content = "0";
                            Searchtotmb.Text = "0";
                            SearchFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            SearchCircleload.Visibility = Visibility.Visible;
                            Searchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype2"] as string;
                            searchFiletype.Text = scanTypeText;
                            SearchHistorywork.DoWork += SearchHistorywork_DoWork;
                            SearchHistorywork.RunWorkerCompleted += SearchHistorywork_RunWorkerCompleted;
                            SearchHistorywork.WorkerSupportsCancellation = true;
                            SearchHistorywork.RunWorkerAsync();
                        }
                    }
                    else if (filelog == "1")
                    {
                        Log = new BackgroundWorker();
                        if (Log.IsBusy != true)
                        {
                            scantype = 4;
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype3"] as string;
                            searchFiletype.Text = scanTypeText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            Log.WorkerSupportsCancellation = true;
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (fileprefetch == "1")
                    {

                        prefetchwork = new System.ComponentModel.BackgroundWorker();
                        if (prefetchwork.IsBusy != true)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype4"] as string;
                            searchFiletype.Text = scanTypeText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();

                        }
                    }
                    else if (filerecent == "1")
                    {
                        RecentFilework = new BackgroundWorker();
                        if (RecentFilework.IsBusy != true)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype5"] as string;
                            searchFiletype.Text = scanTypeText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileerror == "1")
                    {
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (windowsErrorReportingwork.IsBusy != true)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype6"] as string;
                            searchFiletype.Text = scanTypeText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (filethumb == "1")
                    {
                        Thumbnailwork = new BackgroundWorker();
                        if (Thumbnailwork.IsBusy != true)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = Resources["lblserchtype7"] as string;
                            searchFiletype.Text = scanTypeText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        Completework = new BackgroundWorker();
                        if (Completework.IsBusy != true)
                        {
                            Completework.DoWork += Completework_DoWork;
                            Completework.RunWorkerCompleted += Completework_RunWorkerCompleted;
                            Completework.WorkerSupportsCancellation = true;
                            Completework.RunWorkerAsync();
                        }
                    }
                }
            }
        }
        #region Cache work
        /// <summary>
        /// Matches AddCacheScanFile's parameters so the worker can hand it to
        /// Dispatcher.BeginInvoke together with the argument values.
        /// </summary>
        public delegate void CacheScanFileCallback(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size);
        /// <summary>
        /// Runs on a worker thread, so every UI change goes through tempfilecount.Dispatcher. Any
        /// exception is caught, so the completed handler sees a normal, not cancelled, finish. When
        /// windows_temp_path does not exist nothing is queued and the worker just ends.
        /// </summary>
        private void Cachework_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int fileIndex = 0;
                int percent = 0;
                int runningIndex = 0;
                int stepStarted = 0;
                int stepSize = 0;
                int smallListPercent = 0;
                int unusedPercent = 0;
                int nextStepAt = 0;
                if (Directory.Exists(windows_temp_path))
                {
                    var files = ListFiles(windows_temp_path, "*.*");
                    if (files.Count() != 0)
                    {
                        // The total is taken once before the loop and passed with every file, so
                        // the label shows the full count from the first queued call on.
                        int fileTotal = files.Count();
                        // nextStepAt is the number of files per percent of progress. For example,
                        // 1000 files gives 10, so percent goes up by one about every 10 files. With
                        // fewer than 100 files it is 0.
                        nextStepAt = fileTotal / 100;
                        // Example with 250 files: nextStepAt starts at 2. File 3 makes percent 1,
                        // nextStepAt 4 and stepSize 2. After that every second file adds one, so
                        // percent reaches 100 near file 201 and stays there.
                        foreach (string file in files)
                        {
                            string fileName = Path.GetFileName(file);
                            fileIndex++;
                            // The first time this is reached, nextStepAt doubles and stepSize keeps the
                            // step size. Later passes move the threshold forward by stepSize, and percent
                            // stops at 100.
                            if (fileIndex > nextStepAt)
                            {
                                if (stepStarted == 1)
                                {
                                    nextStepAt = stepSize + nextStepAt;
                                    if (percent != 100)
                                    {
                                        percent++;
                                    }
                                }
                                else
                                {
                                    stepStarted = 1;
                                    percent++;
                                    nextStepAt += nextStepAt;
                                    stepSize = fileTotal / 100;
                                }
                            }

                            // With fewer than 100 files, each file adds 100 / fileTotal using integer
                            // division. For example, 30 files add 3 each and reach 90. The
                            // completed handler then sets the ring to 100.
                            if (fileTotal < 100)
                            {
                                int perFileStep = 100 / fileTotal;
                                smallListPercent = smallListPercent + perFileStep;
                                percent = smallListPercent;
                            }
                            // Pauses 10 ms per file, so 1000 files take at least 10 seconds and
                            // the dispatcher gets at most about 100 updates a second.
                            Thread.Sleep(10);
                            runningIndex++;
                            // Passed as 0; AddCacheScanFile reads each file's length itself on the
                            // UI thread.
                            double size = 0;
                            // Checked after the pause and before queuing, so the file being
                            // handled when the skip arrives is not added. e.Cancel makes
                            // e.Cancelled true in Cachework_RunWorkerCompleted.
                            if (Cachework.CancellationPending == true)
                            {
                                e.Cancel = true;
                                break;
                            }
                            else
                            {
                                CacheScanFileCallback fileCallback = new CacheScanFileCallback(AddCacheScanFile);
                                // BeginInvoke queues the call and returns at once, so the worker
                                // does not wait for the UI. runningIndex goes in as filecount and
                                // unusedPercent as pro1.
                                tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, fileCallback, fileTotal, file, fileName, percent, unusedPercent, runningIndex, size);
                            }
                        }
                    }
                    else
                    {
                        int ignoredArg = 1;
                        CacheScanEmptyCallback emptyCallback = new CacheScanEmptyCallback(CacheScanEmpty);
                        tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                    }
                }
            }
            catch
            {
                int ignoredArg = 1;
                CacheScanEmptyCallback emptyCallback = new CacheScanEmptyCallback(CacheScanEmpty);
                tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
            }
        }
       
        /// <summary>
        /// Called on the UI thread once per queued file. It shows the total count, moves the ring,
        /// adds the path to the list and adds the file's length to the byte total kept in
        /// Cachetotmb.Text.
        /// </summary>
        private void AddCacheScanFile(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size)
        {
            string fileName = Path.GetFileName(file);
            file.ToString();
            // Set to the folder total, not the running index, so Cachefilecount holds the final
            // count from the first call and the completed handler can reuse it.
            Cachefilecount.Content = fileTotal.ToString();
            maincircle.Value = percent;
            listBoxcacheresult.Items.Add(file);
            searchFileName.Text = fileName;
            double fileLength = 0;
            try
            {
                // FileInfo.Length throws when the file has gone or cannot be read; such files
                // count as 0 bytes and are still listed.
                fileLength = new FileInfo(file).Length;
            }
            catch
            {
                fileLength = 0;
            }
            // The running total is parsed back from the label and written again as text. For
            // example "400" plus a 100-byte file gives "500".
            double totalBytes = Convert.ToDouble(fileLength) + Convert.ToDouble(Cachetotmb.Text);
            Cachetotmb.Text = totalBytes.ToString();
        }
        private void CacheScanEmpty(int i)
        {
        }
        /// <summary>
        /// The worker sees CancellationPending at its next file and sets e.Cancel. Unless scanstop
        /// is 1, the completed handler then shows the skip mark and starts the next enabled step.
        /// </summary>
        private void Cacheskip_Click_1(object sender, RoutedEventArgs e)
        {
            cacheskip1 = 1;
            Cachework.CancelAsync();
        }
        #endregion
    }
}
