/*
 * Scans two folders, the Windows error-reporting folder and the thumbnail cache, on
 * BackgroundWorker threads and fills the main window with what it finds. Each DoWork loop walks
 * the folder's files, computes a progress percentage and posts one dispatcher call per file. That
 * call adds the path to a list box, updates the count label and the main progress circle, and adds
 * the file's byte length to a running total kept as text in a control. A skip button requests
 * cancellation, which the loops check between files. When the thumbnail scan completes, a full
 * scan starts a short worker that posts the summary view, and that worker's completion adds up the
 * per-category counts read back from their labels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Shell;
using System.ComponentModel;
using Microsoft.Win32;
using cleaner.Helpers;
using System.Windows.Threading;
using System.Text.Json;
using System.Management;
using Process = System.Diagnostics.Process;


namespace zenteVo
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs on the worker thread and touches no control itself; every UI change goes through
        /// Dispatcher.BeginInvoke. If the folder does not exist, nothing is posted and the worker
        /// simply completes.
        /// </summary>
        private void ErrorReportingClean_DoWork(object? sender, DoWorkEventArgs e)
        {
            try
            {
             
                int fileIndex = 0;
                int percent = 0;
                int runningIndex = 0;
                // stepStarted switches from 0 to 1 at the first threshold crossing. Before that,
                // nextStepAt holds the first threshold; after it, stepSize is added to move the
                // threshold forward.
                int stepStarted = 0;
                int stepSize = 0;
                int smallListPercent = 0;
                int pro1 = 0;
                int nextStepAt = 0;
                int size = 0;

                if (Directory.Exists(windowsErrorReporting))
                {
                    IEnumerable<string> reportFiles = ListFiles(windowsErrorReporting, "*.*");
                    // An empty folder posts the empty callback instead. That callback changes
                    // nothing, so the count label keeps whatever it showed before.
                    if (reportFiles.Count() != 0)
                    {
                   
                        int fileCount = reportFiles.Count();

                        // nextStepAt is the file index at which the progress value next goes up. With
                        // 250 files it starts at 2.
                        nextStepAt = fileCount / 100;

                        foreach (string file in reportFiles)
                        {
                            string fileName = Path.GetFileName(file);
                            fileIndex++;
                            // The 10 ms pause is per file, so 250 files take at least 2.5 seconds
                            // to walk.
                            Thread.Sleep(10);
                            // With 250 files, the first crossing at file 3 sets the step stepSize
                            // to 2 and the next threshold to 4. After that, every 2 files add 1 to
                            // percent, and percent never goes past 100.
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
                                    stepStarted = 1;
                                    percent = percent + 1;
                                    nextStepAt = nextStepAt + nextStepAt;
                                    stepSize = fileCount / 100;
                                }
                            }
                            // Below 100 files, the percentage computed above is replaced. Each
                            // file adds 100/fileCount with integer division, so with 30 files the
                            // step is 3 and the last file shows 90, and with 7 files the step is
                            // 14 and the end is 98. fileCount is at least 1 here because of the
                            // earlier check, so the division cannot be by zero.
                            if (fileCount < 100)
                            {
                               int perFileStep= 100/fileCount;
                                smallListPercent = smallListPercent + perFileStep;
                                percent = smallListPercent;
                            }

                            runningIndex++;
                         

                            // Cancellation is checked once per file, after the pause, so a skip
                            // stops the loop before the next post. Files already posted still
                            // reach the list.
                            if (windowsErrorReportingwork.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                ErrorReportScanFileCallback fileCallback = new ErrorReportScanFileCallback(AddErrorReportScanFile);
                              

                                // The arguments are positional. The handler's first parameter fileTotal
                                // receives fileCount and its filecount parameter receives runningIndex,
                                // so the label shows the total found, not the running index.
                                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, fileCallback, fileCount, file, fileName, percent, pro1, runningIndex, size);
                            }
                        }

                 
                    }
                    else
                    {

                        int ignoredArg = 1;
                        ErrorReportScanEmptyCallback emptyCallback = new ErrorReportScanEmptyCallback(ErrorReportScanEmpty);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                    }
                }
             
               
            }
            catch(Exception ex)
            {
                int ignoredArg = 1;
                ErrorReportScanEmptyCallback emptyCallback = new ErrorReportScanEmptyCallback(ErrorReportScanEmpty);
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
            }
        }

        /// <summary>
        /// Runs on the UI thread once per posted file. All posts use the same priority, so calls
        /// arrive in the order the files were walked.
        /// </summary>
        private void AddErrorReportScanFile(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size)
        {

            string fileName = Path.GetFileName(file);
            file.ToString();
            // The label receives the total number of files found, so it shows the same value on
            // every call while only the list grows.
            Errorfilecount.Content = (fileTotal).ToString();
            maincircle.Value = percent;
            listBoxerrorresult.Items.Add(file);
            searchFileName.Text = fileName;

            double fileLength = 0;
            try
            {
                // The size is read when this handler runs, which can be after the file was found.
                // A file removed in between throws, and the error is caught and counted as 0
                // bytes.
                fileLength = new FileInfo(@file).Length;
            }
            catch(Exception ex)
            {
                fileLength = 0d;
            }

            double totalBytes = Convert.ToDouble(fileLength) + Convert.ToDouble(Errortotmb.Text);
            Errortotmb.Text = totalBytes.ToString();

        }

        /// <summary>
        /// Ignores its argument and changes no control, so the empty and failure paths leave the
        /// view as it was.
        /// </summary>
        private void ErrorReportScanEmpty(int i)
        {

        }

        /// <summary>
        /// Sets the skip flag before asking the worker to stop. The loop sees CancellationPending
        /// at its next file and marks the run cancelled, which sends the completed handler into its
        /// cancelled branch.
        /// </summary>
        private void Errorskip_Click_1(object sender, RoutedEventArgs e)
        {

            ErrorReportingskip1 = 1;
            windowsErrorReportingwork.CancelAsync();

        }


        /// <summary>
        /// Runs on the UI thread after Thumbnailwork ends. If the count label still reads "0", no
        /// file handler changed it, so the folder is listed again here; otherwise the totals
        /// gathered per file are used.
        /// </summary>
        private void Thumbnailwork_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            ThumbnailFile.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#2A374B");

            if (!e.Cancelled)
            {
                if (Thumbnailfilecount.Content == "0")
                {
                    // subscan 1 means only this category is being scanned. In that case
                    // Allcountscan is set to this count, while the full-scan branch below adds to
                    // it.
                    if (subscan == 1)
                    {

                        // Lists the folder again on the UI thread.
                        IEnumerable<string> thumbnailFiles = ListFiles(ThumbnailCache, "*.*");
                        if (thumbnailFiles.Count() != 0)
                        {
                            Thumbnailfilecount.Content = thumbnailFiles.Count();
                            Thumbnailskip1 = 0;
                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailtotfile.Content = thumbnailFiles.Count();
                            Thumbnailtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;

                            string foundText = Resources["lblresulttext"] as string;
                            string diskSpaceText = Resources["lblresulttext1"] as string;
                            thumbnialresult.Visibility = Visibility.Visible;
                            // No per-file byte total was gathered on this path, so the size is
                            // computed from the freshly listed files and then formatted.
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(thumbnailFiles))).ToString();
                            thumbnialresult.SizeText = sizeText.ToString();
                            thumbnialresult.Text = thumbnailFiles.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;

                            Allcountscan = thumbnailFiles.Count();



                        }
                        else
                        {
                            thumbnialresult.Visibility = Visibility.Collapsed;

                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // An empty folder also sets Thumbnailskip1 to 1, so the same flag
                            // marks both a skipped step and an empty one.
                            Thumbnailskip1 = 1;
                            Thumbnailfilecount.Content = "0";
                            ui8.DescriptionText = "";
                            int resetTotal = 0;
                            // The stored total is deleted and then written again as 0, so the
                            // registry value starts fresh.
                            RegistryManager.Delete("totThumbnail");
                            RegistryManager.Set("totThumbnail",resetTotal);

                        }
                    }
                    else
                    {
                        IEnumerable<string> thumbnailFiles = ListFiles(ThumbnailCache, "*.*");
                        if (thumbnailFiles.Count() != 0)
                        {
                            Thumbnailfilecount.Content = thumbnailFiles.Count();
                            Thumbnailskip1 = 0;
                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailtotfile.Content = thumbnailFiles.Count();
                            Thumbnailtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;

                            string foundText = Resources["lblresulttext"] as string;
                            string diskSpaceText = Resources["lblresulttext1"] as string;
                            string categoryName = Resources["btnoptimize8"] as string;

                            thumbnialresult.Visibility = Visibility.Visible;
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(thumbnailFiles))).ToString();
                            thumbnialresult.SizeText = categoryName + " " + "(" + thumbnailFiles.Count().ToString() + ")" + " " + sizeText.ToString() ;
                            thumbnialresult.Text = thumbnailFiles.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                            // In a full scan the counts of earlier categories are already in
                            // Allcountscan, so this count is added to them.
                            Allcountscan += thumbnailFiles.Count();

                        }
                        else
                        {
                            thumbnialresult.Visibility = Visibility.Collapsed;

                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            Thumbnailskip1 = 1;
                            Thumbnailfilecount.Content = "0";
                            ui8.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("totThumbnail");
                            RegistryManager.Set("totThumbnail", resetTotal);

                        }


                    }

                }
                else
                {
                    // Here the file handlers ran, so the count label and the byte total in
                    // Thumbnailtotmb are reused instead of listing the folder again.
                    Thumbnailskip1 = 0;
                    ThumbnailCircleload.Visibility = Visibility.Hidden;
                    Thumbnailtotfile.Content = Thumbnailfilecount.Content.ToString();
                    Thumbnailtotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    string foundText = Resources["lblresulttext"] as string;
                    string diskSpaceText = Resources["lblresulttext1"] as string;
                    string categoryName = Resources["btnoptimize8"] as string;
                    thumbnialresult.Visibility = Visibility.Visible;
                    string sizeText = ToFileSize(Convert.ToDouble(Thumbnailtotmb.Text)).ToString();
                    thumbnialresult.SizeText = categoryName + " " + "(" + (Thumbnailfilecount.Content).ToString() + ")" + " " + sizeText.ToString() ;
                    thumbnialresult.Text = Thumbnailfilecount.Content.ToString() + " " + foundText + sizeText + " " + diskSpaceText;

                    // int.Parse needs the label to hold plain integer text, which
                    // AddThumbnailScanFile writes with ToString.
                    Allcountscan = Allcountscan + int.Parse(Thumbnailfilecount.Content.ToString());
                }


              
                // In a full scan the summary is built through a new worker. In a single scan it is
                // shown directly in the branch below.
                if (subscan != 1)
                {
                    Completework = new BackgroundWorker();
                    // A newly created BackgroundWorker is never busy, so this check passes every
                    // time and the worker starts.
                    if (!Completework.IsBusy)
                    {
                        Completework.DoWork += new DoWorkEventHandler(Completework_DoWork);
                        Completework.RunWorkerCompleted += Completework_RunWorkerCompleted;
                        Completework.WorkerSupportsCancellation = true;
                        Completework.RunWorkerAsync();
                    }
                }
                else
                {
                    if (Thumbnailfilecount.Content == "0")
                    {
                        // With a zero count, the single scan ends the same way as a scan that
                        // found nothing.
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        string itemsText = Resources["txtitems"] as string;
                        string summaryText = Resources["btnscannSummary"] as string;
                        status.Text = summaryText;
                        totitem.Text = Thumbnailfilecount.Content.ToString() + " " + itemsText;
                        Summarypanel.Visibility = Visibility.Visible;

                    }
                }
            }
            else
            {
                // When scanstop is 1 the whole scan was stopped, so no summary worker is started.
                // A skip of this step alone still moves on to the summary, or in a single scan
                // ends it as with nothing found.
                if (scanstop == 1)
                {
                    ThumbnailCircleload.Visibility = Visibility.Hidden;
                    Thumbnailfilecount.Content = "0";
                }
                else
                {
                    thumbnialresult.Visibility = Visibility.Collapsed;
                    ThumbnailSkip.Visibility = Visibility.Visible;
                    ThumbnailCircleload.Visibility = Visibility.Hidden;
                    Thumbnailfilecount.Content = "0";
                    if (subscan == 1)
                    {
                        nothingfound(Visibility.Collapsed);
                        return;
                    }
                    Completework = new BackgroundWorker();
                    if (!Completework.IsBusy)
                    {
                        Completework.DoWork += new DoWorkEventHandler(Completework_DoWork);
                        Completework.RunWorkerCompleted += Completework_RunWorkerCompleted;
                        Completework.WorkerSupportsCancellation = true;
                        Completework.RunWorkerAsync();
                    }
                }
            }



        }

        /// <summary>
        /// Mirrors the error-report loop, with the same percentage rules and the same per-file
        /// posting. Unlike that loop, a missing folder here also posts the empty callback, and the
        /// failure path passes 3, which ThumbnailScanEmpty ignores.
        /// </summary>
        private void Thumbnailwork_DoWork(object? sender, DoWorkEventArgs e)
        {

            try
            {
                int fileIndex = 0;
                int percent = 0;
                int nextStepAt = 0;
                int pro1 = 0;
                int size = 0;
                int smallListPercent = 0;
                int runningIndex = 0;
                int stepStarted = 0;
                int stepSize = 0;

                if (Directory.Exists(ThumbnailCache))
                {
                    IEnumerable<string> thumbnailFiles = ListFiles(ThumbnailCache, "*.*");
                    if (thumbnailFiles.Count() != 0)
                    {
                        int fileCount = thumbnailFiles.Count();
                        nextStepAt = fileCount / 100;

                        foreach (string file in thumbnailFiles)
                        {
                            string fileName = Path.GetFileName(file);
                            fileIndex++;
                            Thread.Sleep(10);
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
                                    stepStarted = 1;
                                    percent = percent + 1;
                                    nextStepAt = nextStepAt + nextStepAt;
                                    stepSize = fileCount / 100;
                                }
                            }
                            // Below 100 files, each file adds 100/fileCount. With 40 files the
                            // step is 2, so the last file shows 80.
                            if (fileCount < 100)
                            {
                                int perFileStep = 100/fileCount;
                                smallListPercent = smallListPercent + perFileStep;
                                percent = smallListPercent;
                            }

                            runningIndex++;
                           

                            // A skip is noticed between files. Files already posted still appear
                            // in the list and are counted in the byte total.
                            if (Thumbnailwork.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {

                                ThumbnailScanFileCallback fileCallback = new ThumbnailScanFileCallback(AddThumbnailScanFile);

                                // The arguments are positional here too. The handler's fileTotal receives
                                // fileCount and its filecount receives runningIndex.
                                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, fileCallback, fileCount, file, percent, pro1, runningIndex, size);

                            }
                        }
                    }
                    else
                    {
                        int ignoredArg = 1;
                        ThumbnailScanEmptyCallback emptyCallback = new ThumbnailScanEmptyCallback(ThumbnailScanEmpty);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                    }
                }
                else
                {
                    int ignoredArg = 1;
                    ThumbnailScanEmptyCallback emptyCallback = new ThumbnailScanEmptyCallback(ThumbnailScanEmpty);
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
                }

            }
            catch(Exception ew)
            {
                int ignoredArg = 3;
                ThumbnailScanEmptyCallback emptyCallback = new ThumbnailScanEmptyCallback(ThumbnailScanEmpty);
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, emptyCallback, ignoredArg);
            }

        }

        /// <summary>
        /// UI-thread counterpart of AddErrorReportScanFile for thumbnails. The completed handler
        /// later reads the count label and the byte total it writes.
        /// </summary>
        private void AddThumbnailScanFile(int fileTotal, string file, int percent, int pro1, int filecount, double size)
        {

            string fileName = Path.GetFileName(file);
            file.ToString();
            Thumbnailfilecount.Content = (fileTotal).ToString();
            maincircle.Value = percent;
            listBoxthumbnialresult.Items.Add(file);
            searchFileName.Text = fileName;

            double fileLength = 0;
            try
            {
                // A file that vanished or cannot be read counts as 0 bytes rather than stopping
                // the scan.
                fileLength = new FileInfo(@file).Length;
            }
            catch (Exception ex)
            {
                fileLength = 0d;
            }

            // Thumbnailtotmb.Text carries the byte sum that the completed handler formats with
            // ToFileSize. It must parse as a number because this line is outside the try.
            double totalBytes = Convert.ToDouble(fileLength) + Convert.ToDouble(Thumbnailtotmb.Text);
            Thumbnailtotmb.Text = totalBytes.ToString();

        }

        private void ThumbnailScanEmpty(int i)
        {

        }
        private void Thumbnailskip_Click_1(object sender, RoutedEventArgs e)
        {
            // The flag is set first; the cancelled completion path then shows the skip marker or,
            // if scanstop is 1, treats the scan as stopped.
            Thumbnailskip1 = 1;
            Thumbnailwork.CancelAsync();
        }


        /// <summary>
        /// Runs after Completework ends. It records the scan state in the registry and totals the
        /// eight category labels.
        /// </summary>
        private void Completework_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {

            if (!e.Cancelled)
            {
                // The key is deleted only when a string value exists, and it is then always
                // written as "off".
                if (RegistryManager.GetString("ScanCheck", null) != null)
                {
                    RegistryManager.Delete("ScanCheck");
                }
                RegistryManager.Set("ScanCheck","off");

                // Every one of the eight count labels must hold integer text, or int.Parse throws
                // here. Skipped and empty steps leave "0". For example, 12 temp files, 3 logs and
                // 40 thumbnails with the rest at 0 give 55.
                int foundTotal = int.Parse(tempfilecount.Content.ToString()) + int.Parse(Cachefilecount.Content.ToString())
            + int.Parse(Searchfilecount.Content.ToString()) + int.Parse(Logfilecount.Content.ToString()) + int.Parse(Prefetchfilecount.Content.ToString()) + int.Parse(Recentfilecount.Content.ToString()) + int.Parse(Errorfilecount.Content.ToString()) + int.Parse(Thumbnailfilecount.Content.ToString());
                // A zero total shows the nothing-to-fix marker and clears the second item line.
                if (foundTotal == 0)
                {
                    notfix.Visibility = Visibility.Visible;
                    totitem1.Text = "";
                }
                else
                {
                    string itemsText = Resources["txtitems"] as string;
                    string totalText = foundTotal.ToString() + " " + itemsText;
                    totitem.Text = foundTotal.ToString() + " " + itemsText;

                    // The popup appears only when the optimizescan registry string is exactly "1".
                    // It shows the total followed by the txtitems resource text, such as 55 and
                    // that word.
                    if (RegistryManager.GetString("optimizescan", null) == "1")
                    {
                        Notificationpopup notifyPopup = new Notificationpopup(totalText.ToString());
                        notifyPopup.Show();
                    }
                }
            }
        }





        /// <summary>
        /// Only posts ShowScanSummary to the UI thread and returns, so the worker finishes at once.
        /// The empty catch swallows any error, so RunWorkerCompleted receives no error from this
        /// method.
        /// </summary>
        private void Completework_DoWork(object? sender, DoWorkEventArgs e)
        {

            try
            {

                int ignoredArg = 1;
                ScanSummaryCallback summaryCallback = new ScanSummaryCallback(ShowScanSummary);

                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, summaryCallback, ignoredArg);
            }
            catch
            {

            }




        }

        /// <summary>
        /// Ignores its argument and shows the end view of a full scan. The item count in totitem is
        /// written separately by Completework_RunWorkerCompleted.
        /// </summary>
        private void ShowScanSummary(int i)
        {

            maincircle.Value = 100;
            string summaryText = Resources["btnscannSummary"] as string;
            status.Text = summaryText;
            Summarypanel.Visibility = Visibility.Visible;
        }

    }
}
