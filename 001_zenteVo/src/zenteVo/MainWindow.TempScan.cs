/*
 * Scans the folder at temp_file_path on a BackgroundWorker and shows its files and total size in
 * the temp-file row, then hands control to the next scan. tempWorkerClean_DoWork lists the files
 * off the UI thread and posts one AddTempScanFile call per file through the dispatcher, with a
 * progress percent. AddTempScanFile adds the file to the list, shows the count and adds the file's
 * length to a running byte total kept in temptotmb.Text. tempWorkerClean_RunWorkerCompleted reads
 * that total and the count label to build the result text, or handles a skip or a stop. Unless
 * subscan is 1, it then reads the File* registry flags and starts the first enabled scan in a
 * fixed order, or the completion worker if none is enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using cleaner.Helpers;
using System.Windows.Shapes;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;
using System.ServiceProcess;
using Microsoft.Win32.TaskScheduler;
using System.Text;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Data.SQLite;
using System.Management;
using Forms = System.Windows.Forms;
using System.IO.Compression;
using System.Net.Mail;
using System.ComponentModel;
using System.Threading;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Linq;
using Microsoft.Toolkit.Uwp.Notifications;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.ComponentModel.Design.Serialization;
using System.Text.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using System.Net.NetworkInformation;
using System.Net;
using static System.Net.WebRequestMethods;
using System.Runtime.ConstrainedExecution;
namespace zenteVo
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Temp Files
        /// <summary>
        /// Touches controls directly, so it has to run on the UI thread. There are three outcomes:
        /// a normal finish, a cancel with scanstop set to 1 (a full stop), and a cancel without it
        /// (a skip). The shared fields it writes are tempskip1, set to 1 when nothing was found and
        /// 0 otherwise, Allcountscan, which gathers file counts across the scans, and scantype,
        /// which marks the scan started next.
        /// </summary>
        private void tempWorkerClean_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The row's background goes back to the idle colour whatever the outcome, including a
            // cancel.
            tempback.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            // Cancelled is true only when DoWork set e.Cancel after seeing CancellationPending, so
            // any other exit, including an empty folder, takes this branch.
            if (!e.Cancelled)
            {
                string countText = tempfilecount.Content.ToString();
                // This compares the label's content with the literal "0". In this branch the
                // folder is listed again here on the UI thread, and the result is rebuilt from
                // that listing rather than from the running totals that AddTempScanFile built up.
                if (tempfilecount.Content == "0")
                {

                    // When subscan is 1 only the temp-file scan was run, so Allcountscan is
                    // replaced rather than added to, and no later scan is chained.
                    if (subscan == 1)
                    {
                        // A second listing is made here because the label claims no files, which
                        // would also be the case if DoWork's posted updates never changed it.
                        IEnumerable<string> list = ListFiles(temp_file_path, "*.*");
                        if (list.Count() != 0)
                        {
                            // The count is stored as an int here and turned back into a string and
                            // parsed a few lines below for Allcountscan.
                            tempfilecount.Content = list.Count();
                            tempCircleload.Visibility = Visibility.Hidden;
                            temptotfile.Content = list.Count();
                            temptotfile.Visibility = Visibility.Visible;
                            // The ring is forced to 100 on completion because the integer progress
                            // steps in DoWork can stop short of it.
                            maincircle.Value = 100;
                            // A tempskip1 of 0 records that this row has results; the empty
                            // branches below set it to 1.
                            tempskip1 = 0;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            tempresult.Visibility = Visibility.Visible;
                            // FilesSize returns the byte total of the listed files, and ToFileSize
                            // formats that total as readable text. The same text fills both the
                            // size label and the sentence below.
                            string sizeText = (ToFileSize(Convert.ToDouble(FilesSize(list)))).ToString();
                            tempresult.SizeText = sizeText.ToString();
                            // The sentence is built as count, space, lblresulttext, size, space,
                            // lblresulttext1. With 12 files and a formatted size S it reads "12 "
                            // + lblresulttext + S + " " + lblresulttext1.
                            tempresult.Text = list.Count().ToString() + " " + lblresulttext + sizeText + " " + lblresulttext1;
                            Allcountscan = int.Parse((tempfilecount.Content).ToString());
                        }
                        else
                        {
                            // Nothing was found in the folder: the result text is hidden and the
                            // OK mark is shown instead.
                            tempresult.Visibility = Visibility.Collapsed;
                            tempCircleload.Visibility = Visibility.Hidden;
                            tempok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            tempskip1 = 1;
                            tempfilecount.Content = "0";
                            ui1.DescriptionText = "";
                            // The stored tottemp value is deleted and then written back as 0, so a
                            // later read sees 0 rather than a count from an earlier run.
                            int resetTotal = 0;
                            RegistryManager.Delete("tottemp");
                            RegistryManager.Set("tottemp", resetTotal);
                        }
                    }
                    else
                    {
                        // This is the chained form of the same rebuild. It differs from the
                        // single-scan branch above only in how the size label is built and in
                        // adding to Allcountscan rather than replacing it.
                        IEnumerable<string> list = ListFiles(temp_file_path, "*.*");
                        if (list.Count() != 0)
                        {
                            tempfilecount.Content = list.Count();
                            tempCircleload.Visibility = Visibility.Hidden;
                            temptotfile.Content = list.Count();
                            temptotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            tempskip1 = 0;
                            string lblresulttext = Resources["lblresulttext"] as string;
                            string lblresulttext1 = Resources["lblresulttext1"] as string;
                            string btnoptimize1 = Resources["btnoptimize1"] as string;
                            tempresult.Visibility = Visibility.Visible;
                            string sizeText = (ToFileSize(Convert.ToDouble(FilesSize(list)))).ToString();
                            // In the chained scan the size label also carries the btnoptimize1
                            // text and the count, for example btnoptimize1 + " (12) " + S.
                            tempresult.SizeText = btnoptimize1 + " (" + list.Count().ToString() + ") " + sizeText.ToString();
                            tempresult.Text = list.Count().ToString() + " " + lblresulttext + sizeText + " " + lblresulttext1;
                            // Allcountscan adds up over the chained scans, so each scan's count is
                            // added on top of the ones before it.
                            Allcountscan += int.Parse((tempfilecount.Content).ToString());

                        }
                        else
                        {
                            // These are the same empty-folder steps as in the single-scan branch,
                            // including the reset of tottemp to 0.
                            tempresult.Visibility = Visibility.Collapsed;
                            tempCircleload.Visibility = Visibility.Hidden;
                            tempok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            tempskip1 = 1;
                            tempfilecount.Content = "0";
                            ui1.DescriptionText = "";
                            int resetTotal = 0;
                            RegistryManager.Delete("tottemp");
                            RegistryManager.Set("tottemp", resetTotal);
                        }
                    }

                }
                else
                {
                    // The label is not "0", so the figures gathered during the scan are used: the
                    // count label for the number of files and temptotmb.Text for the bytes.
                    tempCircleload.Visibility = Visibility.Hidden;
                    temptotfile.Content = tempfilecount.Content.ToString();
                    temptotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    tempskip1 = 0;
                    string lblresulttext = Resources["lblresulttext"] as string;
                    string lblresulttext1 = Resources["lblresulttext1"] as string;
                    string btnoptimize1 = Resources["btnoptimize1"] as string;
                    tempresult.Visibility = Visibility.Visible;
                    string sizeText = (ToFileSize(Convert.ToDouble(temptotmb.Text))).ToString();
                    tempresult.SizeText = btnoptimize1 + " ("
                        + tempfilecount.Content.ToString() + ") "
                        + sizeText.ToString();
                    tempresult.Text = tempfilecount.Content.ToString() + " "
                        + lblresulttext + sizeText + " "
                        + lblresulttext1;
                    // Unlike the single-scan branch, this path always adds to Allcountscan, even
                    // when subscan is 1.
                    Allcountscan += int.Parse((tempfilecount.Content).ToString());
                }
                // The chain to the next scan runs only when more than one scan was requested. The
                // registry flags below are checked in a fixed order, and only the first one that
                // equals "1" is started.
                if (subscan != 1)
                {
                    //下一个扫描
                    string fileCache = RegistryManager.GetString("FileCache");
                    // Each flag is compared with the string "1". Any other value, including a
                    // missing one, leaves that scan out.
                    string fileSearch = RegistryManager.GetString("FileSearch");
                    string fileLog = RegistryManager.GetString("FileLog");
                    string filePrefetch = RegistryManager.GetString("FilePrefetch");
                    string fileRecent = RegistryManager.GetString("FileRecent");
                    string fileError = RegistryManager.GetString("FileError");
                    string fileThumb = RegistryManager.GetString("FileThumb");
                    // Each branch has the same steps: set scantype, reset that row's count and
                    // size to "0", mark the row as busy, reset the main ring, show the scan's
                    // caption, attach the handlers and start the worker.
                    if (fileCache == "1")
                    {
                        //Cache
                        Cachework = new System.ComponentModel.BackgroundWorker();
                        // A new worker is created just above, so the handlers are attached once to
                        // a fresh instance, and events from an earlier worker cannot reach this
                        // run.
                        if (!Cachework.IsBusy)
                        {
                            // scantype numbers the scans in chain order: 2 cache, 3 search
                            // history, 4 log, 5 prefetch, 6 recent, 7 error reporting, 8
                            // thumbnails.
                            scantype = 2;
                            Cachefilecount.Content = "0";
                            Cachetotmb.Text = "0";
                            cache.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            CacheCircleload.Visibility = Visibility.Visible;
                            Cacheskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            // The caption resources lblserchtype1 to lblserchtype7 follow the same
                            // order as scantype 2 to 8.
                            string scanTypeText = (string)Resources["lblserchtype1"];
                            searchFiletype.Text = scanTypeText;
                            // Handlers are attached before RunWorkerAsync so that none of the
                            // worker's events can be missed.
                            Cachework.DoWork += Cachework_DoWork;
                            Cachework.RunWorkerCompleted += Cachework_RunWorkerCompleted;
                            // WorkerSupportsCancellation has to be true before a skip or stop
                            // calls CancelAsync on this worker, because CancelAsync throws
                            // otherwise.
                            Cachework.WorkerSupportsCancellation = true;
                            Cachework.RunWorkerAsync();
                        }
                    }
                    else if (fileSearch == "1")
                    {
                        //SearchHistory
                        SearchHistorywork = new System.ComponentModel.BackgroundWorker();
                        if (!SearchHistorywork.IsBusy)
                        {
                            scantype = 3;
                            Searchfilecount.Content = "0";
                            Searchtotmb.Text = "0";
                            SearchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            SearchCircleload.Visibility = Visibility.Visible;
                            Searchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype2"];
                            searchFiletype.Text = scanTypeText;
                            SearchHistorywork.DoWork += SearchHistorywork_DoWork;
                            SearchHistorywork.RunWorkerCompleted += SearchHistorywork_RunWorkerCompleted;
                            SearchHistorywork.WorkerSupportsCancellation = true;
                            SearchHistorywork.RunWorkerAsync();
                        }
                    }
                    else if (fileLog == "1")
                    {
                        //Log
                        Log = new System.ComponentModel.BackgroundWorker();
                        if (!Log.IsBusy)
                        {
                            scantype = 4;
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype3"];
                            searchFiletype.Text = scanTypeText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            Log.WorkerSupportsCancellation = true;
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (filePrefetch == "1")
                    {
                        //Prefetch
                        prefetchwork = new System.ComponentModel.BackgroundWorker();
                        if (!prefetchwork.IsBusy)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype4"];
                            searchFiletype.Text = scanTypeText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (fileRecent == "1")
                    {
                        //Recent File
                        RecentFilework = new System.ComponentModel.BackgroundWorker();
                        if (!RecentFilework.IsBusy)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype5"];
                            searchFiletype.Text = scanTypeText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileError == "1")
                    {
                        //Windows Error
                        windowsErrorReportingwork = new System.ComponentModel.BackgroundWorker();
                        if (!windowsErrorReportingwork.IsBusy)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype6"];
                            searchFiletype.Text = scanTypeText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (fileThumb == "1")
                    {
                        //Thumb File
                        Thumbnailwork = new System.ComponentModel.BackgroundWorker();
                        if (!Thumbnailwork.IsBusy)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype7"];
                            searchFiletype.Text = scanTypeText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();

                        }
                    }
                    else
                    {
                        // No category flag is set to "1", so the completion worker runs instead of
                        // a further scan.
                        Completework = new System.ComponentModel.BackgroundWorker();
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
                    //结束 显示
                    if (tempfilecount.Content == "0")
                    {
                        //无缓存
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        //有缓存
                        string txtitems = Resources["txtitems"] as string;
                        totitem.Text = tempfilecount.Content.ToString() + " " + txtitems;
                        string btnscannSummary = Resources["btnscannSummary"] as string;
                        status.Text = btnscannSummary;
                        Summarypanel.Visibility = Visibility.Visible;
                    }

                }
            }
            else
            {
                // A scanstop of 1 means the user stopped everything. The row is only cleared, and
                // no next scan starts.
                if (scanstop == 1)
                {
                    // The count label is reset to "0" so that a later run starts from zero.
                    tempCircleload.Visibility = Visibility.Hidden;
                    tempfilecount.Content = "0";
                }
                else
                {
                    // Cancelled without a full stop counts as a skip. The row shows the skip mark.
                    // A single scan ends as with nothing found; otherwise the chain moves on to the
                    // next enabled scan exactly as it does after a normal finish.
                    tempresult.Visibility = Visibility.Collapsed;
                    // The skip mark takes the place of the result text. The count goes back to
                    // "0", so this row adds nothing to the totals.
                    tempSkip.Visibility = Visibility.Visible;
                    tempCircleload.Visibility = Visibility.Hidden;
                    tempfilecount.Content = "0";
                    // A single scan that is skipped ends at once on the nothing-found view.
                    if (subscan == 1)
                    {
                        nothingfound(Visibility.Collapsed);
                        return;
                    }
                    //下一个扫描
                    string fileCache = RegistryManager.GetString("FileCache");
                    // This is the same flag order and the same start-up steps as the chain after a
                    // normal finish. A skipped temp scan therefore still moves on to cache, search
                    // history and the later scans.
                    string fileSearch = RegistryManager.GetString("FileSearch");
                    string fileLog = RegistryManager.GetString("FileLog");
                    string filePrefetch = RegistryManager.GetString("FilePrefetch");
                    string fileRecent = RegistryManager.GetString("FileRecent");
                    string fileError = RegistryManager.GetString("FileError");
                    string fileThumb = RegistryManager.GetString("FileThumb");
                    // As above, only the first flag equal to "1" starts its scan, with scantype 2
                    // for cache.
                    if (fileCache == "1")
                    {
                        //Cache
                        Cachework = new System.ComponentModel.BackgroundWorker();
                        if (!Cachework.IsBusy)
                        {
                            scantype = 2;
                            Cachefilecount.Content = "0";
                            Cachetotmb.Text = "0";
                            cache.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            CacheCircleload.Visibility = Visibility.Visible;
                            Cacheskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype1"];
                            searchFiletype.Text = scanTypeText;
                            Cachework.DoWork += Cachework_DoWork;
                            Cachework.RunWorkerCompleted += Cachework_RunWorkerCompleted;
                            Cachework.WorkerSupportsCancellation = true;
                            Cachework.RunWorkerAsync();
                        }
                    }
                    else if (fileSearch == "1")
                    {
                        //SearchHistory
                        SearchHistorywork = new System.ComponentModel.BackgroundWorker();
                        if (!SearchHistorywork.IsBusy)
                        {
                            scantype = 3;
                            Searchfilecount.Content = "0";
                            Searchtotmb.Text = "0";
                            SearchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            SearchCircleload.Visibility = Visibility.Visible;
                            Searchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype2"];
                            searchFiletype.Text = scanTypeText;
                            SearchHistorywork.DoWork += SearchHistorywork_DoWork;
                            SearchHistorywork.RunWorkerCompleted += SearchHistorywork_RunWorkerCompleted;
                            SearchHistorywork.WorkerSupportsCancellation = true;
                            SearchHistorywork.RunWorkerAsync();
                        }
                    }
                    else if (fileLog == "1")
                    {
                        //Log
                        Log = new System.ComponentModel.BackgroundWorker();
                        if (!Log.IsBusy)
                        {
                            scantype = 4;
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype3"];
                            searchFiletype.Text = scanTypeText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            Log.WorkerSupportsCancellation = true;
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (filePrefetch == "1")
                    {
                        //Prefetch
                        prefetchwork = new System.ComponentModel.BackgroundWorker();
                        if (!prefetchwork.IsBusy)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype4"];
                            searchFiletype.Text = scanTypeText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (fileRecent == "1")
                    {
                        //Recent File
                        RecentFilework = new System.ComponentModel.BackgroundWorker();
                        if (!RecentFilework.IsBusy)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype5"];
                            searchFiletype.Text = scanTypeText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileError == "1")
                    {
                        //Windows Error
                        windowsErrorReportingwork = new System.ComponentModel.BackgroundWorker();
                        if (!windowsErrorReportingwork.IsBusy)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype6"];
                            searchFiletype.Text = scanTypeText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (fileThumb == "1")
                    {
                        //Thumb File
                        Thumbnailwork = new System.ComponentModel.BackgroundWorker();
                        if (!Thumbnailwork.IsBusy)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanTypeText = (string)Resources["lblserchtype7"];
                            searchFiletype.Text = scanTypeText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();

                        }
                    }
                    else
                    {
                        // With every flag off, a skipped temp scan goes straight to the completion
                        // worker.
                        Completework = new System.ComponentModel.BackgroundWorker();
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
        }
        /// <summary>
        /// Runs on the worker thread. It never touches controls directly and sends every update
        /// through BeginInvoke on the dispatcher of tempfilecount. If the folder does not exist,
        /// nothing is posted and the worker simply completes.
        /// </summary>
        private void tempWorkerClean_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // fileIndex decides when progress steps up, runningIndex is the per-file count
                // passed to the UI, and percent is the value shown on the ring.
                int fileIndex = 0, percent = 0, runningIndex = 0;
                int stepSize = 0;
                // unusedPercent and num3 keep their starting value of 0, and stepStarted becomes 1
                // after the first step.
                int stepStarted = 0, unusedPercent = 0, num3 = 0;
                int smallListPercent = 0;
                // If the folder is missing, the completion handler still runs. It then finds the
                // count label as it was before the scan.
                if (Directory.Exists(temp_file_path))
                {
                    // Count() is called here and then the list is walked again by foreach, so the
                    // files may be listed twice.
                    IEnumerable<string> tempFiles = ListFiles(temp_file_path, "*.*");
                    if (tempFiles.Count() != 0)
                    {
                        // "fileTotal" holds the number of files, not folders. Every percentage below
                        // is calculated from it.
                        int fileTotal = tempFiles.Count();
                        // nextStepAt is the file index at which progress next steps up. With 250 files,
                        // nextStepAt starts at 2. At file 3 the first step sets percent to 1 and nextStepAt to 4.
                        // After that, each further 2 files adds 1 to percent, and percent stops at 100.
                        uint nextStepAt = (uint)(fileTotal / 100);
                        foreach (string file in tempFiles)
                        {
                            string fileName = System.IO.Path.GetFileName(file);
                            fileIndex++;
                            // The test is a strict greater-than. With nextStepAt at 2, files 1 and
                            // 2 leave percent at 0, and the first step happens on file 3.
                            if (fileIndex > nextStepAt)
                            {
                                // The first step doubles the threshold and fixes stepSize. After
                                // that, each step adds stepSize to the threshold and 1 to percent.
                                if (stepStarted == 1)
                                {
                                    // The cast to uint is needed because nextStepAt is unsigned
                                    // and stepSize is int. fileTotal is positive here, so the
                                    // value stays in range.
                                    nextStepAt = (uint)stepSize + nextStepAt;
                                    // Stops percent from going past 100, because the integer step can
                                    // trail the file count.
                                    if (percent != 100)
                                    {
                                        percent++;
                                    }
                                }
                                else
                                {
                                    // The first step only runs once, because stepStarted stays at
                                    // 1 for the rest of the loop.
                                    stepStarted = 1;
                                    percent++;
                                    nextStepAt = nextStepAt + nextStepAt;
                                    // stepSize is the number of files per one percent. With 250
                                    // files this is 250 / 100 = 2.
                                    stepSize = fileTotal / 100;
                                }
                            }
                            // Under 100 files, nextStepAt is 0 and the step above would jump at once.
                            // This sets progress straight from a per-file share instead. For
                            // example, 30 files give 100/30 = 3, so the ring reaches 90 after the
                            // last file; the completion handler then sets it to 100.
                            if (fileTotal < 100)
                            {

                                // fileTotal is at least 1 here because an empty list takes the
                                // other branch, so this division cannot divide by zero.
                                int perFileStep = 100 / fileTotal;
                                smallListPercent = smallListPercent + perFileStep;
                                percent = smallListPercent;

                            }
                            // Sleeping 1 ms per file slows the loop so that the posted updates
                            // show one by one. 250 files take at least about 250 ms.
                            Thread.Sleep(1);
                            runningIndex++;
                            // The size passed along is always 0. AddTempScanFile reads the real
                            // length itself.
                            double size = 0;
                            // Cancellation is checked after the progress values are worked out but
                            // before the update is posted, so the file being handled when the
                            // cancel arrives is not added to the list.
                            if (tempWorkerClean.CancellationPending)
                            {
                                // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true,
                                // which leads to the stop or skip branch.
                                e.Cancel = true;
                                return;
                            }
                            {
                                // BeginInvoke queues the update and returns at once. The argument
                                // order must match AddTempScanFile: the file total, the path,
                                // the name, the percent, unusedPercent, the running index, and a size
                                // of 0.
                                this.tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new TempScanFileCallback(AddTempScanFile), fileTotal, file, fileName, percent, unusedPercent, runningIndex, size);
                            }
                        }
                    }
                    else
                    {
                        // An empty folder posts TempScanEmpty once. The argument of 1 is only
                        // passed through to it.
                        int ignoredArg = 1;
                        {
                            // BeginInvoke does not wait, so DoWork can return before TempScanEmpty
                            // has run. Because the posts share Normal priority, it should still
                            // run before the completion handler.
                            this.tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new TempScanEmptyCallback(TempScanEmpty), ignoredArg);
                        }
                    }

                }

            }
            catch
            {
                // Any error during the listing or the loop ends up here, and the scan then reports
                // the same way as an empty folder.
                int ignoredArg = 1;
                {
                    // This covers a failure in listing or in the loop. Any updates already posted
                    // still run, so the list can hold some files, followed by the empty report.
                    this.tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new TempScanEmptyCallback(TempScanEmpty), ignoredArg);
                }
            }
        }
        /// <summary>
        /// UI-thread side of each per-file update. Note that fileTotal is the total file count, so the
        /// count label shows the total, not the running index. The size argument is always 0 here;
        /// the real size is read below.
        /// </summary>
        private void AddTempScanFile(int fileTotal, string file, string f1, int percent, int pro1, int filecount, double size)
        {
            // The file name is worked out again from the path, so the passed name argument is not
            // needed.
            string filename = System.IO.Path.GetFileName(file);
            string pathText = file.ToString();

            // The label gets the total file count on every call, so it shows the full total from
            // the first file onward.
            tempfilecount.Content = fileTotal.ToString();
            // The ring takes the percent worked out on the worker thread for this file. Calls run
            // in the order they were posted, so the ring only moves forward.
            maincircle.Value = percent;
            // The list keeps full paths. Each call adds one entry, and nothing is removed, so a
            // repeated scan builds on the entries already there unless they are cleared first.
            listBoxtemp.Items.Add(file);
            searchFileName.Text = filename;

            //清理文件cache大小
            double fileLength = 0;
            // The file can be gone or locked by the time this runs, so any error counts its size
            // as 0 and the scan carries on.
            try
            {
                // FileInfo.Length is read here on the UI thread, once for each posted file.
                FileInfo info = new FileInfo(file);
                fileLength = info.Length;
            }
            catch
            {
                fileLength = 0;
            }
            // temptotmb.Text is the running byte total, parsed and written back on each call. For
            // example, "1024" plus a 512-byte file becomes "1536". The completion handler later
            // reads this value as the scan's size.
            double totalBytes = Convert.ToDouble(fileLength) + Convert.ToDouble(temptotmb.Text);
            temptotmb.Text = totalBytes.ToString();
        }

        #endregion
    }
}
