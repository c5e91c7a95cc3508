/*
 * Handles the end of the Log category in a scan that runs one category at a time. When the Log
 * BackgroundWorker completes, this code fills the Log row with a file count and size and adds to
 * Allcountscan. It then reads four registry flags in a fixed order (Prefetch, Recent, Error,
 * Thumb) and starts a new worker for the first one set to "1", or Completework if none is set.
 * When subscan is 1 only Log is scanned, so the code shows the summary or the finish panel instead
 * of starting another category. The skip button sets Logskip1 and cancels the Log worker; a
 * cancelled finish either halts when scanstop is 1 or marks the row skipped and moves on the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace zenteVo
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs on the UI thread when the Log worker finishes. A normal finish shows results and
        /// then starts the next selected category, or the summary when subscan is 1. A cancelled
        /// finish either stops outright or skips to the next category, or to the finish panel
        /// when subscan is 1.
        /// </summary>
        private void Log_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            // The Log row goes back to its idle background before any branch runs, so every
            // outcome, including a full stop, leaves it unhighlighted.
            LogFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#2A374B");

            // Cancelled is true when DoWork marked the run as cancelled after CancelAsync;
            // otherwise the results path below runs.
            if (!e.Cancelled)
            {
                // ── 正常模式：掃描並統計 ──
                if (Logfilecount.Content.ToString() == "0")
                {
                    // This block runs when the count label still reads "0", so the log files are
                    // listed again here instead of trusting the label. With subscan 1 the count
                    // replaces Allcountscan; in the other branch it is added to it.
                    if (subscan == 1)
                    {
                        // 跳過模式：先統計日誌文件數量
                        IEnumerable<string> logFiles = ListFiles(WindowsLogs, "*.log");

                        // A non-empty list fills the row with its count and formatted size. An
                        // empty list hides the result and shows the tick.
                        if (logFiles.Count() != 0)
                        {
                            Logskip1 = 0;
                            LogCircleload.Visibility = Visibility.Hidden;
                            // Both labels get the same number, so later reads of Logfilecount,
                            // such as the summary check further down, see the fresh count as an
                            // int.
                            Logtotfile.Content = logFiles.Count();
                            Logfilecount.Content = logFiles.Count();
                            Logtotfile.Visibility = Visibility.Visible;
                            // The main progress ring is set to 100 because the Log category has
                            // finished.
                            maincircle.Value = 100;
                            string foundText = Resources["lblresulttext"] as string ?? string.Empty;
                            string diskSpaceText = Resources["lblresulttext1"] as string ?? string.Empty;
                            logresult.Visibility = Visibility.Visible;
                            // FilesSize runs over the same list and its result is converted to
                            // double before ToFileSize formats it.
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(logFiles)));
                            logresult.SizeText = sizeText;
                            // With 3 files the text becomes "3 " + foundText + sizeText + " " +
                            // diskSpaceText. The label pieces come from window resources, and a
                            // missing resource becomes an empty string.
                            logresult.Text = logFiles.Count() + " " + foundText + sizeText + " " + diskSpaceText;
                            // Assigning rather than adding makes the Log count the whole total in
                            // a Log-only scan.
                            Allcountscan = logFiles.Count();
                        }
                        else
                        {
                            // Empty result: the result area is collapsed, the spinner hidden and
                            // the tick shown.
                            logresult.Visibility = Visibility.Collapsed;
                            LogCircleload.Visibility = Visibility.Hidden;
                            Logok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // This sets the same flag the skip button sets, so an empty Log row
                            // carries Logskip1 = 1 just like a skipped one.
                            Logskip1 = 1;
                            // The literal "0" stored here is what the reference comparison in the
                            // summary branch can match.
                            Logfilecount.Content = "0";
                            ui4.DescriptionText = "";
                            // 重設等待掃描的計數
                            int emptyTotal = 0;
                            // The delete is followed by a set, so totLog ends up holding 0 and any
                            // earlier Log total in the registry is replaced.
                            cleaner.Helpers.RegistryManager.Delete("totLog");
                            cleaner.Helpers.RegistryManager.Set("totLog", emptyTotal);
                        }
                    }
                    else
                    {
                        // 一般模式：統計日誌文件數量
                        IEnumerable<string> logFiles = ListFiles(WindowsLogs, "*.log");

                        // Same steps as the Log-only branch. The differences are that SizeText
                        // also carries the category name and count, and the count is added to
                        // Allcountscan.
                        if (logFiles.Count() != 0)
                        {
                            Logskip1 = 0;
                            LogCircleload.Visibility = Visibility.Hidden;
                            Logtotfile.Content = logFiles.Count();
                            Logfilecount.Content = logFiles.Count();
                            Logtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            string foundText = Resources["lblresulttext"] as string ?? string.Empty;
                            string diskSpaceText = Resources["lblresulttext1"] as string ?? string.Empty;
                            string categoryName = Resources["btnoptimize4"] as string ?? string.Empty;
                            logresult.Visibility = Visibility.Visible;
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(logFiles)));
                            // With 12 files this reads categoryName + " (12) " + sizeText.
                            logresult.SizeText = categoryName + " (" + logFiles.Count() + ") " + sizeText;
                            logresult.Text = logFiles.Count() + " " + foundText + sizeText + " " + diskSpaceText;
                            // Adding keeps the running total of every category scanned so far in
                            // this pass.
                            Allcountscan += logFiles.Count();
                        }
                        else
                        {
                            logresult.Visibility = Visibility.Collapsed;
                            LogCircleload.Visibility = Visibility.Hidden;
                            Logok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            Logskip1 = 1;
                            Logfilecount.Content = "0";
                            ui4.DescriptionText = "";
                            int emptyTotal = 0;
                            cleaner.Helpers.RegistryManager.Delete("totLog");
                            cleaner.Helpers.RegistryManager.Set("totLog", emptyTotal);
                        }
                    }
                }
                else
                {
                    // 直接使用掃描到的數量
                    Logskip1 = 0;
                    // The count label is already non-zero here, so the count and size are taken
                    // from Logfilecount and Logtotmb without listing the files again.
                    LogCircleload.Visibility = Visibility.Hidden;
                    Logtotfile.Content = Logfilecount.Content.ToString();
                    Logtotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    string foundText = Resources["lblresulttext"] as string ?? string.Empty;
                    string diskSpaceText = Resources["lblresulttext1"] as string ?? string.Empty;
                    string categoryName = Resources["btnoptimize4"] as string ?? string.Empty;
                    logresult.Visibility = Visibility.Visible;
                    string sizeText = ToFileSize(Convert.ToDouble(Logtotmb.Text));
                    logresult.SizeText = categoryName + " (" + Logfilecount.Content.ToString() + ") " + sizeText;
                    logresult.Text = Logfilecount.Content.ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                    // Adds to the running total across categories, whereas the single-scan rescan
                    // branch overwrites it. int.Parse throws if the label holds anything other
                    // than a whole number.
                    Allcountscan = Allcountscan + int.Parse(Logfilecount.Content.ToString());
                }

                // ── 決定下一項掃描（如果沒有跳過）──
                // 依次檢查 4 個擴展項目的勾選狀態
                if (subscan != 1)
                {
                    // A missing registry value becomes an empty string, which counts as not
                    // selected. Only a stored "1" selects a category.
                    string fileprefetch = cleaner.Helpers.RegistryManager.GetString("FilePrefetch", null) ?? string.Empty;
                    string filerecent = cleaner.Helpers.RegistryManager.GetString("FileRecent", null) ?? string.Empty;
                    string fileerror = cleaner.Helpers.RegistryManager.GetString("FileError", null) ?? string.Empty;
                    string filethumb = cleaner.Helpers.RegistryManager.GetString("FileThumb", null) ?? string.Empty;

                    // The if/else chain starts at most one category: the first flagged one in the
                    // order Prefetch, Recent, Error, Thumb.
                    if (fileprefetch == "1")
                    {
                        // The worker is created just above, so IsBusy is false and the block
                        // always runs.
                        prefetchwork = new BackgroundWorker();
                        if (prefetchwork.IsBusy != true)
                        {
                            // scantype records the category now running; this file uses 5 for
                            // Prefetch, 6 for Recent, 7 for Error and 8 for Thumbnail.
                            scantype = 5;
                            // The next row's count and size are set to "0" before its worker
                            // starts, clearing values left from an earlier run.
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            // The main ring starts again from 0 for the new category.
                            maincircle.Value = 0;
                            string scanningText = Resources["lblserchtype4"] as string ?? string.Empty;
                            searchFiletype.Text = scanningText;
                            // Handlers are attached before RunWorkerAsync so the completion event
                            // is caught. Cancellation is enabled so that category can be skipped
                            // in turn.
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (filerecent == "1")
                    {
                        // Recent is chosen only when Prefetch is not flagged; it follows the same
                        // setup steps with its own controls.
                        RecentFilework = new BackgroundWorker();
                        if (RecentFilework.IsBusy != true)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = Resources["lblserchtype5"] as string ?? string.Empty;
                            searchFiletype.Text = scanningText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileerror == "1")
                    {
                        // Error reporting is chosen only when Prefetch and Recent are both
                        // unflagged.
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (windowsErrorReportingwork.IsBusy != true)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = Resources["lblserchtype6"] as string ?? string.Empty;
                            searchFiletype.Text = scanningText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (filethumb == "1")
                    {
                        // Thumbnails is the last optional category checked.
                        Thumbnailwork = new BackgroundWorker();
                        if (Thumbnailwork.IsBusy != true)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = Resources["lblserchtype7"] as string ?? string.Empty;
                            searchFiletype.Text = scanningText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // 沒有額外項目 → 全部完成
                        Completework = new BackgroundWorker();
                        // Completework runs when none of the four flags is "1", ending the chain.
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
                    // Log-only scan: there is no next category, so the result goes straight to the
                    // summary or the finish panel.
                    string summaryTitle = Resources["btnscannSummary"] as string ?? string.Empty;
                    if (Logfilecount.Content == (object)"0")
                    {
                        // Nothing was found, so the finish panel is shown through nothingfound.
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        string itemsText = Resources["txtitems"] as string ?? string.Empty;
                        status.Text = summaryTitle;
                        // With 12 files the summary line reads "12 " + itemsText.
                        totitem.Text = Logfilecount.Content.ToString() + " " + itemsText;
                        Summarypanel.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // ── 掃描被取消 ──
                if (scanstop == 1)
                {
                    // scanstop 1 stops everything: the spinner is hidden, the count is cleared and
                    // no later category or completion worker starts.
                    LogCircleload.Visibility = Visibility.Hidden;
                    Logfilecount.Content = "0";
                    return;
                }

                // Skip path: the result is hidden, the skip marker is shown and the count is
                // zeroed. Allcountscan is left unchanged, so skipped Log files add nothing to the
                // total.
                logresult.Visibility = Visibility.Collapsed;
                LogSkip.Visibility = Visibility.Visible;
                LogCircleload.Visibility = Visibility.Hidden;
                Logfilecount.Content = "0";

                // Log-only scan: show the finish panel and start no other category.
                if (subscan == 1)
                {
                    // In a Log-only scan a skip goes straight to the finish panel, with no
                    // summary.
                    nothingfound(Visibility.Collapsed);
                    return;
                }

                // 即使跳過，也要啟動標記的擴展項目
                string fileprefetch = cleaner.Helpers.RegistryManager.GetString("FilePrefetch", null) ?? string.Empty;
                // The same flag order as the normal path is used here, so skipping Log still moves
                // on to the next selected category.
                string filerecent = cleaner.Helpers.RegistryManager.GetString("FileRecent", null) ?? string.Empty;
                string fileerror = cleaner.Helpers.RegistryManager.GetString("FileError", null) ?? string.Empty;
                string filethumb = cleaner.Helpers.RegistryManager.GetString("FileThumb", null) ?? string.Empty;

                // Each branch below repeats the setup from the normal path for the same category
                // and scantype value.
                if (fileprefetch == "1")
                {
                    prefetchwork = new BackgroundWorker();
                    if (prefetchwork.IsBusy != true)
                    {
                        scantype = 5;
                        Prefetchfilecount.Content = "0";
                        Prefetchtotmb.Text = "0";
                        PrefetchFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                        PrefetchCircleload.Visibility = Visibility.Visible;
                        Prefetchskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string scanningText = Resources["lblserchtype4"] as string ?? string.Empty;
                        searchFiletype.Text = scanningText;
                        prefetchwork.DoWork += PrefetchClean_DoWork;
                        prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                        prefetchwork.WorkerSupportsCancellation = true;
                        prefetchwork.RunWorkerAsync();
                    }
                }
                else if (filerecent == "1")
                {
                    // Recent setup, identical to the normal path.
                    RecentFilework = new BackgroundWorker();
                    if (RecentFilework.IsBusy != true)
                    {
                        scantype = 6;
                        Recentfilecount.Content = "0";
                        Recenttotmb.Text = "0";
                        RecentFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                        RecentCircleload.Visibility = Visibility.Visible;
                        Recentskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string scanningText = Resources["lblserchtype5"] as string ?? string.Empty;
                        searchFiletype.Text = scanningText;
                        RecentFilework.DoWork += RecentFilework_DoWork;
                        RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                        RecentFilework.WorkerSupportsCancellation = true;
                        RecentFilework.RunWorkerAsync();
                    }
                }
                else if (fileerror == "1")
                {
                    // Error reporting setup, identical to the normal path.
                    windowsErrorReportingwork = new BackgroundWorker();
                    if (windowsErrorReportingwork.IsBusy != true)
                    {
                        scantype = 7;
                        Errorfilecount.Content = "0";
                        Errortotmb.Text = "0";
                        ErrorFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                        ErrorCircleload.Visibility = Visibility.Visible;
                        Errorskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string scanningText = Resources["lblserchtype6"] as string ?? string.Empty;
                        searchFiletype.Text = scanningText;
                        windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                        windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                        windowsErrorReportingwork.WorkerSupportsCancellation = true;
                        windowsErrorReportingwork.RunWorkerAsync();
                    }
                }
                else if (filethumb == "1")
                {
                    // Thumbnail setup, identical to the normal path.
                    Thumbnailwork = new BackgroundWorker();
                    if (Thumbnailwork.IsBusy != true)
                    {
                        scantype = 8;
                        Thumbnailfilecount.Content = "0";
                        Thumbnailtotmb.Text = "0";
                        ThumbnailFile.Background = (System.Windows.Media.Brush?)new System.Windows.Media.BrushConverter().ConvertFromString("#454D73");
                        ThumbnailCircleload.Visibility = Visibility.Visible;
                        Thumbnailskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string scanningText = Resources["lblserchtype7"] as string ?? string.Empty;
                        searchFiletype.Text = scanningText;
                        Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                        Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                        Thumbnailwork.WorkerSupportsCancellation = true;
                        Thumbnailwork.RunWorkerAsync();
                    }
                }
                else
                {
                    // With no optional category flagged, a skipped Log scan also ends by running
                    // Completework.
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

        /// <summary>
        /// Click handler for the Log row's skip button.
        /// </summary>
        private void logskip_Click_1(object? sender, RoutedEventArgs e)
        {
            // 用戶點擊「略過」按鈕
            Logskip1 = 1;
            // CancelAsync only requests cancellation. The completion handler above runs later with
            // Cancelled set once DoWork stops, and by then Logskip1 has already been set to 1.
            Log.CancelAsync();
        }
    }
}
