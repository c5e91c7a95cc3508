/*
 * Runs after the clean worker finishes and turns the results of eight cleaning categories into
 * what the finish screen shows. Each category reads its skip flag and two text counters, one for
 * items cleaned and one for items in use. It lists the files still in its folder with ListFiles,
 * sets its result row and description, and writes the remaining count under its own
 * RegistryManager key. The int anyRowShown records whether any row became visible, which decides
 * between the nothing-fixed notice and the freed-size summary. In the summary case a second
 * BackgroundWorker adds up the eight stored counts off the UI thread and passes the total to
 * StoreTotalFileCount.
 */
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using Microsoft.Win32.TaskScheduler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using cleaner;
using cleaner.Helpers;
using Application = System.Windows.Application;
using DateTime = System.DateTime;
using ListViewItem = System.Windows.Controls.ListViewItem;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using TextBox = System.Windows.Controls.TextBox;

namespace zenteVo;

public partial class MainWindow
{
	/// <summary>
	/// Reads neither e.Error nor e.Cancelled, so the same updates follow a failed or cancelled
	/// clean. The eight category blocks run in a fixed order, and each one writes its count key on
	/// every path, skipped or not. That means all eight keys are fresh before
	/// Cleantextallwork_DoWork reads them at the end.
	/// </summary>
	private void Cleanallwork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// The key is removed if present and then written, so after this handler ScanCheckFix holds
		// "off" whatever it held before.
		if (RegistryManager.GetString("ScanCheckFix") != null)
		{
			RegistryManager.Delete("ScanCheckFix");
		}
		RegistryManager.Set("ScanCheckFix", "off");
		// Acts as a flag that only ever goes from 0 to 1. No block resets it, so a single visible
		// row in any category is enough to select the summary branch at the end.
		var anyRowShown = 0;
		// Any value other than 0 skips the temp category entirely: its row is collapsed, its
		// description cleared and 0 is stored under tottemp.
		if (tempskip1 == 0)
		{
			// This is a string comparison with "0", so any other text, including an empty or
			// padded one, takes the cleaned branch below and shows the row.
			if (temptotclen.Text == "0")
			{
				// The row is collapsed first. The branches below make it visible again only when
				// the listing finds files still present.
				tempresult1.Visibility = Visibility.Collapsed;
				// The in-use counter only decides whether to look. The number shown and stored
				// comes from listing the folder now. Example: the counter reads "5" but 3 files
				// remain, so the row shows "3 " plus txtusedfile and tottemp is stored as 3.
				if (temptotUsed.Text != "0")
				{
					// A missing folder lists no files and unreadable subfolders are passed over.
					var remainingFiles = ListFiles(temp_file_path, "*.*");
					// Without braces, the first else below pairs with the subscan test and the
					// second else pairs with this count test.
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							tempresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							// Count() and ToList().Count give the same number, so UsedText and the
							// stored leftCount always agree. If the resource is missing, the cast
							// yields null and the text is just the number and a space.
							tempresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							tempresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui1.DescriptionText = leftCount + " " + stillInUseText;
							// Every store in this handler deletes the key before setting it, so
							// the key always ends up holding the newest count.
							RegistryManager.Delete("tottemp");
							RegistryManager.Set("tottemp", leftCount);
						}
						else
						{
							anyRowShown = 1;
							tempresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							tempresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							tempresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui1.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("tottemp");
							RegistryManager.Set("tottemp", leftCount);
						}
					else
					{
						// The folder is empty, so the description is cleared, 0 is stored and the
						// row stays collapsed.
						ui1.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(temp_file_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						tempresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						tempresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						tempresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui1.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
					else
					{
						ui1.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(temp_file_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui1.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
					else
					{
						ui1.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
				}
			}
			else
			{
				// A nonzero cleaned counter always shows the row. FixText is the counter text plus
				// the txtitemsfix label, so "12" becomes "12 " plus the label.
				anyRowShown = 1;
				tempresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				var inUseText = Resources["txtusedfile"] as string;
				tempresult1.FixText = temptotclen.Text + " " + cleanedText;
				// UsedText is cleared first so that text from an earlier run does not remain when
				// no in-use files are found below.
				tempresult1.UsedText = "";
				// When the in-use counter is "0", the folder is not listed in this branch, so
				// tottemp is stored as 0 even if files remain in it.
				if (temptotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(temp_file_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						tempresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui1.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
					else
					{
						ui1.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("tottemp");
						RegistryManager.Set("tottemp", leftCount);
					}
				}
				else
				{
					ui1.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("tottemp");
					RegistryManager.Set("tottemp", leftCount);
				}
			}
		}
		else
		{
			// Skipped category: description cleared, 0 stored and row collapsed, so the summed
			// total leaves this category out.
			ui1.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("tottemp");
			RegistryManager.Set("tottemp", leftCount);
			tempresult1.Visibility = Visibility.Collapsed;
		}

		// The cache block follows the same decision table as the temp block, using windows_temp_path
		// and the "totcache" key.
		if (cacheskip1 == 0)
		{
			// Same counter test as the temp block, read from the Cachetotclen and CachetotUsed
			// text boxes and reflected in cacheresult1 and ui2.
			if (Cachetotclen.Text == "0")
			{
				cacheresult1.Visibility = Visibility.Collapsed;
				if (CachetotUsed.Text != "0")
				{
					// The description repeats ToList().Count, which equals leftCount. Each call walks the
					// same array again.
					var remainingFiles = ListFiles(windows_temp_path, "*.*");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							cacheresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							cacheresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							cacheresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui2.DescriptionText = remainingFiles.ToList().Count + " " + stillInUseText;
							RegistryManager.Delete("totcache");
							RegistryManager.Set("totcache", leftCount);
						}
						else
						{
							anyRowShown = 1;
							cacheresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							cacheresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							cacheresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui2.DescriptionText = remainingFiles.ToList().Count + " " + stillInUseText;
							RegistryManager.Delete("totcache");
							RegistryManager.Set("totcache", leftCount);
						}
					else
					{
						ui2.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(windows_temp_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						cacheresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						cacheresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						cacheresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui2.DescriptionText = remainingFiles.ToList().Count + " " + stillInUseText;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
					else
					{
						ui2.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(windows_temp_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui2.DescriptionText = remainingFiles.ToList().Count + " " + stillInUseText;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
					else
					{
						ui2.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
				}
			}
			else
			{
				// Cleaned branch for cache: the row is always shown with the cleaned count. The
				// in-use count is added only when CachetotUsed is not "0" and files remain.
				anyRowShown = 1;
				cacheresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				cacheresult1.FixText = Cachetotclen.Text + " " + cleanedText;
				cacheresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (CachetotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(windows_temp_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						cacheresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui2.DescriptionText = remainingFiles.ToList().Count + " " + stillInUseText;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
					else
					{
						ui2.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totcache");
						RegistryManager.Set("totcache", leftCount);
					}
				}
				else
				{
					ui2.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("totcache");
					RegistryManager.Set("totcache", leftCount);
				}
			}
		}
		else
		{
			// Skipped cache category: totcache is stored as 0 so the summed total leaves it out.
			cacheresult1.Visibility = Visibility.Collapsed;
			ui2.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totcache");
			RegistryManager.Set("totcache", leftCount);
		}

		// Search history category: lists Searchhistory with "*.*", stores under totSearch and
		// updates searchresult1 and ui3, following the same decision table as temp.
		if (searchskip1 == 0)
		{
			if (Searchtotclen.Text == "0")
			{
				searchresult1.Visibility = Visibility.Collapsed;
				if (SearchtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(Searchhistory, "*.*");
					// The same unbraced nesting as the temp block: the first else belongs to the
					// subscan test, the second to this count test.
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							searchresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							searchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							searchresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui3.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totSearch");
							RegistryManager.Set("totSearch", leftCount);
						}
						else
						{
							anyRowShown = 1;
							searchresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							searchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							searchresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui3.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totSearch");
							RegistryManager.Set("totSearch", leftCount);
						}
					else
					{
						ui3.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(Searchhistory, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						searchresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						searchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						searchresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui3.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
					else
					{
						ui3.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(Searchhistory, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui3.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
					else
					{
						ui3.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
				}
			}
			else
			{
				// The row is shown because the cleaned counter is not "0". The in-use listing
				// below runs only when SearchtotUsed is not "0".
				anyRowShown = 1;
				searchresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				searchresult1.FixText = Searchtotclen.Text + " " + cleanedText;
				searchresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (SearchtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(Searchhistory, "*.*");
					if (remainingFiles.Count() != 0)
					{
						searchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui3.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
					else
					{
						ui3.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totSearch");
						RegistryManager.Set("totSearch", leftCount);
					}
				}
				else
				{
					ui3.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("totSearch");
					RegistryManager.Set("totSearch", leftCount);
				}
			}
		}
		else
		{
			// Skipped search category: totSearch is set to 0.
			searchresult1.Visibility = Visibility.Collapsed;
			ui3.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totSearch");
			RegistryManager.Set("totSearch", leftCount);
		}

		// The log block counts only files matching "*.log" under WindowsLogs, in every subfolder, so
		// other files in those folders never reach the stored count.
		if (Logskip1 == 0)
		{
			// Log category: lists WindowsLogs, stores under totLog and updates logresult1 and ui4,
			// with the same branch layout as temp.
			if (Logtotclen.Text == "0")
			{
				logresult1.Visibility = Visibility.Collapsed;
				if (LogtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(WindowsLogs, "*.log");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							logresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							logresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							logresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui4.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totLog");
							RegistryManager.Set("totLog", leftCount);
						}
						else
						{
							anyRowShown = 1;
							logresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							logresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							logresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui4.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totLog");
							RegistryManager.Set("totLog", leftCount);
						}
					else
					{
						ui4.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(WindowsLogs, "*.log");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						logresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						logresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						logresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui4.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
					else
					{
						ui4.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(WindowsLogs, "*.log");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui4.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
					else
					{
						ui4.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
				}
			}
			else
			{
				// Cleaned log branch: the row is shown with Logtotclen's text. The .log files are
				// listed only when LogtotUsed is not "0".
				anyRowShown = 1;
				logresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				logresult1.FixText = Logtotclen.Text + " " + cleanedText;
				logresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (LogtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(WindowsLogs, "*.log");
					if (remainingFiles.Count() != 0)
					{
						logresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui4.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
					else
					{
						ui4.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totLog");
						RegistryManager.Set("totLog", leftCount);
					}
				}
				else
				{
					ui4.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("totLog");
					RegistryManager.Set("totLog", leftCount);
				}
			}
		}
		else
		{
			// Skipped log category: totLog is set to 0.
			logresult1.Visibility = Visibility.Collapsed;
			ui4.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totLog");
			RegistryManager.Set("totLog", leftCount);
		}

		// Prefetch category: lists only "*.pf" files under prefetch, stores under totprefetch and
		// updates Prefetchresult1 and ui5. Example: a folder holding a.pf and b.db counts 1.
		if (prefetchskip1 == 0)
		{
			if (Prefetchtotclen.Text == "0")
			{
				Prefetchresult1.Visibility = Visibility.Collapsed;
				if (PrefetchtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(prefetch, "*.pf");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							Prefetchresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							Prefetchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							Prefetchresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui5.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totprefetch");
							RegistryManager.Set("totprefetch", leftCount);
						}
						else
						{
							anyRowShown = 1;
							Prefetchresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							Prefetchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							Prefetchresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui5.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totprefetch");
							RegistryManager.Set("totprefetch", leftCount);
						}
					else
					{
						ui5.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(prefetch, "*.pf");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						Prefetchresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						Prefetchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						Prefetchresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui5.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
					else
					{
						ui5.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(prefetch, "*.pf");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui5.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
					else
					{
						ui5.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
				}
			}
			else
			{
				// Cleaned prefetch branch: the row is shown with the cleaned count. Unlike the
				// temp, cache, search and log blocks, both in-use outcomes below list the folder.
				anyRowShown = 1;
				Prefetchresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				Prefetchresult1.FixText = Prefetchtotclen.Text + " " + cleanedText;
				Prefetchresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (PrefetchtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(prefetch, "*.pf");
					if (remainingFiles.Count() != 0)
					{
						Prefetchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui5.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
					else
					{
						ui5.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
				}
				else
				{
					// Even with PrefetchtotUsed at "0" the folder is listed. Remaining .pf files
					// add UsedText beside the FixText set above and are stored under totprefetch.
					var remainingFiles = ListFiles(prefetch, "*.pf");
					if (remainingFiles.Count() != 0)
					{
						Prefetchresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui5.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
					else
					{
						ui5.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totprefetch");
						RegistryManager.Set("totprefetch", leftCount);
					}
				}
			}
		}
		else
		{
			// Skipped prefetch category: totprefetch is set to 0.
			Prefetchresult1.Visibility = Visibility.Collapsed;
			ui5.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totprefetch");
			RegistryManager.Set("totprefetch", leftCount);
		}

		// Recent files category: lists recent_path with "*.*", stores under totrecent and updates
		// recentresult1 and ui6.
		if (RecentFileskip1 == 0)
		{
			if (Recenttotclen.Text == "0")
			{
				recentresult1.Visibility = Visibility.Collapsed;
				if (RecenttotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(recent_path, "*.*");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							recentresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							recentresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							recentresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui6.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totrecent");
							RegistryManager.Set("totrecent", leftCount);
						}
						else
						{
							anyRowShown = 1;
							recentresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							recentresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							recentresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui6.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totrecent");
							RegistryManager.Set("totrecent", leftCount);
						}
					else
					{
						ui6.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(recent_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						recentresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						recentresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						recentresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui6.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
					else
					{
						ui6.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(recent_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui6.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
					else
					{
						ui6.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
				}
			}
			else
			{
				// Cleaned recent branch: the row is shown with Recenttotclen's text, and both
				// in-use outcomes below go on to list the folder.
				anyRowShown = 1;
				recentresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				recentresult1.FixText = Recenttotclen.Text + " " + cleanedText;
				recentresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (RecenttotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(recent_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						recentresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui6.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
					else
					{
						ui6.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
				}
				else
				{
					// Listed even when RecenttotUsed is "0". If files remain, FixText is cleared,
					// so the row ends up showing only the in-use count. Example: cleaned "4", 2
					// files left: the row shows "2 " plus txtusedfile and no cleaned count.
					var remainingFiles = ListFiles(recent_path, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						recentresult1.Visibility = Visibility.Visible;
						recentresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						recentresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui6.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
					else
					{
						ui6.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totrecent");
						RegistryManager.Set("totrecent", leftCount);
					}
				}
			}
		}
		else
		{
			// Skipped recent category: totrecent is set to 0.
			recentresult1.Visibility = Visibility.Collapsed;
			ui6.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totrecent");
			RegistryManager.Set("totrecent", leftCount);
		}


		// Error reporting category: lists windowsErrorReporting with "*.*", stores under
		// totwindowsError and updates errorresult1 and ui7, following the temp layout.
		if (ErrorReportingskip1 == 0)
		{
			if (Errortotclen.Text == "0")
			{
				errorresult1.Visibility = Visibility.Collapsed;
				if (ErrortotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(windowsErrorReporting, "*.*");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							errorresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							errorresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							errorresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui7.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totwindowsError");
							RegistryManager.Set("totwindowsError", leftCount);
						}
						else
						{
							anyRowShown = 1;
							errorresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							errorresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							errorresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui7.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totwindowsError");
							RegistryManager.Set("totwindowsError", leftCount);
						}
					else
					{
						ui7.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(windowsErrorReporting, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						errorresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						errorresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						errorresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui7.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
					else
					{
						ui7.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(windowsErrorReporting, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui7.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
					else
					{
						ui7.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
				}
			}
			else
			{
				// Cleaned error reporting branch: the row is shown. Remaining files are counted
				// only when ErrortotUsed is not "0", and otherwise 0 is stored.
				anyRowShown = 1;
				errorresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				errorresult1.FixText = Errortotclen.Text + " " + cleanedText;
				errorresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (ErrortotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(windowsErrorReporting, "*.*");
					if (remainingFiles.Count() != 0)
					{
						errorresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui7.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
					else
					{
						ui7.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totwindowsError");
						RegistryManager.Set("totwindowsError", leftCount);
					}
				}
				else
				{
					ui7.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("totwindowsError");
					RegistryManager.Set("totwindowsError", leftCount);
				}
			}
		}
		else
		{
			// Skipped error reporting category: totwindowsError is set to 0.
			errorresult1.Visibility = Visibility.Collapsed;
			ui7.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totwindowsError");
			RegistryManager.Set("totwindowsError", leftCount);
		}

		// Thumbnail category, the last of the eight: lists ThumbnailCache with "*.*", stores under
		// totThumbnail and updates thumbnialresult1 and ui8.
		if (Thumbnailskip1 == 0)
		{
			if (Thumbnailtotclen.Text == "0")
			{
				thumbnialresult1.Visibility = Visibility.Collapsed;
				if (ThumbnailtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(ThumbnailCache, "*.*");
					if (remainingFiles.Count() != 0)
						if (subscan == 1)
						{
							anyRowShown = 1;
							thumbnialresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							thumbnialresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							thumbnialresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui8.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totThumbnail");
							RegistryManager.Set("totThumbnail", leftCount);
						}
						else
						{
							anyRowShown = 1;
							thumbnialresult1.Visibility = Visibility.Visible;
							var inUseText = Resources["txtusedfile"] as string;
							thumbnialresult1.UsedText = remainingFiles.Count() + " " + inUseText;
							thumbnialresult1.FixText = "";
							var leftCount = remainingFiles.ToList().Count;
							var stillInUseText = Resources["txtusedfile12"] as string;
							ui8.DescriptionText = leftCount + " " + stillInUseText;
							RegistryManager.Delete("totThumbnail");
							RegistryManager.Set("totThumbnail", leftCount);
						}
					else
					{
						ui8.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
				}
				else if (subscan != 1)
				{
					var remainingFiles = ListFiles(ThumbnailCache, "*.*");
					if (remainingFiles.Count() != 0)
					{
						anyRowShown = 1;
						thumbnialresult1.Visibility = Visibility.Visible;
						var inUseText = Resources["txtusedfile"] as string;
						thumbnialresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						thumbnialresult1.FixText = "";
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui8.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
					else
					{
						ui8.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
				}
				else
				{
					var remainingFiles = ListFiles(ThumbnailCache, "*.*");
					if (remainingFiles.Count() != 0)
					{
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui8.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
					else
					{
						ui8.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
				}
			}
			else
			{
				// Cleaned thumbnail branch: the row is shown. The folder is listed only when
				// ThumbnailtotUsed is not "0".
				anyRowShown = 1;
				thumbnialresult1.Visibility = Visibility.Visible;
				var cleanedText = Resources["txtitemsfix"] as string;
				thumbnialresult1.FixText = Thumbnailtotclen.Text + " " + cleanedText;
				thumbnialresult1.UsedText = "";
				var inUseText = Resources["txtusedfile"] as string;
				if (ThumbnailtotUsed.Text != "0")
				{
					var remainingFiles = ListFiles(ThumbnailCache, "*.*");
					if (remainingFiles.Count() != 0)
					{
						thumbnialresult1.UsedText = remainingFiles.Count() + " " + inUseText;
						var leftCount = remainingFiles.ToList().Count;
						var stillInUseText = Resources["txtusedfile12"] as string;
						ui8.DescriptionText = leftCount + " " + stillInUseText;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
					else
					{
						ui8.DescriptionText = "";
						var leftCount = 0;
						RegistryManager.Delete("totThumbnail");
						RegistryManager.Set("totThumbnail", leftCount);
					}
				}
				else
				{
					ui8.DescriptionText = "";
					var leftCount = 0;
					RegistryManager.Delete("totThumbnail");
					RegistryManager.Set("totThumbnail", leftCount);
				}
			}
		}
		else
		{
			// Skipped thumbnail category: totThumbnail is set to 0.
			thumbnialresult1.Visibility = Visibility.Collapsed;
			ui8.DescriptionText = "";
			var leftCount = 0;
			RegistryManager.Delete("totThumbnail");
			RegistryManager.Set("totThumbnail", leftCount);
		}

		// anyRowShown is still 0 only when no category row became visible. In that case the nothing-fixed
		// notice replaces the freed-size line.
		if (anyRowShown == 0)
		{
			// On this path Cleantextallwork is never started, so StoreTotalFileCount is not called
			// and the stored total keeps its earlier value.
			notfix.Visibility = Visibility.Visible;
			totitem2.Visibility = Visibility.Collapsed;
			totitem1.Text = "";
		}
		else
		{
			totitem2.Visibility = Visibility.Visible;
			var freedLabel = Resources["txtfreeSize"] as string;
			var freedSize = ToFileSize(Convert.ToDouble(totalfileSize.Text));
			totitem2.Text = freedLabel + " " + freedSize;
			var completeText = Resources["txtitemsfixcom"] as string;
			totitem1.Text = completeText;

			// The notification count is the number of entries in logfilelist, not the sum of the
			// category counters.
			var cleanedCount = logfilelist.Items.Count;
			var optimizeFixFlag = RegistryManager.GetString("optimizefix");
			// The popup appears only when optimizefix holds exactly the string "1" and at least
			// one entry was listed.
			if (optimizeFixFlag == "1" && cleanedCount > 0)
			{
				var cleanedText = Resources["txtitemsfix"] as string;
				new Notificationpopup(cleanedCount + " " + cleanedText).Show();
			}

			statusscan();
			lastscanning();
			CleenPanel.Visibility = Visibility.Hidden;
			Finishpanel.Visibility = Visibility.Visible;
			// A new worker is created each time this branch runs. A fresh worker is never busy, so
			// the handlers are attached and the run always starts.
			Cleantextallwork = new BackgroundWorker();
			if (!Cleantextallwork.IsBusy)
			{
				Cleantextallwork.DoWork += Cleantextallwork_DoWork;
				Cleantextallwork.RunWorkerCompleted += Cleantextallwork_RunWorkerCompleted;
				Cleantextallwork.WorkerSupportsCancellation = true;
				// The worker reads the eight keys, so it has to start after every category block
				// above has stored its count.
				Cleantextallwork.RunWorkerAsync();
			}
		}

		// These steps run for both outcomes. When anyRowShown is 1 they run a second time, after the ones
		// above.
		statusscan();
		lastscanning();
		CleenPanel.Visibility = Visibility.Hidden;
		Finishpanel.Visibility = Visibility.Visible;
	}

	/// <summary>
	/// Sums the file counts that Cleanallwork_RunWorkerCompleted left under the eight category keys.
	/// </summary>
	private void Cleantextallwork_DoWork(object sender, DoWorkEventArgs e)
	{
		// A key for which Get returns null counts as 0 through ?? 0. Example: tottemp 3, totcache
		// 2 and the other six 0 give a sum of 5. A stored value that Convert.ToInt32 cannot parse
		// throws, and BackgroundWorker passes that exception to the completed handler as e.Error.
		e.Result = new[] { "tottemp", "totcache", "totSearch", "totLog", "totprefetch", "totrecent", "totwindowsError", "totThumbnail" }.Sum(key => Convert.ToInt32(RegistryManager.Get(key) ?? 0));
	}

	/// <summary>
	/// Stores the sum as the dashboard's total and shows the status from it.
	/// </summary>
	private void Cleantextallwork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// Reading e.Result when e.Error is set would throw, so the total is stored only after a
		// clean run of DoWork. statusscan runs in both cases.
		if (e.Error == null)
			StoreTotalFileCount((int)e.Result);
		statusscan();
	}
}
