/*
 * Runs two steps of a chained scan: the recent-files step and the error-reporting step.
 * RecentFilework_DoWork walks the files under recent_path on a worker thread and queues each one
 * to AddRecentScanFile on the UI thread, which updates the count label, the progress circle, the
 * list box and a byte total kept as text in Recenttotmb. Each completion handler then reads those
 * labels, builds the result text and adds to Allcountscan. If subscan is 1 it shows the
 * single-category summary; otherwise it starts the next step enabled in the registry (error
 * reporting, then thumbnails, else Completework). scanstop separates a full stop from a skip.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using cleaner.Helpers;

namespace zenteVo
{
    public partial class MainWindow : Window
    {
        #region Recent Files

        /// <summary>
        /// Runs on the UI thread after RecentFilework_DoWork returns. A cancelled run goes to the
        /// else branch at the bottom. Otherwise the result tile is filled from the labels posted
        /// during the scan or, when no count was posted, by listing the folder again here.
        /// </summary>
        private void RecentFilework_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Sets the tile back to the idle background; the handlers that start a step set the
            // active one.
            RecentFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
            if (!e.Cancelled)
            {
                // This branch is taken while Content still holds the "0" it had before the scan,
                // meaning DoWork posted no file: an empty or missing folder, or a scan that ended
                // in its catch before posting.
                if (Recentfilecount.Content == "0")
                {
                    // subscan == 1 means only this category is being scanned, so no later step is
                    // started and Allcountscan is assigned rather than added to.
                    if (subscan == 1)
                    {
                        // The folder is enumerated again on the UI thread.
                        var files = ListFiles(recent_path, "*.*");
                        if (files.Count() != 0)
                        {
                            Recentfilecount.Content = files.Count();
                            RecentFileskip1 = 0;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            recentresult.Visibility = System.Windows.Visibility.Visible;
                            // The size text comes from FilesSize over the same file list, passed
                            // through ToFileSize, and is used in both SizeText and Text.
                            var sizetext = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            recentresult.SizeText = sizetext.ToString();
                            // Text reads count, lblresulttext, size, lblresulttext1. For 12 files
                            // and a size text of "3 MB" it becomes "12 " + lblresulttext + "3 MB "
                            // + lblresulttext1, with no space before the size.
                            recentresult.Text = files.Count().ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                            RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Recenttotfile.Content = files.Count();
                            Recenttotfile.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            // In a single-category scan this is the only count, so it replaces any
                            // earlier total.
                            Allcountscan = files.Count();
                        }
                        else
                        {
                            // Nothing found: the result line is hidden, the OK marker is shown,
                            // the skip flag is set to 1, the description is cleared and the stored
                            // registry total "totrecent" is reset to 0.
                            recentresult.Visibility = System.Windows.Visibility.Hidden;
                            RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Recentok.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            RecentFileskip1 = 1;
                            Recentfilecount.Content = "0";
                            ui6.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("totrecent");
                            RegistryManager.Set("totrecent", resetTotal);
                        }

                    }
                    else
                    {
                        // This is the same as the single-step branch, except that SizeText is
                        // prefixed with the "btnoptimize6" resource and the count is added to
                        // Allcountscan.
                        var files = ListFiles(recent_path, "*.*");
                        if (files.Count() != 0)
                        {
                            Recentfilecount.Content = files.Count();
                            RecentFileskip1 = 0;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            string btnoptimize6 = base.Resources["btnoptimize6"] as string;
                            recentresult.Visibility = System.Windows.Visibility.Visible;
                            var sizetext = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            recentresult.SizeText = btnoptimize6 + " (" + files.Count().ToString() + ") " + sizetext.ToString();
                            recentresult.Text = files.Count().ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                            RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Recenttotfile.Content = files.Count();
                            Recenttotfile.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            Allcountscan += files.Count();
                        }
                        else
                        {
                            recentresult.Visibility = System.Windows.Visibility.Hidden;
                            RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Recentok.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            RecentFileskip1 = 1;
                            Recentfilecount.Content = "0";
                            ui6.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("totrecent");
                            RegistryManager.Set("totrecent", resetTotal);
                        }
                    }

                }
                else
                {
                    // Content is not "0" here, so DoWork has posted a count. Recenttotmb holds the
                    // summed byte lengths collected in AddRecentScanFile.
                    RecentFileskip1 = 0;
                    string lblresulttext = Resources["lblresulttext"] as string;
                    string lblresulttext1 = Resources["lblresulttext1"] as string;
                    string btnoptimize6 = base.Resources["btnoptimize6"] as string;
                    recentresult.Visibility = System.Windows.Visibility.Visible;
                    // Recenttotmb.Text is parsed as a double with the current culture, so it must
                    // still hold the number written by AddRecentScanFile.
                    var sizetext = ToFileSize(Convert.ToDouble(Recenttotmb.Text)).ToString();
                    // For a count of 12 and a size text of "3 MB", SizeText becomes btnoptimize6 +
                    // " (12) 3 MB".
                    recentresult.SizeText = btnoptimize6 + " (" + Recentfilecount.Content.ToString() + ") " + sizetext.ToString();
                    recentresult.Text = Recentfilecount.Content.ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                    // This adds to the total, unlike the assignment in the single-step branch above.
                    // int.Parse throws if Content is not an integer string.
                    Allcountscan += int.Parse(Recentfilecount.Content.ToString());
                    RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                    // Recenttotfile shows the same count text as Recentfilecount.
                    Recenttotfile.Content = Recentfilecount.Content.ToString();
                    Recenttotfile.Visibility = System.Windows.Visibility.Visible;
                    maincircle.Value = 100;
                }
                // Outside a single-category scan, the next step is started. Only the first enabled
                // step starts here, and that step's completion handler starts the one after it, so
                // the order stays error reporting, then thumbnails, then Completework.
                if (subscan != 1)
                {
                    // The registry flags are read as strings, and only the exact string "1"
                    // enables a step.
                    string errorEnabled = RegistryManager.GetString("FileError");
                    string thumbEnabled = RegistryManager.GetString("FileThumb");
                    if (errorEnabled == "1")
                    {
                        // A new worker is created for each run, and its handlers are attached to
                        // it before RunWorkerAsync.
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (!windowsErrorReportingwork.IsBusy)
                        {
                            // scantype 7 marks error reporting as the current step. Its count and
                            // byte-total labels are reset to "0" because its completion handler
                            // compares the count with "0" and parses the total as a number.
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            // Switches the error tile to the active background.
                            // ErrorReportingWorkerClean_RunWorkerCompleted switches it back.
                            ErrorFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = System.Windows.Visibility.Visible;
                            Errorskip.Visibility = System.Windows.Visibility.Visible;
                            // Progress restarts at 0 for the new step, and searchFiletype shows
                            // the step's name from the resources.
                            maincircle.Value = 0;
                            string lblserchtype6 = Resources["lblserchtype6"] as string;
                            this.searchFiletype.Text = lblserchtype6;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            // Set before RunWorkerAsync so that a later CancelAsync call is
                            // accepted by the worker.
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (thumbEnabled == "1")
                    {
                        Thumbnailwork = new BackgroundWorker();
                        if (!Thumbnailwork.IsBusy)
                        {
                            // scantype 8 marks the thumbnail step, and its labels are zeroed for
                            // the same reasons as the error step's.
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = System.Windows.Visibility.Visible;
                            Thumbnailskip.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 0;
                            string lblserchtype7 = Resources["lblserchtype7"] as string;
                            this.searchFiletype.Text = lblserchtype7;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {

                        // No further step is enabled, so Completework_DoWork and its completion
                        // handler end the chain.
                        Completework = new BackgroundWorker();
                        if (!Completework.IsBusy)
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
                    // Single-category scan: shows either the nothing-found view or the summary
                    // panel with the item count.
                    if (Recentfilecount.Content == "0")
                    {
                        nothingfound(Visibility.Hidden);
                    }
                    else
                    {
                        var txtitems = Resources["txtitems"] as string;
                        var summaryText = Resources["btnscannSummary"] as string;
                        status.Text = summaryText;
                        // For a count of 12 this reads "12 " + txtitems.
                        totitem.Text = Recentfilecount.Content.ToString() + " " + txtitems;
                        Summarypanel.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            else
            {
                // scanstop == 1 means the whole scan was stopped, so no further step is chained.
                // Any other cancellation is a skip of this step, and the chain continues below
                // unless subscan is 1.
                if (scanstop == 1)
                {
                    RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                    Recentfilecount.Content = "0";
                    return;
                }
                // Skip: the result line is hidden, the skip marker is shown, the spinner is
                // collapsed and the count is reset to "0".
                recentresult.Visibility = System.Windows.Visibility.Hidden;
                RecentSkip.Visibility = System.Windows.Visibility.Visible;
                RecentCircleload.Visibility = System.Windows.Visibility.Collapsed;
                Recentfilecount.Content = "0";
                // A skipped single-category scan has nothing to summarize, so it ends with the
                // nothing-found view.
                if (subscan == 1)
                {
                    nothingfound(Visibility.Hidden);
                    return;
                }
                // Starts the next step the same way as the finished branch above, so a skipped
                // step does not stop the later ones.
                string errorEnabled = RegistryManager.GetString("FileError");
                string thumbEnabled = RegistryManager.GetString("FileThumb");
                if (errorEnabled == "1")
                {
                    windowsErrorReportingwork = new BackgroundWorker();
                    if (!windowsErrorReportingwork.IsBusy)
                    {
                        // Same start-up as above: scantype 7, zeroed labels, active background and
                        // progress back to 0.
                        scantype = 7;
                        Errorfilecount.Content = "0";
                        Errortotmb.Text = "0";
                        ErrorFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                        ErrorCircleload.Visibility = System.Windows.Visibility.Visible;
                        Errorskip.Visibility = System.Windows.Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype6 = Resources["lblserchtype6"] as string;
                        this.searchFiletype.Text = lblserchtype6;
                        windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                        windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                        windowsErrorReportingwork.WorkerSupportsCancellation = true;
                        windowsErrorReportingwork.RunWorkerAsync();
                    }
                }
                else if (thumbEnabled == "1")
                {
                    Thumbnailwork = new BackgroundWorker();
                    if (!Thumbnailwork.IsBusy)
                    {
                        // Same start-up as above for the thumbnail step with scantype 8.
                        scantype = 8;
                        Thumbnailfilecount.Content = "0";
                        Thumbnailtotmb.Text = "0";
                        ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                        ThumbnailCircleload.Visibility = System.Windows.Visibility.Visible;
                        Thumbnailskip.Visibility = System.Windows.Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype7 = Resources["lblserchtype7"] as string;
                        this.searchFiletype.Text = lblserchtype7;
                        Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                        Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                        Thumbnailwork.WorkerSupportsCancellation = true;
                        Thumbnailwork.RunWorkerAsync();
                    }
                }
                else
                {
                    // Neither flag is "1", so the chain goes straight to Completework.
                    Completework = new BackgroundWorker();
                    if (!Completework.IsBusy)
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
        /// Runs on the worker thread. UI elements are updated only through
        /// tempfilecount.Dispatcher.BeginInvoke, which queues each callback without waiting for it,
        /// so the loop runs ahead of the UI.
        /// </summary>
        private void RecentFilework_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // fileIndex drives the percent thresholds, and runningIndex is the position that
                // gets posted. Both go up by one per file.
                int fileIndex = 0;
                int percent = 0;
                int runningIndex = 0;
                int stepStarted = 0;
                int unusedPercent = 0;
                int stepSize = 0;
                int smallListPercent = 0;
                int unusedSize = 0;
                int nextStepAt = 0;
                // A missing folder takes the same path as an empty one. The worker ends normally
                // with no count posted, so the completion handler lists the folder itself.
                if (Directory.Exists(recent_path))
                {
                    var files = ListFiles(recent_path, "*.*");
                    if (files.Count() != 0)
                    {
                        int filecount = files.Count();

                        // nextStepAt is the number of files per percent step. For 250 files it is
                        // 2. For fewer than 100 files it is 0, so the first file already passes
                        // the threshold.
                        nextStepAt = filecount / 100;
                        foreach (var file in files)
                        {
                            Path.GetFileName(file);
                            fileIndex++;
                            // Pauses 10 ms per file, so 250 files spend at least 2.5 seconds
                            // sleeping.
                            Thread.Sleep(10);
                            // After the first crossing, the threshold doubles once. After that it
                            // grows by stepSize = filecount / 100 per crossing, and percent is capped
                            // at 100.
                            if (fileIndex > nextStepAt)
                            {
                                // For 250 files: file 3 passes 2, so percent becomes 1 and the
                                // threshold 4. File 5 passes 4, so percent is 2 and the threshold
                                // 6. Percent then rises every second file and reaches the cap of
                                // 100 at file 201.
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
                                    stepSize = filecount / 100;
                                }
                            }
                            // With fewer than 100 files, progress is instead 100 / filecount per
                            // file, using integer division. For 30 files that is 3 per file, so percent
                            // ends at 90, not 100. filecount is at least 1 here, so the division
                            // cannot be by zero.
                            if (filecount < 100)
                            {
                                // With fewer than 100 files, the threshold branch above also fires
                                // on every file because nextStepAt stays 0. Its percent is
                                // overwritten here.
                                int perFileStep = 100 / filecount;
                                smallListPercent += perFileStep;
                                percent = smallListPercent;
                            }
                            runningIndex++;
                            // Cancellation is checked once per file, after the pause. The current
                            // file is not posted, and setting e.Cancel sends the completion
                            // handler into its cancelled branch.
                            if (RecentFilework.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                RecentScanFileCallback fileCallback = AddRecentScanFile;
                                // The arguments map positionally onto (fileTotal, file, percent, pro1,
                                // filecount, size). The total file count lands in fileTotal, percent lands in
                                // percent, and the running index runningIndex lands in filecount. So the label
                                // shows the total, not the position.
                                tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, fileCallback, filecount, file, percent, unusedPercent, runningIndex, unusedSize);
                            }
                        }
                    }
                    else
                    {
                        // An empty folder posts RecentScanEmpty, whose body is empty. The count
                        // stays "0" and the completion handler lists the folder again.
                        int ignoredArg = 1;
                        RecentScanEmptyCallback emptyCallback = RecentScanEmpty;
                        tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                    }

                }
                else
                {
                    int ignoredArg = 1;
                    RecentScanEmptyCallback emptyCallback = RecentScanEmpty;
                    tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                }
            }
            catch
            {
                // Any exception ends the loop, and the argument 3 is ignored like the others. The
                // worker still completes as not cancelled, so files already posted stay counted.
                int ignoredArg = 3;
                RecentScanEmptyCallback emptyCallback = RecentScanEmpty;
                tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
            }
        }
        /// <summary>
        /// Runs on the UI thread once for each posted file, in the order the files were posted. The
        /// count label and the progress circle are overwritten on each call, while the list and the
        /// byte total grow.
        /// </summary>
        private void AddRecentScanFile(int fileTotal, string file, int percent, int pro1, int filecount, double size)
        {
            string filename = Path.GetFileName(file);
            string filepath = file.ToString();
            Recentfilecount.Content = fileTotal.ToString();
            maincircle.Value = percent;
            // Each posted path is appended to listBoxrecentresult, and the file name is shown in
            // searchFileName.
            listBoxrecentresult.Items.Add(file);
            searchFileName.Text = filename;
            var fileLength = 0.0;
            try
            {
                // A file that cannot be read, such as one removed after it was listed, counts as 0
                // bytes and does not fail the callback.
                fileLength = new FileInfo(file).Length;
            }
            catch
            {
                fileLength = 0.0;
            }
            var fileBytes = Convert.ToDouble(fileLength);
            // Recenttotmb.Text carries the running byte sum from call to call: files of 1,000 and
            // 2,500 bytes leave "3500". It must hold a number before the first file arrives, as
            // the chained steps ensure for their own totals by setting them to "0" when they
            // start.
            var totalBytes = fileBytes + Convert.ToDouble(Recenttotmb.Text);
            Recenttotmb.Text = totalBytes.ToString();
        }
        /// <summary>
        /// Receives the empty-folder and failure posts. It does nothing, and its argument is
        /// ignored.
        /// </summary>
        private void RecentScanEmpty(int v)
        {
        }

        /// <summary>
        /// Marks the step as skipped and asks the worker to stop. DoWork notices at its next
        /// per-file check, and the completion handler treats the run as a skip unless scanstop is
        /// 1.
        /// </summary>
        private void Recentskip_Click_1(object sender, RoutedEventArgs e)
        {
            RecentFileskip1 = 1;
            RecentFilework.CancelAsync();
        }
        #endregion Recent Files

        #region Windows Error Reporting

        /// <summary>
        /// Follows the recent-files handler for the windowsErrorReporting folder, using the Error
        /// labels, ErrorReportingskip1, ui7 and the registry value "totwindowsError". As the middle
        /// step, it chains only to thumbnails or to Completework.
        /// </summary>
        private void ErrorReportingWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ErrorFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
            if (!e.Cancelled)
            {
                // Compares the text of Content, so any content whose string form is "0" takes the
                // branch where the folder is listed again here.
                if (this.Errorfilecount.Content.ToString() == "0")
                {
                    // In a single-category scan the listed count replaces Allcountscan. Otherwise
                    // it is added, and SizeText gets the btnoptimize7 prefix.
                    if (subscan == 1)
                    {
                        var files = ListFiles(windowsErrorReporting, "*.*");
                        if (files.Count() != 0)
                        {
                            this.Errorfilecount.Content = files.Count();
                            ErrorReportingskip1 = 0;
                            ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            this.Errortotfile.Content = files.Count();
                            this.Errortotfile.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            errorresult.Visibility = System.Windows.Visibility.Visible;
                            var sizetext = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            errorresult.SizeText = sizetext.ToString();
                            errorresult.Text = files.Count().ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                            Allcountscan = files.Count();
                        }
                        else
                        {
                            // Nothing found: the same reset as in the recent step, with
                            // "totwindowsError" stored as 0 and ui7's description cleared.
                            errorresult.Visibility = System.Windows.Visibility.Hidden;
                            ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Errorok.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            ErrorReportingskip1 = 1;
                            this.Errorfilecount.Content = "0";
                            ui7.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("totwindowsError");
                            RegistryManager.Set("totwindowsError", resetTotal);
                        }
                    }
                    else
                    {
                        var files = ListFiles(windowsErrorReporting, "*.*");
                        if (files.Count() != 0)
                        {
                            this.Errorfilecount.Content = files.Count();
                            ErrorReportingskip1 = 0;
                            ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            this.Errortotfile.Content = files.Count();
                            this.Errortotfile.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            string btnoptimize7 = base.Resources["btnoptimize7"] as string;
                            errorresult.Visibility = System.Windows.Visibility.Visible;
                            var sizetext = ToFileSize(Convert.ToDouble(FilesSize(files))).ToString();
                            errorresult.SizeText = btnoptimize7 + " (" + files.Count().ToString() + ") " + sizetext.ToString();
                            errorresult.Text = files.Count().ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                            Allcountscan += files.Count();
                        }
                        else
                        {
                            errorresult.Visibility = System.Windows.Visibility.Hidden;
                            ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                            Errorok.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 100;
                            ErrorReportingskip1 = 1;
                            this.Errorfilecount.Content = "0";
                            ui7.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("totwindowsError");
                            RegistryManager.Set("totwindowsError", resetTotal);
                        }
                    }
                }
                else
                {
                    // A count was posted during the scan, and Errortotmb.Text holds the byte sum
                    // that is parsed here as a number.
                    ErrorReportingskip1 = 0;
                    ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                    this.Errortotfile.Content = this.Errorfilecount.Content.ToString();
                    this.Errortotfile.Visibility = System.Windows.Visibility.Visible;
                    maincircle.Value = 100;
                    string lblresulttext = Resources["lblresulttext"] as string;
                    string lblresulttext1 = Resources["lblresulttext1"] as string;
                    string btnoptimize7 = base.Resources["btnoptimize7"] as string;
                    errorresult.Visibility = System.Windows.Visibility.Visible;
                    var sizetext = ToFileSize(Convert.ToDouble(Errortotmb.Text)).ToString();
                    // For a count of 5 and a size text of "2 MB", SizeText becomes btnoptimize7 +
                    // " (5) 2 MB".
                    errorresult.SizeText = btnoptimize7 + " (" + this.Errorfilecount.Content.ToString() + ") " + sizetext.ToString();
                    errorresult.Text = this.Errorfilecount.Content.ToString() + " " + lblresulttext + sizetext + " " + lblresulttext1;
                    // Adds to the running total. int.Parse throws if the label holds anything but
                    // an integer string.
                    Allcountscan += int.Parse(this.Errorfilecount.Content.ToString());
                }
                // Error reporting comes after recent files, so only the thumbnail flag is checked
                // next.
                if (subscan != 1)
                {
                    string thumbEnabled = RegistryManager.GetString("FileThumb");
                    if (thumbEnabled == "1")
                    {
                        Thumbnailwork = new BackgroundWorker();
                        if (!Thumbnailwork.IsBusy)
                        {
                            // scantype 8 and zeroed labels, as when the recent step chains
                            // directly to thumbnails.
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = System.Windows.Visibility.Visible;
                            Thumbnailskip.Visibility = System.Windows.Visibility.Visible;
                            maincircle.Value = 0;
                            string lblserchtype7 = Resources["lblserchtype7"] as string;
                            this.searchFiletype.Text = lblserchtype7;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // With the thumbnail flag not "1", the scan finishes through Completework.
                        Completework = new BackgroundWorker();
                        if (!Completework.IsBusy)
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
                    // Single-category result: the nothing-found view, or the summary panel with
                    // the error-file count.
                    if (this.Errorfilecount.Content == "0")
                    {
                        nothingfound(Visibility.Hidden);
                    }
                    else
                    {
                        var txtitems = Resources["txtitems"] as string;
                        var summaryText = Resources["btnscannSummary"] as string;
                        status.Text = summaryText;
                        // For a count of 5 this reads "5 " + txtitems.
                        totitem.Text = this.Errorfilecount.Content.ToString() + " " + txtitems;
                        Summarypanel.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            else
            {
                // A full stop ends the chain here. A skip ends a single scan, or else continues to
                // the thumbnail step or to completion.
                if (scanstop == 1)
                {
                    ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                    Errorfilecount.Content = "0";
                    return;
                }
                // Skip: the result line is hidden, ErrorSkip is shown and the count is reset to
                // "0".
                errorresult.Visibility = System.Windows.Visibility.Hidden;
                ErrorSkip.Visibility = System.Windows.Visibility.Visible;
                ErrorCircleload.Visibility = System.Windows.Visibility.Collapsed;
                Errorfilecount.Content = "0";
                // A skipped single-category scan ends with the nothing-found view.
                if (subscan == 1)
                {
                    nothingfound(Visibility.Hidden);
                    return;
                }
                // Otherwise it chains to thumbnails or to completion, exactly as the finished
                // branch does.
                string thumbEnabled = RegistryManager.GetString("FileThumb");
                if (thumbEnabled == "1")
                {
                    Thumbnailwork = new BackgroundWorker();
                    if (!Thumbnailwork.IsBusy)
                    {
                        scantype = 8;
                        Thumbnailfilecount.Content = "0";
                        Thumbnailtotmb.Text = "0";
                        ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
                        ThumbnailCircleload.Visibility = System.Windows.Visibility.Visible;
                        Thumbnailskip.Visibility = System.Windows.Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype7 = Resources["lblserchtype7"] as string;
                        this.searchFiletype.Text = lblserchtype7;
                        Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                        Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                        Thumbnailwork.WorkerSupportsCancellation = true;
                        Thumbnailwork.RunWorkerAsync();
                    }
                }
                else
                {
                    Completework = new BackgroundWorker();
                    if (!Completework.IsBusy)
                    {
                        Completework.DoWork += Completework_DoWork;
                        Completework.RunWorkerCompleted += Completework_RunWorkerCompleted;
                        Completework.WorkerSupportsCancellation = true;
                        Completework.RunWorkerAsync();
                    }
                }
            }
        }

        #endregion Windows Error Reporting
    }
}
