using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace zenteVo
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : System.Windows.Window
	{
		#region background workers
		/// <summary>
		/// Runs on the UI thread when the Internet Explorer worker ends. It shows that step's
		/// result and then starts the next chosen step: Firefox first, then Opera, then the final
		/// scan.
		/// </summary>
		private void InternetexplWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Sets the row's background back once the step is over. The same colour is restored in
			// every completion handler, so change them together.
			this.internet.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
			if (e.Cancelled == false)
			{
				// internetfilecount is set to "0" before the step, and each file found raises it.
				// Still "0" here means nothing was found, so the row shows the OK mark and no
				// result panel.
				if (internetfilecount.Content == "0")
				{
					Explorerresult.Visibility = Visibility.Hidden;
					internetCircleload.Visibility = Visibility.Collapsed;
					internetok.Visibility = Visibility.Visible;
					Browsermaincircle.Value = 100;
					// internetskip1 is 1 when the step found nothing and 0 when it found files.
					internetskip1 = 1;
					internetfilecount.Content = "0";

				}
				else
				{
					this.internetCircleload.Visibility = Visibility.Collapsed;
					internettotfile.Content = internetfilecount.Content.ToString();
					this.internettotfile.Visibility = Visibility.Visible;
					this.Browsermaincircle.Value = 100;
					internetskip1 = 0;
					this.Explorerresult.Visibility = Visibility.Visible;
					// internettotmb holds the running byte total as text. ToFileSize turns it into
					// the readable size shown in both result strings.
					string readableSize = ToFileSize(System.Convert.ToDouble(internettotmb.Text)).ToString();
					var ieFilesText = this.Resources["txtinterFile"] as string;
					// SizeText reads as label, count in brackets, then size. Text puts the count
					// and size between the two localized result phrases.
					Explorerresult.SizeText = ieFilesText + "(" + internettotfile.Content.ToString() + ") " + readableSize.ToString();
					var filesFoundText = this.Resources["lblresulttext"] as string;
					var diskSpaceText = this.Resources["lblresulttext1"] as string;
					Explorerresult.Text = internettotfile.Content.ToString() + " " + filesFoundText + " " + readableSize + " " + diskSpaceText;

				}
				
				// Only one next browser is started here. When Firefox is chosen, Opera is reached
				// from MozillaWorker_RunWorkerCompleted instead.
				if (Firefox)
				{
					// A browser step runs only if at least one of its five data kinds is selected.
					if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
					{
						this.Firefoxresult.Visibility = Visibility.Visible;
						// A fresh worker is made for each run once the running one is idle, so the
						// handlers below are attached exactly once.
						var scanningText = this.Resources["txtScanning"] as string;
						BrowsersearchFiletype.Text = scanningText+" - Mozilla Firefox";
						this.Firefoxskip.Visibility = Visibility.Visible;
						Browsescantype = 13;
						// The counter and byte total are reset before the worker starts.
						// AddFirefoxScanFile adds to them, and the completion handler reads
						// them.
						Firefoxfilecount.Content = "0";
						Firefoxtotmb.Text = "0";
						// Marks the Firefox row as the active one while its worker runs.
						this.FirefoxFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
						this.FirefoxCircleload.Visibility = Visibility.Visible;
						this.Browsermaincircle.Value = 0;
						// Start the asynchronous operation.
						if (!this.MozillaWorker.IsBusy)
						{
							this.MozillaWorker = new BackgroundWorker();
							this.MozillaWorker.DoWork += new DoWorkEventHandler(MozillaWorker_DoWork);
							this.MozillaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(MozillaWorker_RunWorkerCompleted);
							this.MozillaWorker.WorkerSupportsCancellation = true;
							this.MozillaWorker.RunWorkerAsync();
						}


					}

				}
				else if(Opera)
				{
					if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
					{
						this.Operaresult.Visibility = Visibility.Visible;

						var scanningText = this.Resources["txtScanning"] as string;
						BrowsersearchFiletype.Text = scanningText+" - Opera Stable";
						this.Operaskip.Visibility = Visibility.Visible;
						Browsescantype = 14;
						Operafilecount.Content = "0";
						Operatotmb.Text = "0";
						this.OperaFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
						this.OperaCircleload.Visibility = Visibility.Visible;
						this.Browsermaincircle.Value = 0;
						// Start the asynchronous operation.
						if (!this.OperaWorker.IsBusy)
						{
							this.OperaWorker = new BackgroundWorker();
							this.OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
							this.OperaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
							this.OperaWorker.WorkerSupportsCancellation = true;
							this.OperaWorker.RunWorkerAsync();
						}


					}

				}
				else 
				{
					if (!this.lastscan.IsBusy)
					{
						lastscan = new BackgroundWorker();
						this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
						this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
						this.lastscan.WorkerSupportsCancellation = true;
						this.lastscan.RunWorkerAsync();
					}
				}
			}
			else
			{
				// A cancelled worker means one of two things. If Browsescanstop is 1, the whole
				// scan was stopped, so the row is only cleared and no later step starts. Otherwise
				// only this browser was skipped: it is marked as skipped, and the chain goes on as
				// in the normal path above.
				if (Browsescanstop == 1)
				{
					this.internetCircleload.Visibility = Visibility.Collapsed;
					internetfilecount.Content = "0";
				}
				else
				{
					this.Explorerresult.Visibility = Visibility.Hidden;
					this.internetSkip.Visibility = Visibility.Visible;
					this.internetCircleload.Visibility = Visibility.Collapsed;
					this.internetfilecount.Content = "0";

					if (Firefox)
					{
						if (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
						{

							this.Firefoxresult.Visibility = Visibility.Visible;
							var scanningText = this.Resources["txtScanning"] as string;
							BrowsersearchFiletype.Text = scanningText+" - Mozilla Firefox";
							this.Firefoxskip.Visibility = Visibility.Visible;
							Browsescantype = 13;
							Firefoxfilecount.Content = "0";
							Firefoxtotmb.Text = "0";
							this.FirefoxFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
							this.FirefoxCircleload.Visibility = Visibility.Visible;
							this.Browsermaincircle.Value = 0;
							// Start the asynchronous operation.
							if (!this.MozillaWorker.IsBusy)
							{
								this.MozillaWorker = new BackgroundWorker();
								this.MozillaWorker.DoWork += new DoWorkEventHandler(MozillaWorker_DoWork);
								this.MozillaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(MozillaWorker_RunWorkerCompleted);
								this.MozillaWorker.WorkerSupportsCancellation = true;
								this.MozillaWorker.RunWorkerAsync();
							}


						}

					}
					else if (Opera)
					{
						if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
						{
							this.Operaresult.Visibility = Visibility.Visible;
							var scanningText = this.Resources["txtScanning"] as string;
							BrowsersearchFiletype.Text = scanningText+" - Opera Stable";
							this.Operaskip.Visibility = Visibility.Visible;
							Browsescantype = 14;
							Operafilecount.Content = "0";
							Operatotmb.Text = "0";
							this.OperaFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
							this.OperaCircleload.Visibility = Visibility.Visible;
							this.Browsermaincircle.Value = 0;
							// Start the asynchronous operation.
							if (!this.OperaWorker.IsBusy)
							{
								this.OperaWorker = new BackgroundWorker();
								this.OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
								this.OperaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
								this.OperaWorker.WorkerSupportsCancellation = true;
								this.OperaWorker.RunWorkerAsync();
							}


						}

					}
					else
					{
						if (!this.lastscan.IsBusy)
						{
							lastscan = new BackgroundWorker();
							this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
							this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
							this.lastscan.WorkerSupportsCancellation = true;
							this.lastscan.RunWorkerAsync();
						}
					}
				}
			}

		}
		/// <summary>
		/// Called through the Dispatcher with the count of files the worker has found so far, which
		/// the UI counter shows.
		/// </summary>
		delegate void InternetExplorerScanFileCallback(int foundCount, string file, int progress, int totalFiles);
		private void AddInternetExplorerScanFile(int foundCount, string file, int progress, int totalFiles)
		{
			string filename = Path.GetFileName(file);
			internetfilecount.Content = foundCount;
			this.Browsermaincircle.Value = progress;
			BrowsersearchFileName.Text = filename;
			double fileSize = 0;
			// A file that is gone or can't be read between listing and display counts as 0 bytes,
			// and the scan carries on.
			try { fileSize = new System.IO.FileInfo(file).Length; } catch { fileSize = 0; }
			this.listBoxEdge.Items.Add(file);
			// Adds this file's bytes to the running total kept as text in internettotmb.
			double totalBytes = fileSize + System.Convert.ToDouble(this.internettotmb.Text);
			this.internettotmb.Text = totalBytes.ToString();
		}
		#endregion

		#region Mozilla Firefox
		/// <summary>
		/// Same flow as the Internet Explorer handler. After Firefox, only Opera or the final scan
		/// can follow.
		/// </summary>
		private void MozillaWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.FirefoxFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
			if (e.Cancelled == false)
			{
				// "0" here means no Firefox file was reported. The row then shows OK and
				// mozillaskip1 is set to 1.
				if (Firefoxfilecount.Content == "0")
				{
					this.Firefoxresult.Visibility = Visibility.Hidden;
					this.FirefoxCircleload.Visibility = Visibility.Collapsed;
					this.Firefoxok.Visibility = Visibility.Visible;
					this.Browsermaincircle.Value = 100;
					mozillaskip1 = 1;
					Firefoxfilecount.Content = "0";
				}
				else
				{
					this.FirefoxCircleload.Visibility = Visibility.Collapsed;
					Firefoxtotfile.Content = Firefoxfilecount.Content.ToString();
					this.Firefoxtotfile.Visibility = Visibility.Visible;
					this.Browsermaincircle.Value = 100;
					mozillaskip1 = 0;
					this.Firefoxresult.Visibility = Visibility.Visible;
					string readableSize = ToFileSize(System.Convert.ToDouble(Firefoxtotmb.Text)).ToString();
					var filesFoundText = this.Resources["lblresulttext"] as string;
					var diskSpaceText = this.Resources["lblresulttext1"] as string;
					var firefoxFilesText = this.Resources["txtMozilaFile"] as string;
					Firefoxresult.SizeText = firefoxFilesText + "(" + Firefoxfilecount.Content.ToString() + ") " + readableSize.ToString();
					Firefoxresult.Text = Firefoxfilecount.Content.ToString() + " " + filesFoundText + " " + readableSize + " " + diskSpaceText;
				}

				//-- next browser
				if (Opera)
				{
					if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
					{
						this.Operaresult.Visibility = Visibility.Visible;

						var scanningText = this.Resources["txtScanning"] as string;
						BrowsersearchFiletype.Text = scanningText + " - Opera Stable"; ;
						this.Operaskip.Visibility = Visibility.Visible;
						Browsescantype = 14;
						Operafilecount.Content = "0";
						Operatotmb.Text = "0";
						this.OperaFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
						this.OperaCircleload.Visibility = Visibility.Visible;
						this.Browsermaincircle.Value = 0;
						// Start the asynchronous operation.
						if (!this.OperaWorker.IsBusy)
						{
							this.OperaWorker = new BackgroundWorker();
							this.OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
							this.OperaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
							this.OperaWorker.WorkerSupportsCancellation = true;
							this.OperaWorker.RunWorkerAsync();
						}


					}

				}
				else 
				{
					if (!this.lastscan.IsBusy)
					{
						lastscan = new BackgroundWorker();
						this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
						this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
						this.lastscan.WorkerSupportsCancellation = true;
						this.lastscan.RunWorkerAsync();
					}
				}
			}
			else
			{
				// Browsescanstop is 1 when the whole scan was stopped, so nothing further is
				// started. Any other cancel skips just Firefox and moves on to Opera or the final
				// scan.
				if (Browsescanstop == 1)
				{
					this.FirefoxCircleload.Visibility = Visibility.Collapsed;
					Firefoxfilecount.Content = "0";
				}
				else
				{
					this.Firefoxresult.Visibility = Visibility.Hidden;
					this.FirefoxSkip.Visibility = Visibility.Visible;
					this.FirefoxCircleload.Visibility = Visibility.Collapsed;
					Firefoxfilecount.Content = "0";


					if (Opera)
					{
						if (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn)
						{
							this.Operaresult.Visibility = Visibility.Visible;

							var scanningText = this.Resources["txtScanning"] as string;
							BrowsersearchFiletype.Text = scanningText+" - Opera Stable"; ;
							this.Operaskip.Visibility = Visibility.Visible;
							Browsescantype = 14;
							Operafilecount.Content = "0";
							Operatotmb.Text = "0";
							this.OperaFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#454D73"));
							this.OperaCircleload.Visibility = Visibility.Visible;
							this.Browsermaincircle.Value = 0;
							// Start the asynchronous operation.
							if (!this.OperaWorker.IsBusy)
							{
								this.OperaWorker = new BackgroundWorker();
								this.OperaWorker.DoWork += new DoWorkEventHandler(OperaWorker_DoWork);
								this.OperaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OperaWorker_RunWorkerCompleted);
								this.OperaWorker.WorkerSupportsCancellation = true;
								this.OperaWorker.RunWorkerAsync();
							}


						}

					}
					else
					{
						if (!this.lastscan.IsBusy)
						{
							lastscan = new BackgroundWorker();
							this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
							this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
							this.lastscan.WorkerSupportsCancellation = true;
							this.lastscan.RunWorkerAsync();
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs on a worker thread and lists Firefox files. The cache folder is scanned only when
		/// FirefoxCacheOn is selected. The Mozillaall folder is scanned when any of FirefoxHistoryOn to FirefoxLoginDataOn
		/// is selected. All UI work goes through the Dispatcher.
		/// </summary>
		private void MozillaWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			int stepCount = 0;
			int progress = 0;
			int runningProgress = 0;
			int foundCount = 0;
			if (Directory.Exists(Mozillacache) && FirefoxCacheOn)
			{
				//** Browsercache
				filesListforBrowserCache = ListFiles(Mozillacache, "*.*");
				foreach (string file in filesListforBrowserCache)
				{
					// The pause slows the loop so each file can be seen on screen. It also sets
					// how fast the scan runs.
					System.Threading.Thread.Sleep(10);
					stepCount++;
					foundCount++;
					// Inside the loop the list has at least one file, so the division by totalFiles
					// below can't divide by zero.
					var totalFiles = filesListforBrowserCache.Count();
					// For larger folders, progress goes up by 1 each time stepCount reaches totalFiles/50.
					// Example: with 200 files, it goes up every 4 files, about 50 in total. When
					// the threshold fires, stepCount is reset to 0.
					if (totalFiles / 50 == stepCount)
					{
						runningProgress++;
						progress = runningProgress;
						stepCount = 0;
					}
					// For small folders, each file adds 50/totalFiles, using integer division.
					// Example: 20 files add 2 each, 40 in all. 60 files add 0 each. From 50 to 99
					// files both rules apply and the step is 0 or 1.
					if (totalFiles < 100)
					{
						var increase = 50 / totalFiles;
						runningProgress = runningProgress + increase;
						progress = runningProgress;
					}
					// Perform a time consuming operation and report progress.
					if (this.MozillaWorker.CancellationPending)
					{
						e.Cancel = true;
						return;
					}
					FirefoxScanFileCallback updateLabel = new FirefoxScanFileCallback(AddFirefoxScanFile);
					// call Dispatcher to invoke delegate in worker thread
					allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, foundCount, file, progress);
				}
			}
			if (Directory.Exists(Mozillaall))
			{
				if (FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn)
				{
					// filesListforBrowserCache is reused, so the cache list is replaced here.
					filesListforBrowserCache = ListFiles(Mozillaall, "*.*");
					foreach (string file in filesListforBrowserCache)
					{
						System.Threading.Thread.Sleep(10);
						stepCount++;

						var totalFiles = filesListforBrowserCache.Count();
						if (totalFiles / 50 == stepCount)
						{
							runningProgress++;
							progress = runningProgress;
							stepCount = 0;
						}
						if (totalFiles < 100)
						{
							var increase = 50 / totalFiles;
							runningProgress = runningProgress + increase;
							progress = runningProgress;
						}
						// Perform a time consuming operation and report progress.
						if (this.MozillaWorker.CancellationPending)
						{
							e.Cancel = true;
							return;
						}
						FirefoxScanFileCallback updateLabel = new FirefoxScanFileCallback(AddFirefoxScanFile);
						// call Dispatcher to invoke delegate in worker thread
						allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, ++foundCount, file, progress);
					}
				}
			}
		}
		delegate void FirefoxScanFileCallback(int foundCount, string file, int progress);
		private void AddFirefoxScanFile(int foundCount, string file, int progress)
		{
			string filename = Path.GetFileName(file);
			// The worker sends the count of files found so far.
			Firefoxfilecount.Content = foundCount;
			this.Browsermaincircle.Value = progress;
			this.listBoxfirefox.Items.Add(file);
			BrowsersearchFileName.Text = filename;
			double fileSize = 0;
			try { fileSize = new System.IO.FileInfo(file).Length; } catch { fileSize = 0; }
			double totalBytes = fileSize + System.Convert.ToDouble(this.Firefoxtotmb.Text);
			this.Firefoxtotmb.Text = totalBytes.ToString();
		}
		#endregion
		#region Opera

		/// <summary>
		/// Runs on a worker thread and lists Opera files. The cache takes the first part of the
		/// progress. Then history, bookmarks, cookies and logins each get their own band, starting
		/// at 60, 70, 80 and 90. Each of these is read from the whole Operaall tree, filtered by
		/// file name.
		/// </summary>
		private void OperaWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			int stepCount = 0;
			int progress = 0;
			int runningProgress = 0;
			int foundCount = 0;
			if (Directory.Exists(Operacache) && OperaCacheOn)
			{
				//** Browsercache
				filesListforBrowserCache = ListFiles(Operacache, "*.*");
				foreach (string file in filesListforBrowserCache)
				{
					// The Opera cache loop waits 50 ms per file, longer than the other loops.
					System.Threading.Thread.Sleep(50);
					stepCount++;
					foundCount++;
					var totalFiles = filesListforBrowserCache.Count();
					// Progress goes up by 1 each time stepCount reaches totalFiles/60. Example: 300 files
					// go up every 5 files.
					if (totalFiles / 60 == stepCount)
					{
						runningProgress++;
						progress = runningProgress;
						stepCount = 0;
					}
					// Under 60 files, each file adds 50/totalFiles. Example: 10 files add 5 each,
					// 50 in all.
					if (totalFiles < 60)
					{
						var increase = 50 / totalFiles;
						runningProgress = runningProgress + increase;
						progress = runningProgress;
					}
					// Perform a time consuming operation and report progress.
					if (this.OperaWorker.CancellationPending)
					{
						e.Cancel = true;
						return;
					}
					OperaScanFileCallback updateLabel = new OperaScanFileCallback(AddOperaScanFile);
					// call Dispatcher to invoke delegate in worker thread
					allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, foundCount, file, progress);
				}
			}
			if (Directory.Exists(Operaall))
			{
				if (OperaHistoryOn)
				{
					//** History
					filesListforBrowserCache = ListFiles(Operaall, "*.*");
					foreach (string file in filesListforBrowserCache)
					{
						var fileName = Path.GetFileNameWithoutExtension(file);
						// The name is compared without its extension, and the match is exact and
						// case-sensitive.
						if (fileName == "History" || fileName == "History Provider Cache" || fileName == "History-journal")
						{
							System.Threading.Thread.Sleep(10);
							stepCount++;

							// totalFiles counts every file in the tree, not only the matching ones.
							// So in a large tree the band moves only a little.
							var totalFiles = filesListforBrowserCache.Count();
							if (totalFiles / 10 == stepCount)
							{
								runningProgress++;
								// The history band starts at 60. In the same way, bookmarks use
								// 70, cookies 80 and logins 90. progress is 60 + runningProgress, and runningProgress keeps growing
								// from the earlier loops.
								progress = 60 + runningProgress;
								stepCount = 0;
							}
							if (totalFiles < 10)
							{
								// Under 10 files in the tree, each match adds 10/totalFiles.
								// Example: 5 files add 2 each.
								var increase = 10 / totalFiles;
								runningProgress = runningProgress + increase;
								progress = 60 + runningProgress;
							}
							// Perform a time consuming operation and report progress.
							if (this.OperaWorker.CancellationPending)
							{
								e.Cancel = true;
								return;
							}
							OperaScanFileCallback updateLabel = new OperaScanFileCallback(AddOperaScanFile);
							// call Dispatcher to invoke delegate in worker thread
							allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, ++foundCount, file, progress);
						}
					}
				}
				if (OperaBookmarksOn)
				{
					//** Bookmarks
					filesListforBrowserCache = ListFiles(Operaall, "*.*");
					foreach (string file in filesListforBrowserCache)
					{
						var fileName = Path.GetFileNameWithoutExtension(file);
						if (fileName == "Bookmarks" || fileName =="BookmarksExtras")
						{
							System.Threading.Thread.Sleep(10);
							stepCount++;

							var totalFiles = filesListforBrowserCache.Count();
							if (totalFiles / 10 == stepCount)
							{
								runningProgress++;
								progress = 70 + runningProgress;
								stepCount = 0;
							}
							if (totalFiles < 10)
							{
								var increase = 10 / totalFiles;
								runningProgress = runningProgress + increase;
								progress = 70 + runningProgress;
							}
							// Perform a time consuming operation and report progress.
							if (this.OperaWorker.CancellationPending)
							{
								e.Cancel = true;
								return;
							}
							OperaScanFileCallback updateLabel = new OperaScanFileCallback(AddOperaScanFile);
							// call Dispatcher to invoke delegate in worker thread
							allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, ++foundCount, file, progress);
						}
					}
				}
				if (OperaExtensionsOn)
				{
					//** Cookies
					filesListforBrowserCache = ListFiles(Operaall, "*.*");
					foreach (string file in filesListforBrowserCache)
					{
						var fileName = Path.GetFileNameWithoutExtension(file);
						if (fileName == "Cookies" || fileName == "Cookies-journal" || fileName == "Current Session")
						{
							System.Threading.Thread.Sleep(10);
							stepCount++;

							var totalFiles = filesListforBrowserCache.Count();
							if (totalFiles / 10 == stepCount)
							{
								runningProgress++;
								progress = 80 + runningProgress;
								stepCount = 0;
							}
							if (totalFiles < 10)
							{
								var increase = 10 / totalFiles;
								runningProgress = runningProgress + increase;
								progress = 80 + runningProgress;
							}
							// Perform a time consuming operation and report progress.
							if (this.OperaWorker.CancellationPending)
							{
								e.Cancel = true;
								return;
							}
							OperaScanFileCallback updateLabel = new OperaScanFileCallback(AddOperaScanFile);
							// call Dispatcher to invoke delegate in worker thread
							allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, ++foundCount, file, progress);
						}
					}
				}
				if (OperaLoginDataOn)
				{
					//** Passwords
					filesListforBrowserCache = ListFiles(Operaall, "*.*");
					foreach (string file in filesListforBrowserCache)
					{
						var fileName = Path.GetFileNameWithoutExtension(file);
						if (fileName == "Login Data" || fileName == "Login Data-journal" || fileName == "Last Session")
						{
							System.Threading.Thread.Sleep(10);
							stepCount++;

							var totalFiles = filesListforBrowserCache.Count();
							if (totalFiles / 10 == stepCount)
							{
								runningProgress++;
								progress = 90 + runningProgress;
								stepCount = 0;
							}
							if (totalFiles < 10)
							{
								var increase = 10 / totalFiles;
								runningProgress = runningProgress + increase;
								progress = 90 + runningProgress;
							}
							// Perform a time consuming operation and report progress.
							if (this.OperaWorker.CancellationPending)
							{
								e.Cancel = true;
								return;
							}
							OperaScanFileCallback updateLabel = new OperaScanFileCallback(AddOperaScanFile);
							// call Dispatcher to invoke delegate in worker thread
							allsta.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, updateLabel, ++foundCount, file, progress);
						}
					}
				}
			}
		}
		/// <summary>
		/// Opera is the last browser step. Whether it finds files or not, the final scan starts
		/// next, unless the whole scan was stopped.
		/// </summary>
		private void OperaWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.OperaFile.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#2A374B"));
			if (e.Cancelled == false)
			{
				// Still "0" means no Opera file was reported. The row shows OK and operaskip1 is
				// set to 1.
				if (Operafilecount.Content == "0")
				{
					this.Operaresult.Visibility = Visibility.Hidden;
					this.OperaCircleload.Visibility = Visibility.Collapsed;
					this.Operaok.Visibility = Visibility.Visible;
					this.Browsermaincircle.Value = 100;
					operaskip1 = 1;
					Operafilecount.Content = "0";
				}
				else
				{
					this.OperaCircleload.Visibility = Visibility.Collapsed;
					Operatotfile.Content = Operafilecount.Content.ToString();
					this.Operatotfile.Visibility = Visibility.Visible;
					this.Browsermaincircle.Value = 100;
					operaskip1 = 0;
					this.Operaresult.Visibility = Visibility.Visible;
					string readableSize = ToFileSize(System.Convert.ToDouble(Operatotmb.Text)).ToString();
					var filesFoundText = this.Resources["lblresulttext"] as string;
					var diskSpaceText = this.Resources["lblresulttext1"] as string;
					var operaFilesText = this.Resources["txtoperaFile"] as string;
					Operaresult.SizeText = operaFilesText + "(" + Operafilecount.Content.ToString() + ") " + readableSize.ToString();
					Operaresult.Text = Operafilecount.Content.ToString() + " " + filesFoundText + " " + readableSize + " " + diskSpaceText;
				}
				// Every path here that is not a full stop ends by starting the final scan on a new
				// worker.
				if (!this.lastscan.IsBusy)
				{
					lastscan = new BackgroundWorker();
					this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
					this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
					this.lastscan.WorkerSupportsCancellation = true;
					this.lastscan.RunWorkerAsync();
				}
			}
			else
			{
				// Browsescanstop is 1 when the whole scan was stopped, so the final scan is not
				// started. Any other cancel only skips Opera.
				if (Browsescanstop == 1)
				{
					this.OperaCircleload.Visibility = Visibility.Collapsed;
					Operafilecount.Content = "0";
				}
				else
				{
					this.Operaresult.Visibility = Visibility.Hidden;
					this.OperaSkip.Visibility = Visibility.Visible;
					this.OperaCircleload.Visibility = Visibility.Collapsed;
					Operafilecount.Content = "0";
					if (!this.lastscan.IsBusy)
					{
						lastscan = new BackgroundWorker();
						this.lastscan.DoWork += new DoWorkEventHandler(lastscan_DoWork);
						this.lastscan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(lastscan_RunWorkerCompleted);
						this.lastscan.WorkerSupportsCancellation = true;
						this.lastscan.RunWorkerAsync();
					}
				}
			}
		}

		delegate void OperaScanFileCallback(int foundCount, string file, int progress);
		private void AddOperaScanFile(int foundCount, string file, int progress)
		{
			string filename = Path.GetFileName(file);
			// The count shown is the count of files found so far, sent by the worker.
			Operafilecount.Content = foundCount;
			this.listBoxopera.Items.Add(file);
			this.Browsermaincircle.Value = progress;
			BrowsersearchFileName.Text = filename;
			double fileSize = 0;
			// An unreadable or missing file adds 0 bytes to Operatotmb.
			try { fileSize = new System.IO.FileInfo(file).Length; } catch { fileSize = 0; }
			double totalBytes = fileSize + System.Convert.ToDouble(Operatotmb.Text);
			this.Operatotmb.Text = totalBytes.ToString();
		}
		#endregion
	}
}
