/*
 * Resets the junk-scan view and starts a background scan of one file category, handles the
 * leave-scan confirmation overlay, and decides whether the clean-all action may run. Each category
 * has its own BackgroundWorker field, and a worker is only rebuilt and started when its previous
 * instance is not busy. The scan state lives in the shared fields Allcountscan, scan, subscan,
 * scantype and scanstop, and the handlers attached to each worker take over once it starts. The
 * fix button reads license and trial values from RegistryManager and either calls allfix, shows
 * UpgradePlanPopUp or does nothing. allfix stores two marker values, empties every result list and
 * total, switches to the clean panel and starts Cleanallwork.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using cleaner;
using cleaner.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
         
        /// <summary>
        /// Starts a scan of one junk category, chosen by the label in category ("Temp File", "Cache File",
        /// "Search File", "Log File", "Prefetch File", "Recent File", "Error File" or "Thumb
        /// File"). Any other label still resets the panels and plays the opening animation, but no
        /// worker is started.
        /// </summary>
        public void ScanOneCategory(string category)
        {
            // Any exception thrown while resetting the view or starting a worker is swallowed. The
            // method then simply returns, and any step after the failing one, including starting
            // the worker, is skipped.
            try
            {
                // The running item count starts again from zero, so totals from an earlier scan
                // are not added to this one.
                Allcountscan = 0;
                panelres1244.Visibility = Visibility.Visible;
                panelres123.Visibility = Visibility.Visible;
                panelitemlist.Visibility = Visibility.Collapsed;
                backpanel.Visibility = Visibility.Collapsed;
                listBoxtemp.Visibility = Visibility.Collapsed;
                listBoxcacheresult.Visibility = Visibility.Collapsed;
                listBoxsearchresult.Visibility = Visibility.Collapsed;
                listBoxlogresult.Visibility = Visibility.Collapsed;
                listBoxPrefetchresult.Visibility = Visibility.Collapsed;
                listBoxrecentresult.Visibility = Visibility.Collapsed;
                listBoxerrorresult.Visibility = Visibility.Collapsed;
                listBoxthumbnialresult.Visibility = Visibility.Collapsed;
                totitem2.Visibility = Visibility.Collapsed;
                // The main progress gauge is reset before any category is chosen. Each branch
                // resets it again just before its worker starts.
                maincircle.Value = 0;
                useditemmess.Text = "";
                panelres123.Visibility = Visibility.Visible;
                cleenresultall.Visibility = Visibility.Visible;
                Stopsub.Visibility = Visibility.Visible;
                Stop.Visibility = Visibility.Hidden;


                // Every category header and its result row are hidden here. The branch chosen
                // below makes only its own pair visible again, so one category shows at a time.
                tempback.Visibility = Visibility.Collapsed;
                cache.Visibility = Visibility.Collapsed;
                SearchFile.Visibility = Visibility.Collapsed;
                LogFile.Visibility = Visibility.Collapsed;
                PrefetchFile.Visibility = Visibility.Collapsed;
                RecentFile.Visibility = Visibility.Collapsed;
                ErrorFile.Visibility = Visibility.Collapsed;
                ThumbnailFile.Visibility = Visibility.Collapsed;
                tempresult.Visibility = Visibility.Collapsed;
                cacheresult.Visibility = Visibility.Collapsed;
                searchresult.Visibility = Visibility.Collapsed;
                logresult.Visibility = Visibility.Collapsed;
                Prefetchresult.Visibility = Visibility.Collapsed;
                recentresult.Visibility = Visibility.Collapsed;
                errorresult.Visibility = Visibility.Collapsed;
                thumbnialresult.Visibility = Visibility.Collapsed;
                Finishpanel.Visibility = Visibility.Hidden;
                CleenPanel.Visibility = Visibility.Hidden;
                Summarypanel.Visibility = Visibility.Hidden;
                panelitemlist.Visibility = Visibility.Collapsed;
                backpanel.Visibility = Visibility.Collapsed;
                listBoxtemp.Visibility = Visibility.Collapsed;
                listBoxcacheresult.Visibility = Visibility.Collapsed;
                listBoxsearchresult.Visibility = Visibility.Collapsed;
                listBoxlogresult.Visibility = Visibility.Collapsed;
                listBoxPrefetchresult.Visibility = Visibility.Collapsed;
                listBoxrecentresult.Visibility = Visibility.Collapsed;
                listBoxerrorresult.Visibility = Visibility.Collapsed;
                listBoxthumbnialresult.Visibility = Visibility.Collapsed;
                // Both sets of lists are emptied: the plain result lists and the lists ending in
                // 1, which allfix also clears. Items from a previous scan or clean therefore never
                // mix with the new results.
                listBoxtemp.Items.Clear();
                listBoxcacheresult.Items.Clear();
                listBoxsearchresult.Items.Clear();
                listBoxlogresult.Items.Clear();
                listBoxPrefetchresult.Items.Clear();
                listBoxrecentresult.Items.Clear();
                listBoxerrorresult.Items.Clear();
                listBoxthumbnialresult.Items.Clear();
                usedpanelitemlist.Visibility = Visibility.Collapsed;
                listBoxtemp1.Visibility = Visibility.Collapsed;
                listBoxcacheresult1.Visibility = Visibility.Collapsed;
                listBoxsearchresult1.Visibility = Visibility.Collapsed;
                listBoxlogresult1.Visibility = Visibility.Collapsed;
                listBoxPrefetchresult1.Visibility = Visibility.Collapsed;
                listBoxrecentresult1.Visibility = Visibility.Collapsed;
                listBoxerrorresult1.Visibility = Visibility.Collapsed;
                listBoxthumbnialresult1.Visibility = Visibility.Collapsed;
                listBoxtemp1.Items.Clear();
                listBoxcacheresult1.Items.Clear();
                listBoxsearchresult1.Items.Clear();
                listBoxlogresult1.Items.Clear();
                listBoxPrefetchresult1.Items.Clear();
                listBoxrecentresult1.Items.Clear();
                listBoxerrorresult1.Items.Clear();
                listBoxthumbnialresult1.Items.Clear();
            
                // scan and subscan are set to 1 before the animation starts. optimizeback_Click_2
                // puts scan back to 0 when the user leaves the scan.
                scan = 1;
                subscan = 1;
                (Resources["Scanopen"] as Storyboard).Begin();
                scanresult.Visibility = Visibility.Visible;
                Summarypanel.Visibility = Visibility.Hidden;
                // The labels are compared with exact, case-sensitive string equality. "temp file"
                // or "Temp File " with a trailing space matches no branch.
                if (category == "Temp File")
                {
                    tempback.Visibility = Visibility.Visible;
                    tempresult.Visibility = Visibility.Visible;

                    // A scan of this category still running is left alone. Otherwise a new worker
                    // is created and the handlers are attached to that new instance only, so each
                    // worker gets exactly one DoWork and one RunWorkerCompleted subscription.
                    if (!tempWorkerClean.IsBusy)
                    {
                        tempWorkerClean = new BackgroundWorker();
                        // scantype records which category is running: 1 for Temp, then 2 to 8 for
                        // Cache, Search, Log, Prefetch, Recent, Error and Thumb, in the order of
                        // the branches.
                        scantype = 1;
                        // Only the Temp branch resets scanstop to 0. The other branches leave it
                        // at whatever value it already holds.
                        scanstop = 0;
                        temptotmb.Text = "0";
                        // The Temp branch hides its skip marker, while every other branch makes
                        // its own skip marker visible.
                        tempSkip.Visibility = Visibility.Hidden;
                        temptotfile.Visibility = Visibility.Hidden;
                        tempok.Visibility = Visibility.Hidden;
                      tempfilecount.Content = "0";

                         tempCircleload.Visibility = Visibility.Visible;
                        // Each category reads its own text resource, from lblserchtype for Temp
                        // through lblserchtype7 for Thumb. If the resource is missing or is not a
                        // string, the `as` cast yields null and the label is cleared.
                        string searchTypeText = Resources["lblserchtype"] as string;
                        searchFiletype.Text = searchTypeText;
                        tempWorkerClean.DoWork += tempWorkerClean_DoWork;
                        tempWorkerClean.RunWorkerCompleted += tempWorkerClean_RunWorkerCompleted;
                        tempWorkerClean.WorkerSupportsCancellation = true;
                        // RunWorkerAsync returns at once and DoWork runs on a thread-pool thread.
                        // In WPF, RunWorkerCompleted is raised back on the UI thread, so only the
                        // completed handler can touch the controls directly.
                        tempWorkerClean.RunWorkerAsync();



                    }

                }
                else if (category == "Cache File")
                {
                    cache.Visibility = Visibility.Visible;
                    cacheresult.Visibility = Visibility.Visible;

                    // This follows the same pattern as the Temp branch. A busy Cachework is left
                    // running and the whole block is skipped, so the counters and gauge are not
                    // reset under a running scan.
                    if (!Cachework.IsBusy)
                    {
                        Cachework = new BackgroundWorker();
                        scantype = 2;
                        Cachefilecount.Content = "0";
                        Cachetotmb.Text = "0";
                        // The category header gets a fixed background colour when its scan starts.
                        // The Temp branch does not set one.
                        cache.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        CacheCircleload.Visibility = Visibility.Visible; Cacheskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype1"] as string;
                        searchFiletype.Text = searchTypeText;
                        Cachework.DoWork += Cachework_DoWork;
                        Cachework.RunWorkerCompleted += Cachework_RunWorkerCompleted;
                        Cachework.WorkerSupportsCancellation = true;
                        Cachework.RunWorkerAsync();

                    }
                }
                else if (category == "Search File")
                {
                    SearchFile.Visibility = Visibility.Visible;
                    searchresult.Visibility = Visibility.Visible;

                    if (!SearchHistorywork.IsBusy)
                    {
                        // Replacing the field drops the reference to the old, idle worker. The new
                        // instance starts with no subscribers, so the two += lines below attach
                        // the handlers exactly once.
                        SearchHistorywork = new BackgroundWorker();
                        scantype = 3;
                        Searchfilecount.Content = "0";
                        Searchtotmb.Text = "0";
                        SearchFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        SearchCircleload.Visibility = Visibility.Visible; Searchskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype2"] as string;
                        searchFiletype.Text = searchTypeText;
                        SearchHistorywork.DoWork += SearchHistorywork_DoWork;
                        SearchHistorywork.RunWorkerCompleted += SearchHistorywork_RunWorkerCompleted;
                        SearchHistorywork.WorkerSupportsCancellation = true;
                        SearchHistorywork.RunWorkerAsync();

                    }
                }
                else if (category == "Log File")
                {
                    LogFile.Visibility = Visibility.Visible;
                    logresult.Visibility = Visibility.Visible;

                    if (!Log.IsBusy)
                    {
                        // As in the other branches, the counter label and size text are reset to
                        // "0" only when a new worker is actually created.
                        Log = new BackgroundWorker();
                        scantype = 4;
                        Logfilecount.Content = "0";
                        Logtotmb.Text = "0";
                        LogFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        LogCircleload.Visibility = Visibility.Visible; Logskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype3"] as string;
                        searchFiletype.Text = searchTypeText;

                        Log.DoWork += Log_DoWork;
                        Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                        Log.WorkerSupportsCancellation = true;
                        Log.RunWorkerAsync();
                    }
                }
                else if (category == "Prefetch File")
                {
                    PrefetchFile.Visibility = Visibility.Visible;
                    Prefetchresult.Visibility = Visibility.Visible;

                    if (!prefetchwork.IsBusy)
                    {
                        // The Prefetch worker uses handler names that differ from its field name:
                        // PrefetchClean_DoWork and PrefetchWorkerClean_RunWorkerCompleted.
                        prefetchwork = new BackgroundWorker();
                        scantype = 5;
                        Prefetchfilecount.Content = "0";
                        Prefetchtotmb.Text = "0";
                        PrefetchFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        PrefetchCircleload.Visibility = Visibility.Visible; Prefetchskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype4"] as string;
                        searchFiletype.Text = searchTypeText;

                        prefetchwork.DoWork += PrefetchClean_DoWork;
                        prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                        prefetchwork.WorkerSupportsCancellation = true;
                        prefetchwork.RunWorkerAsync();

                    }
                }
                else if (category == "Recent File")
                {
                    RecentFile.Visibility = Visibility.Visible;
                    recentresult.Visibility = Visibility.Visible;

                    if (!RecentFilework.IsBusy)
                    {
                        RecentFilework = new BackgroundWorker();
                        scantype = 6;
                        Recentfilecount.Content = "0";
                        Recenttotmb.Text = "0";
                        RecentFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        RecentCircleload.Visibility = Visibility.Visible; Recentskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype5"] as string;
                        searchFiletype.Text = searchTypeText;

                        RecentFilework.DoWork += RecentFilework_DoWork;
                        RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                        RecentFilework.WorkerSupportsCancellation = true;
                        RecentFilework.RunWorkerAsync();

                    }
                }
                else if (category == "Error File")
                {
                    ErrorFile.Visibility = Visibility.Visible;
                    errorresult.Visibility = Visibility.Visible;

                    if (!windowsErrorReportingwork.IsBusy)
                    {
                        // The Error category uses the windowsErrorReportingwork field with the
                        // ErrorReportingClean_DoWork and
                        // ErrorReportingWorkerClean_RunWorkerCompleted handlers.
                        windowsErrorReportingwork = new BackgroundWorker();
                        scantype = 7;
                        Errorfilecount.Content = "0";
                        Errortotmb.Text = "0";
                        ErrorFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        ErrorCircleload.Visibility = Visibility.Visible; Errorskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype6"] as string;
                        searchFiletype.Text = searchTypeText;
                        windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                        windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                        windowsErrorReportingwork.WorkerSupportsCancellation = true;
                        windowsErrorReportingwork.RunWorkerAsync();

                    }
                }
                else if (category == "Thumb File")
                {
                    ThumbnailFile.Visibility = Visibility.Visible;
                    thumbnialresult.Visibility = Visibility.Visible;

                    if (!Thumbnailwork.IsBusy)
                    {
                        // This is the last recognised label. For any other label the method ends
                        // after the reset and animation above, with scantype and the workers
                        // unchanged.
                        Thumbnailwork = new BackgroundWorker();
                        scantype = 8;
                        Thumbnailfilecount.Content = "0";
                        Thumbnailtotmb.Text = "0";
                        ThumbnailFile.Background = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                        ThumbnailCircleload.Visibility = Visibility.Visible; Thumbnailskip.Visibility = Visibility.Visible;
                        maincircle.Value = 0;
                        string searchTypeText = Resources["lblserchtype7"] as string;
                        searchFiletype.Text = searchTypeText;
                        Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                        Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                        Thumbnailwork.WorkerSupportsCancellation = true;
                        Thumbnailwork.RunWorkerAsync();

                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Clicking Back does not stop anything by itself. It only shows the dimming rectangle and
        /// the confirmation panel, which the two handlers below then close.
        /// </summary>
        private void Back_Click_1(object sender, RoutedEventArgs e)
        {
            rectanglenoti.Visibility = Visibility.Visible;
            optimizebackpanel.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Cancelling closes the overlay and leaves the scan state and animation as they were.
        /// </summary>
        private void optimizeCancel_Click_2(object sender, RoutedEventArgs e)
        {
            rectanglenoti.Visibility = Visibility.Hidden;
            optimizebackpanel.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Confirming leaving the scan closes the overlay, calls hide(), sets scan back to 0, plays
        /// Scanhide and then calls onclick(), in that order. Like Scanopen, a missing Scanhide
        /// resource throws here, and this handler has no catch.
        /// </summary>
        private void optimizeback_Click_2(object sender, RoutedEventArgs e)
        {
            rectanglenoti.Visibility = Visibility.Hidden;
            optimizebackpanel.Visibility = Visibility.Hidden;
            hide();
            scan = 0;
            (Resources["Scanhide"] as Storyboard).Begin();
            onclick();
        }
        /// <summary>
        /// The outcome depends on system_optimizer, Expire, ShowBuyNow and LastTrialFixDate. A
        /// licensed user before or on the expiry day gets allfix. An expired user with ShowBuyNow
        /// "no" gets allfix once per calendar day. An expired user with ShowBuyNow "yes" gets the
        /// upgrade dialog. An unlicensed user gets the dialog only when ShowBuyNow is "yes", and
        /// otherwise nothing happens.
        /// </summary>
        private void Fix_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = sender as Button;
                if (button != null)
                {
                    string buttonName = button.Name;
                }

                // ShowBuyNow falls back to "no" when no value is returned. system_optimizer has no
                // fallback, and only the exact string "yes" counts as licensed.
                string licensedSP = RegistryManager.GetString("system_optimizer");
                string ShowBuyNow = RegistryManager.GetString("ShowBuyNow", "no");
                if (licensedSP == "yes")
                {
                    string expire = RegistryManager.GetString("Expire"); // e.g. "20/10/2026"
                    // Today is formatted and then parsed back, so both dates are at midnight and
                    // their difference is a whole number of days.
                    string currentDate = DateTime.Now.ToString("dd/MM/yyyy");

                    // With a null provider, ParseExact uses the current culture, and "/" in the
                    // format stands for that culture's date separator, as it does in ToString
                    // above. A missing or malformed Expire value throws, and the catch ends the
                    // click with no fix and no dialog.
                    DateTime expireDate = DateTime.ParseExact(expire, "dd/MM/yyyy", null);
                    DateTime today = DateTime.ParseExact(currentDate, "dd/MM/yyyy", null);

                    TimeSpan remaining = expireDate - today;
                    // On the expiry day itself the difference is 0, which still passes. On the day
                    // after it is -1, which moves to the trial path.
                    if (remaining.TotalDays >= 0)
                    {
                        allfix();
                    }
                    else
                    {
                        if (ShowBuyNow == "no")
                        {
                            // The stored date is compared as a string with today's formatted
                            // string. On first use it is null and therefore differs, so the fix
                            // runs. A second click on the same day finds the two strings equal and
                            // does nothing, without a dialog.
                            string lastTrialFixDate = RegistryManager.GetString("LastTrialFixDate");

                            if (lastTrialFixDate != currentDate)
                            {
                                allfix(); // ✅ Allow free fix only once per day

                                // The day is recorded after allfix returns. allfix swallows its
                                // own exceptions and only starts the worker, so the day is used up
                                // even if the clean fails or is still running.
                                RegistryManager.Set("LastTrialFixDate", currentDate);
                            }
                        }
                        else
                        {
                            // Owner is set to the window that contains this control, so the dialog
                            // belongs to it. ShowDialog blocks this handler until the dialog
                            // closes.
                            UpgradePlanPopUp planWin = new UpgradePlanPopUp
                            {
                                Owner = System.Windows.Window.GetWindow(this)
                            };
                            planWin.ShowDialog();
                        }
                    }
                }
                else
                {
                    // An unlicensed user with ShowBuyNow at anything other than "yes" gets no fix
                    // and no dialog.
                    if (ShowBuyNow == "yes")
                    {
                        UpgradePlanPopUp planWin = new UpgradePlanPopUp
                        {
                            Owner = System.Windows.Window.GetWindow(this)
                        };
                        planWin.ShowDialog();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// allfix is public and does its own reset and start, so a caller that skips Fix_Click_1
        /// also skips the license and trial checks above.
        /// </summary>
        public void allfix()
        {
            try
            {
                // The value stored under ScanTime1 is the current local time plus one hour. For
                // example, a fix at 14:20 stores 15:20.
                DateTime scanTime = DateTime.Now;
                scanTime = scanTime.AddHours(1);
                string scanTimeKey = "ScanTime1";
                // Both branches end with ScanTime1 holding the new time. The only difference is
                // that an existing value is deleted first.
                if (RegistryManager.GetString(scanTimeKey) != null)
                {
                    RegistryManager.Delete(scanTimeKey);
                    RegistryManager.Set(scanTimeKey, scanTime);
                }
                else
                {
                    RegistryManager.Set(scanTimeKey, scanTime);
                }
                string scanCheckFixKey = "ScanCheckFix";
                // ScanCheckFix is deleted and then set to "on" on every call, whatever it held
                // before.
                RegistryManager.Delete(scanCheckFixKey);
                RegistryManager.Set(scanCheckFixKey, "on");

                // Both sets of result lists are emptied and the used-item lists are collapsed, so
                // the clean view starts blank and no scan items remain visible.
                listBoxtemp1.Items.Clear();
                listBoxcacheresult1.Items.Clear();
                listBoxsearchresult1.Items.Clear();
                listBoxlogresult1.Items.Clear();
                listBoxPrefetchresult1.Items.Clear();
                listBoxrecentresult1.Items.Clear();
                listBoxerrorresult1.Items.Clear();
                listBoxthumbnialresult1.Items.Clear();
                usedpanelitemlist.Visibility = Visibility.Collapsed;
                listBoxtemp1.Visibility = Visibility.Collapsed;
                listBoxcacheresult1.Visibility = Visibility.Collapsed;
                listBoxsearchresult1.Visibility = Visibility.Collapsed;
                listBoxlogresult1.Visibility = Visibility.Collapsed;
                listBoxPrefetchresult1.Visibility = Visibility.Collapsed;
                listBoxrecentresult1.Visibility = Visibility.Collapsed;
                listBoxerrorresult1.Visibility = Visibility.Collapsed;
                listBoxthumbnialresult1.Visibility = Visibility.Collapsed;
                listBoxtemp.Items.Clear();
                listBoxcacheresult.Items.Clear();
                listBoxsearchresult.Items.Clear();
                listBoxlogresult.Items.Clear();
                listBoxPrefetchresult.Items.Clear();
                listBoxrecentresult.Items.Clear();
                listBoxerrorresult.Items.Clear();
                listBoxthumbnialresult.Items.Clear();
                // The view switches from the scan results to the clean panel: CleenPanel is shown,
                // while the summary and the scan result area are hidden.
                CleenPanel.Visibility = Visibility.Visible;
                Summarypanel.Visibility = Visibility.Hidden;
                scanresult.Visibility = Visibility.Hidden;
                notfix.Visibility = Visibility.Collapsed;
                // The clean gauge and every per-category used and cleaned total are reset to "0",
                // so the worker handlers start filling them from zero.
                maincircle1.Value = 0;
                totalfileSize.Text = "0";
                ThumbnailtotUsed.Text = "0";
                temptotUsed.Text = "0";
                CachetotUsed.Text = "0";
                SearchtotUsed.Text = "0";
                LogtotUsed.Text = "0";
                PrefetchtotUsed.Text = "0";
                RecenttotUsed.Text = "0";
                ErrortotUsed.Text = "0";
                Thumbnailtotclen.Text = "0";
                temptotclen.Text = "0";
                Cachetotclen.Text = "0";
                Searchtotclen.Text = "0";
                Logtotclen.Text = "0";
                Prefetchtotclen.Text = "0";
                Recenttotclen.Text = "0";
                Errortotclen.Text = "0";
                useditemmess.Text = "";
                // The finish panel and every per-category clean row start collapsed when a clean
                // begins.
                Finishpanel.Visibility = Visibility.Collapsed;
                tempresult1.Visibility = Visibility.Collapsed;
                cacheresult1.Visibility = Visibility.Collapsed;
                searchresult1.Visibility = Visibility.Collapsed;
                logresult1.Visibility = Visibility.Collapsed;
                Prefetchresult1.Visibility = Visibility.Collapsed;
                recentresult1.Visibility = Visibility.Collapsed;
                errorresult1.Visibility = Visibility.Collapsed;
                thumbnialresult1.Visibility = Visibility.Collapsed;
                // A clean still running is left alone. Otherwise a fresh worker is made, so the
                // handlers are attached once to this new instance. Cancellation is enabled so the
                // clean can be stopped.

                if (!Cleanallwork.IsBusy)
                {
                    Cleanallwork = new BackgroundWorker();
                    Cleanallwork.DoWork += Cleanallwork_DoWork;
                    Cleanallwork.RunWorkerCompleted += Cleanallwork_RunWorkerCompleted;
                    Cleanallwork.WorkerSupportsCancellation = true;
                    // The worker runs asynchronously, so allfix returns right away. Its caller,
                    // such as the trial path in Fix_Click_1, continues before the clean has
                    // finished.
                    Cleanallwork.RunWorkerAsync();
                }

            }
            catch { }
        }

    }
}
