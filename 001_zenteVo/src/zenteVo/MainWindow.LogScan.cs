/*
 * Finds every *.log file under WindowsLogs, at any depth, on a BackgroundWorker thread and turns
 * each one into a queued UI update carrying a 0–100 progress value. The worker never touches
 * controls itself; it hands each file to AddLogScanFile through the dispatcher. On the UI thread,
 * that method lists the path, shows the file count and progress, and adds the file's byte length
 * to a running total kept as text in Logtotmb. A missing folder, an empty listing or an exception
 * posts LogScanEmpty with a code instead of file updates.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;
using cleaner.Helpers;
using System.Threading;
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
        /// <summary>
        /// Same pacing and progress logic as the search-history scan, over *.log files under WindowsLogs
        /// at any depth.
        /// </summary>
        private void Log_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int i = 0;

                int progress = 0;
                int fileNumber = 0;
                int percentSoFar = 0;
                int stepStarted = 0;
                int filesPerStep = 0;
                int unusedCount = 0;
                int nextStepAt = 0;
                int unusedSize = 0;
                // A missing folder is handled like an empty one and posts LogScanEmpty with code
                // 1.
                if (Directory.Exists(WindowsLogs))
                {

                    IEnumerable<string> files = ListFiles(WindowsLogs, "*.log");
                    if (files.Count() != 0)
                    {
                        int totalCount = files.Count();
                        // With 500 log files, nextStepAt = 5, so progress moves one step per five
                        // files up to 100.
                        nextStepAt = totalCount / 100;
                        foreach (string file in files)
                        {
                            string filename = Path.GetFileName(file);
                            i = i + 1;
                            // The 10 ms pause sets a floor on scan time, so 500 files take at
                            // least five seconds.
                            Thread.Sleep(10);
                            // After the first step, filesPerStep equals the starting nextStepAt,
                            // so steps stay evenly spaced. Under 100 files both are 0 and this
                            // branch runs for every file, but the block below replaces progress
                            // anyway.
                            if (i > nextStepAt)
                            {
                                if (stepStarted == 1)
                                {
                                    nextStepAt = filesPerStep + nextStepAt;
                                    // Caps progress at 100 when rounding leaves more steps than
                                    // percent.
                                    if (progress != 100)
                                    {
                                        progress = progress + 1;
                                    }

                                }
                                else
                                {
                                    stepStarted = 1;
                                    progress = progress + 1;
                                    nextStepAt = nextStepAt + nextStepAt;
                                    filesPerStep = totalCount / 100;
                                }
                            }
                            // Under 100 files, each adds 100/totalCount to progress. With 7 files,
                            // each adds 14, ending at 98.
                            if (totalCount < 100)
                            {
                                int stepPercent = 100 / totalCount;
                                percentSoFar = percentSoFar + stepPercent;
                                progress = percentSoFar;
                            }
                            fileNumber = fileNumber + 1;
                            // The check comes after progress is computed but before the post, so
                            // the file being handled when cancellation arrives is never listed.
                            // Setting e.Cancel makes the completed handler see Cancelled.
                            if (Log.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            // BeginInvoke queues the update and returns at once, so updates reach
                            // the UI in posting order while the worker moves on.
                            LogScanFileCallback d = new LogScanFileCallback(AddLogScanFile);
                            // Arguments map by position onto AddLogScanFile. The first is
                            // totalCount, shown as the file count.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, totalCount, file, progress, unusedCount, fileNumber, unusedSize);
                        }
                    }
                    else
                    {
                        int pro = 1;
                        {
                            LogScanEmptyCallback d = new LogScanEmptyCallback(LogScanEmpty);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, pro);
                        }
                    }
                }
                else
                {
                    int pro = 1;
                    LogScanEmptyCallback d = new LogScanEmptyCallback(LogScanEmpty);
                    tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, pro);

                }
            }
            catch
            {
                // Code 3 marks a failed scan, as opposed to 1 for nothing to scan.
                int i = 3;
                LogScanEmptyCallback d = new LogScanEmptyCallback(LogScanEmpty);
                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, i);
            }

        }
        /// <summary>
        /// Runs on the UI thread once per posted file. The file's size is read here from disk, not
        /// taken from the size argument.
        /// </summary>
        private void AddLogScanFile(int totalCount, string file, int progress, int pro1, int filecount, double size)
        {
            string filename = Path.GetFileName(file);
            string str = file.ToString();
            // The label gets the worker's total on every call, so it shows the final count from
            // the first file on.
            Logfilecount.Content = totalCount.ToString();
            maincircle.Value = progress;
            listBoxlogresult.Items.Add(file);
            searchFileName.Text = filename;
            double fileSize = 0;
            // A file that can't be read is still listed but adds 0 bytes.
            try
            {
                fileSize = new System.IO.FileInfo(file).Length;
            }
            catch
            {
                fileSize = 0;
            }
            // Logtotmb.Text must already hold a number, reset to "0" before the worker starts.
            // Starting from "0", a 2048-byte file leaves "2048".
            double totalBytes = Convert.ToDouble(fileSize) + Convert.ToDouble(Logtotmb.Text);
            Logtotmb.Text = totalBytes.ToString();
        }
        private void LogScanEmpty(int i)
        {
        }
    }
}
