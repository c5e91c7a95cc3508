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
        /// Runs on the worker thread and never touches controls directly. Each file found under
        /// windowsErrorReporting is posted to the UI thread with Dispatcher.BeginInvoke.
        /// </summary>
        private void ErrorReportingClean_DoWork(object? sender, DoWorkEventArgs e)
        {
            try
            {
             
                int ctk = 0;
                int ctk_2 = 0;
                int count = 0;
                int fxfix = 0;
                int fxfix_2 = 0;
                int increment = 0;
                int pro1 = 0;
                int imr1 = 0;
                int size = 0;

                if (Directory.Exists(windowsErrorReporting))
                {
                    // Builds the full recursive list up front, so the count and the loop both work
                    // on the same set of files.
                    IEnumerable<string> stock = ListFiles(windowsErrorReporting, "*.*");
                    if (stock.Count() != 0)
                    {
                   
                        int fileCount = stock.Count();

                        // imr1 is the file index at which the progress value next goes up. With
                        // 250 files it starts at 2.
                        imr1 = fileCount / 100;

                        // The Thread.Sleep(10) per file sets the pace, so a scan of N files takes
                        // at least N times 10 ms.
                        foreach (string file in stock)
                        {
                            string filename1 = Path.GetFileName(file);
                            ctk++;
                            Thread.Sleep(10);
                            // With 250 files, the first crossing at file 3 sets the step fxfix_2
                            // to 2 and the next threshold to 4. After that, every 2 files add 1 to
                            // ctk_2, and ctk_2 never goes past 100.
                            if (ctk > imr1)
                            {
                                if (fxfix == 1)
                                {
                                    imr1 = fxfix_2 + imr1;
                                    if (ctk_2 != 100)
                                    {
                                        ctk_2 = ctk_2 + 1;
                                    }
                                }
                                else
                                {
                                    fxfix = 1;
                                    ctk_2 = ctk_2 + 1;
                                    imr1 = imr1 + imr1;
                                    fxfix_2 = fileCount / 100;
                                }
                            }
                            // Below 100 files the per-file step replaces the threshold value. With
                            // 40 files each file adds 100/40 = 2, so progress ends at 80 instead
                            // of 100. fileCount is at least 1 here, so the division cannot be by
                            // zero.
                            if (fileCount < 100)
                            {
                               int zv= 100/fileCount;
                                increment = increment + zv;
                                ctk_2 = increment;
                            }

                            count++;
                         

                            // Cancellation is checked once per file, after the counters move. A
                            // skip stops the loop before that file is posted.
                            if (windowsErrorReportingwork.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                ErrorReportingWorkerClean1 workercall = new ErrorReportingWorkerClean1(ErrorReportingWorkerClean113);
                              

                                // The arguments are positional. The handler's first parameter i
                                // receives fileCount and its filecount parameter receives count,
                                // so the label shows the total found, not the running index.
                                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall, fileCount, file, filename1, ctk_2, pro1, count, size);
                            }
                        }

                 
                    }
                    else
                    {

                        // An empty folder posts to a handler with an empty body, so the UI is not
                        // changed here.
                        int i1 = 1;
                        ErrorReportingWorkerClean1demo workercall1 = new ErrorReportingWorkerClean1demo(ErrorReportingWorkerClean1demo1);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall1, i1);
                    }
                }
             
               
            }
            catch(Exception ex)
            {
                int i1 = 1;
                ErrorReportingWorkerClean1demo workercall = new ErrorReportingWorkerClean1demo(ErrorReportingWorkerClean1demo1);
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall, i1);
            }
        }

        /// <summary>
        /// Runs on the UI thread once for each file posted by ErrorReportingClean_DoWork.
        /// </summary>
        private void ErrorReportingWorkerClean113(int i, string file, string f1, int pro, int pro1, int filecount, double size)
        {

            string filename1 = Path.GetFileName(file);
            file.ToString();
            Errorfilecount.Content = (i).ToString();
            maincircle.Value = pro;
            listBoxerrorresult.Items.Add(file);
            searchFileName.Text = filename1;

            double total_size = 0;
            try
            {
                // The size is read now, at display time. A file that has gone away or cannot be
                // read counts as 0 bytes.
                total_size = new FileInfo(@file).Length;
            }
            catch(Exception ex)
            {
                total_size = 0d;
            }

            double allsizee = Convert.ToDouble(total_size) + Convert.ToDouble(Errortotmb.Text);
            Errortotmb.Text = allsizee.ToString();

        }

        private void ErrorReportingWorkerClean1demo1(int i)
        {

        }

        /// <summary>
        /// Sets the flag before asking the worker to stop. The loop only notices the request at its
        /// next file.
        /// </summary>
        private void Errorskip_Click_1(object sender, RoutedEventArgs e)
        {

            ErrorReportingskip1 = 1;
            windowsErrorReportingwork.CancelAsync();

        }


        /// <summary>
        /// Runs on the UI thread when the thumbnail scan ends, whether it finished, was skipped or
        /// failed.
        /// </summary>
        private void Thumbnailwork_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            ThumbnailFile.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#2A374B");

            if (!e.Cancelled)
            {
                if (Thumbnailfilecount.Content == "0")
                {
                    if (subscan == 1)
                    {

                        // Lists the folder again on the UI thread.
                        IEnumerable<string> stock = ListFiles(ThumbnailCache, "*.*");
                        if (stock.Count() != 0)
                        {
                            Thumbnailfilecount.Content = stock.Count();
                            Thumbnailskip1 = 0;
                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailtotfile.Content = stock.Count();
                            Thumbnailtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;

                            string t1 = Resources["lblresulttext"] as string;
                            string t2 = Resources["lblresulttext1"] as string;
                            thumbnialresult.Visibility = Visibility.Visible;
                            string sizess = ToFileSize(Convert.ToDouble(FilesSize(stock))).ToString();
                            thumbnialresult.SizeText = sizess.ToString();
                            thumbnialresult.Text = stock.Count().ToString() + " " + (string)t1 + sizess + " " + (string)t2;

                            Allcountscan = stock.Count();



                        }
                        else
                        {
                            thumbnialresult.Visibility = Visibility.Collapsed;

                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            // Nothing was found, so the step is marked as skipped and the stored
                            // totThumbnail value is reset to 0.
                            Thumbnailskip1 = 1;
                            Thumbnailfilecount.Content = "0";
                            ui8.DescriptionText = "";
                            int gg = 0;
                            RegistryManager.Delete("totThumbnail");
                            RegistryManager.Set("totThumbnail",gg);

                        }
                    }
                    else
                    {
                        // Same as the subscan branch above, except that SizeText also gets the
                        // btnoptimize8 text.
                        IEnumerable<string> stock = ListFiles(ThumbnailCache, "*.*");
                        if (stock.Count() != 0)
                        {
                            Thumbnailfilecount.Content = stock.Count();
                            Thumbnailskip1 = 0;
                            ThumbnailCircleload.Visibility = Visibility.Hidden;
                            Thumbnailtotfile.Content = stock.Count();
                            Thumbnailtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;

                            string t1 = Resources["lblresulttext"] as string;
                            string t2 = Resources["lblresulttext1"] as string;
                            string t3 = Resources["btnoptimize8"] as string;

                            thumbnialresult.Visibility = Visibility.Visible;
                            string sizess = ToFileSize(Convert.ToDouble(FilesSize(stock))).ToString();
                            thumbnialresult.SizeText = t3 + " " + "(" + stock.Count().ToString() + ")" + " " + sizess.ToString() ;
                            thumbnialresult.Text = stock.Count().ToString() + " " + (string)t1 + sizess + " " + (string)t2;
                            Allcountscan += stock.Count();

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
                            int gg = 0;
                            RegistryManager.Delete("totThumbnail");
                            RegistryManager.Set("totThumbnail", gg);

                        }


                    }

                }
                else
                {
                    // Files were counted while scanning. The summary uses the summed bytes in
                    // Thumbnailtotmb and the label count, and adds that count to Allcountscan.
                    Thumbnailskip1 = 0;
                    ThumbnailCircleload.Visibility = Visibility.Hidden;
                    Thumbnailtotfile.Content = Thumbnailfilecount.Content.ToString();
                    Thumbnailtotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    string t1 = Resources["lblresulttext"] as string;
                    string t2 = Resources["lblresulttext1"] as string;
                    string t3 = Resources["btnoptimize8"] as string;
                    thumbnialresult.Visibility = Visibility.Visible;
                    string sizess = ToFileSize(Convert.ToDouble(Thumbnailtotmb.Text)).ToString();
                    thumbnialresult.SizeText = t3 + " " + "(" + (Thumbnailfilecount.Content).ToString() + ")" + " " + sizess.ToString() ;
                    thumbnialresult.Text = Thumbnailfilecount.Content.ToString() + " " + (string)t1 + sizess + " " + (string)t2;

                    Allcountscan = Allcountscan + int.Parse(Thumbnailfilecount.Content.ToString());
                }


              
                // A full scan moves on to the completion worker. A subscan shows its own summary
                // here instead.
                if (subscan != 1)
                {
                    // A new BackgroundWorker is never busy, so this check always passes, and the
                    // handlers are attached to this instance only.
                    Completework = new BackgroundWorker();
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
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        string t2_1s = Resources["txtitems"] as string;
                        string t2_1 = Resources["btnscannSummary"] as string;
                        status.Text = t2_1;
                        totitem.Text = Thumbnailfilecount.Content.ToString() + " " + t2_1s;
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
        /// Thumbnail version of ErrorReportingClean_DoWork, with the same progress math. With 250
        /// files progress goes up 1 every 2 files, and with 40 files it goes up 2 per file.
        /// </summary>
        private void Thumbnailwork_DoWork(object? sender, DoWorkEventArgs e)
        {

            try
            {
                int ctk = 0;
                int ctk_2 = 0;
                int imr1 = 0;
                int pro1 = 0;
                int size = 0;
                int increment = 0;
                int count = 0;
                int fxfix = 0;
                int fxfix_2 = 0;

                if (Directory.Exists(ThumbnailCache))
                {
                    IEnumerable<string> stock = ListFiles(ThumbnailCache, "*.*");
                    if (stock.Count() != 0)
                    {
                        int fileCount = stock.Count();
                        imr1 = fileCount / 100;

                        foreach (string file in stock)
                        {
                            string filename1 = Path.GetFileName(file);
                            ctk++;
                            // Throttles the scan to at least 10 ms per file so the progress
                            // updates stay visible.
                            Thread.Sleep(10);
                            if (ctk > imr1)
                            {
                                if (fxfix == 1)
                                {
                                    imr1 = fxfix_2 + imr1;
                                    if (ctk_2 != 100)
                                    {
                                        ctk_2 = ctk_2 + 1;
                                    }
                                }
                                else
                                {
                                    fxfix = 1;
                                    ctk_2 = ctk_2 + 1;
                                    imr1 = imr1 + imr1;
                                    fxfix_2 = fileCount / 100;
                                }
                            }
                            if (fileCount < 100)
                            {
                                int zv = 100/fileCount;
                                increment = increment + zv;
                                ctk_2 = increment;
                            }

                            count++;
                           

                            if (Thumbnailwork.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {

                                ThumbnailworkDelegatedelegate workercall = new ThumbnailworkDelegatedelegate(ThumbnailworkDelegateLabel21);

                                // The arguments are positional here too. The handler's i receives
                                // fileCount and its filecount receives count.
                                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall, fileCount, file, ctk_2, pro1, count, size);

                            }
                        }
                    }
                    else
                    {
                        int i1 = 1;
                        Thumbnailworkdemo workercall1 = new Thumbnailworkdemo(Thumbnailworkdemo1);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall1, i1);
                    }
                }
                else
                {
                    int i1 = 1;
                    Thumbnailworkdemo workercall1 = new Thumbnailworkdemo(Thumbnailworkdemo1);
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall1, i1);
                }

            }
            catch(Exception ew)
            {
                // The exception path posts 3 instead of 1, but the handler body is empty, so the
                // value has no effect.
                int i1 = 3;
                Thumbnailworkdemo workercall = new Thumbnailworkdemo(Thumbnailworkdemo1);
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall, i1);
            }

        }

        private void ThumbnailworkDelegateLabel21(int i, string file, int pro, int pro1, int filecount, double size)
        {

            string filename1 = Path.GetFileName(file);
            file.ToString();
            Thumbnailfilecount.Content = (i).ToString();
            maincircle.Value = pro;
            listBoxthumbnialresult.Items.Add(file);
            searchFileName.Text = filename1;

            double total_size = 0;
            try
            {
                // A file removed between listing and display counts as 0 bytes.
                total_size = new FileInfo(@file).Length;
            }
            catch (Exception ex)
            {
                total_size = 0d;
            }

            // The running byte total is kept as text in Thumbnailtotmb. RunWorkerCompleted reads
            // it back later.
            double allsizee = Convert.ToDouble(total_size) + Convert.ToDouble(Thumbnailtotmb.Text);
            Thumbnailtotmb.Text = allsizee.ToString();

        }

        private void Thumbnailworkdemo1(int i)
        {

        }
        private void Thumbnailskip_Click_1(object sender, RoutedEventArgs e)
        {
            Thumbnailskip1 = 1;
            Thumbnailwork.CancelAsync();
        }


        /// <summary>
        /// Adds up all eight category labels, so each label must hold integer text, or int.Parse
        /// throws. A skipped step shows "0".
        /// </summary>
        private void Completework_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {

            if (!e.Cancelled)
            {
                // The value is deleted before it is set, so "off" replaces any earlier value.
                if (RegistryManager.GetString("ScanCheck", null) != null)
                {
                    RegistryManager.Delete("ScanCheck");
                }
                RegistryManager.Set("ScanCheck","off");

                int a = int.Parse(tempfilecount.Content.ToString()) + int.Parse(Cachefilecount.Content.ToString())
            + int.Parse(Searchfilecount.Content.ToString()) + int.Parse(Logfilecount.Content.ToString()) + int.Parse(Prefetchfilecount.Content.ToString()) + int.Parse(Recentfilecount.Content.ToString()) + int.Parse(Errorfilecount.Content.ToString()) + int.Parse(Thumbnailfilecount.Content.ToString());
                if (a == 0)
                {
                    notfix.Visibility = Visibility.Visible;
                    totitem1.Text = "";
                }
                else
                {
                    string t2 = Resources["txtitems"] as string;
                    string totscann = a.ToString() + " " + t2;
                    totitem.Text = a.ToString() + " " + t2;

                    // The popup appears only when optimizescan is stored as exactly "1".
                    if (RegistryManager.GetString("optimizescan", null) == "1")
                    {
                        Notificationpopup Notify = new Notificationpopup(totscann.ToString());
                        Notify.Show();
                    }
                }
            }
        }





        /// <summary>
        /// Does no work of its own. It only queues the summary update on the UI thread.
        /// </summary>
        private void Completework_DoWork(object? sender, DoWorkEventArgs e)
        {

            try
            {

                int i1 = 1;
                Completeworkdemo workercall = new Completeworkdemo(Completeworkdemo1);

                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, workercall, i1);
            }
            catch
            {

            }




        }

        /// <summary>
        /// Forces the progress ring to 100 because the below-100-files step can stop short of it.
        /// </summary>
        private void Completeworkdemo1(int i)
        {

            maincircle.Value = 100;
            string t2 = Resources["btnscannSummary"] as string;
            status.Text = t2;
            Summarypanel.Visibility = Visibility.Visible;
        }

    }
}
