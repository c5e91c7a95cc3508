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

                int counter = 0;
                int inc = 0;
                int inc2 = 0;
                int inck = 0;
                int addinc1 = 0;
                int addinck = 0;
                int probar1 = 0;
                int probar2 = 0;
                if (Directory.Exists(WindowsLogs))
                {

                    // Only files ending in .log are listed. Other files in the folder never reach
                    // the UI or the totals.
                    IEnumerable<string> files = ListFiles(WindowsLogs, "*.log");
                    if (files.Count() != 0)
                    {
                        int totcount = files.Count();
                        // With 500 log files, probar1 = 5, so progress moves one step per five
                        // files up to 100.
                        probar1 = totcount / 100;
                        foreach (string file in files)
                        {
                            string filename = Path.GetFileName(file);
                            i = i + 1;
                            Thread.Sleep(10);
                            if (i > probar1)
                            {
                                if (inck == 1)
                                {
                                    probar1 = addinc1 + probar1;
                                    if (counter != 100)
                                    {
                                        counter = counter + 1;
                                    }

                                }
                                else
                                {
                                    inck = 1;
                                    counter = counter + 1;
                                    probar1 = probar1 + probar1;
                                    addinc1 = totcount / 100;
                                }
                            }
                            // Under 100 files, each adds 100/totcount to progress. With 7 files,
                            // each adds 14, ending at 98.
                            if (totcount < 100)
                            {
                                int probar11 = 100 / totcount;
                                inc2 = inc2 + probar11;
                                counter = inc2;
                            }
                            inc = inc + 1;
                            // Checked before posting, so a file reached after cancellation is not
                            // listed or counted.
                            if (Log.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            LogScanFileCallback d = new LogScanFileCallback(AddLogScanFile);
                            // Arguments map by position onto AddLogScanFile. The first is
                            // totcount, shown as the file count.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, totcount, file, counter, addinck, inc, probar2);
                        }
                    }
                    else
                    {
                        // Empty or missing folder: only the no-op callback runs, so Logfilecount
                        // keeps the "0" set when the scan started.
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
                // Exceptions end the worker normally and not as cancelled. The no-op callback is
                // still posted.
                int i = 3;
                LogScanEmptyCallback d = new LogScanEmptyCallback(LogScanEmpty);
                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, i);
            }

        }
        /// <summary>
        /// Runs on the UI thread per log file. It lists the full path and adds the file's byte
        /// length to Logtotmb.
        /// </summary>
        private void AddLogScanFile(int i, string file, int pro, int pro1, int filecount, double size)
        {
            string filename = Path.GetFileName(file);
            string str = file.ToString();
            Logfilecount.Content = i.ToString();
            maincircle.Value = pro;
            listBoxlogresult.Items.Add(file);
            searchFileName.Text = filename;
            double file_size = 0;
            try
            {
                // Unreadable files count as 0 bytes, so one locked log does not stop the total.
                file_size = new System.IO.FileInfo(file).Length;
            }
            catch
            {
                file_size = 0;
            }
            double intdrive = Convert.ToDouble(file_size) + Convert.ToDouble(Logtotmb.Text);
            Logtotmb.Text = intdrive.ToString();
        }
        private void LogScanEmpty(int i)
        {
        }
    }
}
