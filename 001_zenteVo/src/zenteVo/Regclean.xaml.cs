using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cleaner.Constants;
using Microsoft.Win32;

namespace zenteVo
{
    /// <summary>
    /// The registry page: RegScanPanel picks the areas, RegScanActivePanel2 shows the scan, then the
    /// entries found are listed and Fix deletes them after the user confirms.
    /// </summary>
    public partial class Regclean : UserControl
    {
        public int Regpassvaluse { get; set; }

        /// <summary>Data: each value's data names a file; Name: each value's name does; Key: each
        /// subkey is one entry, named by the value at Sub (a relative key, then after the last '\'
        /// the value name).</summary>
        private enum Look { Data, Name, Key }

        /// <summary>Where each area looks; Area is the box's place in RegScanPanel (and the ring's in
        /// RegScanActivePanel2).</summary>
        private static readonly (int Area, RegistryKey Hive, string Path, Look Look, string Sub)[] Roots =
        {
            (0, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Control Panel\Cpls", Look.Data, ""),
            (0, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Control Panel\Cpls", Look.Data, ""),
            (1, Registry.CurrentUser, @"Software\Classes\Applications", Look.Key, @"shell\open\command\"),
            (1, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers", Look.Name, ""),
            (2, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths", Look.Key, ""),
            (2, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\App Paths", Look.Key, ""),
            (3, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", Look.Data, ""),
            (3, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\Fonts", Look.Data, ""),
            (4, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\Help", Look.Data, ""),
            (4, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\HTML Help", Look.Data, ""),
            (5, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs", Look.Name, ""),
            (6, Registry.LocalMachine, RegistryPaths.StartupRun, Look.Data, ""),
            (6, Registry.CurrentUser, RegistryPaths.StartupRun, Look.Data, ""),
            (7, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            (7, Registry.LocalMachine, @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            (7, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            (8, Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\VirtualDeviceDrivers", Look.Data, ""),
            (9, Registry.CurrentUser, @"Software\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache", Look.Name, ""),
            (9, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Compatibility Assistant\Store", Look.Name, ""),
        };

        /// <summary>One entry found: the value Name (or, for Key, the subkey Name) under Key; Item is
        /// the missing string when the value is a list of them.</summary>
        private sealed record Finding(RegistryKey Hive, string Key, string Name, bool IsKey, string? Item, string Path)
        {
            public override string ToString() => $"{Hive.Name}\\{Key}\\{Name} -> {Path}";
        }

        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly Stopwatch clock = new Stopwatch();
        private readonly CheckBox[] boxes;
        private readonly RangeBase[] rings;
        private List<int> areas = new List<int>();
        private List<Finding> found = new List<Finding>();

        public Regclean()
        {
            InitializeComponent();
            boxes = scanPanel.stkCheckPanel.Children.OfType<CheckBox>().ToArray();
            rings = activePanel.stkProgressBarPanel.Children.OfType<StackPanel>().Select(s => (RangeBase)s.Children[0]).Append(activePanel.prgMain).ToArray();
            foreach (RangeBase ring in rings)
                ring.Maximum = 100;
            scanPanel.Start += Start_Clicked;
            activePanel.Cancel += Cancel_Clicked;
            worker.DoWork += Scan;
            worker.ProgressChanged += Scan_ProgressChanged;
            worker.RunWorkerCompleted += Scan_Completed;
        }

        private void Start_Clicked(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;
            areas = Enumerable.Range(0, boxes.Length).Where(i => boxes[i].IsChecked == true).ToList();
            if (areas.Count == 0)
                return;
            for (int i = 0; i < rings.Length; i++)
            {
                rings[i].Value = 0;
                if (i < boxes.Length)
                    ((FrameworkElement)rings[i].Parent).Visibility = areas.Contains(i) ? Visibility.Visible : Visibility.Collapsed;
            }
            scanPanel.Visibility = Visibility.Collapsed;
            activePanel.Visibility = Visibility.Visible;
            clock.Restart();
            worker.RunWorkerAsync();
        }

        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            worker.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread over the areas chosen (the list is not replaced while the
        /// worker is busy) and only reads: every key is opened without write access.
        /// </summary>
        private void Scan(object? sender, DoWorkEventArgs e)
        {
            var hits = new List<Finding>();
            string fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            int entries = 0;
            for (int n = 0; n < areas.Count; n++)
            {
                var roots = Roots.Where(r => r.Area == areas[n]).Select(r => (Root: r, Key: r.Hive.OpenSubKey(r.Path))).Where(r => r.Key != null).ToList();
                int total = roots.Sum(r => r.Root.Look == Look.Key ? r.Key!.SubKeyCount : r.Key!.ValueCount), done = 0;
                foreach (var (root, key) in roots)
                    using (key)
                        foreach (string name in root.Look == Look.Key ? key!.GetSubKeyNames() : key!.GetValueNames())
                        {
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                roots.ForEach(r => r.Key!.Dispose());
                                return;
                            }
                            try
                            {
                                object? value = root.Look == Look.Name ? name : root.Look == Look.Data ? key.GetValue(name) : SubValue(key, name, root.Sub);
                                foreach (string text in value as string[] ?? (value is string one ? new[] { one } : Array.Empty<string>()))
                                {
                                    // HKLM's Fonts key holds bare file names of the Fonts folder.
                                    string? path = PathIn(root.Area == 3 && !text.Contains('\\') ? Path.Combine(fonts, text) : text);
                                    if (path != null && !File.Exists(path) && !Directory.Exists(path))
                                        hits.Add(new Finding(root.Hive, root.Path, name, root.Look == Look.Key, value is string[] ? text : null, path));
                                }
                            }
                            catch (SecurityException) { }
                            worker.ReportProgress(++done * 100 / total, (n, root.Hive.Name, root.Path, name, ++entries, hits.Count, hits.LastOrDefault()?.ToString()));
                        }
                worker.ReportProgress(100, (n, "", "", "", entries, hits.Count, hits.LastOrDefault()?.ToString()));
            }
            e.Result = hits;
        }

        private static object? SubValue(RegistryKey key, string name, string sub)
        {
            int i = sub.LastIndexOf('\\');
            using RegistryKey? subKey = key.OpenSubKey(Path.Combine(name, sub.Substring(0, Math.Max(i, 0))));
            return subKey?.GetValue(sub.Substring(i + 1));
        }

        /// <summary>
        /// The file or folder a registry string names (the quoted part, else up to the first file
        /// extension, else up to a comma), or null when that is no full local path. MuiCache names
        /// end in ".FriendlyAppName" or ".ApplicationCompany" after the file.
        /// </summary>
        private static string? PathIn(string text)
        {
            string s = Environment.ExpandEnvironmentVariables(text).Trim().TrimStart('@');
            if (s.StartsWith("\""))
                s = s.Substring(1).Split('"')[0];
            else
            {
                Match m = Regex.Match(s, @"^.+?\.(exe|dll|cpl|ocx|sys|drv|ttf|ttc|otf|fon|chm|hlp|scr|msc|bat|cmd)(?=$|[\s,""/]|\.(FriendlyAppName|ApplicationCompany)$)", RegexOptions.IgnoreCase);
                s = m.Success ? m.Value : s.Split(',')[0];
            }
            return s.Length > 3 && !s.StartsWith(@"\\") && s.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathFullyQualified(s) ? s : null;
        }

        private void Scan_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            var (n, hive, key, name, entries, count, last) = ((int, string, string, string, int, int, string?))e.UserState!;
            rings[areas[n]].Value = e.ProgressPercentage;
            activePanel.prgMain.Value = (n * 100 + e.ProgressPercentage) / areas.Count;
            activePanel.txtScanPhase.Text = boxes[areas[n]].Content.ToString();
            activePanel.txtScanDescription.Text = key;
            activePanel.txtScanningHive.Text = hive;
            activePanel.txtScanningKey.Text = name;
            activePanel.txtKeyCount.Text = $"Entries scanned: {entries}";
            activePanel.txtMatchCount.Text = $"Invalid entries: {count}";
            activePanel.txtLastMatch.Text = last ?? "";
            int scanned = n + (e.ProgressPercentage == 100 ? 1 : 0);
            activePanel.txtSegmentsScanned.Text = $"Areas scanned: {scanned}";
            activePanel.txtSegmentsRemaining.Text = $"Areas remaining: {areas.Count - scanned}";
            activePanel.txtTimeElapsed.Text = clock.Elapsed.ToString(@"hh\:mm\:ss");
        }

        private void Scan_Completed(object? sender, RunWorkerCompletedEventArgs e)
        {
            clock.Stop();
            activePanel.Visibility = Visibility.Collapsed;
            if (e.Cancelled)
            {
                scanPanel.Visibility = Visibility.Visible;
                return;
            }
            found = e.Error == null ? (List<Finding>)e.Result! : new List<Finding>();
            lstFound.ItemsSource = found;
            txtFound.Text = e.Error?.Message ?? $"{found.Count} invalid registry entries found.";
            resultPanel.Visibility = Visibility.Visible;
        }

        private void Fix_Clicked(object sender, RoutedEventArgs e)
        {
            if (found.Count == 0 || MessageBox.Show($"Delete the {found.Count} registry entries listed?", "Registry", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            found.RemoveAll(Fix);
            lstFound.ItemsSource = null;
            lstFound.ItemsSource = found;
            txtFound.Text = found.Count == 0 ? "All entries fixed." : $"{found.Count} entries could not be deleted (some need administrator rights).";
        }

        /// <summary>Deletes the one entry found; true when it is gone.</summary>
        private static bool Fix(Finding f)
        {
            try
            {
                using RegistryKey? key = f.Hive.OpenSubKey(f.Key, true);
                if (key == null)
                    return true;
                if (f.IsKey)
                    key.DeleteSubKeyTree(f.Name, false);
                else if (f.Item != null && key.GetValue(f.Name) is string[] items)
                    key.SetValue(f.Name, items.Where(i => i != f.Item).ToArray(), RegistryValueKind.MultiString);
                else
                    key.DeleteValue(f.Name, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Back_Clicked(object sender, RoutedEventArgs e)
        {
            resultPanel.Visibility = Visibility.Collapsed;
            scanPanel.Visibility = Visibility.Visible;
        }
    }
}
