/*
 * Runs on the UI thread when the search-history worker ends, whether it finished or was cancelled.
 * It settles the search-history row (count, size text, result text and the Allcountscan total) and
 * then picks what runs next. With subscan equal to 1 it only shows a nothing-found or summary
 * panel. Otherwise it reads five registry flags and starts the first enabled category worker, in
 * the order log, prefetch, recent, error reporting, thumbnail, or Completework when none is
 * enabled. Cancellation while scanstop is 1 stops the chain. Any other cancellation marks the row
 * skipped and still starts the next category. State shared across handlers includes scantype,
 * searchskip1, subscan, scanstop and Allcountscan.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;
using cleaner.Helpers;
using System.Windows.Media;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Controls;
using System.Management;
using System.ServiceProcess;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Collections;
using System.Collections.Generic;

namespace zenteVo
{
    public partial class MainWindow : Window
    {

        private void SearchHistorywork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The tile background is reset on every outcome, before any branch.
            SearchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            if (!e.Cancelled)
            {
                // The label still holds "0" when the worker posted no file updates, so the folder
                // is listed again here. The count and size then come from that listing rather than
                // from the label and Searchtotmb.
                if (Searchfilecount.Content == "0")
                {
                    // With subscan equal to 1, the row text leaves out the category name and
                    // Allcountscan is assigned rather than added to.
                    if (subscan == 1)
                    {
                        IEnumerable<string> files = ListFiles(Searchhistory, "*.*");
                        if (files.Count() != 0)
                        {
                            // The label receives the int count itself, while the other branches
                            // write strings.
                            Searchfilecount.Content = files.Count();
                            SearchCircleload.Visibility = Visibility.Hidden;
                            Searchtotfile.Content = files.Count();
                            Searchtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            searchskip1 = 0;
                            string foundText = (string)Resources["lblresulttext"];
                            string diskSpaceText = (string)Resources["lblresulttext1"];
                            searchresult.Visibility = Visibility.Visible;
                            // FilesSize over the fresh listing is converted to a double and
                            // formatted by ToFileSize for display.
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(files)));
                            searchresult.SizeText = sizeText;
                            // The result reads as count, found text, size and disk-space text.
                            // With 3 files: "3 " + foundText + sizeText + " " + diskSpaceText.
                            searchresult.Text = files.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                            // Assignment, not addition: this path starts no other category, so the
                            // search count is the whole total.
                            Allcountscan = files.Count();
                        }
                        else
                        {
                            // An empty folder marks the category done with nothing found, sets
                            // searchskip1 to 1 and stores 0 under totSearch.
                            SearchCircleload.Visibility = Visibility.Hidden;
                            searchresult.Visibility = Visibility.Collapsed;
                            Searchok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            searchskip1 = 1;
                            Searchfilecount.Content = "0";
                            ui3.DescriptionText = "";
                            int value = 0;
                            // The value is deleted and then written again, so totSearch ends as 0
                            // whatever it held before.
                            RegistryManager.Delete("totSearch");
                            RegistryManager.Set("totSearch", value);
                        }

                    }
                    else
                    {
                        // Same re-listing as above, but on this path other categories may follow,
                        // so the counts are added up.
                        IEnumerable<string> files = ListFiles(Searchhistory, "*.*");
                        if (files.Count() != 0)
                        {
                            Searchfilecount.Content = files.Count();
                            SearchCircleload.Visibility = Visibility.Hidden;
                            Searchtotfile.Content = files.Count();
                            Searchtotfile.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            searchskip1 = 0;
                            string foundText = "";
                            foundText = (string)Resources["lblresulttext"];
                            string diskSpaceText = (string)Resources["lblresulttext1"];
                            string categoryName = (string)Resources["btnoptimize3"];
                            searchresult.Visibility = Visibility.Visible;
                            string sizeText = ToFileSize(Convert.ToDouble(FilesSize(files)));
                            // In this path SizeText carries the category name and count, e.g. name
                            // + " (3) " + size.
                            searchresult.SizeText = categoryName + " (" + files.Count().ToString() + ") " + sizeText;
                            searchresult.Text = files.Count().ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                            // Adds to the total that later categories also add to.
                            Allcountscan += files.Count();
                        }
                        else
                        {
                            SearchCircleload.Visibility = Visibility.Hidden;
                            searchresult.Visibility = Visibility.Collapsed;
                            Searchok.Visibility = Visibility.Visible;
                            maincircle.Value = 100;
                            searchskip1 = 1;
                            Searchfilecount.Content = "0";
                            ui3.DescriptionText = "";
                            int value = 0;
                            RegistryManager.Delete("totSearch");
                            RegistryManager.Set("totSearch", value);
                        }
                    }

                }
                else
                {
                    // The worker posted files, so the label already holds the total and
                    // Searchtotmb holds the byte sum built up by AddSearchHistoryScanFile. Both
                    // are used as they stand.
                    SearchCircleload.Visibility = Visibility.Hidden;
                    Searchtotfile.Content = Searchfilecount.Content.ToString();
                    Searchtotfile.Visibility = Visibility.Visible;
                    maincircle.Value = 100;
                    searchskip1 = 0;
                    string foundText = "";
                    foundText = (string)Resources["lblresulttext"];
                    string diskSpaceText = (string)Resources["lblresulttext1"];
                    string categoryName = (string)Resources["btnoptimize3"];
                    searchresult.Visibility = Visibility.Visible;
                    // Searchtotmb.Text is parsed back into bytes and reformatted for display.
                    string sizeText = ToFileSize(Convert.ToDouble(Searchtotmb.Text));
                    searchresult.SizeText = categoryName + " (" + Searchfilecount.Content.ToString() + ") " + sizeText;
                    searchresult.Text = Searchfilecount.Content.ToString() + " " + foundText + sizeText + " " + diskSpaceText;
                    // int.Parse works here because the label was set from totalCount.ToString() by
                    // the per-file callback.
                    Allcountscan += int.Parse(Searchfilecount.Content.ToString());
                }

                // When subscan is not 1, the next category is chosen here; the else branch ends
                // the scan with a panel.
                if (subscan != 1)
                {
                    // Flags are read as strings and only "1" enables a category. A missing value
                    // returns null and counts as off.
                    string filelog = RegistryManager.GetString("FileLog", null);
                    string fileprefetch = RegistryManager.GetString("FilePrefetch", null);
                    string filerecent = RegistryManager.GetString("FileRecent", null);
                    string fileerror = RegistryManager.GetString("FileError", null);
                    string filethumb = RegistryManager.GetString("FileThumb", null);
                    // The first enabled flag wins, and only one worker is started from this
                    // handler.
                    if (filelog == "1")
                    {
                        // A new BackgroundWorker is made each time, so IsBusy is false at the
                        // check. Handlers are attached only to this fresh instance, so earlier
                        // runs leave no duplicate subscriptions.
                        Log = new BackgroundWorker();
                        if (!Log.IsBusy)
                        {
                            scantype = 4;
                            // Both fields go back to "0" before the worker starts, because
                            // AddLogScanFile parses Logtotmb.Text and adds each file's length to
                            // it.
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype3"];
                            searchFiletype.Text = scanningText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            // Cancellation support must be on before the worker runs. CancelAsync
                            // from the row's skip button throws otherwise, and Log_DoWork polls
                            // CancellationPending.
                            Log.WorkerSupportsCancellation = true;
                            // DoWork runs on a pool thread; Log_RunWorkerCompleted comes back to
                            // the UI thread and continues the chain from there.
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (fileprefetch == "1")
                    {
                        //Prefetch
                        prefetchwork = new BackgroundWorker();
                        // Same setup as the log branch with the prefetch controls, scantype 5 and
                        // the prefetch handlers.
                        if (!prefetchwork.IsBusy)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype4"];
                            searchFiletype.Text = scanningText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (filerecent == "1")
                    {
                        // Reached only when log and prefetch are off. It uses scantype 6 and the
                        // recent-file handlers.
                        RecentFilework = new BackgroundWorker();
                        if (!RecentFilework.IsBusy)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype5"];
                            searchFiletype.Text = scanningText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileerror == "1")
                    {
                        // Error-reporting branch, scantype 7, reached when the three flags before
                        // it are off.
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (!windowsErrorReportingwork.IsBusy)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype6"];
                            searchFiletype.Text = scanningText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (filethumb == "1")
                    {
                        //Thumbnail
                        Thumbnailwork = new BackgroundWorker();
                        // Thumbnail branch, scantype 8, the last category checked.
                        if (!Thumbnailwork.IsBusy)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype7"];
                            searchFiletype.Text = scanningText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // With no category enabled, Completework runs straight after search
                        // history.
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
                    // Search-only finish: an empty result shows the nothing-found panel, otherwise
                    // the summary with the item count.
                    if (Searchfilecount.Content == "0")
                    {
                        nothingfound(Visibility.Collapsed);
                    }
                    else
                    {
                        string itemsText = (string)Resources["txtitems"];
                        string summaryTitle = (string)Resources["btnscannSummary"];
                        status.Text = summaryTitle;
                        // With 12 files this reads "12 " followed by the items text.
                        totitem.Text = Searchfilecount.Content.ToString() + " " + itemsText;
                        Summarypanel.Visibility = Visibility.Visible;
                    }
                }

            }
            else
            {
                // With scanstop equal to 1 the cancellation ends the whole run. The row is only
                // cleared and no further worker starts.
                if (scanstop == 1)
                {
                    SearchCircleload.Visibility = Visibility.Hidden;
                    Searchfilecount.Content = "0";
                }
                else
                {
                    // Any other cancellation comes from this category's Skip button. The row is
                    // marked skipped and a full scan goes on as after a normal finish.
                    searchresult.Visibility = Visibility.Collapsed;
                    SearchSkip.Visibility = Visibility.Visible;
                    SearchCircleload.Visibility = Visibility.Hidden;
                    // The count is zeroed and Allcountscan is left unchanged, so skipped files are
                    // not counted.
                    Searchfilecount.Content = "0";
                    // Search-only scan: show the "nothing found" panel and start no other category.
                    if (subscan == 1)
                    {
                        nothingfound(Visibility.Collapsed);
                        return;
                    }
                    // From here the chain matches a normal finish, with the same flag order, the
                    // same resets and the same worker setup.
                    string filelog = RegistryManager.GetString("FileLog", null);
                    string fileprefetch = RegistryManager.GetString("FilePrefetch", null);
                    string filerecent = RegistryManager.GetString("FileRecent", null);
                    string fileerror = RegistryManager.GetString("FileError", null);
                    string filethumb = RegistryManager.GetString("FileThumb", null);
                    if (filelog == "1")
                    {
                        // A new instance again keeps IsBusy false and avoids stacking handlers.
                        Log = new BackgroundWorker();
                        if (!Log.IsBusy)
                        {
                            scantype = 4;
                            // The log totals are reset before the worker starts, for the same
                            // reason as in the normal path.
                            Logfilecount.Content = "0";
                            Logtotmb.Text = "0";
                            LogFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            LogCircleload.Visibility = Visibility.Visible;
                            Logskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype3"];
                            searchFiletype.Text = scanningText;
                            Log.DoWork += Log_DoWork;
                            Log.RunWorkerCompleted += Log_RunWorkerCompleted;
                            Log.WorkerSupportsCancellation = true;
                            // Log_RunWorkerCompleted runs when this worker ends.
                            Log.RunWorkerAsync();
                        }
                    }
                    else if (fileprefetch == "1")
                    {
                        //Prefetch
                        prefetchwork = new BackgroundWorker();
                        // Prefetch branch, taken when the log flag is off.
                        if (!prefetchwork.IsBusy)
                        {
                            scantype = 5;
                            Prefetchfilecount.Content = "0";
                            Prefetchtotmb.Text = "0";
                            PrefetchFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            PrefetchCircleload.Visibility = Visibility.Visible;
                            Prefetchskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype4"];
                            searchFiletype.Text = scanningText;
                            prefetchwork.DoWork += PrefetchClean_DoWork;
                            prefetchwork.RunWorkerCompleted += PrefetchWorkerClean_RunWorkerCompleted;
                            prefetchwork.WorkerSupportsCancellation = true;
                            prefetchwork.RunWorkerAsync();
                        }
                    }
                    else if (filerecent == "1")
                    {
                        // Recent-files branch, taken when log and prefetch are off.
                        RecentFilework = new BackgroundWorker();
                        if (!RecentFilework.IsBusy)
                        {
                            scantype = 6;
                            Recentfilecount.Content = "0";
                            Recenttotmb.Text = "0";
                            RecentFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            RecentCircleload.Visibility = Visibility.Visible;
                            Recentskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype5"];
                            searchFiletype.Text = scanningText;
                            RecentFilework.DoWork += RecentFilework_DoWork;
                            RecentFilework.RunWorkerCompleted += RecentFilework_RunWorkerCompleted;
                            RecentFilework.WorkerSupportsCancellation = true;
                            RecentFilework.RunWorkerAsync();
                        }
                    }
                    else if (fileerror == "1")
                    {
                        // Error-reporting branch, scantype 7.
                        windowsErrorReportingwork = new BackgroundWorker();
                        if (!windowsErrorReportingwork.IsBusy)
                        {
                            scantype = 7;
                            Errorfilecount.Content = "0";
                            Errortotmb.Text = "0";
                            ErrorFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ErrorCircleload.Visibility = Visibility.Visible;
                            Errorskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype6"];
                            searchFiletype.Text = scanningText;
                            windowsErrorReportingwork.DoWork += ErrorReportingClean_DoWork;
                            windowsErrorReportingwork.RunWorkerCompleted += ErrorReportingWorkerClean_RunWorkerCompleted;
                            windowsErrorReportingwork.WorkerSupportsCancellation = true;
                            windowsErrorReportingwork.RunWorkerAsync();
                        }
                    }
                    else if (filethumb == "1")
                    {
                        //Thumbnail
                        Thumbnailwork = new BackgroundWorker();
                        // Thumbnail branch, scantype 8.
                        if (!Thumbnailwork.IsBusy)
                        {
                            scantype = 8;
                            Thumbnailfilecount.Content = "0";
                            Thumbnailtotmb.Text = "0";
                            ThumbnailFile.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                            ThumbnailCircleload.Visibility = Visibility.Visible;
                            Thumbnailskip.Visibility = Visibility.Visible;
                            maincircle.Value = 0;
                            string scanningText = (string)Resources["lblserchtype7"];
                            searchFiletype.Text = scanningText;
                            Thumbnailwork.DoWork += Thumbnailwork_DoWork;
                            Thumbnailwork.RunWorkerCompleted += Thumbnailwork_RunWorkerCompleted;
                            Thumbnailwork.WorkerSupportsCancellation = true;
                            Thumbnailwork.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // No category is enabled, so Completework runs right after the skipped
                        // search-history row.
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
        }
    }
}
