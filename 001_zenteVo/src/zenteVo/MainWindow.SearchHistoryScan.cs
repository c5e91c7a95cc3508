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
        /// Lists every file under Searchhistory on the worker thread and posts one UI update per
        /// file. Progress goes into counter as 0–100.
        /// </summary>
        private void SearchHistorywork_DoWork(object sender, DoWorkEventArgs e)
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
                if (Directory.Exists(Searchhistory))
                {

                    // The file array is built once. Count() on it gives its length and does not
                    // list the folder again.
                    IEnumerable<string> files = ListFiles(Searchhistory, "*.*");
                    if (files.Count() != 0)
                    {
                        int totcount = files.Count();
                        // Files per percent. With 250 files, probar1 = 2, so the first step lands
                        // at file 3. After that probar1 grows by 2 each step, capped at 100.
                        probar1 = totcount / 100;
                        foreach (string file in files)
                        {
                            string filename = Path.GetFileName(file);
                            i = i + 1;
                            // Paces the loop at about 10 ms per file so the UI can show each
                            // posted update.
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
                            // Under 100 files the per-percent step is 0, so progress is set
                            // directly instead. With 30 files, each file adds 100/30 = 3, ending
                            // at 90 rather than 100.
                            if (totcount < 100)
                            {
                                int probar11 = 100 / totcount;
                                inc2 = inc2 + probar11;
                                counter = inc2;
                            }
                            inc = inc + 1;
                            // Checked before posting, so a file reached after Skip is neither
                            // listed nor counted.
                            if (SearchHistorywork.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            SearchHistoryScanFileCallback d = new SearchHistoryScanFileCallback(AddSearchHistoryScanFile);
                            // BeginInvoke queues the update without waiting. Arguments map by
                            // position, so the callback's first parameter receives totcount, not
                            // the running index.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, totcount, file, filename, counter, addinck, inc, probar2);
                        }
                    }
                    else
                    {
                        // No files, or no folder: only a no-op UI call is posted. Searchfilecount
                        // stays "0", which the completed handler tests.
                        int pro = 1;
                        {
                            SearchHistoryScanEmptyCallback d = new SearchHistoryScanEmptyCallback(SearchHistoryScanEmpty);
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, pro);
                        }
                    }
                }
                else
                {
                    int pro = 1;
                    SearchHistoryScanEmptyCallback d = new SearchHistoryScanEmptyCallback(SearchHistoryScanEmpty);
                    tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, pro);

                }
            }
            catch
            {
                // Any exception is swallowed here, so the worker ends as not cancelled and the
                // completed handler takes its normal path.
                int i = 3;
                SearchHistoryScanEmptyCallback d = new SearchHistoryScanEmptyCallback(SearchHistoryScanEmpty);
                tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, i);
            }

        }
        /// <summary>
        /// Runs on the UI thread for each file. file1 is the full path and file is the bare name.
        /// The size is read here, not on the worker.
        /// </summary>
        private void AddSearchHistoryScanFile(int i, string file1, string file, int pro, int pro1, int filecount, double size)
        {
            string filename = Path.GetFileName(file);
            string str = file.ToString();
            // i is the total file count from the worker, so the label shows the final count from
            // the first file on.
            Searchfilecount.Content = i.ToString();
            maincircle.Value = pro;
            listBoxsearchresult.Items.Add(file1);
            searchFileName.Text = filename;
            double file_size = 0;
            try
            {
                // Files that cannot be read, or that vanished, add 0 bytes instead of stopping the
                // updates.
                file_size = new System.IO.FileInfo(file1).Length;
            }
            catch
            {
                file_size = 0;
            }
            // Running byte total kept as text. Example: "1024" plus a 512-byte file gives "1536".
            double intdrive = Convert.ToDouble(file_size) + Convert.ToDouble(Searchtotmb.Text);
            Searchtotmb.Text = intdrive.ToString();
        }
        private void SearchHistoryScanEmpty(int i)
        {
        }
        /// <summary>
        /// Sets the skip flag before cancelling, so the completed handler's branch sees it when the
        /// worker ends.
        /// </summary>
        private void Searchskip_Click_1(object sender, RoutedEventArgs e)
        {
            searchskip1 = 1;
            SearchHistorywork.CancelAsync();
        }
    }
}
