using System;
using System.Linq;
using System.Threading;

namespace zenteVo
{
    public partial class MainWindow
    {
        /// <summary>
        /// Runs on the BackgroundWorker thread, so every screen update is posted through the
        /// dispatcher of tempfilecount instead of touching controls here. When subscan is not 1,
        /// each area whose skip flag is 0 is walked in a fixed order (temp, cache, search history,
        /// log, prefetch, recent files, error reports, thumbnails). Otherwise only the one area
        /// picked by scantype is walked.
        /// </summary>
        private void Clenallwork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Any subscan value other than 1 takes the all-areas path, so 0 and unexpected values
            // both scan everything not skipped.
            if (subscan != 1)
            {

                // A skip flag of 0 means the area is scanned. Any other value leaves it out
                // silently, with no message posted for it.
                if (tempskip1 == 0)
                {
                    int num = 0;
                    int demo = 0;
                    int Start1 = 0;
                    int demo1 = 0;
                    int Demo2 = 0 ;
                    int Demo3 = 0;
                    // Area code sent with every per-file message: 1 is temp, and the other areas
                    // use 2 to 8 in scan order. The end-of-area message sends the code plus 10.
                    int Scandemo = 1 ;
                    // If the folder does not exist, nothing at all is posted for this area,
                    // neither files nor the "nothing found" message. The next area then starts.
                    if (System.IO.Directory.Exists(temp_file_path))
                    {
                        // ListFiles builds the whole recursive list before the first report, so a
                        // large tree shows no progress until it returns. Subfolders that cannot be
                        // read are passed over.
                        var folders = ListFiles(temp_file_path, "*.*");
                        // This check keeps the 100 / fileCount division below from ever seeing
                        // zero. An empty folder goes to the "nothing found" branch instead.
                        if (folders.Count() != 0)
                        {
                            var fileCount = (folders.Count());
                            // Demo3 is the file-count threshold for the next one-percent step. For
                            // 250 files it starts at 2.
                            Demo3 = fileCount / 100;
                            foreach (string folder in folders)
                            {
                                // num counts files already reported, and it is compared before
                                // being incremented. The first step therefore happens on the
                                // (Demo3 + 2)th file. For 250 files that is num 3.
                                if (num > Demo3)
                                {
                                    // Start1 records whether the first step has happened. Until
                                    // then Demo2 (the stride) is still 0, so the threshold cannot
                                    // just be advanced by it.
                                    if (Start1 == 1)
                                    {
                                        // After the first step the threshold moves by one stride
                                        // per step. For 250 files: stride 2, so steps fire at num
                                        // 3, 5, 7 and so on, and progress reaches 100 at num 201.
                                        Demo3 = Demo2 + Demo3;
                                        // Caps progress at 100 for larger folders, where the
                                        // stride method keeps firing after 100 steps. With 150
                                        // files the stride is 1 and progress would otherwise reach
                                        // 149.
                                        if (demo != 100)
                                        {
                                            demo++;
                                        }
                                    }
                                    else
                                    {
                                        Start1 = 1;
                                        demo++;
                                        // On the first step the threshold is doubled rather than
                                        // advanced, because the stride is only set on the next
                                        // line. For 250 files it goes from 2 to 4.
                                        Demo3 = Demo3 + Demo3;
                                        Demo2 = fileCount / 100;
                                    }

                                }
                                // Below 100 files the stride is 0 and the threshold method would
                                // count one step per file. This branch overwrites that value with
                                // an even share per file. Because the division is integer, the
                                // shares do not add up to 100. For 30 files each share is 3 and
                                // the last file shows 90. For 70 files each share is 1 and the
                                // last file shows 70.
                                if (fileCount < 100)
                                {
                                    int value = 100 / fileCount;
                                    demo1 += value;
                                    demo = demo1;
                                }
                                // Cancellation is checked once per file, before the pause and the
                                // report. Returning leaves the whole method, so the areas after
                                // this one are not scanned and this area gets no end-of-area
                                // message.
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // This per-file pause paces the stream of messages on the UI
                                // thread. At 5 ms, 1000 files take at least 5 seconds. The
                                // single-area path uses 30 ms instead.
                                Thread.Sleep(5);
                                // num is incremented before the post, so the screen receives a
                                // 1-based count of files reported so far.
                                num += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                // A new delegate is built for every file; BeginInvoke queues it
                                // and returns without waiting. Posts at the same priority run in
                                // the order they are queued, so the per-file messages arrive in
                                // file order, ahead of the end-of-area message.
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num, Scandemo, filename, folder, demo);
                            }

                            var lastName = "test";
                            var lastPath = "test";
                            // The end-of-area message always shows 100, whatever the loop reached.
                            // This covers the small-folder case, where the integer shares stop
                            // short (for example 90).
                            demo = 100;
                            // Adding 10 to the area code (1 becomes 11) marks this message as the
                            // end of the area rather than a file. Its name and path carry fixed
                            // text, not a real file.
                            Scandemo = 11;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            // num is sent unchanged, so the end message carries the total number
                            // of files found in the area.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num, Scandemo, lastName, lastPath, demo);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var s = 1;
                            // Posted only when the folder exists but holds no files. It carries a
                            // single value, with no area code, so it does not say which area was
                            // empty.
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, s);
                        }
                    }
                }
                // The cache folder uses the same stepping and messages as the temp pass, with area
                // code 2 and end code 12.
                if (cacheskip1 == 0)
                {
                    int num1 = 0;
                    int demo4 = 0;
                    int start2 = 0;
                    int demo5 = 0;
                    int demo6 = 0;
                    int demo7 = 0;
                    int Scandemo1 = 2;
                    if (System.IO.Directory.Exists(temp_file_path1))
                    {
                        var folders1 = ListFiles(temp_file_path1, "*.*");
                        if (folders1.Count() != 0)
                        {
                            var fileCount1 = (folders1.Count());
                            demo7 = fileCount1 / 100;
                            foreach (string folder in folders1)
                            {
                                // Same threshold rule as the temp pass. demo7 is the threshold,
                                // demo6 the stride, start2 the first-step flag and demo4 the
                                // progress.
                                if (num1 > demo7)
                                {
                                    if (start2 == 1)
                                    {
                                        demo7 = demo6 + demo7;
                                        if (demo4 != 100)
                                        {
                                            demo4++;
                                        }
                                    }
                                    else
                                    {
                                        start2 = 1;
                                        demo4++;
                                        demo7 = demo7 + demo7;
                                        demo6 = fileCount1 / 100;
                                    }

                                }
                                // Below 100 files the integer per-file share replaces the stepped
                                // value. For 40 files the share is 2, so the last file shows 80.
                                if (fileCount1 < 100)
                                {
                                    int value1 = 100 / fileCount1;
                                    demo5 += value1;
                                    demo4 = demo5;
                                }
                                // Returning on cancel also ends the remaining areas.
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                num1 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num1, Scandemo1, filename, folder, demo4);
                            }

                            var lastName1 = "test";
                            var lastPath1 = "test";
                            demo4 = 100;
                            // Area code 2 plus 10 marks the end of the cache pass.
                            Scandemo1 = 12;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num1, Scandemo1, lastName1, lastPath1, demo4);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound1 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound1);
                        }
                    }
                }
                // The search history folder uses the same stepping and messages as the temp pass,
                // with area code 3 and end code 13.
                if (searchskip1 == 0)
                {
                    int count2 = 0;
                    int num2 = 0;
                    int demo8 = 0;
                    int demo9 = 0;
                    int step2 = 0;
                    int demo10 = 0;
                    int Scandemo2 = 3;
                    if (System.IO.Directory.Exists(Searchhistory))
                    {
                        var files2 = ListFiles(Searchhistory, "*.*");
                        if (files2.Count() != 0)
                        {
                            var fileCount2 = (files2.Count());
                            demo10 = fileCount2 / 100;
                            foreach (string folder in files2)
                            {
                                // Same threshold rule as the temp pass. demo10 is the threshold,
                                // step2 the stride, demo8 the first-step flag, num2 the progress
                                // and count2 the file count.
                                if (count2 > demo10)
                                {
                                    if (demo8 == 1)
                                    {
                                        demo10 = step2 + demo10;
                                        if (num2 != 100)
                                        {
                                            num2++;
                                        }
                                    }
                                    else
                                    {
                                        demo8 = 1;
                                        num2++;
                                        demo10 = demo10 + demo10;
                                        step2 = fileCount2 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 60 files the share
                                // is 1, so the last file shows 60.
                                if (fileCount2 < 100)
                                {
                                    int value2 = 100 / fileCount2;
                                    demo9 += value2;
                                    num2 = demo9;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                count2 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, count2, Scandemo2, filename, folder, num2);
                            }

                            var demo11 = "test";
                            var lastPath2 = "test";
                            num2 = 100;
                            // Area code 3 plus 10 marks the end of the search history pass.
                            Scandemo2 = 13;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, count2, Scandemo2, demo11, lastPath2, num2);
                        }
                        else
                        {
                            var demo12 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, demo12);
                        }
                    }
                }
                // The log area uses the same stepping and messages as the temp pass, with area
                // code 4 and end code 14.
                if (Logskip1 == 0)
                {
                    int demo13 = 0;
                    int progress3 = 0;
                    int started3 = 0;
                    int total3 = 0;
                    int demo14 = 0;
                    int limit3 = 0;
                    int Scandemo3 = 4;
                    if (System.IO.Directory.Exists(Log2))
                    {
                        // Only files matching *.log are listed here, so the counts and progress
                        // cover log files only.
                        var files3 = ListFiles(Log2, "*.log");
                        if (files3.Count() != 0)
                        {
                            var fileCount3 = (files3.Count());
                            limit3 = fileCount3 / 100;
                            foreach (string folder in files3)
                            {
                                // Same threshold rule as the temp pass. limit3 is the threshold,
                                // demo14 the stride, started3 the first-step flag, progress3 the
                                // progress and demo13 the file count.
                                if (demo13 > limit3)
                                {
                                    if (started3 == 1)
                                    {
                                        limit3 = demo14 + limit3;
                                        if (progress3 != 100)
                                        {
                                            progress3++;
                                        }
                                    }
                                    else
                                    {
                                        started3 = 1;
                                        progress3++;
                                        limit3 = limit3 + limit3;
                                        demo14 = fileCount3 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 3 files the share is
                                // 33, so the last file shows 99.
                                if (fileCount3 < 100)
                                {
                                    int value4 = 100 / fileCount3;
                                    total3 += value4;
                                    progress3 = total3;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                demo13 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, demo13, Scandemo3, filename, folder, progress3);
                            }

                            var lastName3 = "test";
                            var lastPath3 = "test";
                            progress3 = 100;
                            // Area code 4 plus 10 marks the end of the log pass.
                            Scandemo3 = 14;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, demo13, Scandemo3, lastName3, lastPath3, progress3);
                        }
                        else
                        {
                            var nothingFound3 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound3);
                        }
                    }
                }
                // The prefetch area uses the same stepping and messages as the temp pass, with
                // area code 5 and end code 15.
                if (prefetchskip1 == 0)
                {
                    int count4 = 0;
                    int num3 = 0;
                    int num4 = 0;
                    int total4 = 0;
                    int step4 = 0;
                    int num5 = 0;
                    int Scandemo4 = 5;
                    if (System.IO.Directory.Exists(prefetch))
                    {
                        // Only *.pf files are listed, so other files in the prefetch folder are
                        // never reported.
                        var folders2 = ListFiles(prefetch, "*.pf");
                        if (folders2.Count() != 0)
                        {
                            var filesc = (folders2.Count());
                            num5 = filesc / 100;
                            foreach (string folder in folders2)
                            {
                                // Same threshold rule as the temp pass. num5 is the threshold,
                                // step4 the stride, num4 the first-step flag, num3 the progress
                                // and count4 the file count.
                                if (count4 > num5)
                                {
                                    if (num4 == 1)
                                    {
                                        num5 = step4 + num5;
                                        if (num3 != 100)
                                        {
                                            num3++;
                                        }
                                    }
                                    else
                                    {
                                        num4 = 1;
                                        num3++;
                                        num5 = num5 + num5;
                                        step4 = filesc / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 7 files the share is
                                // 14, so the last file shows 98.
                                if (filesc < 100)
                                {
                                    int value5 = 100 / filesc;
                                    total4 += value5;
                                    num3 = total4;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                count4 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, count4, Scandemo4, filename, folder, num3);
                            }

                            var lastName4 = "test";
                            var lastPath4 = "test";
                            num3 = 100;
                            // Area code 5 plus 10 marks the end of the prefetch pass.
                            Scandemo4 = 15;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, count4, Scandemo4, lastName4, lastPath4, num3);
                        }
                        else
                        {
                            var nothingFound4 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound4);
                        }
                    }

                }

                // The recent-files area uses the same stepping and messages as the temp pass, with
                // area code 6 and end code 16.
                if (RecentFileskip1 == 0)
                {
                    int demo15 = 0;
                    int started5 = 0;
                    int total5 = 0;
                    int progress5 = 0;
                    int step5 = 0;
                    int limit5 = 0;
                    int Scandemo5 = 6;
                    if (System.IO.Directory.Exists(recent_path))
                    {
                        var files5 = ListFiles(recent_path, "*.*");
                        if (files5.Count() != 0)
                        {
                            var fileCount5 = (files5.Count());
                            limit5 = fileCount5 / 100;
                            foreach (string folder in files5)
                            {
                                // Same threshold rule as the temp pass. limit5 is the threshold,
                                // step5 the stride, started5 the first-step flag, progress5 the
                                // progress and demo15 the file count.
                                if (demo15 > limit5)
                                {
                                    if (started5 == 1)
                                    {
                                        limit5 = step5 + limit5;
                                        if (progress5 != 100)
                                        {
                                            progress5++;
                                        }
                                    }
                                    else
                                    {
                                        started5 = 1;
                                        progress5++;
                                        limit5 = limit5 + limit5;
                                        step5 = fileCount5 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 45 files the share
                                // is 2, so the last file shows 90.
                                if (fileCount5 < 100)
                                {
                                    int value6 = 100 / fileCount5;
                                    total5 += value6;
                                    progress5 = total5;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                demo15 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, demo15, Scandemo5, filename, folder, progress5);
                            }

                            var lastName5 = "test";
                            var lastPath5 = "test";
                            progress5 = 100;
                            // Area code 6 plus 10 marks the end of the recent-files pass.
                            Scandemo5 = 16;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, demo15, Scandemo5, lastName5, lastPath5, progress5);
                        }
                        else
                        {
                            var nothingFound5 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound5);
                        }
                    }
                }
                // The error-report area uses the same stepping and messages as the temp pass, with
                // area code 7 and end code 17.
                if (ErrorReportingskip1 == 0)
                {
                    int count6 = 0;
                    int num6 = 0;
                    int num7 = 0;
                    int total6 = 0;
                    int step6 = 0;
                    int demo16 = 0;
                    int Scandemo6 = 7;
                    if (System.IO.Directory.Exists(windowsErrorReporting))
                    {
                        var files6 = ListFiles(windowsErrorReporting, "*.*");
                        if (files6.Count() != 0)
                        {
                            var fileCount6 = (files6.Count());
                            demo16 = fileCount6 / 100;
                            foreach (string folder in files6)
                            {
                                // Same threshold rule as the temp pass. demo16 is the threshold,
                                // step6 the stride, num7 the first-step flag, num6 the progress
                                // and count6 the file count.
                                if (count6 > demo16)
                                {
                                    if (num7 == 1)
                                    {
                                        demo16 = step6 + demo16;
                                        if (num6 != 100)
                                        {
                                            num6++;
                                        }
                                    }
                                    else
                                    {
                                        num7 = 1;
                                        num6++;
                                        demo16 = demo16 + demo16;
                                        step6 = fileCount6 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 12 files the share
                                // is 8, so the last file shows 96.
                                if (fileCount6 < 100)
                                {
                                    int value7 = 100 / fileCount6;
                                    total6 += value7;
                                    num6 = total6;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                count6 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, count6, Scandemo6, filename, folder, num6);
                            }

                            var lastName6 = "test";
                            var lastPath6 = "test";
                            num6 = 100;
                            // Area code 7 plus 10 marks the end of the error-report pass.
                            Scandemo6 = 17;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, count6, Scandemo6, lastName6, lastPath6, num6);
                        }
                        else
                        {
                            var nothingFound6 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound6);
                        }
                    }
                }
                // The thumbnail area is the last in the all-areas order. It uses the same stepping
                // with area code 8 and end code 18. Its end message is the final post of an
                // all-areas scan, unless this folder is missing or empty.
                if (Thumbnailskip1 == 0)
                {
                    int demo17 = 0;
                    int started7 = 0;
                    int num8 = 0;
                    int progress7 = 0;
                    int total7 = 0;
                    int limit7 = 0;
                    int Scandemo7 = 8;
                    if (System.IO.Directory.Exists(ThumbnailCache))
                    {
                        var files7 = ListFiles(ThumbnailCache, "*.*");
                        if (files7.Count() != 0)
                        {
                            var fileCount7 = (files7.Count());
                            limit7 = fileCount7 / 100;
                            foreach (string folder in files7)
                            {
                                // Same threshold rule as the temp pass. limit7 is the threshold,
                                // num8 the stride, started7 the first-step flag, progress7 the
                                // progress and demo17 the file count.
                                if (demo17 > limit7)
                                {
                                    if (started7 == 1)
                                    {
                                        limit7 = num8 + limit7;
                                        if (progress7 != 100)
                                        {
                                            progress7++;
                                        }
                                    }
                                    else
                                    {
                                        started7 = 1;
                                        progress7++;
                                        limit7 = limit7 + limit7;
                                        num8 = fileCount7 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 9 files the share is
                                // 11, so the last file shows 99.
                                if (fileCount7 < 100)
                                {
                                    int value9 = 100 / fileCount7;
                                    total7 += value9;
                                    progress7 = total7;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(5);
                                demo17 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, demo17, Scandemo7, filename, folder, progress7);
                            }

                            var lastName7 = "test";
                            var lastPath7 = "test";
                            progress7 = 100;
                            // Area code 8 plus 10 marks the end of the thumbnail pass.
                            Scandemo7 = 18;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, demo17, Scandemo7, lastName7, lastPath7, progress7);
                        }
                        else
                        {
                            var nothingFound7 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound7);
                        }
                    }
                }
            }
            else
            {
                // Single-area path. scantype uses the same 1 to 8 codes as the all-areas order. A
                // value outside 1 to 8 scans nothing and posts nothing. Each branch repeats the
                // matching all-areas pass with the same area and end codes, but pauses 30 ms per
                // file instead of 5 ms.
                if (scantype == 1)
                {

                    int num16 = 0;
                    int demo22 = 0;
                    int num17 = 0;
                    int demo23 = 0;
                    int Demo24 = 0;
                    int Demo25 = 0;
                    int Scandemo16 = 1;
                    if (System.IO.Directory.Exists(temp_file_path))
                    {

                        var folders = ListFiles(temp_file_path, "*.*");
                        if (folders.Count() != 0)
                        {
                            var fileCount16 = (folders.Count());
                            Demo25 = fileCount16 / 100;
                            foreach (string folder in folders)
                            {
                                // Same threshold rule as the temp pass. Demo25 is the threshold,
                                // Demo24 the stride, num17 the first-step flag and demo22 the
                                // progress.
                                if (num16 > Demo25)
                                {
                                    if (num17 == 1)
                                    {
                                        Demo25 = Demo24 + Demo25;
                                        if (demo22 != 100)
                                        {
                                            demo22++;
                                        }
                                    }
                                    else
                                    {
                                        num17 = 1;
                                        demo22++;
                                        Demo25 = Demo25 + Demo25;
                                        Demo24 = fileCount16 / 100;
                                    }

                                }
                                // Integer share per file below 100 files, as in the all-areas
                                // pass. For 30 files the last file shows 90 until the end message
                                // sets 100.
                                if (fileCount16 < 100)
                                {
                                    int value21 = 100 / fileCount16;
                                    demo23 += value21;
                                    demo22 = demo23;
                                }
                                // On cancel, returning here ends the single-area scan with no
                                // end-of-area message.
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // A longer pause than the all-areas path. 1000 files take at least
                                // 30 seconds.
                                Thread.Sleep(30);
                                num16 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num16, Scandemo16, filename, folder, demo22);
                            }

                            var lastName16 = "test";
                            var lastPath16 = "test";
                            demo22 = 100;
                            // End code 11 matches the all-areas temp pass, so the screen handles
                            // both paths alike.
                            Scandemo16 = 11;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num16, Scandemo16, lastName16, lastPath16, demo22);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound16 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound16);
                        }
                    }
                }
                // Cache area alone, with area code 2 and end code 12.
                if (scantype == 2)
                {
                    int num18 = 0;
                    int progress17 = 0;
                    int step17 = 0;
                    int demo26 = 0;
                    int demo27 = 0;
                    int num19 = 0;
                    int Scandemo17 = 2;
                    if (System.IO.Directory.Exists(temp_file_path1))
                    {
                        var files17 = ListFiles(temp_file_path1, "*.*");
                        if (files17.Count() != 0)
                        {
                            var fileCount17 = (files17.Count());
                            num19 = fileCount17 / 100;
                            foreach (string folder in files17)
                            {
                                // num19 is the threshold, step17 the stride, demo26 the first-step
                                // flag and progress17 the progress.
                                if (num18 > num19)
                                {
                                    if (demo26 == 1)
                                    {
                                        num19 = step17 + num19;
                                        if (progress17 != 100)
                                        {
                                            progress17++;
                                        }
                                    }
                                    else
                                    {
                                        demo26 = 1;
                                        progress17++;
                                        num19 = num19 + num19;
                                        step17 = fileCount17 / 100;
                                    }

                                }
                                if (fileCount17 < 100)
                                {
                                    int value22 = 100 / fileCount17;
                                    demo27 += value22;
                                    progress17 = demo27;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // 30 ms pause per file, as in every single-area branch.
                                Thread.Sleep(30);
                                num18 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num18, Scandemo17, filename, folder, progress17);
                            }

                            var lastName17 = "test";
                            var lastPath17 = "test";
                            progress17 = 100;
                            Scandemo17 = 12;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num18, Scandemo17, lastName17, lastPath17, progress17);
                        }
                        else
                        {
                            // Nothing Found App work 
                            var nothingFound17 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound17);
                        }
                    }
                }

                // Search history alone, with area code 3 and end code 13.
                if (scantype == 3)
                {
                    int count18 = 0;
                    int num20 = 0;
                    int progress18 = 0;
                    int demo28 = 0;
                    int demo29 = 0;
                    int limit18 = 0;
                    int Scandemo18 = 3;
                    if (System.IO.Directory.Exists(Searchhistory))
                    {
                        var files18 = ListFiles(Searchhistory, "*.*");
                        if (files18.Count() != 0)
                        {
                            var fileCount18 = (files18.Count());
                            limit18 = fileCount18 / 100;
                            foreach (string folder in files18)
                            {
                                // limit18 is the threshold, demo29 the stride, num20 the
                                // first-step flag and progress18 the progress.
                                if (count18 > limit18)
                                {
                                    if (num20 == 1)
                                    {
                                        limit18 = demo29 + limit18;
                                        if (progress18 != 100)
                                        {
                                            progress18++;
                                        }
                                    }
                                    else
                                    {
                                        num20 = 1;
                                        progress18++;
                                        limit18 = limit18 + limit18;
                                        demo29 = fileCount18 / 100;
                                    }

                                }
                                if (fileCount18 < 100)
                                {
                                    int value23 = 100 / fileCount18;
                                    demo28 += value23;
                                    progress18 = demo28;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                count18 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, count18, Scandemo18, filename, folder, progress18);
                            }

                            var lastName18 = "test";
                            var lastPath18 = "test";
                            progress18 = 100;
                            Scandemo18 = 13;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, count18, Scandemo18, lastName18, lastPath18, progress18);
                        }
                        else
                        {
                            var nothingFound18 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound18);
                        }
                    }
                }
                // Log area alone, with area code 4 and end code 14.
                if (scantype == 4)
                {
                    int count19 = 0;
                    int demo31 = 0;
                    int demo32 = 0;
                    int demo33 = 0;
                    int total19 = 0;
                    int demo34 = 0;
                    int Scandemo19 = 4;
                    if (System.IO.Directory.Exists(Log2))
                    {
                        // Only *.log files are listed, as in the all-areas log pass.
                        var folders1 = ListFiles(Log2, "*.log");
                        if (folders1.Count() != 0)
                        {
                            var fileCount19 = (folders1.Count());
                            demo34 = fileCount19 / 100;
                            foreach (string folder in folders1)
                            {
                                // demo34 is the threshold, demo33 the stride, demo32 the
                                // first-step flag and demo31 the progress.
                                if (count19 > demo34)
                                {
                                    if (demo32 == 1)
                                    {
                                        demo34 = demo33 + demo34;
                                        if (demo31 != 100)
                                        {
                                            demo31++;
                                        }
                                    }
                                    else
                                    {
                                        demo32 = 1;
                                        demo31++;
                                        demo34 = demo34 + demo34;
                                        demo33 = fileCount19 / 100;
                                    }

                                }
                                if (fileCount19 < 100)
                                {
                                    int value24 = 100 / fileCount19;
                                    total19 += value24;
                                    demo31 = total19;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                count19 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, count19, Scandemo19, filename, folder, demo31);
                            }

                            var lastName19 = "test";
                            var lastPath19 = "test";
                            demo31 = 100;
                            Scandemo19 = 14;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, count19, Scandemo19, lastName19, lastPath19, demo31);
                        }
                        else
                        {
                            var nothingFound19 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound19);
                        }
                    }
                }


                // Prefetch alone, with area code 5 and end code 15.
                if (scantype == 5)
                {
                    int demo35 = 0;
                    int num21 = 0;
                    int started20 = 0;
                    int step20 = 0;
                    int demo36 = 0;
                    int demo37 = 0;
                    int Scandemo20 = 5;
                    if (System.IO.Directory.Exists(prefetch))
                    {
                        // Only *.pf files are listed, as in the all-areas prefetch pass.
                        var files20 = ListFiles(prefetch, "*.pf");
                        if (files20.Count() != 0)
                        {
                            var fileCount20 = (files20.Count());
                            demo37 = fileCount20 / 100;
                            foreach (string folder in files20)
                            {
                                // demo37 is the threshold, step20 the stride, started20 the
                                // first-step flag, num21 the progress and demo35 the file count.
                                if (demo35 > demo37)
                                {
                                    if (started20 == 1)
                                    {
                                        demo37 = step20 + demo37;
                                        if (num21 != 100)
                                        {
                                            num21++;
                                        }
                                    }
                                    else
                                    {
                                        started20 = 1;
                                        num21++;
                                        demo37 = demo37 + demo37;
                                        step20 = fileCount20 / 100;
                                    }

                                }
                                if (fileCount20 < 100)
                                {
                                    int value25 = 100 / fileCount20;
                                    demo36 += value25;
                                    num21 = demo36;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                demo35 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, demo35, Scandemo20, filename, folder, num21);
                            }

                            var lastName20 = "test";
                            var lastPath20 = "test";
                            num21 = 100;
                            Scandemo20 = 15;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, demo35, Scandemo20, lastName20, lastPath20, num21);
                        }
                        else
                        {
                            var nothingFound20 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound20);
                        }
                    }
                }
                // Recent files alone, with area code 6 and end code 16.
                if (scantype == 6)
                {
                    int demo38 = 0;
                    int started21 = 0;
                    int demo39 = 0;
                    int total21 = 0;
                    int step21 = 0;
                    int num22 = 0;
                    int Scandemo21 = 6;
                    if (System.IO.Directory.Exists(recent_path))
                    {
                        var files21 = ListFiles(recent_path, "*.*");
                        if (files21.Count() != 0)
                        {
                            var fileCount21 = (files21.Count());
                            num22 = fileCount21 / 100;
                            foreach (string folder in files21)
                            {
                                // num22 is the threshold, step21 the stride, started21 the
                                // first-step flag, demo39 the progress and demo38 the file count.
                                if (demo38 > num22)
                                {
                                    if (started21 == 1)
                                    {
                                        num22 = step21 + num22;
                                        if (demo39 != 100)
                                        {
                                            demo39++;
                                        }
                                    }
                                    else
                                    {
                                        started21 = 1;
                                        demo39++;
                                        num22 = num22 + num22;
                                        step21 = fileCount21 / 100;
                                    }

                                }
                                if (fileCount21 < 100)
                                {
                                    int value26 = 100 / fileCount21;
                                    total21 += value26;
                                    demo39 = total21;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                demo38 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, demo38, Scandemo21, filename, folder, demo39);
                            }

                            var lastName21 = "test";
                            var lastPath21 = "test";
                            demo39 = 100;
                            Scandemo21 = 16;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, demo38, Scandemo21, lastName21, lastPath21, demo39);
                        }
                        else
                        {
                            var nothingFound21 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound21);
                        }
                    }
                }
                // Error reports alone, with area code 7 and end code 17.
                if (scantype == 7)
                {
                    int num14 = 0;
                    int seqc = 0;
                    int num23 = 0;
                    int demo40 = 0;
                    int step22 = 0;
                    int limit22 = 0;
                    int Scandemo22 = 7;
                    if (System.IO.Directory.Exists(windowsErrorReporting))
                    {
                        var folders2 = ListFiles(windowsErrorReporting, "*.*");
                        if (folders2.Count() != 0)
                        {
                            var fileCount22 = (folders2.Count());
                            limit22 = fileCount22 / 100;
                            foreach (string folder in folders2)
                            {
                                // limit22 is the threshold, step22 the stride, seqc the first-step
                                // flag, num23 the progress and num14 the file count.
                                if (num14 > limit22)
                                {
                                    if (seqc == 1)
                                    {
                                        limit22 = step22 + limit22;
                                        if (num23 != 100)
                                        {
                                            num23++;
                                        }
                                    }
                                    else
                                    {
                                        seqc = 1;
                                        num23++;
                                        limit22 = limit22 + limit22;
                                        step22 = fileCount22 / 100;
                                    }

                                }
                                if (fileCount22 < 100)
                                {
                                    int value27 = 100 / fileCount22;
                                    demo40 += value27;
                                    num23 = demo40;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                num14 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num14, Scandemo22, filename, folder, num23);
                            }

                            var lastName22 = "test";
                            var lastPath22 = "test";
                            num23 = 100;
                            Scandemo22 = 17;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num14, Scandemo22, lastName22, lastPath22, num23);
                        }
                        else
                        {
                            var nothingFound22 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound22);
                        }
                    }
                }
                // Thumbnails alone, with area code 8 and end code 18.
                if (scantype == 8)
                {
                    int num24 = 0;
                    int demo42 = 0;
                    int progress23 = 0;
                    int demo43 = 0;
                    int demo44 = 0;
                    int limit23 = 0;
                    int Scandemo23 = 8;
                    if (System.IO.Directory.Exists(ThumbnailCache))
                    {
                        var files23 = ListFiles(ThumbnailCache, "*.*");
                        if (files23.Count() != 0)
                        {
                            var fileCount23 = (files23.Count());
                            limit23 = fileCount23 / 100;
                            foreach (string folder in files23)
                            {
                                // limit23 is the threshold, demo44 the stride, demo42 the
                                // first-step flag, progress23 the progress and num24 the file
                                // count.
                                if (num24 > limit23)
                                {
                                    if (demo42 == 1)
                                    {
                                        limit23 = demo44 + limit23;
                                        if (progress23 != 100)
                                        {
                                            progress23++;
                                        }
                                    }
                                    else
                                    {
                                        demo42 = 1;
                                        progress23++;
                                        limit23 = limit23 + limit23;
                                        demo44 = fileCount23 / 100;
                                    }

                                }
                                // Integer share per file below 100 files. For 50 files the share
                                // is 2, so the last file shows 100 before the end message does.
                                if (fileCount23 < 100)
                                {
                                    int value29 = 100 / fileCount23;
                                    demo43 += value29;
                                    progress23 = demo43;
                                }
                                if (Clenallwork.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                Thread.Sleep(30);
                                num24 += 1;
                                string filename = System.IO.Path.GetFileName(folder);
                                Clenallworkdemo d = new(Clenallworkdemo1);
                                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, num24, Scandemo23, filename, folder, progress23);
                            }

                            var lastName23 = "test";
                            var lastPath23 = "test";
                            progress23 = 100;
                            Scandemo23 = 18;
                            Clenallworkdemo d1 = new(Clenallworkdemo1);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d1, num24, Scandemo23, lastName23, lastPath23, progress23);
                        }
                        else
                        {
                            var nothingFound23 = 1;
                            Clenallworkdemo21 di = new(Clenallworkdemo2122);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, di, nothingFound23);
                        }
                    }
                }
            }
        }
    }
}
