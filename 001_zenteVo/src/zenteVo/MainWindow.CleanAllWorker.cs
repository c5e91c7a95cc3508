/*
 * Runs on a BackgroundWorker thread, walks up to eight folder areas and posts every file found to
 * the UI thread through the dispatcher of tempfilecount, together with a running count, an area
 * code and a rough percentage. When subscan is not 1, each area whose skip flag is 0 is walked in
 * a fixed order from 1 to 8 with a 5 ms pause per file; when subscan is 1, only the area whose
 * number equals scantype is walked, with a 30 ms pause per file. A walked area ends in one of
 * three ways: one report per file followed by an end message whose area code is the area number
 * plus 10, a single CleanAreaEmpty post when the listing is empty, or no post at all when the
 * folder does not exist. Cancellation is checked before every file and stops the whole run at
 * once, skipping the remaining areas and the pending end message. All progress counters are local
 * to their pass, so nothing carries from one area to the next.
 */
using System;
using System.Linq;
using System.Threading;

namespace zenteVo
{
    public partial class MainWindow
    {
        /// <summary>
        /// DoWork handler for the Cleanallwork BackgroundWorker. It sets no e.Result; the UI learns
        /// everything from the dispatcher posts made along the way, and the worker never waits for
        /// any of them to be handled, so reports may still be queued on the UI thread when this
        /// method returns.
        /// </summary>
        private void Cleanallwork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // subscan chooses between two modes: any value other than 1 walks each area whose skip
            // flag is 0, one after another; exactly 1 walks the single area that scantype names,
            // in the else branch further down.
            if (subscan != 1)
            {

                // Area 1, temp_file_path. tempskip1 must be exactly 0 for the pass to run; any
                // other value skips it with no post at all, so the UI gets neither file reports
                // nor an end message for this area.
                if (tempskip1 == 0)
                {
                    // The counters are declared inside the pass, so each area starts again from
                    // zero and no count or percentage leaks into the next area. reportedCount and
                    // percent travel with every post; the other four only shape percent.
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0 ;
                    int threshold = 0;
                    // areaCode tags every file report from this pass with 1, and is reassigned to
                    // 11 just before the end message.
                    int areaCode = 1 ;
                    // When the folder does not exist the pass does nothing: no file reports, no
                    // end message and no CleanAreaEmpty post are made, and control goes on to the
                    // next area's skip check.
                    if (System.IO.Directory.Exists(temp_file_path))
                    {
                        // ListFiles builds the whole recursive list before the first report, so a
                        // large tree shows no progress until it returns. Subfolders that cannot be
                        // read are passed over.
                        var areaFiles = ListFiles(temp_file_path, "*.*");
                        // This check keeps the 100 / totalFiles division below from ever seeing
                        // zero. An empty folder goes to the "nothing found" branch instead.
                        if (areaFiles.Count() != 0)
                        {
                            // totalFiles is taken once before the loop, and every threshold and
                            // share below is scaled to it.
                            var totalFiles = (areaFiles.Count());
                            // threshold holds the file-count mark for the next one-percent step. For
                            // 250 files it starts at 2.
                            threshold = totalFiles / 100;
                            // For each file the steps run in a fixed order: update percent, check
                            // for cancellation, pause, increment reportedCount, then post. A file
                            // reached while cancellation is pending is therefore never reported.
                            foreach (string filePath in areaFiles)
                            {
                                // reportedCount counts files already reported, and it is compared before
                                // being incremented. The first step therefore happens on the
                                // (threshold + 2)th file. For 250 files that is reportedCount 3.
                                if (reportedCount > threshold)
                                {
                                    // firstStepDone records whether the first step has happened. Until
                                    // then stride (the step width) is still 0, so the threshold cannot
                                    // just be advanced by it.
                                    if (firstStepDone == 1)
                                    {
                                        // After the first step the threshold moves by one stride
                                        // per step. For 250 files: stride 2, so steps fire at reportedCount
                                        // 3, 5, 7 and so on, and percent reaches 100 at reportedCount 201.
                                        threshold = stride + threshold;
                                        // Keeps percent from passing 100 once enough steps have
                                        // fired. For 250 files percent reaches 100 at
                                        // reportedCount 201, and without this check the 24 further
                                        // steps for the remaining files would push it above 100.
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        // First step only: percent goes from 0 to 1 and the
                                        // threshold is doubled. For 250 files threshold moves from
                                        // 2 to 4, so the next step needs reportedCount 5.
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        // stride takes the same value threshold started with,
                                        // totalFiles / 100, and from here on each step advances
                                        // threshold by it. For 250 files that is 2.
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For fewer than 100 files threshold starts at 0, so the step
                                // branch above fires on every file from the second on; this branch
                                // runs after it and replaces percent with shareSum, so for these
                                // counts the step result never reaches the post.
                                if (totalFiles < 100)
                                {
                                    // Integer division drops the remainder. For 3 files share is
                                    // 33, so the three reports carry 33, 66 and 99, and only the
                                    // end message shows 100. For 1 file share is 100 and the
                                    // single report already carries 100.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    // percent is assigned, not added to. For 3 files the step
                                    // branch raises percent from 33 to 34 on the second file, and
                                    // this line turns it into 66 before the post.
                                    percent = shareSum;
                                }
                                // Checked once per file, before the pause. Setting e.Cancel and
                                // returning ends the whole handler, so this area gets no end
                                // message and no later area is walked; BackgroundWorker then
                                // reports the run as cancelled.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // A 5 ms pause per file in this mode sets a floor on the pass's
                                // run time: 250 files take at least 1.25 seconds, apart from
                                // listing and posting.
                                Thread.Sleep(5);
                                // reportedCount is incremented before the post, so the screen receives a
                                // 1-based count of files reported so far.
                                reportedCount += 1;
                                // Only the last path segment is split off here; the full path is
                                // posted as well, right next to it.
                                string filename = System.IO.Path.GetFileName(filePath);
                                // A fresh delegate wraps CleanReportedFile for each post.
                                // BeginInvoke queues the call on the thread that owns
                                // tempfilecount and returns at once.
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // The arguments go in the order count, area code, name, path,
                                // percent. They are boxed into objects and matched to the
                                // callback's parameters only when the UI thread runs it, so a
                                // wrong order or type is not caught at compile time. Posts of
                                // equal priority are handled in the order they were queued, so
                                // file reports arrive in walk order.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            // The end message carries the fixed text "test" as both name and path;
                            // among the arguments only its area code, 11, sets it apart from a
                            // file report, which uses 1.
                            var endName = "test";
                            var endPath = "test";
                            // percent is set to 100 so the end message shows completion even when
                            // the last file report stopped short, as with 99 for 3 files or 98 for
                            // exactly 100 files.
                            percent = 100;
                            // 11 is this area's number plus 10; every pass follows the same rule,
                            // so end codes run from 11 to 18.
                            areaCode = 11;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            // reportedCount is sent unchanged, so the end message carries the total number
                            // of files found in the area.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound = 1;
                            // The empty case posts just the value 1 to CleanAreaEmpty, with no
                            // area code, so the arguments do not say which area was empty; no end
                            // message follows for this area.
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 2, windows_temp_path, under cacheskip1. It starts only after the temp pass
                // has finished walking and posting, so at equal priority its reports queue behind
                // area 1's end message.
                if (cacheskip1 == 0)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 2 for this pass's file reports; 12 for its end message.
                    int areaCode = 2;
                    // If windows_temp_path is missing, the pass is passed over silently and
                    // control moves straight on to the search-history check.
                    if (System.IO.Directory.Exists(windows_temp_path))
                    {
                        var areaFiles = ListFiles(windows_temp_path, "*.*");
                        // A folder that exists but yields no files takes the CleanAreaEmpty branch
                        // instead of the loop, so an existing folder gets one kind of post or the
                        // other unless the run is cancelled.
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 1000 files threshold starts at 10; the first step fires at
                            // reportedCount 11, later ones at 21, 31 and so on. The 99th step
                            // fires at 991 and the 100th would need 1001, so the last file is
                            // posted with 99 and only the end message brings 100.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    // firstStepDone starts at 0 in each pass, so every area takes
                                    // the doubling branch once, on its own first step.
                                    if (firstStepDone == 1)
                                    {
                                        // For 150 files stride is 1 and percent rises by one per
                                        // file from reportedCount 2, reaching 100 at 101; the
                                        // check on the next line then holds it at 100 for the last
                                        // 49 files.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 40 files share is 2, so the reports climb 2, 4, 6 up to 80
                                // on the last file, and the end message jumps to 100.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancelling here returns before area 2's end message; area 1's
                                // messages, if that pass ran, have already been queued.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // At 5 ms per file, 1000 files in this area add at least 5 seconds
                                // to the run.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Same post as the temp pass, tagged 2; reportedCount restarts at
                                // 1 for this area's first file rather than continuing area 1's
                                // count.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 12, area 2 plus 10; percent 100 and the "test" texts are
                            // sent as in the temp pass.
                            areaCode = 12;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound = 1;
                            // Same empty post as the temp pass; since the value 1 carries no area,
                            // nothing in it marks area 2 as the empty one.
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 3, Searchhistory, under searchskip1; it runs after area 2 whether area 2
                // was walked, skipped, missing or empty.
                if (searchskip1 == 0)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 3 for file reports; 13 at the end.
                    int areaCode = 3;
                    if (System.IO.Directory.Exists(Searchhistory))
                    {
                        // Searchhistory is listed with the same "*.*" pattern as the temp and
                        // Windows temp passes.
                        var areaFiles = ListFiles(Searchhistory, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 500 files threshold starts at 5: the first step fires at
                            // reportedCount 6 and doubles it to 10, then steps fire every 5 files
                            // at 11, 16, 21. The 99th step fires at 496, so the last file goes out
                            // with 99.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // For 500 files this moves threshold to 15, 20, 25 and so
                                        // on, one stride of 5 per step.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        // Reached once per pass. For 500 files this happens at
                                        // reportedCount 6, which sets percent to 1, threshold to
                                        // 10 and stride to 5.
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 99 files share is 1, so percent follows the file count from
                                // 1 to 99, and the end message shows 100.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 3; returning here also skips areas 4 to 8.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // The same 5 ms pause used by every full-mode pass.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 3.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 13 for area 3.
                            areaCode = 13;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 3, identical to those of the other areas.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 4, WindowsLogs, under Logskip1.
                if (Logskip1 == 0)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 4 for file reports; 14 at the end.
                    int areaCode = 4;
                    if (System.IO.Directory.Exists(WindowsLogs))
                    {
                        // This area is listed with "*.log" rather than "*.*", so totalFiles, the
                        // thresholds and the empty check all count only what ListFiles returns for
                        // that pattern.
                        var areaFiles = ListFiles(WindowsLogs, "*.log");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 200 files threshold starts at 2 and stride is 2: steps fire at
                            // reportedCount 3, 5, 7, so step k lands at 2k + 1. The 99th step
                            // lands at 199, the last file's count at the check, so the last report
                            // carries 99.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // Once percent is 100 the threshold still advances by
                                        // stride on each step; only the percent increment is held
                                        // back.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 7 files share is 14, giving 14, 28, 42, 56, 70, 84 and 98;
                                // the 2 lost to integer division shows up only as the end
                                // message's 100.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 4; areas 5 to 8 are not reached after a
                                // return here.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 5 ms pause per listed log file.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 4; filePath is the full path as ListFiles
                                // returned it.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 14 for area 4.
                            areaCode = 14;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Posted when ListFiles returns nothing for "*.log" under WindowsLogs.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 5, prefetch, under prefetchskip1.
                if (prefetchskip1 == 0)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 5 for file reports; 15 at the end.
                    int areaCode = 5;
                    if (System.IO.Directory.Exists(prefetch))
                    {
                        // Listed with "*.pf", so, as with the logs area, the count and percentages
                        // cover only what ListFiles returns for that pattern.
                        var areaFiles = ListFiles(prefetch, "*.pf");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 101 files threshold is 1 and stride 1: the first step fires at
                            // reportedCount 2, and percent then equals reportedCount minus 1. The
                            // last file is checked at reportedCount 100, so it is posted with 99.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // With stride 1 the threshold keeps pace with
                                        // reportedCount, so a step fires on every file after the
                                        // first step.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 50 files share is 2 with no remainder, so the last file
                                // report already carries 100 before the end message.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 5.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 5 ms pause.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 5.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 15 for area 5.
                            areaCode = 15;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Posted when ListFiles returns nothing for "*.pf" under prefetch.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }

                }

                // Area 6, recent_path, under RecentFileskip1.
                if (RecentFileskip1 == 0)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int percent = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 6 for file reports; 16 at the end.
                    int areaCode = 6;
                    if (System.IO.Directory.Exists(recent_path))
                    {
                        // Listed with "*.*", like most areas.
                        var areaFiles = ListFiles(recent_path, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // threshold is 0 for 1 to 99 files, 1 for 100 to 199, 2 for 200 to
                            // 299, and so on, since integer division drops the remainder.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // Same stride advance as in the other passes; for 300
                                        // files threshold moves to 6, 9, 12 after the first step
                                        // at reportedCount 4.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 30 files share is 3, so the reports run 3, 6, 9 up to 90 and
                                // the end message jumps from 90 to 100.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 6.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 5 ms pause.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 6.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 16 for area 6.
                            areaCode = 16;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 6.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 7, windowsErrorReporting, under ErrorReportingskip1.
                if (ErrorReportingskip1 == 0)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Tag 7 for file reports; 17 at the end.
                    int areaCode = 7;
                    if (System.IO.Directory.Exists(windowsErrorReporting))
                    {
                        var areaFiles = ListFiles(windowsErrorReporting, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For exactly 100 files threshold is 1 and the share branch is not
                            // taken, so percent comes from the steps alone: 0 for the first two
                            // files, then one more per file, ending at 98.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // For 100 files stride is 1, so after the first step at
                                        // reportedCount 2 this advances threshold by 1 on every
                                        // file.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 2 files share is 50: the reports carry 50 and 100.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 7.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 5 ms pause.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 7.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 17 for area 7.
                            areaCode = 17;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 7.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // Area 8, ThumbnailCache, under Thumbnailskip1; the last full-mode pass, after
                // which the handler returns without setting e.Cancel.
                if (Thumbnailskip1 == 0)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int stride = 0;
                    int percent = 0;
                    int shareSum = 0;
                    int threshold = 0;
                    // Tag 8 for file reports; 18 at the end.
                    int areaCode = 8;
                    if (System.IO.Directory.Exists(ThumbnailCache))
                    {
                        var areaFiles = ListFiles(ThumbnailCache, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 400 files threshold starts at 4, so the first five reports carry
                            // 0, since the first step needs reportedCount 5.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // For 400 files stride is 4: threshold goes to 12, 16, 20
                                        // after the first step at reportedCount 5 has set it to 8.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // For 25 files share is 4, so the reports reach 100 on the last
                                // file.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancel check for area 8, the last point where the run can stop
                                // before the handler ends normally.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 5 ms pause.
                                Thread.Sleep(5);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Posted with area code 8.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 18, the highest end code this method sends.
                            areaCode = 18;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 8.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
            }
            else
            {
                // Single-area mode. The skip flags are not read here; scantype alone picks the
                // area, using the same numbers 1 to 8 as the full-mode area codes. Each check is a
                // separate if, so with scantype unchanged only the matching pass runs, and a value
                // outside 1 to 8 runs nothing and posts nothing.
                if (scantype == 1)
                {

                    // Fresh counters, as in full mode; the step and share rules below are the
                    // same, only the pause differs.
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Same codes as full mode: 1 on each file report, 11 on the end message.
                    int areaCode = 1;
                    // A missing temp_file_path ends this mode with no post of any kind, since no
                    // other pass runs.
                    if (System.IO.Directory.Exists(temp_file_path))
                    {

                        // Same listing and pattern as the full-mode temp pass.
                        var areaFiles = ListFiles(temp_file_path, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 10 files threshold is 0 and share is 10, so the reports carry
                            // 10, 20 and so on up to 100.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        // For 10 files this branch runs on every file from the
                                        // third on, but the share branch below overwrites its
                                        // result before the post.
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                // Same share rule as in full mode.
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                // Cancelling stops the only pass in this mode; no end message is
                                // sent.
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms per file here, six times the full-mode pause: 250 files
                                // take at least 7.5 seconds.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                // Same post and argument order as in full mode.
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 11, as in full mode.
                            areaCode = 11;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post, as in full mode.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // scantype 2 walks windows_temp_path alone.
                if (scantype == 2)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int stride = 0;
                    int firstStepDone = 0;
                    int shareSum = 0;
                    int threshold = 0;
                    // Codes 2 for file reports and 12 for the end message.
                    int areaCode = 2;
                    if (System.IO.Directory.Exists(windows_temp_path))
                    {
                        var areaFiles = ListFiles(windows_temp_path, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            // For 300 files threshold starts at 3, the first step fires at
                            // reportedCount 4, and at 30 ms per file the pass takes at least 9
                            // seconds.
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 12.
                            areaCode = 12;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 2.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }

                // scantype 3 walks Searchhistory alone.
                if (scantype == 3)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int percent = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    // Codes 3 for file reports and 13 for the end message.
                    int areaCode = 3;
                    if (System.IO.Directory.Exists(Searchhistory))
                    {
                        var areaFiles = ListFiles(Searchhistory, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 12 files share is 8 and the last report carries 96.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 13.
                            areaCode = 13;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 3.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // scantype 4 walks WindowsLogs alone.
                if (scantype == 4)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int stride = 0;
                    int shareSum = 0;
                    int threshold = 0;
                    int areaCode = 4;
                    if (System.IO.Directory.Exists(WindowsLogs))
                    {
                        // Listed with "*.log", as in full mode.
                        var areaFiles = ListFiles(WindowsLogs, "*.log");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 6 files share is 16 and the last report carries 96.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 14.
                            areaCode = 14;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 4.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }


                // scantype 5 walks prefetch alone.
                if (scantype == 5)
                {
                    int reportedCount = 0;
                    int percent = 0;
                    int firstStepDone = 0;
                    int stride = 0;
                    int shareSum = 0;
                    int threshold = 0;
                    int areaCode = 5;
                    if (System.IO.Directory.Exists(prefetch))
                    {
                        // Listed with "*.pf", as in full mode.
                        var areaFiles = ListFiles(prefetch, "*.pf");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 4 files share is 25 and the reports carry 25, 50, 75 and
                                    // 100.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 15.
                            areaCode = 15;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 5.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // scantype 6 walks recent_path alone.
                if (scantype == 6)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int percent = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    int areaCode = 6;
                    if (System.IO.Directory.Exists(recent_path))
                    {
                        var areaFiles = ListFiles(recent_path, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 8 files share is 12 and the last report carries 96.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 16.
                            areaCode = 16;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 6.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // scantype 7 walks windowsErrorReporting alone.
                if (scantype == 7)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int percent = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    int areaCode = 7;
                    if (System.IO.Directory.Exists(windowsErrorReporting))
                    {
                        var areaFiles = ListFiles(windowsErrorReporting, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 9 files share is 11 and the last report carries 99.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 17.
                            areaCode = 17;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 7.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
                // scantype 8 walks ThumbnailCache alone.
                if (scantype == 8)
                {
                    int reportedCount = 0;
                    int firstStepDone = 0;
                    int percent = 0;
                    int shareSum = 0;
                    int stride = 0;
                    int threshold = 0;
                    int areaCode = 8;
                    if (System.IO.Directory.Exists(ThumbnailCache))
                    {
                        var areaFiles = ListFiles(ThumbnailCache, "*.*");
                        if (areaFiles.Count() != 0)
                        {
                            var totalFiles = (areaFiles.Count());
                            threshold = totalFiles / 100;
                            foreach (string filePath in areaFiles)
                            {
                                // Same threshold rule as the temp pass.
                                if (reportedCount > threshold)
                                {
                                    if (firstStepDone == 1)
                                    {
                                        threshold = stride + threshold;
                                        if (percent != 100)
                                        {
                                            percent++;
                                        }
                                    }
                                    else
                                    {
                                        firstStepDone = 1;
                                        percent++;
                                        threshold = threshold + threshold;
                                        stride = totalFiles / 100;
                                    }

                                }
                                if (totalFiles < 100)
                                {
                                    // For 20 files share is 5 and the last report carries 100.
                                    int share = 100 / totalFiles;
                                    shareSum += share;
                                    percent = shareSum;
                                }
                                if (Cleanallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause.
                                Thread.Sleep(30);
                                reportedCount += 1;
                                string filename = System.IO.Path.GetFileName(filePath);
                                CleanReportedFileCallback reportFile = new(CleanReportedFile);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportFile, reportedCount, areaCode, filename, filePath, percent);
                            }

                            var endName = "test";
                            var endPath = "test";
                            percent = 100;
                            // End code 18.
                            areaCode = 18;
                            CleanReportedFileCallback reportEnd = new(CleanReportedFile);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportEnd, reportedCount, areaCode, endName, endPath, percent);
                        }
                        else
                        {
                            var nothingFound = 1;
                            CleanAreaEmptyCallback reportNothing = new(CleanAreaEmpty);
                            // Empty post for area 8; after it, or after the end message, the
                            // handler returns without setting e.Cancel.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, reportNothing, nothingFound);
                        }
                    }
                }
            }
        }
    }
}
