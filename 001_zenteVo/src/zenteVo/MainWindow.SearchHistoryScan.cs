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
        /// file, with progress as 0–100.
        /// </summary>
        private void SearchHistorywork_DoWork(object sender, DoWorkEventArgs e)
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
                if (Directory.Exists(Searchhistory))
                {

                    // The file array is built once. Count() on it gives its length and does not
                    // list the folder again.
                    IEnumerable<string> files = ListFiles(Searchhistory, "*.*");
                    if (files.Count() != 0)
                    {
                        int totalCount = files.Count();
                        // Files per percent. With 250 files, nextStepAt = 2, so the first step lands
                        // at file 3. After that nextStepAt grows by 2 each step, capped at 100.
                        nextStepAt = totalCount / 100;
                        foreach (string file in files)
                        {
                            string filename = Path.GetFileName(file);
                            i = i + 1;
                            // Paces the loop at about 10 ms per file so the UI can show each
                            // posted update.
                            Thread.Sleep(10);
                            if (i > nextStepAt)
                            {
                                if (stepStarted == 1)
                                {
                                    nextStepAt = filesPerStep + nextStepAt;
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
                            // Under 100 files the per-percent step is 0, so progress is set
                            // directly instead. With 30 files, each file adds 100/30 = 3, ending
                            // at 90 rather than 100.
                            if (totalCount < 100)
                            {
                                int stepPercent = 100 / totalCount;
                                percentSoFar = percentSoFar + stepPercent;
                                progress = percentSoFar;
                            }
                            fileNumber = fileNumber + 1;
                            // Checked before posting, so a file reached after Skip is neither
                            // listed nor counted.
                            if (SearchHistorywork.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            SearchHistoryScanFileCallback d = new SearchHistoryScanFileCallback(AddSearchHistoryScanFile);
                            // BeginInvoke queues the update without waiting. Arguments map by
                            // position, so the callback's first parameter receives totalCount, not
                            // the running index.
                            tempfilecount.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, d, totalCount, file, filename, progress, unusedCount, fileNumber, unusedSize);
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
        /// Runs on the UI thread for each file. path is the full path and name is the bare name.
        /// The size is read here, not on the worker.
        /// </summary>
        private void AddSearchHistoryScanFile(int totalCount, string path, string name, int progress, int pro1, int filecount, double size)
        {
            string filename = Path.GetFileName(name);
            string str = name.ToString();
            // totalCount is the total file count from the worker, so the label shows the final count from
            // the first file on.
            Searchfilecount.Content = totalCount.ToString();
            maincircle.Value = progress;
            listBoxsearchresult.Items.Add(path);
            searchFileName.Text = filename;
            double fileSize = 0;
            try
            {
                // Files that cannot be read, or that vanished, add 0 bytes instead of stopping the
                // updates.
                fileSize = new System.IO.FileInfo(path).Length;
            }
            catch
            {
                fileSize = 0;
            }
            // Running byte total kept as text. Example: "1024" plus a 512-byte file gives "1536".
            double totalBytes = Convert.ToDouble(fileSize) + Convert.ToDouble(Searchtotmb.Text);
            Searchtotmb.Text = totalBytes.ToString();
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
