/*
 * Runs a scan of the *.pf files in the folder held in prefetch and shows what it found.
 * PrefetchClean_DoWork walks the files on a worker thread, waits 10 ms per file, works out a
 * progress percentage and posts each file to AddPrefetchScanFile through the dispatcher. That
 * callback fills the list box and keeps a running byte total in Prefetchtotmb.
 * PrefetchWorkerClean_RunWorkerCompleted turns those labels into a result line and adds the count
 * to Allcountscan. Unless subscan is 1, it then starts the first enabled later scan (recent,
 * error, thumbnail) or the final Completework step. The skip button cancels the worker, which
 * sends completion down the skip path.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using cleaner.Helpers;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Application = System.Windows.Forms.Application;

namespace zenteVo
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Picks one of three outcomes: a label that still reads "0" (the folder is listed again),
        /// a non-zero count gathered from the per-file updates, or a cancelled run. Unless subscan
        /// is 1, it then hands control to the next enabled step. The subscan and scanstop flags are
        /// read here but set elsewhere.
        /// </summary>
        private void PrefetchWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Puts the tile back to the idle brush. The chaining code below marks the tile of the
            // next step with "#454D73" when that step starts.
            PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            if (!e.Cancelled)
            {
                // AddPrefetchScanFile sets this label to the file total on its first call. A "0"
                // here means no per-file update changed it, for example after an empty folder or a
                // failure that was caught in DoWork. So the folder is counted again rather than
                // trusting the labels.
                if (Prefetchfilecount.Content == "0")
                {
                    // subscan == 1 means only this scan runs. The result is shown and the code
                    // falls through to the summary below instead of chaining the next scan.
                    if (subscan == 1)
                    {

                        var fileList = ListFiles(prefetch, "*.pf");

                        if (fileList.Count() != 0)
                        {
                            // prefetchskip1 is 0 when this step has files to show. The empty
                            // branches and the skip button set it to 1.
                            prefetchskip1 = 0;
                            // The result sentence is built as count + " " + lblresulttext + size +
                            // " " + lblresulttext1. For example, 12 files give "12 " followed by
                            // lblresulttext, the size text, a space and lblresulttext1.
                            var lblresulttext = this.Resources["lblresulttext"] as string;
                            var lblresulttext1 = this.Resources["lblresulttext1"] as string;
                            Prefetchresult.Visibility = Visibility.Visible;
                            // No update ran, so the listed files are measured here.
                            var sizeText = ToFileSize(Convert.ToDouble(FilesSize(fileList))).ToString();
                            // In a single scan SizeText holds only the size. The chained branches
                            // put the btnoptimize5 label and the count in front of it.
                            Prefetchresult.SizeText = sizeText.ToString();
                            // An int is stored here while other paths store strings. Later reads
                            // go through ToString, so both forms give the same text.
                            Prefetchfilecount.Content = fileList.Count();
                            Prefetchresult.Text = fileList.Count().ToString() + " " + lblresulttext + sizeText + " " + lblresulttext1;
                            PrefetchCircleload.Visibility = Visibility.Hidden;
                            Prefetchtotfile.Content = fileList.Count();
                            Prefetchtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // In a single scan the total is assigned. The chained branches below
                            // add to a total that earlier scans have built up.
                            Allcountscan = fileList.Count();

                        }
                        else
                        {
                            // An empty folder shows the ok marker in place of a result, and the
                            // count label stays "0".
                            Prefetchresult.Visibility = Visibility.Collapsed;
                            PrefetchCircleload.Visibility = Visibility.Hidden;
                            Prefetchok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            prefetchskip1 = 1;
                            Prefetchfilecount.Content = "0";

                            // Clears the description text of ui5 so that no earlier value is left
                            // on screen.
                            ui5.DescriptionText = "";

                            // The stored totprefetch value is deleted and then written as 0, so
                            // later reads find a zero rather than a missing value.
                            var resetTotal = 0;
                            RegistryManager.Delete("totprefetch");
                            RegistryManager.Set("totprefetch", resetTotal);
                        }
                    }
                    else
                    {
                        // Same recount as the single-scan branch. The difference is that its
                        // results are added to a run that chains on to more scans.
                        var fileList = ListFiles(prefetch, "*.pf");

                        if (fileList.Count() != 0)
                        {
                            prefetchskip1 = 0;
                            var lblresulttext = this.Resources["lblresulttext"] as string;
                            var lblresulttext1 = this.Resources["lblresulttext1"] as string;
                            var btnoptimize5 = this.Resources["btnoptimize5"] as string;
                            Prefetchresult.Visibility = Visibility.Visible;
                            var sizeText = ToFileSize(Convert.ToDouble(FilesSize(fileList))).ToString();
                            // For example, 12 files give btnoptimize5 + " (12) " + the size text.
                            Prefetchresult.SizeText = btnoptimize5 + " (" + fileList.Count().ToString() + ") " + sizeText.ToString();
                            Prefetchresult.Text = fileList.Count().ToString() + " " + lblresulttext + sizeText + " " + lblresulttext1;
                            PrefetchCircleload.Visibility = Visibility.Hidden;
                            Prefetchtotfile.Content = fileList.Count().ToString();
                            Prefetchtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // Parsing the count's own text gives the same number back. The count
                            // is added to the total that the earlier chained scans built up.
                            Allcountscan += int.Parse(fileList.Count().ToString());


                        }
                        else
                        {

                            Prefetchresult.Visibility = Visibility.Collapsed;
                            PrefetchCircleload.Visibility = Visibility.Hidden;
                            Prefetchok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            prefetchskip1 = 1;
                            Prefetchfilecount.Content = "0";
                            ui5.DescriptionText = "";
                            var resetTotal = 0;
                            RegistryManager.Delete("totprefetch");
                            RegistryManager.Set("totprefetch", resetTotal);
                        }
                    }
                }
                else
                {
                    // Builds the result from what AddPrefetchScanFile gathered: the file total in
                    // Prefetchfilecount and the byte total in Prefetchtotmb. Neither is measured
                    // again here.
                    prefetchskip1 = 0;
                    var lblresulttext = this.Resources["lblresulttext"] as string;
                    var lblresulttext1 = this.Resources["lblresulttext1"] as string;
                    var btnoptimize5 = this.Resources["btnoptimize5"] as string;
                    Prefetchresult.Visibility = Visibility.Visible;
                    var sizeText = ToFileSize(Convert.ToDouble(Prefetchtotmb.Text)).ToString();
                    Prefetchresult.SizeText = btnoptimize5 + " (" + Prefetchfilecount.Content.ToString() + ") " + sizeText.ToString();
                    Prefetchresult.Text = Prefetchfilecount.Content.ToString() + " " + lblresulttext + sizeText + " " + lblresulttext1;
                    PrefetchCircleload.Visibility = Visibility.Hidden;
                    Prefetchtotfile.Content = Prefetchfilecount.Content.ToString();
                    Prefetchtotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    // The label holds the total that the worker passed, so this adds the whole
                    // file count for the step.
                    Allcountscan += int.Parse(Prefetchfilecount.Content.ToString());
                }




                // Chains on in a fixed order: recent files, then error reports, then thumbnails,
                // then Completework. Only the first step whose registry flag is "1" is started.
                if (subscan != 1)
                {
                    // A null default means a missing registry value is treated as disabled, the
                    // same as any value other than "1".
                    var recentEnabled = RegistryManager.GetString("FileRecent", null);
                    var errorEnabled = RegistryManager.GetString("FileError", null);
                    var thumbEnabled = RegistryManager.GetString("FileThumb", null);

                    if (recentEnabled == "1")
                    {
                        // A new worker is made for each start. Its DoWork and RunWorkerCompleted
                        // handlers are attached once to that instance and do not stack up across
                        // runs.
                        this.RecentFilework = new System.ComponentModel.BackgroundWorker();

                        if (!this.RecentFilework.IsBusy)
                        {
                            // scantype records which step is now running, with values 6, 7 and 8
                            // for the three chained steps. The handlers that read it are not in
                            // this file.
                            this.scantype = 6;
                            // Sets the count and byte labels of the next step to "0" before its
                            // worker starts, so that step's running totals begin from zero.
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            // Sets the shared progress ring back to 0 for the new step, after this
                            // step set it to 100 above.
                            maincircle.Value = 0;
                            // searchFiletype shows the resource label of the step that is now
                            // running.
                            var scanTypeText = this.Resources["lblserchtype5"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.RecentFilework.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RecentFilework_DoWork);
                            this.RecentFilework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RecentFilework_RunWorkerCompleted);
                            this.RecentFilework.WorkerSupportsCancellation = true;
                            this.RecentFilework.RunWorkerAsync();
                            // Once a step has started, the handler returns, so none of the later
                            // branches also start a worker.
                            return;
                        }
                    }
                    else if (errorEnabled == "1")
                    {
                        // Same start pattern as the recent-files step, for the error-report scan
                        // with scantype 7.
                        this.windowsErrorReportingwork = new System.ComponentModel.BackgroundWorker();
                        if (!this.windowsErrorReportingwork.IsBusy)
                        {
                            this.scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            var scanTypeText = this.Resources["lblserchtype6"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.windowsErrorReportingwork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ErrorReportingClean_DoWork);
                            this.windowsErrorReportingwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ErrorReportingWorkerClean_RunWorkerCompleted);
                            this.windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            this.windowsErrorReportingwork.RunWorkerAsync();
                            return;
                        }
                    }
                    else if (thumbEnabled == "1")
                    {
                        // Same start pattern again, for the thumbnail scan with scantype 8.
                        this.Thumbnailwork = new System.ComponentModel.BackgroundWorker();
                        if (!this.Thumbnailwork.IsBusy)
                        {
                            this.scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            var scanTypeText = this.Resources["lblserchtype7"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.Thumbnailwork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thumbnailwork_DoWork);
                            this.Thumbnailwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thumbnailwork_RunWorkerCompleted);
                            this.Thumbnailwork.WorkerSupportsCancellation = true;
                            this.Thumbnailwork.RunWorkerAsync();
                            return;
                        }
                    }
                    else
                    {
                        // Reached when none of the three later steps is enabled. Completework runs
                        // the closing stage of the chained run.
                        this.Completework = new System.ComponentModel.BackgroundWorker();

                        if (!this.Completework.IsBusy)
                        {
                            this.Completework.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Completework_DoWork);
                            this.Completework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Completework_RunWorkerCompleted);
                            this.Completework.WorkerSupportsCancellation = true;
                            this.Completework.RunWorkerAsync();
                            return;
                        }
                    }
                }
                else
                {



                    // A single scan ends here with a summary and does not chain on. A zero count
                    // shows the nothing-found view instead of the summary panel.
                    if (Prefetchfilecount.Content == "0")
                    {
                        // nothingfound is given Visibility.Collapsed here and in the skipped
                        // single-scan path.
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        // The summary reads the count followed by the txtitems label, for example
                        // "12 " + txtitems, under the btnscannSummary status text.
                        var txtitems = this.Resources["txtitems"] as string;
                        var btnscannSummary = this.Resources["btnscannSummary"] as string;
                        status.Text = btnscannSummary;
                        totitem.Text = Prefetchfilecount.Content.ToString() + " " + txtitems;
                        Summarypanel.Visibility = Visibility.Visible;
                    }
                }


            }
            else
            {
                // scanstop == 1 stops the whole run, so nothing is chained. Any other cancellation
                // is a skip of this step: the skip marker is shown and, unless subscan is 1, the
                // run goes on to the next enabled scan, as in the uncancelled path.
                if (scanstop == 1)
                {
                    // A full stop only hides the spinner and zeroes the count. No result, skip
                    // marker or next step is shown.
                    PrefetchCircleload.Visibility = Visibility.Hidden;
                    Prefetchfilecount.Content = "0";
                }
                else
                {
                    // The result is hidden and the skip marker shown, and the count is reset to
                    // "0" so it adds nothing to the run.
                    Prefetchresult.Visibility = Visibility.Collapsed;
                    PrefetchSkip.Visibility = Visibility.Visible;
                    PrefetchCircleload.Visibility = Visibility.Hidden;
                    Prefetchfilecount.Content = "0";
                    // A skipped single scan has no next step, so it shows the nothing-found view
                    // and leaves.
                    if (subscan == 1)
                    {
                        nothingfound(Visibility.Collapsed);
                        return;
                    }



                    // Same chaining as the uncancelled path, so a skip moves on to the next
                    // enabled step in the same order.
                    var recentEnabled = RegistryManager.GetString("FileRecent", null);
                    var errorEnabled = RegistryManager.GetString("FileError", null);
                    var thumbEnabled = RegistryManager.GetString("FileThumb", null);
                    if (recentEnabled == "1")
                    {
                        this.RecentFilework = new System.ComponentModel.BackgroundWorker();

                        if (!this.RecentFilework.IsBusy)
                        {
                            this.scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            var scanTypeText = this.Resources["lblserchtype5"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.RecentFilework.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RecentFilework_DoWork);
                            this.RecentFilework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RecentFilework_RunWorkerCompleted);
                            this.RecentFilework.WorkerSupportsCancellation = true;
                            this.RecentFilework.RunWorkerAsync();
                            return;
                        }
                    }
                    else if (errorEnabled == "1")
                    {
                        this.windowsErrorReportingwork = new System.ComponentModel.BackgroundWorker();
                        if (!this.windowsErrorReportingwork.IsBusy)
                        {
                            this.scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            var scanTypeText = this.Resources["lblserchtype6"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.windowsErrorReportingwork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ErrorReportingClean_DoWork);
                            this.windowsErrorReportingwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ErrorReportingWorkerClean_RunWorkerCompleted);
                            this.windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            this.windowsErrorReportingwork.RunWorkerAsync();
                            return;
                        }
                    }
                    else if (thumbEnabled == "1")
                    {
                        this.Thumbnailwork = new System.ComponentModel.BackgroundWorker();
                        if (!this.Thumbnailwork.IsBusy)
                        {
                            this.scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            var scanTypeText = this.Resources["lblserchtype7"] as string;
                            searchFiletype.Text = scanTypeText;
                            this.Thumbnailwork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thumbnailwork_DoWork);
                            this.Thumbnailwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thumbnailwork_RunWorkerCompleted);
                            this.Thumbnailwork.WorkerSupportsCancellation = true;
                            this.Thumbnailwork.RunWorkerAsync();
                            return;
                        }
                    }
                    else
                    {
                        this.Completework = new System.ComponentModel.BackgroundWorker();

                        if (!this.Completework.IsBusy)
                        {
                            this.Completework.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Completework_DoWork);
                            this.Completework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Completework_RunWorkerCompleted);
                            this.Completework.WorkerSupportsCancellation = true;
                            // This is the last statement of the handler, so no return is needed
                            // after starting Completework.
                            this.Completework.RunWorkerAsync();
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches the UI only through
        /// tempfilecount.Dispatcher.BeginInvoke. If the folder does not exist, nothing is posted
        /// and the completion handler relies on the count label alone. Any exception is caught and
        /// turned into a post to PrefetchScanEmpty, so the worker ends without an error result.
        /// </summary>
        private void PrefetchClean_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // fileIndex drives the percent thresholds. runningIndex is passed to the callback
                // as the filecount argument. Both rise by one per file.
                int fileIndex = 0;
                int runningIndex = 0;
                int stepStarted = 0;


                // These stay 0 and only fill the pro1 and size slots of the callback.
                int unusedPercent = 0;
                int unusedSize = 0;
                int percent = 0;
                int smallListPercent = 0;

                int nextStepAt = 0;
                int stepSize = 0;

                if (System.IO.Directory.Exists(prefetch))
                {
                    var fileList = ListFiles(prefetch, "*.pf");

                    if (fileList.Count() != 0)
                    {
                        int fileTotal = fileList.Count();
                        // Sets the number of files per percent step. For example, 250 files gives
                        // 2, and each time fileIndex passes the threshold the percentage rises
                        // by one and the threshold moves up by 2. Below 100 files this is 0 and
                        // the branch below sets the value instead.
                        nextStepAt = fileTotal / 100;

                        foreach (var file in fileList)
                        {
                            var fileName = Path.GetFileName(file);

                            fileIndex = fileIndex + 1;
                            // The 10 ms pause per file sets the pace of the display. For example,
                            // 500 files take at least 5 seconds.
                            Thread.Sleep(10);

                            // Trace for 250 files: file 3 is past 2, so percent becomes 1 and the
                            // threshold 4; file 5 gives 2 and threshold 6, and so on. File 201
                            // reaches 100, and the percent != 100 guard holds it there. For 150
                            // files the step is 1, so percent is the file index minus one and
                            // reaches 100 at file 101.
                            if (fileIndex > nextStepAt)
                            {
                                if (stepStarted == 1)
                                {
                                    nextStepAt = stepSize + nextStepAt;
                                    if (percent != 100)
                                    {
                                        percent = percent + 1;
                                    }
                                }
                                else
                                {
                                    // The first crossing doubles the threshold and fixes the step
                                    // size. With fewer than 100 files both are 0, so every file
                                    // crosses, but the percent set here is then overwritten below.
                                    stepStarted = 1;
                                    percent = percent + 1;
                                    nextStepAt = nextStepAt + nextStepAt;
                                    stepSize = fileTotal / 100;
                                }
                            }

                            // With fewer than 100 files, each file adds 100 / fileTotal in integer
                            // steps. For example, 30 files add 3 each and end at 90, and 7 files
                            // add 14 each and end at 98. So the ring may not reach 100 until the
                            // completion handler sets it.
                            if (fileTotal < 100)
                            {
                                // fileTotal is at least 1 here because the empty list was handled at
                                // 366, so this division cannot divide by zero.
                                int perFileStep = 100 / fileTotal;
                                smallListPercent = smallListPercent + perFileStep;
                                percent = smallListPercent;
                            }
                            runningIndex++;
                            // Checked after the percent update but before the post, so the file
                            // being handled when cancellation arrives is not added. Setting
                            // e.Cancel makes e.Cancelled true in the completion handler, which
                            // then takes the skip or stop path.
                            if (prefetchwork.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }

                            // The arguments are matched by position: the total
                            // file count lands in fileTotal, the running index lands in filecount, and
                            // unusedSize goes into size. So the counter label shows the
                            // total from the first update onward.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new PrefetchScanFileCallback(AddPrefetchScanFile), fileTotal, file, fileName, percent, unusedPercent, runningIndex, unusedSize);
                        }
                    }
                    else
                    {
                        // The value only satisfies the delegate signature, because
                        // PrefetchScanEmpty ignores its argument.
                        int ignoredArg = 1;

                        tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new PrefetchScanEmptyCallback(PrefetchScanEmpty), ignoredArg);
                    }
                }
            }
            catch
            {

                // After a failure, files posted before it stay listed and counted. The completion
                // handler then treats the run as finished, not cancelled.
                int ignoredArg = 1;

                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new PrefetchScanEmptyCallback(PrefetchScanEmpty), ignoredArg);
            }
        }

        /// <summary>
        /// The parameter order must match the argument order in the BeginInvoke call, because the
        /// values are bound by position.
        /// </summary>
        private delegate void PrefetchScanFileCallback(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size);
        /// <summary>
        /// Runs on the UI thread once per posted file. It adds the full path to the list box, shows
        /// the bare name and adds the file's length to the byte total.
        /// </summary>
        void AddPrefetchScanFile(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size)
        {
            var fileName = Path.GetFileName(file);

            // The label always shows the total file count, not how far the scan has got.
            Prefetchfilecount.Content = fileTotal.ToString();

            maincircle.Value = percent;
            listBoxPrefetchresult.Items.Add(file);

            searchFileName.Text = fileName;

            double fileLength;
            // A file can be removed or become unreadable between listing and this call. Any
            // exception then counts that file as 0 bytes rather than stopping the updates.
            try
            {
                var info = new FileInfo(file);
                fileLength = info.Length;
            }
            catch
            {
                fileLength = 0;
            }
            var fileBytes = Convert.ToDouble(fileLength);
            // Prefetchtotmb holds a running byte total as text. The completion handler later
            // passes it to ToFileSize, so it must hold a number. Nothing shown here resets it to
            // "0" before a new prefetch scan.
            var totalBytes = Convert.ToDouble(Prefetchtotmb.Text) + fileBytes;
            Prefetchtotmb.Text = totalBytes.ToString();
        }
        private delegate void PrefetchScanEmptyCallback(int i);
        /// <summary>
        /// Does nothing. Posting it for an empty folder or a caught failure leaves every decision
        /// to the completion handler.
        /// </summary>
        void PrefetchScanEmpty(int i)
        {
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending, which DoWork checks once per file, so the
        /// scan stops after the current file. It throws InvalidOperationException if prefetchwork
        /// was not set to support cancellation.
        /// </summary>
        private void Prefetchskip_Click_1(object sender, RoutedEventArgs e)
        {
            prefetchskip1 = 1;
            prefetchwork.CancelAsync();
        }
    }
}
