/*
 * Runs the browser part of a cleaner scan. It walks the chosen browsers' data folders on
 * background workers and posts each file it finds to the page. BrowserOptimize resets the page and
 * starts the first chosen browser in the fixed order Chrome, Internet Explorer, Firefox, Opera.
 * The Chrome completed handler then starts the next chosen browser, and the chain ends with
 * lastscan. Browsercheckclick keeps the per-option flags and per-browser flags in step, and those
 * flags decide both which folders a worker walks and which worker comes next. The two workers
 * shown reach controls only through allsta's dispatcher, and Browsescanstop decides whether a
 * cancelled worker ends the chain or only skips its browser.
 */
using System.IO;
using cleaner;
using cleaner.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Threading;
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace zenteVo {
    public partial class MainWindow {
        /// <summary>
        /// Starts a browser scan from the top. It resets the page, counters and flags, then starts
        /// the worker of the first chosen browser; later browsers are reached through the completed
        /// handlers, not from here. If no browser flag is set, lastscan starts at once. If a
        /// browser's flag is set while all five of its options are off, nothing starts, and because
        /// of the else-if chain the browsers after it are not tried either.
        /// </summary>
        public void BrowserOptimize() {
            registrybrowser();
            browsehide();
            // The list boxes hold the found paths, and AddChromeScanFile adds to listBoxChorm.
            // They are emptied first, or the last run's paths would stay listed next to the new
            // ones.
            listBoxChorm.Items.Clear();
            listBoxEdge.Items.Clear();
            listBoxfirefox.Items.Clear();
            listBoxopera.Items.Clear();
            backbrowserpanel.Visibility = Visibility.Collapsed;
            browseritem.Visibility = Visibility.Collapsed;
            listBoxChorm.Visibility = Visibility.Collapsed;
            listBoxEdge.Visibility = Visibility.Collapsed;
            listBoxfirefox.Visibility = Visibility.Collapsed;
            listBoxopera.Visibility = Visibility.Collapsed;
          

            // The result rows start collapsed. Each branch below shows the row of the browser it
            // starts, and the Chrome completed handler does the same for the browser it moves on
            // to.
            Explorerresult.Visibility = Visibility.Collapsed;
            Chromeresult.Visibility = Visibility.Collapsed;
            Firefoxresult.Visibility = Visibility.Collapsed;
            Operaresult.Visibility = Visibility.Collapsed;

            AllStop.Visibility = Visibility.Visible;
            Browserscanresult.Visibility = Visibility.Visible;
            // Hidden, unlike Collapsed, keeps the panel's layout space while the panel is not
            // drawn.
            BrowserSummarypanel.Visibility=Visibility.Hidden;
            scan = 1;
            // Browsescanstop is cleared so that a stop from the previous run does not make this
            // run's completed handler end the chain at once. The Chrome handler returns without
            // moving on only while this flag is 1.
            Browsescanstop = 0;
            // The skip markers start at 0. The Chrome completed handler sets Chromeskip1 to 1 when
            // Chrome found no files and back to 0 when it found some.
            Chromeskip1 = 0;
            internetskip1 = 0;
            mozillaskip1 = 0;
            operaskip1 = 0;
            var storyboard = (System.Windows.Media.Animation.Storyboard)this.Resources["BrowserScanopen"];
            storyboard.Begin();
            // The totals start as the string "0". The completed handler copies Chromefilecount
            // into Chrometotfile only when files were found, so this reset is what a browser with
            // nothing found keeps showing.
            Chrometotfile.Content = "0";
            internettotfile.Content = "0";
            Firefoxtotfile.Content = "0";
            Operatotfile.Content = "0";
            Browsertotitem.Text = "0";
            // Each branch records its browser in Browsescantype: 11 for Chrome, 12 for Internet
            // Explorer, 13 for Firefox and 14 for Opera. The Chrome branch sets nothing itself and
            // relies on this line.
            Browsescantype = 11;
            
            if (Google) {
                if (GoogleCacheOn || GoogleHistoryOn || GoogleBookmarksOn || GoogleExtensionsOn || GoogleLoginDataOn) {

                    #region scanning
                    // Whatever browserCheck held before, this delete-then-set leaves it at "on"
                    // before any worker runs. The same three lines open every browser branch.
                    if (RegistryManager.Get("browserCheck") != null) {
                        RegistryManager.Delete("browserCheck");
                    }
                    RegistryManager.Set("browserCheck", "on");

                    Chromeresult.Visibility = Visibility.Visible;
                    Chromeskip.Visibility = Visibility.Visible;
                    // If the resource is missing, "as string" yields null. C# concatenation treats
                    // null as empty, so the label then reads only " - Chrome Browser".
                    var txtScanning = this.Resources["txtScanning"] as string;
                    BrowsersearchFiletype.Text = txtScanning+" - Chrome Browser";
                    // The count and the byte total are reset as strings. The Chrome completed
                    // handler's zero test compares against this exact string, and
                    // AddChromeScanFile parses Chrometotmb.Text as a number before adding to it.
                    Chromefilecount.Content = "0";
                    Chrometotmb.Text = "0";
                    // ConvertFromString returns object, so the cast to Color is needed before the
                    // brush is built. The completed handler replaces this brush when Chrome ends.
                    Chrome.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#454D73"));
                    ChromeCircleload.Visibility = Visibility.Visible;
                    // Browsermaincircle is one progress ring shared by all browsers, so it goes
                    // back to 0 whenever a browser starts.
                    Browsermaincircle.Value = 0;
                    // IsBusy is asked of the running worker; a fresh one is made for each run, so
                    // the handlers below are attached exactly once.
                    if (!MyWorker.IsBusy) {
                        // MyWorker_DoWork polls MyWorker.CancellationPending through this field
                        // rather than through sender. The field must therefore point at the
                        // running worker, and assigning it before RunWorkerAsync keeps the two the
                        // same.
                        MyWorker = new BackgroundWorker();
                        MyWorker.DoWork += new DoWorkEventHandler(MyWorker_DoWork);
                        MyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyWorker_RunWorkerCompleted);
                        MyWorker.WorkerSupportsCancellation = true;
                        MyWorker.RunWorkerAsync();
                    }
                    #endregion scanning

                }//if

            }//chrome
            else if (Internet) {
                // Internet Explorer follows the same steps as the Chrome branch and also
                // overwrites Browsescantype with 12.
                if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn) {

                    #region scanning
                    if (RegistryManager.Get("browserCheck") != null) {
                        RegistryManager.Delete("browserCheck");
                    }
                    RegistryManager.Set("browserCheck", "on");

                    Explorerresult.Visibility = Visibility.Visible;
                    Explorerskip.Visibility = Visibility.Visible;
                    var txtScanning = this.Resources["txtScanning"] as string;
                    BrowsersearchFiletype.Text = txtScanning+" -Internet Explorer";
                    Browsescantype = 12;
                    internetfilecount.Content = "0";
                    internettotmb.Text = "0";


                    internet.Background = new SolidColorBrush((Color)
                                     ColorConverter.ConvertFromString("#454D73"));
                    internetCircleload.Visibility = Visibility.Visible;
                    Browsermaincircle.Value = 0;
                   

                    // As with MyWorker, the field is replaced before the worker starts, because
                    // InternetexplWorker_DoWork polls cancellation through the field.
                    if (!InternetexplWorker.IsBusy) {
                        InternetexplWorker = new BackgroundWorker();
                        InternetexplWorker.DoWork += new DoWorkEventHandler(InternetexplWorker_DoWork);
                        InternetexplWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(InternetexplWorker_RunWorkerCompleted);
                        InternetexplWorker.WorkerSupportsCancellation = true;

                        InternetexplWorker.RunWorkerAsync();
                    }
                    #endregion scanning

                }//if

            }//explorer
          else if(Firefox) {
                // Firefox follows the same steps, with Browsescantype 13 and MozillaWorker as its
                // worker.
                if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn) {

                    #region scanning
                    if (RegistryManager.Get("browserCheck") != null) {
                        RegistryManager.Delete("browserCheck");
                    }
                    RegistryManager.Set("browserCheck", "on");

                    Firefoxresult.Visibility = Visibility.Visible;
                    var txtScanning = this.Resources["txtScanning"] as string;
                    BrowsersearchFiletype.Text = txtScanning+" - Mozilla Firefox";
                    Firefoxskip.Visibility = Visibility.Visible;
                    Browsescantype = 13;
                    Firefoxfilecount.Content = "0";
                    Firefoxtotmb.Text = "0";
                

                    FirefoxFile.Background = new SolidColorBrush((Color)
                                     ColorConverter.ConvertFromString("#454D73"));
                    FirefoxCircleload.Visibility = Visibility.Visible;
                    Browsermaincircle.Value = 0;
                    if (!MozillaWorker.IsBusy) {
                        MozillaWorker = new BackgroundWorker();
                        MozillaWorker.DoWork += new DoWorkEventHandler(MozillaWorker_DoWork);
                        MozillaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MozillaWorker_RunWorkerCompleted);
                        MozillaWorker.WorkerSupportsCancellation = true;

                        MozillaWorker.RunWorkerAsync();
                    }
                    #endregion scanning

                }//if

            }//Firefox
          else if (Opera) {
                // Opera follows the same steps, with Browsescantype 14 and OperaWorker as its
                // worker.
                if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn) {

                    #region scanning
                    if (RegistryManager.Get("browserCheck") != null) {
                        RegistryManager.Delete("browserCheck");
                    }
                    RegistryManager.Set("browserCheck", "on");
                    Operaresult.Visibility = Visibility.Visible;
                    var txtScanning = this.Resources["txtScanning"] as string;
                    BrowsersearchFiletype.Text = txtScanning+" - Opera Stable";
                    Operaskip.Visibility = Visibility.Visible;
                    Browsescantype = 14;
                    Operafilecount.Content = "0";
                    Operatotmb.Text = "0";
                  

                    OperaFile.Background = new SolidColorBrush((Color)
                                     ColorConverter.ConvertFromString("#454D73"));
                    OperaCircleload.Visibility = Visibility.Visible;
                    Browsermaincircle.Value = 0;
                    if (!OperaWorker.IsBusy) {
                        OperaWorker = new BackgroundWorker();
                        OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
                        OperaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
                        OperaWorker.WorkerSupportsCancellation = true;

                        OperaWorker.RunWorkerAsync();
                    }
                    #endregion scanning

                }//if

            }//Opera
            else {
                // No browser is chosen, so lastscan starts directly. It is the same worker the
                // Chrome completed handler ends its chain with.
                if (!lastscan.IsBusy) {
                    lastscan = new BackgroundWorker();
                    lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
                    lastscan.RunWorkerCompleted += new RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
                    lastscan.WorkerSupportsCancellation = true;
                    lastscan.RunWorkerAsync();
                }
            }

        }//BrowserOptimize funcation

        /// <summary>
        /// Hides what the last browser scan or clean left showing (done marks, spinners, skip
        /// buttons and skipped marks, the finish panel), so a new scan starts from a clean page.
        /// </summary>
        private void browsehide() {
            // The done marks are collapsed here. The Chrome completed handler shows Chromeok again
            // only when Chrome found nothing.
            Chromeok.Visibility = Visibility.Collapsed;
            internetok.Visibility = Visibility.Collapsed;
            Firefoxok.Visibility = Visibility.Collapsed;
            Operaok.Visibility = Visibility.Collapsed;
            ChromeCircleload.Visibility = Visibility.Collapsed;
            internetCircleload.Visibility = Visibility.Collapsed;
            FirefoxCircleload.Visibility = Visibility.Collapsed;
            OperaCircleload.Visibility = Visibility.Collapsed;
            Chromeskip.Visibility = Visibility.Collapsed;
            Explorerskip.Visibility = Visibility.Collapsed;
            Firefoxskip.Visibility = Visibility.Collapsed;
            Operaskip.Visibility = Visibility.Collapsed;
            // Chromeskip and ChromeSkip are different controls. Chromeskip is shown while Chrome
            // is being scanned, and ChromeSkip when the Chrome completed handler treats a cancel
            // as a skip.
            ChromeSkip.Visibility = Visibility.Collapsed;
            internetSkip.Visibility = Visibility.Collapsed;
            FirefoxSkip.Visibility = Visibility.Collapsed;
            OperaSkip.Visibility = Visibility.Collapsed;
            BrowserFinishpanel.Visibility = Visibility.Collapsed;
            // BrowserBack_Click_1 collapses Finish; the next finish panel shows it again.
            BrowserFinish.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Called by a BrowserCard check box: browser is the card's DescriptionText (the names
        /// Browser2.show looks up), option the box's label, check 1 for ticked and 0 for cleared.
        /// Options 1 to 5 are Cache, History, Bookmarks, Extensions and Login data (Chrome: GoogleCacheOn to
        /// GoogleLoginDataOn). A browser is on while any of its options is, as BrowserOptimize and browserclean
        /// expect.
        /// </summary>
        public void Browsercheckclick(string browser, string option, int check) {
            // Any check value other than 1 clears the option, so 0 and, for example, 2 both turn
            // it off.
            bool on = check == 1;
            // An unknown browser name changes nothing. An unknown option name changes no option,
            // but that browser's flag is still recomputed from its five options.
            switch (browser) {
                case "Google Chrome":
                    if (option == "Cache") GoogleCacheOn = on;
                    if (option == "History") GoogleHistoryOn = on;
                    if (option == "Bookmarks") GoogleBookmarksOn = on;
                    if (option == "Extensions") GoogleExtensionsOn = on;
                    if (option == "Login data") GoogleLoginDataOn = on;
                    // The flag is recomputed from all five options, not only the one that changed.
                    // For example, with Cache and History ticked, clearing Cache leaves Google
                    // true; only when every Chrome box is cleared does Google become false.
                    Google = GoogleCacheOn || GoogleHistoryOn || GoogleBookmarksOn || GoogleExtensionsOn || GoogleLoginDataOn;
                    break;
                case "Internet Explorer":
                    if (option == "Cache") InternetCacheOn = on;
                    if (option == "History") InternetHistoryOn = on;
                    if (option == "Bookmarks") InternetBookmarksOn = on;
                    if (option == "Extensions") InternetExtensionsOn = on;
                    if (option == "Login data") InternetLoginDataOn = on;
                    Internet = InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn;
                    break;
                case "Mozilla Firefox":
                    if (option == "Cache") FirefoxCacheOn = on;
                    if (option == "History") FirefoxHistoryOn = on;
                    if (option == "Bookmarks") FirefoxBookmarksOn = on;
                    if (option == "Extensions") FirefoxExtensionsOn = on;
                    if (option == "Login data") FirefoxLoginDataOn = on;
                    Firefox = FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn;
                    break;
                case "Opera Stable":
                    if (option == "Cache") OperaCacheOn = on;
                    if (option == "History") OperaHistoryOn = on;
                    if (option == "Bookmarks") OperaBookmarksOn = on;
                    if (option == "Extensions") OperaExtensionsOn = on;
                    if (option == "Login data") OperaLoginDataOn = on;
                    Opera = OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn;
                    break;
            }
        }

        #region Chrome Scanning

        /// <summary>
        /// Runs on the UI thread through the dispatcher. It is called once for each file the Chrome
        /// worker posts. The worker passes foundCount, the count of files found so far, and the count label
        /// shows it. Progress is in percent, from 0 to 100.
        /// </summary>
        private void AddChromeScanFile(int foundCount, string file, int progress) {
            // Path.GetFileName keeps only the last part of the path for the status line, while the
            // list box keeps the full path.
            string fileName = Path.GetFileName(file);
            Chromefilecount.Content = foundCount;
            Browsermaincircle.Value = progress;
            listBoxChorm.Items.Add(file);
            BrowsersearchFileName.Text = fileName;
            // The size is read here on the UI thread, when the post arrives. If the file is gone
            // or unreadable, FileInfo throws and the file adds 0 bytes, but it is still listed and
            // counted.
            double fileSize;
            try {
                fileSize = new FileInfo(file).Length;
            } catch {
                fileSize = 0;
            }
            // Chrometotmb.Text holds a running total in bytes. Starting from "0", a 2048-byte file
            // makes it "2048", and a 1024-byte file after that makes it "3072". The completed
            // handler turns this total into a readable size with ToFileSize.
            double totalBytes = fileSize + Convert.ToDouble(Chrometotmb.Text);
            Chrometotmb.Text = totalBytes.ToString();
        }

        /// <summary>
        /// Runs on the UI thread when MyWorker ends. It shows Chrome's outcome (nothing found,
        /// totals or skipped) and then starts the next chosen browser in the order Internet
        /// Explorer, Firefox, Opera, falling back to lastscan. The handover runs after a normal end
        /// and after a skip; only a cancel while Browsescanstop is 1 ends the chain here.
        /// </summary>
        private void MyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // The brush set when Chrome started is replaced before anything else, so this happens
            // in every outcome, a stop included.
            Chrome.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#2A374B"));
            // e.Cancelled is true when MyWorker_DoWork set e.Cancel after seeing
            // CancellationPending. In that case no totals are shown.
            if (!e.Cancelled) {
                // The "as string" test only matches while Content still holds the literal string
                // "0" it was reset to. After any update, AddChromeScanFile stores an int
                // there, so this test fails once a file has been posted.
                if (Chromefilecount.Content as string == "0") {
                    Chromeresult.Visibility = Visibility.Collapsed;
                    ChromeCircleload.Visibility = Visibility.Hidden;
                    Chromeok.Visibility = Visibility.Visible;
                    Browsermaincircle.Value = 100;
                    // Setting Chromeskip1 to 1 marks Chrome as done with nothing found.
                    Chromeskip1 = 1;
                    Chromefilecount.Content = "0";
                }
                else {
                    ChromeCircleload.Visibility = Visibility.Hidden;
                    // Chrometotfile gets the final count as text, for example "12" after twelve
                    // posts.
                    Chrometotfile.Content = Chromefilecount.Content.ToString();
                    Chrometotfile.Visibility = Visibility.Visible;
                    Browsermaincircle.Value = 100;
                    Chromeskip1 = 0;

                    Chromeresult.Visibility = Visibility.Visible;
                    // The byte total in Chrometotmb.Text is parsed back to a number and passed to
                    // ToFileSize. The result feeds both the size line and the summary sentence.
                    string readableSize = ToFileSize(Convert.ToDouble(Chrometotmb.Text)).ToString();
                    var lblresulttext = this.Resources["lblresulttext"] as string;
                    var lblresulttext1 = this.Resources["lblresulttext1"] as string;
                    var txtChromeFile = this.Resources["txtChromeFile"] as string;
                    // With 12 files, the size line is the txtChromeFile text, then "(12) ", then
                    // the size. The summary sentence puts the count first, then lblresulttext, the
                    // size and lblresulttext1, separated by spaces.
                    Chromeresult.SizeText = txtChromeFile+"(" + Chromefilecount.Content.ToString() + ") " + readableSize.ToString();
                    Chromeresult.Text = Chromefilecount.Content.ToString() + " "+ lblresulttext + " " + readableSize + " "+ lblresulttext1;
                }

                // The next browser is chosen in the same else-if order BrowserOptimize uses,
                // without Chrome. If a browser's flag is on while all its options are off, nothing
                // starts and lastscan is not reached.
                if (Internet) {
                    if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn) {

                        Explorerresult.Visibility = Visibility.Visible;
                        Explorerskip.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" - Internet Explorer";
                        Browsescantype = 12;
                        internetfilecount.Content = "0";
                        internettotmb.Text = "0";

                        internet.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        internetCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;
                    
                        if (!InternetexplWorker.IsBusy) {
                            InternetexplWorker = new BackgroundWorker();
                            InternetexplWorker.DoWork += new DoWorkEventHandler(InternetexplWorker_DoWork);
                            InternetexplWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(InternetexplWorker_RunWorkerCompleted);
                            InternetexplWorker.WorkerSupportsCancellation = true;

                            InternetexplWorker.RunWorkerAsync();
                        }
                    }
                }
                else if (Firefox) {
                    if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn) {
                        Firefoxresult.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" - Mozilla Firefox";
                        Firefoxskip.Visibility = Visibility.Visible;
                        Browsescantype = 13;
                        Firefoxfilecount.Content = "0";
                        Firefoxtotmb.Text = "0";
                      
                        FirefoxFile.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        FirefoxCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;

                        if (!MozillaWorker.IsBusy) {
                            MozillaWorker = new BackgroundWorker();
                            MozillaWorker.DoWork += new DoWorkEventHandler(MozillaWorker_DoWork);
                            MozillaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MozillaWorker_RunWorkerCompleted);
                            MozillaWorker.WorkerSupportsCancellation = true;

                            MozillaWorker.RunWorkerAsync();
                        }
                    }
                }
                else if (Opera) {
                    if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn) {
                        Operaresult.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" - Opera Stable";
                        Operaskip.Visibility = Visibility.Visible;
                        Browsescantype = 14;
                        Operafilecount.Content = "0";
                        Operatotmb.Text = "0";
                        OperaFile.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        OperaCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;
                        if (!OperaWorker.IsBusy) {
                            OperaWorker = new BackgroundWorker();
                            OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
                            OperaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
                            OperaWorker.WorkerSupportsCancellation = true;
                            OperaWorker.RunWorkerAsync();
                        }
                    }
                }
                else {
                    if (!lastscan.IsBusy) {
                        lastscan = new BackgroundWorker();
                        lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
                        lastscan.RunWorkerCompleted += new RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
                        lastscan.WorkerSupportsCancellation = true;

                        lastscan.RunWorkerAsync();
                    }
                }
            }
            else {

                // When Browsescanstop is 1, the whole scan is being stopped. The spinner is hidden
                // and the count reset, and the return keeps this handler from starting any later
                // browser.
                if (Browsescanstop == 1)//scan stop
                {
                    ChromeCircleload.Visibility = Visibility.Hidden;
                    Chromefilecount.Content = "0";
                    return;
                }
                // Any other cancel is treated as skipping Chrome. Its result row is collapsed and
                // the ChromeSkip mark is shown, then the code below moves on to the next browser
                // in the same order as after a normal end.
                Chromeresult.Visibility = Visibility.Collapsed;
                ChromeSkip.Visibility = Visibility.Visible;
                ChromeCircleload.Visibility = Visibility.Hidden;
                Chromefilecount.Content = "0";
                if (Internet) {
                    if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn) {

                        Explorerresult.Visibility = Visibility.Visible;
                        Explorerskip.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" -Internet Explorer";
                        Browsescantype = 12;
                        internetfilecount.Content = "0";
                        internettotmb.Text = "0";
                   
                        internet.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        internetCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;
                        if (!InternetexplWorker.IsBusy) {
                            InternetexplWorker = new BackgroundWorker();
                            InternetexplWorker.DoWork += new DoWorkEventHandler(InternetexplWorker_DoWork);
                            InternetexplWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(InternetexplWorker_RunWorkerCompleted);
                            InternetexplWorker.WorkerSupportsCancellation = true;

                            InternetexplWorker.RunWorkerAsync();
                        }
                    }
                }
                else if (Firefox) {
                    if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn) {
                        Firefoxresult.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" -Mozilla Firefox";
                        Firefoxskip.Visibility = Visibility.Visible;
                        Browsescantype = 13;
                        Firefoxfilecount.Content = "0";
                        Firefoxtotmb.Text = "0";
                        FirefoxFile.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        FirefoxCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;
                        if (!MozillaWorker.IsBusy) {
                            MozillaWorker = new BackgroundWorker();
                            MozillaWorker.DoWork += new DoWorkEventHandler(MozillaWorker_DoWork);
                            MozillaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MozillaWorker_RunWorkerCompleted);
                            MozillaWorker.WorkerSupportsCancellation = true;
                            MozillaWorker.RunWorkerAsync();
                        }
                    }
                }
                else if (Opera) {
                    if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn) {
                        Operaresult.Visibility = Visibility.Visible;
                        var txtScanning = this.Resources["txtScanning"] as string;
                        BrowsersearchFiletype.Text = txtScanning+" -Opera Stable";
                        Operaskip.Visibility = Visibility.Visible;
                        Browsescantype = 14;
                        Operafilecount.Content = "0";
                        Operatotmb.Text = "0";
                        OperaFile.Background = new SolidColorBrush((Color)
                                         ColorConverter.ConvertFromString("#454D73"));
                        OperaCircleload.Visibility = Visibility.Visible;
                        Browsermaincircle.Value = 0;
                        if (!OperaWorker.IsBusy) {
                            OperaWorker = new BackgroundWorker();
                            OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
                            OperaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
                            OperaWorker.WorkerSupportsCancellation = true;

                            OperaWorker.RunWorkerAsync();
                        }
                    }
                }
                else {
                    if (!lastscan.IsBusy) {
                        lastscan = new BackgroundWorker();
                        lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
                        lastscan.RunWorkerCompleted += new RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
                        lastscan.WorkerSupportsCancellation = true;

                        lastscan.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread and walks up to three folders. GooglePath is walked for the
        /// Cache option, GooglePathExtall for history, bookmark and login files, and GooglePathExt
        /// for the Extensions option. Each matching file is posted to AddChromeScanFile with the
        /// count so far and a percent. Before each post the worker checks
        /// MyWorker.CancellationPending; when it is set, the worker marks e.Cancel and returns, so
        /// the completed handler sees a cancelled run.
        /// </summary>
        private void MyWorker_DoWork(object sender, DoWorkEventArgs e) {
            // foundCount counts the files posted from GooglePath. The later passes post foundCount
            // plus extraCount, so the count shown keeps rising across all passes.
            int foundCount = 0;
            int progcount = 0;
            int smallFolderProgress = 0;
            int progress = 0;
            int filesPerPercent = 0;
            int stepThreshold = 0;
            int firstStepDone = 0;
            // The cache walk runs only when GoogleCacheOn is set and the Google path exists.
            if (Directory.Exists(GooglePath) && GoogleCacheOn) {
                    // filesListforBrowserCache is a shared field. Each pass here reassigns it, and
                    // so does the Internet Explorer worker; each pass reads it straight after
                    // assigning it.
                    filesListforBrowserCache = ListFiles(GooglePath, "*.*");
                    int totalfilecount = filesListforBrowserCache.Count();
                    // stepThreshold is the number of files per percent step. It is 0 when there are
                    // fewer than 100 files; that case is handled by the per-file step further
                    // down.
                    stepThreshold = totalfilecount / 100;
                    foreach (string file in filesListforBrowserCache) {
                        string fname = Path.GetFileNameWithoutExtension(file);
                        // Files named Bookmarks or Login Data, with any extension, are left out of
                        // this walk, but totalfilecount still includes them.
                        if (fname!="Bookmarks" && fname!="Login Data") {
                            // Each counted file waits 10 ms, so a walk of 1000 files takes at
                            // least ten seconds.
                            System.Threading.Thread.Sleep(10);
                            progcount++;
                            foundCount++;
                            // The first time the threshold is crossed, the threshold doubles and
                            // filesPerPercent is set. After that, each crossing raises the threshold by
                            // filesPerPercent and adds one percent, capped at 100. For example, with 250
                            // files stepThreshold is 2, so the first step comes after file 3, and later
                            // steps come every 2 files.
                            if (progcount > stepThreshold) {
                                if (firstStepDone == 1) {
                                    stepThreshold = filesPerPercent+ stepThreshold;
                                    // Progress stops rising once it reaches 100. For example, 1000
                                    // files give a threshold of 10: the first step comes after
                                    // file 11 and one more every 10 files after that, so progress
                                    // reaches 99 at file 991 if no files are left out.
                                    if (progress != 100) {
                                        progress++;
                                    }
                                }
                                else {
                                    firstStepDone = 1;
                                    progress++;
                                    stepThreshold = stepThreshold + stepThreshold;
                                    filesPerPercent = totalfilecount / 100;
                                }
                            }
                            // With fewer than 100 files, the per-file step overwrites whatever the
                            // threshold step did. Each file adds 100/totalfilecount in whole
                            // numbers, so 30 files add 3 each and end at 90. Inside the loop
                            // totalfilecount is at least 1, so this cannot divide by zero.
                            if (totalfilecount < 100) {
                                int onestep = 100 / totalfilecount;
                                smallFolderProgress += onestep;
                                progress = smallFolderProgress;
                            }
                            if (MyWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                            else {
                                // BeginInvoke queues the call without waiting for it. With this
                                // overload, foundCount is the first argument and the array
                                // supplies the rest, so the UI runs AddChromeScanFile(foundCount,
                                // file, progress). The values are taken at post time, so later
                                // changes in the loop do not reach calls already queued.
                                Dispatcher dispatcher = allsta.Dispatcher;
                                ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                                dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, foundCount, new Object[] { file, progress });
                            }
                        }
                    }

            }
            // The profile and extension passes post with progress fixed at 100, so the ring shows
            // full from the first such file on.
            int profileCount = 0;
            int extraCount = 0;
            int fullProgress = 0;
            if (Directory.Exists(GooglePathExtall)) {
                // This block runs only when all three options are set. It posts history, bookmark
                // and login files with a count that goes on from the cache walk, and progress is
                // shown as full.
                if (GoogleHistoryOn && GoogleBookmarksOn && GoogleLoginDataOn) {
                    filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                    foreach (string file in filesListforBrowserCache) {
                        string fname = Path.GetFileNameWithoutExtension(file);
                        if (fname == "History" || fname == "History-journal" || fname == "History Provider Cache" || fname=="Bookmarks" || fname=="Login Data" || fname== "Login Data-journal") {
                            System.Threading.Thread.Sleep(10);
                            profileCount++;
                            extraCount++;
                            fullProgress = 100;

                            if (MyWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                            else {
                                Dispatcher dispatcher = allsta.Dispatcher;
                                ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                                // The posted count is foundCount + extraCount, so after 40 files
                                // from GooglePath the first profile file is posted as 41.
                                dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, foundCount + extraCount, new Object[] { file, fullProgress });
                            }
                        }
                    }
                }
                // This pass and the ones below walk the same folder again for each single option.
                // Each is passed over when the block above has already posted its files.
                if (GoogleHistoryOn && !(GoogleBookmarksOn && GoogleLoginDataOn)) {
                    // For example, with History and Login Data on and Bookmarks off, the all-three
                    // block is passed over, and both this pass and the Login Data pass run, each
                    // adding to extraCount. Unlike the all-three block, these passes do not wait
                    // 10 ms per file.
                    filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                    foreach (string file in filesListforBrowserCache) {

                        string fname = Path.GetFileNameWithoutExtension(file);
                        if (fname == "History" || fname == "History-journal" || fname == "History Provider Cache") {
                            // The count goes on from the passes above.
                            int postedCount = foundCount + ++extraCount;
                            fullProgress = 100;
                            if (MyWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                            else {
                                Dispatcher dispatcher = allsta.Dispatcher;
                                ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                                dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, postedCount, new Object[] { file, fullProgress });
                            }
                        }
                    }
                }
                // Bookmarks on its own, or with only one of the other two options, is posted here.
                // The extension is dropped before the name test, so a file such as Bookmarks.bak
                // matches as well.
                if (GoogleBookmarksOn && !(GoogleHistoryOn && GoogleLoginDataOn)) {
                    filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                    foreach (string file in filesListforBrowserCache) {
                        string fname = Path.GetFileNameWithoutExtension(file);
                        if (fname == "Bookmarks") {
                            int postedCount = foundCount + ++extraCount;
                            fullProgress = 100;
                            if (MyWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                            else {
                                Dispatcher dispatcher = allsta.Dispatcher;
                                ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                                dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, postedCount, new Object[] { file, fullProgress });
                            }
                        }
                    }
                }
                // Login Data and its -journal file are both taken. The pass is skipped when
                // History and Bookmarks are also on, because the all-three block has already
                // posted these files.
                if (GoogleLoginDataOn && !(GoogleHistoryOn && GoogleBookmarksOn)) {
                    filesListforBrowserCache = ListFiles(GooglePathExtall, "*.*");
                    foreach (string file in filesListforBrowserCache) {
                        string fname = Path.GetFileNameWithoutExtension(file);
                        if (fname == "Login Data" || fname == "Login Data-journal") {
                            int postedCount = foundCount + ++extraCount;
                            fullProgress = 100;
                            if (MyWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                            else {
                                Dispatcher dispatcher = allsta.Dispatcher;
                                ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                                dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, postedCount, new Object[] { file, fullProgress });
                            }
                        }
                    }
                }
            }
            // With GoogleExtensionsOn set, every file under GooglePathExt is posted, with no filter on the
            // name.
            if (Directory.Exists(GooglePathExt) && GoogleExtensionsOn) {
                    filesListforBrowserCache = ListFiles(GooglePathExt, "*.*");
                    foreach (string file in filesListforBrowserCache) {
                        // The numbering continues from the profile passes, so extension files come
                        // after them. The pass runs whenever GoogleExtensionsOn is set, whatever
                        // the other options are.
                        int postedCount = foundCount + ++extraCount;
                        int extensionProgress = 100;
                        if (MyWorker.CancellationPending) {
                            e.Cancel = true;
                            return;
                        }
                        else {
                            Dispatcher dispatcher = allsta.Dispatcher;
                            ChromeScanFileCallback updateLabel = new ChromeScanFileCallback(AddChromeScanFile);
                            dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, postedCount, new Object[] { file, extensionProgress });
                        }
                    }

            }
        }//MyWorker_DoWork
        #endregion

        #region Internet Scanning

        /// <summary>
        /// Runs on a worker thread and walks the folder InternetEx when any Internet Explorer
        /// option is set. Unlike the Chrome worker, it filters neither by option nor by file name,
        /// so it posts every file it finds there. Each file waits 50 ms, is counted, and is posted
        /// to AddInternetExplorerScanFile with the count, a percent and the total number of files.
        /// Cancellation is checked before each post, as in the Chrome worker.
        /// </summary>
        private void InternetexplWorker_DoWork(object sender, DoWorkEventArgs e) {
            // stepCount counts files since the last percent step. fileCount counts every file and
            // is the number the page shows.
            int stepCount = 0;
            int shownProgress = 0;
            int progress = 0;
            int fileCount = 0;
            if (Directory.Exists(InternetEx)) {
                if (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn) {
                    filesListforBrowserCache = ListFiles(InternetEx, "*.*");
                    foreach (string file in filesListforBrowserCache) {
                        // At 50 ms per file, 200 files take at least ten seconds.
                        System.Threading.Thread.Sleep(50);
                        stepCount++;
                        fileCount++;
                        // totalFiles is read again from filesListforBrowserCache for each file and
                        // is passed on with every post.
                        int totalFiles = filesListforBrowserCache.Count();
                        // filesPerPercent is the number of files per percent. Once stepCount reaches
                        // it, progress rises by one and the counter starts again. For example, 500
                        // files give one percent every 5 files. With fewer than 100 files filesPerPercent
                        // is 0, and the counter is at least 1 by this point, so this step never
                        // fires.
                        int filesPerPercent = totalFiles / 100;
                        if (filesPerPercent == stepCount) {
                            progress++;
                            shownProgress = progress;
                            stepCount = 0;
                        }
                        // With fewer than 100 files, each file adds 100/totalFiles percent in whole
                        // numbers. For example, 40 files give 2% each and end at 80%.
                        if (totalFiles < 100) {
                            int step = 100 / totalFiles;
                            progress += step;
                            shownProgress = progress;
                        }
                        if (InternetexplWorker.CancellationPending) {
                            e.Cancel = true;
                            return;
                        }
                        else {
                            // With this overload the callback receives fileCount, file,
                            // shownProgress and totalFiles, in that order. BeginInvoke queues the
                            // call and returns at once, so the walk does not wait for the page to
                            // update.
                            Dispatcher dispatcher = allsta.Dispatcher;
                            InternetExplorerScanFileCallback updateLabel = new InternetExplorerScanFileCallback(AddInternetExplorerScanFile);
                            dispatcher.BeginInvoke(DispatcherPriority.Normal, updateLabel, fileCount, new Object[] { file, shownProgress, totalFiles });
                        }
                    }

                }
            }
        }
        #endregion
    }
}
