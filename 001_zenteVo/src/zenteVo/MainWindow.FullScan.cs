/*
 * Runs the window's full-scan flow over eight cleanup categories: temp, cache, search, log,
 * prefetch, recent, error reporting and thumbnails. optimizeall saves each checkbox as a "1" or
 * "0" setting through RegistryManager and reads the settings back. It lays out the result tiles
 * through visiblecheck, sets the ScanCheck flag to "on" and starts a fresh FirstWorker. If
 * FirstWorker is still busy, it instead starts the worker of the first enabled category in that
 * order and records the category's number in scantype. stop_Click_1 uses scantype to pick the
 * worker to cancel, sets ScanCheck to "off" and resets the tiles through hide, while the skip
 * flags, scantype, scan and scanstop fields carry state between these methods.
 */
using cleaner.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace zenteVo
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shows or hides each category's tile and result area from the stored settings, and
        /// records the choice in that category's skip field (1 excluded, 0 included).
        /// </summary>
        public void visiblecheck()
        {
            // Each test below is against exactly "0", so a null from an absent setting, or any
            // other string, counts as included and leaves the tile visible.
            string temp = RegistryManager.GetString("FileTemp", null);
            string cacheSetting = RegistryManager.GetString("FileCache", null);
            string search = RegistryManager.GetString("FileSearch", null);
            string log = RegistryManager.GetString("FileLog", null);
            string prefetch = RegistryManager.GetString("FilePrefetch", null);
            string recent = RegistryManager.GetString("FileRecent", null);
            string error = RegistryManager.GetString("FileError", null);
            string thumb = RegistryManager.GetString("FileThumb", null);

            if (temp == "0")
            {
                // A skipped category also gets its count label set to "0", so a hidden tile keeps
                // no number from an earlier scan.
                tempskip1 = 1;
                tempfilecount.Content = "0";


                // Hidden rather than Collapsed keeps the tile's layout space, so the remaining
                // tiles stay where they are.
                tempback.Visibility = Visibility.Hidden;
                tempresult.Visibility = Visibility.Hidden;

            }
            else
            {
                // The included branch only clears the skip flag and shows the controls; it leaves
                // the count label as it is, because the scan branches in optimizeall zero it when
                // they start.
                tempskip1 = 0;
                tempback.Visibility = Visibility.Visible;
                tempresult.Visibility = Visibility.Visible;
            }
            // The remaining seven blocks repeat the temp pattern, each with its own skip field,
            // count label, tile and result control.
            if (cacheSetting == "0")
            {
                cacheskip1 = 1;
                Cachefilecount.Content = "0";
                cache.Visibility = Visibility.Hidden;
                cacheresult.Visibility = Visibility.Hidden;

            }
            else
            {
                cacheskip1 = 0;
                cache.Visibility = Visibility.Visible;
                cacheresult.Visibility = Visibility.Visible;
            }
            if (search == "0")
            {
                searchskip1 = 1;
                Searchfilecount.Content = "0";
                SearchFile.Visibility = Visibility.Hidden;
                searchresult.Visibility = Visibility.Hidden;

            }
            else
            {
                searchskip1 = 0;
                SearchFile.Visibility = Visibility.Visible;
                searchresult.Visibility = Visibility.Visible;
            }
            if (log == "0")
            {
                Logskip1 = 1;
                Logfilecount.Content = "0";
                LogFile.Visibility = Visibility.Hidden;
                logresult.Visibility = Visibility.Hidden;

            }
            else
            {
                Logskip1 = 0;
                LogFile.Visibility = Visibility.Visible;
                logresult.Visibility = Visibility.Visible;
            }
            if (prefetch == "0")
            {
                prefetchskip1 = 1;
                Prefetchfilecount.Content = "0";
                PrefetchFile.Visibility = Visibility.Hidden;
                Prefetchresult.Visibility = Visibility.Hidden;
            }
            else
            {
                prefetchskip1 = 0;
                PrefetchFile.Visibility = Visibility.Visible;
                Prefetchresult.Visibility = Visibility.Visible;
            }
            if (recent == "0")
            {
                RecentFileskip1 = 1;
                Recentfilecount.Content = "0";
                RecentFile.Visibility = Visibility.Hidden;
                recentresult.Visibility = Visibility.Hidden;
            }
            else
            {
                RecentFileskip1 = 0;
                RecentFile.Visibility = Visibility.Visible;
                recentresult.Visibility = Visibility.Visible;
            }
            if (error == "0")
            {
                ErrorReportingskip1 = 1;
                Errorfilecount.Content = "0";
                ErrorFile.Visibility = Visibility.Hidden;
                errorresult.Visibility = Visibility.Hidden;
            }
            else
            {
                ErrorReportingskip1 = 0;
                ErrorFile.Visibility = Visibility.Visible;
                errorresult.Visibility = Visibility.Visible;
            }
            if (thumb == "0")
            {
                Thumbnailskip1 = 1;
                Thumbnailfilecount.Content = "0";
                ThumbnailFile.Visibility = Visibility.Hidden;
                // The result control's name is spelled thumbnial here and in optimizeall, and it
                // must match the control as declared.
                thumbnialresult.Visibility = Visibility.Hidden;
            }
            else
            {
                Thumbnailskip1 = 0;
                ThumbnailFile.Visibility = Visibility.Visible;
                thumbnialresult.Visibility = Visibility.Visible;
            }

        }
        /// <summary>
        /// Writes each category's setting from its checkbox: "1" when checked, else "0". These are
        /// the values optimizeall checks, and FirstWorker_RunWorkerCompleted and visiblecheck read.
        /// </summary>
        public void registry()
        {
            // IsChecked is a nullable bool, so only true writes "1"; both false and an
            // indeterminate null write "0".
            RegistryManager.Set("FileTemp", cheTempFile.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileCache", cheCacheFile2.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileSearch", cheSearchFile3.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileLog", cheLogFile4.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FilePrefetch", chePrefetchFile5.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileRecent", cheRecentFile6.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileError", cheErrorFile7.IsChecked == true ? "1" : "0");
            RegistryManager.Set("FileThumb", cheThumbFile8.IsChecked == true ? "1" : "0");
        }
        /// <summary>
        /// Handles a scan request by resetting the panels, saving the checkbox choices, and then
        /// starting either the coordinating FirstWorker or one category worker.
        /// </summary>
        public void optimizeall()
        {
            // The empty catch below swallows any exception from the body, so a failure leaves the
            // panels in whatever state they had reached, and a worker may not have started.
            try
            {
                // The running total is reset before anything else, so counts from a previous scan
                // are not added to this one.
                Allcountscan = 0;


                // These panel changes run even when every box is cleared and no scan starts, so
                // the result panels are shown and the lists hidden in that case too.
                panelres1244.Visibility = Visibility.Visible;
                panelres123.Visibility = Visibility.Visible;
                panelitemlist.Visibility = Visibility.Hidden;
                backpanel.Visibility = Visibility.Hidden;
                listBoxtemp.Visibility = Visibility.Hidden;
                listBoxcacheresult.Visibility = Visibility.Hidden;
                listBoxsearchresult.Visibility = Visibility.Hidden;
                listBoxlogresult.Visibility = Visibility.Hidden;
                listBoxPrefetchresult.Visibility = Visibility.Hidden;
                listBoxrecentresult.Visibility = Visibility.Hidden;
                listBoxerrorresult.Visibility = Visibility.Hidden;
                listBoxthumbnialresult.Visibility = Visibility.Hidden;
                useditemmess.Text = "";
                // The values checked below are the boxes' choice at this press.
                registry();


                // These are read straight back after registry() wrote them, so each is expected to
                // be "1" or "0" for the current checkboxes.
                string temp = RegistryManager.GetString("FileTemp", null);
                string cacheSetting = RegistryManager.GetString("FileCache", null);
                string search = RegistryManager.GetString("FileSearch", null);
                string log = RegistryManager.GetString("FileLog", null);
                string prefetch = RegistryManager.GetString("FilePrefetch", null);
                string recent = RegistryManager.GetString("FileRecent", null);
                string error = RegistryManager.GetString("FileError", null);
                string thumb = RegistryManager.GetString("FileThumb", null);



                // The scan starts when at least one category is not exactly "0", so with all
                // eight boxes cleared nothing starts.
                if (temp != "0" || cacheSetting != "0" || search != "0" || log != "0" || prefetch != "0" || recent != "0" || error != "0" || thumb != "0")
                {
                    // The flag is deleted and then set, so after this step it holds "on" whatever
                    // value it had before.
                    string registryName = "ScanCheck";
                    RegistryManager.Delete(registryName);
                    RegistryManager.Set(registryName, "on");
                    panelres123.Visibility = Visibility.Visible;
                    panelitemlist.Visibility = Visibility.Hidden;
                    backpanel.Visibility = Visibility.Hidden;
                    listBoxtemp.Visibility = Visibility.Hidden;
                    listBoxcacheresult.Visibility = Visibility.Hidden;
                    listBoxsearchresult.Visibility = Visibility.Hidden;
                    listBoxlogresult.Visibility = Visibility.Hidden;
                    listBoxPrefetchresult.Visibility = Visibility.Hidden;
                    listBoxrecentresult.Visibility = Visibility.Hidden;
                    listBoxerrorresult.Visibility = Visibility.Hidden;
                    listBoxthumbnialresult.Visibility = Visibility.Hidden;

                    // The result lists are emptied here, so items from the previous scan don't mix
                    // with the new one.
                    listBoxtemp.Items.Clear();
                    listBoxcacheresult.Items.Clear();
                    listBoxsearchresult.Items.Clear();
                    listBoxlogresult.Items.Clear();
                    listBoxPrefetchresult.Items.Clear();
                    listBoxrecentresult.Items.Clear();
                    listBoxerrorresult.Items.Clear();
                    listBoxthumbnialresult.Items.Clear();
                    // visiblecheck runs after registry(), so the tiles and skip flags follow the
                    // boxes as they were at this press.
                    visiblecheck();
                    // The stop control replaces Stopsub while the scan runs; stop_Click_1 is the
                    // handler that cancels it.
                    Stopsub.Visibility = Visibility.Collapsed;
                    Stop.Visibility = Visibility.Visible;
                    cleenresultall.Visibility = Visibility.Visible;
                    // subscan is reset and scan set to 1 to mark a scan in progress; stop_Click_1
                    // sets scan back to 0.
                    subscan = 0;
                    // The status text comes from window resources; "as string" yields null if the
                    // key is missing or holds another type.
                    string scanningText = this.Resources["btnscanning"] as string;
                    status.Text = scanningText;
                    scanresult.Visibility = Visibility.Visible;
                    Summarypanel.Visibility = Visibility.Collapsed;
                    notfix.Visibility = Visibility.Collapsed;
                    scan = 1;
                    // The Scanopen storyboard is the counterpart of Scanhide, which stop_Click_1
                    // begins.
                    Storyboard scanopen = this.Resources["Scanopen"] as Storyboard;
                    scanopen.Begin();



                    // Each scan that finds no pass running creates a new worker, so the handlers
                    // below are attached exactly once to this instance. Reusing one worker with +=
                    // on every scan would run each handler several times.
                    if (!FirstWorker.IsBusy)
                    {
                        FirstWorker = new System.ComponentModel.BackgroundWorker();

                        FirstWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(FirstWorker_DoWork);
                        FirstWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(FirstWorker_RunWorkerCompleted);
                        FirstWorker.WorkerSupportsCancellation = true;

                        // RunWorkerAsync returns at once, and FirstWorker_DoWork runs on a
                        // thread-pool thread. RunWorkerCompleted is raised on the UI thread that
                        // started the worker, so it may touch controls.
                        FirstWorker.RunWorkerAsync();


                    }
                    else
                    {
                        // FirstWorker is still running, so instead of a full pass the chain picks
                        // the first category whose setting is "1", in order temp to thumbnail.
                        // Only that one worker starts per press. For example, with temp "0" and
                        // cache "1", only Cachework starts, even if log is also "1". If that
                        // worker is busy, nothing starts and no later category is tried.
                        if (temp == "1")
                        {
                            if (!tempWorkerClean.IsBusy)
                            {
                                // The same pattern as FirstWorker applies: a new instance gets its
                                // handlers once, so they don't pile up across presses.
                                tempWorkerClean = new System.ComponentModel.BackgroundWorker();
                                // scantype 1 tells stop_Click_1 to cancel tempWorkerClean; each
                                // branch below stores its own number, from 2 for cache to 8 for
                                // thumbnail.
                                scantype = 1;
                                // Only this temp branch clears scanstop and calls hide(); the
                                // other branches leave both alone, so other tiles keep their
                                // state.
                                scanstop = 0;
                                hide();

                                // The highlight marks the tile of the category now being scanned;
                                // the cache through thumbnail branches set the same brush on their
                                // own tiles.
                                tempback.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                // hide() has just zeroed this count already; the size text, which
                                // hide() does not touch, is reset on the next line.
                                tempfilecount.Content = "0";
                                temptotmb.Text = "0";
                                tempCircleload.Visibility = Visibility.Visible;
                                // The shared progress ring restarts at 0 for the category that
                                // starts now.
                                maincircle.Value = 0;



                                stopskip.Visibility = Visibility.Visible;

                                // Each category has its own label resource, lblserchtype for temp
                                // up to lblserchtype7 for thumbnails, shown in the same
                                // searchFiletype text.
                                string searchTypeText = this.Resources["lblserchtype"] as string;
                                searchFiletype.Text = searchTypeText;

                                tempWorkerClean.DoWork += new System.ComponentModel.DoWorkEventHandler(tempWorkerClean_DoWork);
                                tempWorkerClean.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(tempWorkerClean_RunWorkerCompleted);
                                // Cancellation support must be on before stop_Click_1 calls
                                // CancelAsync; without it that call throws
                                // InvalidOperationException.
                                tempWorkerClean.WorkerSupportsCancellation = true;

                                tempWorkerClean.RunWorkerAsync();


                            }
                        }
                        else if (cacheSetting == "1")
                        {


                            // Unlike the temp branch, this does not call hide(), so the finish,
                            // clean and summary panels and the other tiles keep their current
                            // visibility.
                            if (!Cachework.IsBusy)
                            {
                                Cachework = new System.ComponentModel.BackgroundWorker();
                                scantype = 2;
                                Cachefilecount.Content = "0";
                                Cachetotmb.Text = "0";
                                cache.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code
                                CacheCircleload.Visibility = Visibility.Visible;
                                // Cacheskip, with a lower-case s, is a separate control from
                                // CacheSkip, which hide() also collapses; the other categories
                                // pair their controls the same way.
                                Cacheskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;
                                string searchTypeText = this.Resources["lblserchtype1"] as string;
                                searchFiletype.Text = searchTypeText;

                                Cachework.DoWork += new System.ComponentModel.DoWorkEventHandler(Cachework_DoWork);
                                Cachework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Cachework_RunWorkerCompleted);
                                Cachework.WorkerSupportsCancellation = true;

                                Cachework.RunWorkerAsync();


                            }
                        }
                        else if (search == "1")
                        {
                            if (!SearchHistorywork.IsBusy)
                            {
                                SearchHistorywork = new System.ComponentModel.BackgroundWorker();
                                // scantype 3 routes a stop press to SearchHistorywork.
                                scantype = 3;
                                Searchfilecount.Content = "0";
                                Searchtotmb.Text = "0";
                                SearchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                SearchCircleload.Visibility = Visibility.Visible;
                                Searchskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;
                                string searchTypeText = this.Resources["lblserchtype2"] as string;
                                searchFiletype.Text = searchTypeText;

                                SearchHistorywork.DoWork += new System.ComponentModel.DoWorkEventHandler(SearchHistorywork_DoWork);
                                SearchHistorywork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(SearchHistorywork_RunWorkerCompleted);
                                SearchHistorywork.WorkerSupportsCancellation = true;

                                SearchHistorywork.RunWorkerAsync();


                            }
                        }

                        else if (log == "1")
                        {
                            if (!Log.IsBusy)
                            {
                                Log = new System.ComponentModel.BackgroundWorker();
                                // scantype 4 routes a stop press to the worker held in the Log
                                // field.
                                scantype = 4;
                                Logfilecount.Content = "0";
                                Logtotmb.Text = "0";
                                LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                LogCircleload.Visibility = Visibility.Visible;
                                Logskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;
                                string searchTypeText = this.Resources["lblserchtype3"] as string;
                                searchFiletype.Text = searchTypeText;

                                Log.DoWork += new System.ComponentModel.DoWorkEventHandler(Log_DoWork);
                                Log.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Log_RunWorkerCompleted);
                                Log.WorkerSupportsCancellation = true;

                                Log.RunWorkerAsync();


                            }
                        }
                        else if (prefetch == "1")
                        {
                            if (!prefetchwork.IsBusy)
                            {
                                prefetchwork = new System.ComponentModel.BackgroundWorker();
                                // scantype 5 routes a stop press to prefetchwork.
                                scantype = 5;
                                Prefetchfilecount.Content = "0";
                                Prefetchtotmb.Text = "0";

                                PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                PrefetchCircleload.Visibility = Visibility.Visible;
                                Prefetchskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;

                                string searchTypeText = this.Resources["lblserchtype4"] as string;
                                searchFiletype.Text = searchTypeText;

                                // The handler names here differ from the field name, so the
                                // prefetch logic lives in PrefetchClean_DoWork and
                                // PrefetchWorkerClean_RunWorkerCompleted.
                                prefetchwork.DoWork += new System.ComponentModel.DoWorkEventHandler(PrefetchClean_DoWork);
                                prefetchwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(PrefetchWorkerClean_RunWorkerCompleted);
                                prefetchwork.WorkerSupportsCancellation = true;

                                prefetchwork.RunWorkerAsync();


                            }
                        }
                        else if (recent == "1")
                        {
                            if (!RecentFilework.IsBusy)
                            {
                                RecentFilework = new System.ComponentModel.BackgroundWorker();
                                // scantype 6 routes a stop press to RecentFilework.
                                scantype = 6;
                                Recentfilecount.Content = "0";
                                Recenttotmb.Text = "0";

                                RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                RecentCircleload.Visibility = Visibility.Visible;
                                Recentskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;
                                string searchTypeText = this.Resources["lblserchtype5"] as string;
                                searchFiletype.Text = searchTypeText;

                                RecentFilework.DoWork += new System.ComponentModel.DoWorkEventHandler(RecentFilework_DoWork);
                                RecentFilework.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RecentFilework_RunWorkerCompleted);
                                RecentFilework.WorkerSupportsCancellation = true;

                                RecentFilework.RunWorkerAsync();


                            }
                        }
                        else if (error == "1")
                        {
                            if (!windowsErrorReportingwork.IsBusy)
                            {
                                windowsErrorReportingwork = new System.ComponentModel.BackgroundWorker();
                                // scantype 7 routes a stop press to windowsErrorReportingwork,
                                // whose handlers are named ErrorReportingClean and
                                // ErrorReportingWorkerClean.
                                scantype = 7;
                                Errorfilecount.Content = "0";
                                Errortotmb.Text = "0";

                                ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code

                                ErrorCircleload.Visibility = Visibility.Visible;
                                Errorskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;
                                string searchTypeText = this.Resources["lblserchtype6"] as string;
                                searchFiletype.Text = searchTypeText;

                                windowsErrorReportingwork.DoWork += new System.ComponentModel.DoWorkEventHandler(ErrorReportingClean_DoWork);
                                windowsErrorReportingwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ErrorReportingWorkerClean_RunWorkerCompleted);
                                windowsErrorReportingwork.WorkerSupportsCancellation = true;

                                windowsErrorReportingwork.RunWorkerAsync();


                            }
                        }
                        else if (thumb == "1")
                        {
                            if (!Thumbnailwork.IsBusy)
                            {
                                Thumbnailwork = new System.ComponentModel.BackgroundWorker();
                                // scantype 8 routes a stop press to Thumbnailwork.
                                scantype = 8;
                                Thumbnailfilecount.Content = "0";
                                Thumbnailtotmb.Text = "0";
                                ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));   // Change color to Hex code
                                ThumbnailCircleload.Visibility = Visibility.Visible;
                                Thumbnailskip.Visibility = Visibility.Visible;
                                maincircle.Value = 0;

                                string searchTypeText = this.Resources["lblserchtype7"] as string;
                                searchFiletype.Text = searchTypeText;
                                Thumbnailwork.DoWork += new System.ComponentModel.DoWorkEventHandler(Thumbnailwork_DoWork);
                                Thumbnailwork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Thumbnailwork_RunWorkerCompleted);
                                Thumbnailwork.WorkerSupportsCancellation = true;

                                Thumbnailwork.RunWorkerAsync();


                            }
                        }

                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Returns the finish, clean and summary panels and every category's status controls to the
        /// idle state. Counts go back to "0" and the skip markers, totals, done markers, loading
        /// rings and skip buttons collapse; the size text and tile backgrounds are left as they
        /// are.
        /// </summary>
        public void hide()
        {
            Finishpanel.Visibility = Visibility.Collapsed;
            CleenPanel.Visibility = Visibility.Collapsed;
            Summarypanel.Visibility = Visibility.Collapsed;
            tempfilecount.Content = "0";

            // For temp, the skip button is named stopskip rather than tempskip like the other
            // categories; both it and tempSkip are collapsed here.
            tempSkip.Visibility = Visibility.Collapsed;
            temptotfile.Visibility = Visibility.Collapsed;
            tempok.Visibility = Visibility.Collapsed;
            tempCircleload.Visibility = Visibility.Collapsed;
            stopskip.Visibility = Visibility.Collapsed;

            // Names such as CacheSkip and Cacheskip differ only in case and refer to two distinct
            // controls; both must stay in each group.
            Cachefilecount.Content = "0";
            CacheSkip.Visibility = Visibility.Collapsed;
            Cachetotfile.Visibility = Visibility.Collapsed;
            Cacheok.Visibility = Visibility.Collapsed;
            CacheCircleload.Visibility = Visibility.Collapsed;
            Cacheskip.Visibility = Visibility.Collapsed;

            Searchfilecount.Content = "0";
            SearchSkip.Visibility = Visibility.Collapsed;
            Searchtotfile.Visibility = Visibility.Collapsed;
            Searchok.Visibility = Visibility.Collapsed;
            SearchCircleload.Visibility = Visibility.Collapsed;
            Searchskip.Visibility = Visibility.Collapsed;

            Logfilecount.Content = "0";
            LogSkip.Visibility = Visibility.Collapsed;
            Logtotfile.Visibility = Visibility.Collapsed;
            Logok.Visibility = Visibility.Collapsed;
            LogCircleload.Visibility = Visibility.Collapsed;
            Logskip.Visibility = Visibility.Collapsed;

            Prefetchfilecount.Content = "0";
            PrefetchSkip.Visibility = Visibility.Collapsed;
            Prefetchtotfile.Visibility = Visibility.Collapsed;
            Prefetchok.Visibility = Visibility.Collapsed;
            PrefetchCircleload.Visibility = Visibility.Collapsed;
            Prefetchskip.Visibility = Visibility.Collapsed;

            Recentfilecount.Content = "0";
            RecentSkip.Visibility = Visibility.Collapsed;
            Recenttotfile.Visibility = Visibility.Collapsed;
            Recentok.Visibility = Visibility.Collapsed;
            RecentCircleload.Visibility = Visibility.Collapsed;
            Recentskip.Visibility = Visibility.Collapsed;

            Errorfilecount.Content = "0";
            ErrorSkip.Visibility = Visibility.Collapsed;
            Errortotfile.Visibility = Visibility.Collapsed;
            Errorok.Visibility = Visibility.Collapsed;
            ErrorCircleload.Visibility = Visibility.Collapsed;
            Errorskip.Visibility = Visibility.Collapsed;

            Thumbnailfilecount.Content = "0";
            ThumbnailSkip.Visibility = Visibility.Collapsed;
            Thumbnailtotfile.Visibility = Visibility.Collapsed;
            Thumbnailok.Visibility = Visibility.Collapsed;
            ThumbnailCircleload.Visibility = Visibility.Collapsed;
            Thumbnailskip.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Stops the current scan. It cancels the worker that scantype names, marks ScanCheck
        /// "off", resets the tiles and plays the Scanhide animation.
        /// </summary>
        private void stop_Click_1(object sender, RoutedEventArgs e)
        {
            // The checks are separate ifs, but scantype holds one value, so at most one worker is
            // cancelled. With any value outside 1 to 8, for example 0, none is, yet the reset
            // steps below still run.
            if (scantype == 1)
            {
                // CancelAsync only sets CancellationPending; the worker stops when its DoWork
                // checks that flag, and its RunWorkerCompleted handler still runs afterwards.
                tempWorkerClean.CancelAsync();
            }
            if (scantype == 2)
            {
                Cachework.CancelAsync();
            }
            if (scantype == 3)
            {
                SearchHistorywork.CancelAsync();
            }
            if (scantype == 4)
            {
                Log.CancelAsync();
            }
            if (scantype == 5)
            {
                prefetchwork.CancelAsync();
            }
            if (scantype == 6)
            {
                RecentFilework.CancelAsync();
            }
            if (scantype == 7)
            {
                windowsErrorReportingwork.CancelAsync();
            }
            if (scantype == 8)
            {
                Thumbnailwork.CancelAsync();
            }
            // The flag is deleted and then set, the mirror of optimizeall, so after a stop
            // ScanCheck reads "off".
            string registryName = "ScanCheck";
            RegistryManager.Delete(registryName);
            RegistryManager.Set(registryName, "off");
            // The tiles are reset at once, without waiting for the cancelled worker to finish.
            hide();
            // scanstop 1 and scan 0 reverse the values that optimizeall sets when a scan starts.
            scanstop = 1;
            scan = 0;
            // If the Scanhide resource is missing, "as" yields null and Begin throws, and nothing
            // in this handler catches that exception.
            Storyboard scanhide = this.Resources["Scanhide"] as Storyboard;
            scanhide.Begin();

            onclick();
        }
    }
}
