/*
 * After a short warm-up worker finishes, reads eight per-category flags through RegistryManager
 * and starts a background scan for only the first enabled category, in the fixed order temp,
 * cache, search history, log, prefetch, recent, error reporting, thumbnail. Each branch records
 * the category in scantype, zeroes that category's file count and size display, highlights its
 * panel, shows its loading and skip controls, resets maincircle and shows a label from the window
 * resources. It then builds, wires and starts a new BackgroundWorker for that category. The
 * warm-up worker itself sleeps briefly and queues twenty calls of FirstWorkerStep onto the UI
 * dispatcher.
 */
using zenteVo.Customtool;
using System;
using System.ComponentModel;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using ComboBox = System.Windows.Controls.ComboBox;
using CheckBox = System.Windows.Controls.CheckBox;
using ListViewItem = System.Windows.Controls.ListViewItem;
using Microsoft.Toolkit.Uwp.Notifications;
using cleaner.Helpers;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Handles the end of the warm-up worker. With WPF's synchronization context this is raised
        /// on the thread that called RunWorkerAsync, which lets it set control properties directly.
        /// It picks at most one category, because the else-if chain stops at the first flag equal
        /// to "1", so later enabled categories are not started here.
        /// </summary>
        private void FirstWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Cancelled is true only when the DoWork handler set e.Cancel, and in that case no
            // category scan is started.
            if (!e.Cancelled)
            {
                // All eight values are read up front, before any branch is chosen. A flag counts
                // as on only when its string is exactly "1"; null, empty or any other text
                // compares unequal and that category is passed over.
                String tempSetting = RegistryManager.GetString("FileTemp");
                String cacheSetting = RegistryManager.GetString("FileCache");
                String searchSetting = RegistryManager.GetString("FileSearch");
                String logSetting = RegistryManager.GetString("FileLog");
                String prefetchSetting = RegistryManager.GetString("FilePrefetch");
                String recentSetting = RegistryManager.GetString("FileRecent");
                String errorSetting = RegistryManager.GetString("FileError");
                String thumbnailSetting = RegistryManager.GetString("FileThumb");

                // If the chosen category's worker is still busy, the inner check fails and nothing
                // starts at all; the chain does not fall through to the next enabled category.
                if (tempSetting == "1")
                {
                    // A worker still running from an earlier scan is left alone; otherwise a
                    // fresh worker is built for this pass.
                    if (!(tempWorkerClean.IsBusy))
                    {
                        // A new instance is created each time, so the DoWork and
                        // RunWorkerCompleted handlers attached below are subscribed once to it
                        // rather than piling up on a reused worker; the busy check above ran
                        // against the previous instance.
                        tempWorkerClean = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 1;
                        // Of the eight branches, only the temp branch resets scanstop and calls
                        // hide(), and it shows stopskip rather than a control named after its own
                        // category.
                        scanstop = 0;
                        hide();
                        // The hex string is parsed into a Color on each call and wrapped in a new
                        // brush; every branch uses the same value to highlight the panel whose
                        // scan is starting.
                        tempback.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        tempfilecount.Content = "0";
                        temptotmb.Text = "0";
                        tempCircleload.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        stopskip.Visibility = Visibility.Visible;

                        // The as-cast gives null when the key is missing or the resource is not a
                        // string, and that value is what the label then receives.
                        string lblserchtype = this.Resources["lblserchtype"] as string;
                        searchFiletype.Text = lblserchtype;
                        // Handlers must be attached before RunWorkerAsync, because DoWork is
                        // raised on a thread-pool thread as soon as the worker starts.
                        tempWorkerClean.DoWork += new DoWorkEventHandler(tempWorkerClean_DoWork);
                        tempWorkerClean.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tempWorkerClean_RunWorkerCompleted);
                        // Lets CancelAsync be used on this worker; without it, calling CancelAsync
                        // throws InvalidOperationException.
                        tempWorkerClean.WorkerSupportsCancellation = true;
                        // The scan itself runs in tempWorkerClean_DoWork, and its results arrive
                        // in tempWorkerClean_RunWorkerCompleted.
                        tempWorkerClean.RunWorkerAsync();
                    }
                }
                else if (cacheSetting == "1")
                {
                    // Cache branch, scantype 2, reached only when the temp flag is not "1". Setup
                    // matches the temp branch, but it uses Cacheskip and neither resets scanstop
                    // nor calls hide().
                    if (!(Cachework.IsBusy))
                    {
                        Cachework = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 2;
                        Cachefilecount.Content = "0";
                        Cachetotmb.Text = "0";
                        this.cache.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        CacheCircleload.Visibility = Visibility.Visible;
                        Cacheskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype1 = this.Resources["lblserchtype1"] as string;
                        searchFiletype.Text = lblserchtype1;
                        Cachework.DoWork += new DoWorkEventHandler(Cachework_DoWork);
                        Cachework.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Cachework_RunWorkerCompleted);
                        Cachework.WorkerSupportsCancellation = true;
                        Cachework.RunWorkerAsync();
                    }
                }
                else if (searchSetting == "1")
                {
                    // Search history branch, scantype 3, chosen only when neither the temp nor the
                    // cache flag is "1".
                    if (!(SearchHistorywork.IsBusy))
                    {
                        SearchHistorywork = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 3;
                        Searchfilecount.Content = "0";
                        Searchtotmb.Text = "0";
                        this.SearchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        SearchCircleload.Visibility = Visibility.Visible;
                        Searchskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype2 = this.Resources["lblserchtype2"] as string;
                        searchFiletype.Text = lblserchtype2;
                        SearchHistorywork.DoWork += new DoWorkEventHandler(SearchHistorywork_DoWork);
                        SearchHistorywork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SearchHistorywork_RunWorkerCompleted);
                        SearchHistorywork.WorkerSupportsCancellation = true;
                        SearchHistorywork.RunWorkerAsync();
                    }
                }
                else if (logSetting == "1")
                {
                    // Log branch, scantype 4; the worker field is named Log and is started only
                    // when the first three flags are not "1".
                    if (!(Log.IsBusy))
                    {
                        Log = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 4;
                        Logfilecount.Content = "0";
                        Logtotmb.Text = "0";
                        this.LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        LogCircleload.Visibility = Visibility.Visible;
                        Logskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype3 = this.Resources["lblserchtype3"] as string;
                        searchFiletype.Text = lblserchtype3;
                        Log.DoWork += new DoWorkEventHandler(Log_DoWork);
                        Log.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Log_RunWorkerCompleted);
                        Log.WorkerSupportsCancellation = true;
                        Log.RunWorkerAsync();
                    }
                }
                else if (prefetchSetting == "1")
                {
                    // Prefetch branch, scantype 5; its handlers are PrefetchClean_DoWork and
                    // PrefetchWorkerClean_RunWorkerCompleted, whose names do not follow the worker
                    // field's name.
                    if (!(prefetchwork.IsBusy))
                    {
                        prefetchwork = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 5;
                        Prefetchfilecount.Content = "0";
                        Prefetchtotmb.Text = "0";
                        this.PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        PrefetchCircleload.Visibility = Visibility.Visible;
                        Prefetchskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype4 = this.Resources["lblserchtype4"] as string;
                        searchFiletype.Text = lblserchtype4;
                        prefetchwork.DoWork += new DoWorkEventHandler(PrefetchClean_DoWork);
                        prefetchwork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PrefetchWorkerClean_RunWorkerCompleted);
                        prefetchwork.WorkerSupportsCancellation = true;
                        prefetchwork.RunWorkerAsync();
                    }
                }
                else if (recentSetting == "1")
                {
                    // Recent files branch, scantype 6, reached only when the five earlier flags
                    // are not "1".
                    if (!(RecentFilework.IsBusy))
                    {
                        RecentFilework = new BackgroundWorker();
                        // Start the asynchronous operation.

                        scantype = 6;
                        Recentfilecount.Content = "0";
                        Recenttotmb.Text = "0";
                        this.RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        RecentCircleload.Visibility = Visibility.Visible;
                        Recentskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype5 = this.Resources["lblserchtype5"] as string;
                        searchFiletype.Text = lblserchtype5;
                        RecentFilework.DoWork += new DoWorkEventHandler(RecentFilework_DoWork);
                        RecentFilework.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RecentFilework_RunWorkerCompleted);
                        RecentFilework.WorkerSupportsCancellation = true;
                        RecentFilework.RunWorkerAsync();
                    }

                }
                else if (errorSetting == "1")
                {
                    // Error reporting branch, scantype 7, wired to ErrorReportingClean_DoWork and
                    // ErrorReportingWorkerClean_RunWorkerCompleted.
                    if (!(windowsErrorReportingwork.IsBusy))
                    {
                        windowsErrorReportingwork = new BackgroundWorker();
                        // Start the asynchronous operation. 
                        scantype = 7;
                        Errorfilecount.Content = "0";
                        Errortotmb.Text = "0";
                        this.ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        ErrorCircleload.Visibility = Visibility.Visible;
                        Errorskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype6 = this.Resources["lblserchtype6"] as string;
                        searchFiletype.Text = lblserchtype6;
                        windowsErrorReportingwork.DoWork += new DoWorkEventHandler(ErrorReportingClean_DoWork);
                        windowsErrorReportingwork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ErrorReportingWorkerClean_RunWorkerCompleted);
                        windowsErrorReportingwork.WorkerSupportsCancellation = true;
                        windowsErrorReportingwork.RunWorkerAsync();
                    }

                }
                else if (thumbnailSetting == "1")
                {
                    // Thumbnail branch, scantype 8, last in the chain and run only when all seven
                    // earlier flags are not "1". If none of the eight flags is "1", the method
                    // ends with nothing started and no control changed.
                    if (!(Thumbnailwork.IsBusy))
                    {
                        Thumbnailwork = new BackgroundWorker();
                        // Start the asynchronous operation.
                        scantype = 8;
                        Thumbnailfilecount.Content = "0";
                        Thumbnailtotmb.Text = "0";
                        this.ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        ThumbnailCircleload.Visibility = Visibility.Visible;
                        Thumbnailskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string lblserchtype7 = this.Resources["lblserchtype7"] as string;
                        searchFiletype.Text = lblserchtype7;
                        Thumbnailwork.DoWork += new DoWorkEventHandler(Thumbnailwork_DoWork);
                        Thumbnailwork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Thumbnailwork_RunWorkerCompleted);
                        Thumbnailwork.WorkerSupportsCancellation = true;
                        Thumbnailwork.RunWorkerAsync();
                    }
                }
              
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it does not touch controls itself and instead hands
        /// each step to the UI thread through tempfilecount's dispatcher. The empty catch swallows
        /// any exception, so the completion handler sees no Error and carries on as if the loop had
        /// finished.
        /// </summary>
        private void FirstWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Twenty passes with a 1 ms sleep each give a pause of at least 20 ms in total
                // before the worker completes; Thread.Sleep(1) often waits longer than 1 ms
                // because of the system timer resolution.
                for (int i = 0; i < 20; i++)
                {
                    Thread.Sleep(1);
                    // A new delegate is allocated on every pass, and the values 0 through 19 are
                    // queued in order at Normal priority.
                    FirstWorkerStepCallback step = new FirstWorkerStepCallback(FirstWorkerStep);
                    // BeginInvoke queues the call on the UI thread and returns at once; i is
                    // passed as the single int argument that FirstWorkerStepCallback expects.
                    tempfilecount.Dispatcher.BeginInvoke(DispatcherPriority.Normal, step, i);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The delegate signature has to match FirstWorkerStep so the Dispatcher can call it with
        /// the loop index.
        /// </summary>
        public delegate void FirstWorkerStepCallback(int i);
        /// <summary>
        /// Invoked on the UI thread once per pass of FirstWorker_DoWork, receiving i from 0 to 19.
        /// </summary>
        void FirstWorkerStep(int i)
        {

        }

    }
}
