using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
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

        /// <summary>One key an area looks in; Area is the box's place in RegScanPanel (and the
        /// ring's in RegScanActivePanel2).</summary>
        private class AreaKey
        {
            /// <summary>
            /// Has to be the box's index in RegScanPanel. A number with no box there is never
            /// scanned, because Start only adds indices of existing boxes.
            /// </summary>
            public int Area;
            public RegistryKey Hive;
            /// <summary>
            /// Only Look.Key reads Sub. Left empty, it reads each subkey's default value.
            /// </summary>
            public string Path, Sub;
            public Look Look;
            public AreaKey(int area, RegistryKey hive, string path, Look look, string sub = "") { Area = area; Hive = hive; Path = path; Look = look; Sub = sub; }
        }

        /// <summary>
        /// Entries of one area are scanned in this order. Their counts are summed into one ring, so
        /// an area's entries need not sit together.
        /// </summary>
        private static readonly AreaKey[] AreaKeys =
        {
            new(0, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Control Panel\Cpls", Look.Data),
            new(0, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Control Panel\Cpls", Look.Data),
            new(1, Registry.CurrentUser, @"Software\Classes\Applications", Look.Key, @"shell\open\command\"),
            new(1, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers", Look.Name),
            new(2, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths", Look.Key),
            new(2, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\App Paths", Look.Key),
            new(3, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", Look.Data),
            new(3, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\Fonts", Look.Data),
            new(4, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\Help", Look.Data),
            new(4, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\HTML Help", Look.Data),
            new(5, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs", Look.Name),
            new(6, Registry.LocalMachine, RegistryPaths.StartupRun, Look.Data),
            new(6, Registry.CurrentUser, RegistryPaths.StartupRun, Look.Data),
            new(7, Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            new(7, Registry.LocalMachine, @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            new(7, Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Uninstall", Look.Key, "UninstallString"),
            new(8, Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\VirtualDeviceDrivers", Look.Data),
            new(9, Registry.CurrentUser, @"Software\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache", Look.Name),
            new(9, Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Compatibility Assistant\Store", Look.Name),
        };

        /// <summary>One entry found: the value (for Look.Key, the subkey) Name under Root's key names
        /// the missing Path; Item is the missing string when the value is a list of them.</summary>
        private class Finding
        {
            public AreaKey Root;
            public string Name, Path;
            public string? Item;
            public override string ToString() => $"{Root.Hive.Name}\\{Root.Path}\\{Name} -> {Path}";
        }

        /// <summary>
        /// Both flags are needed: ReportProgress and CancelAsync throw when their flag is off.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly Stopwatch clock = new Stopwatch();
        private readonly List<CheckBox> boxes = new List<CheckBox>();
        private readonly List<RangeBase> rings = new List<RangeBase>();
        /// <summary>
        /// Replaced, never cleared, and only by Start while the worker is idle. The worker and the
        /// progress handler both index into it during a scan.
        /// </summary>
        private List<int> areas = new List<int>();
        private List<Finding> found = new List<Finding>();
        // Written by Scan for Scan_ProgressChanged to show.
        private string scanHive = "", scanKey = "", scanName = "", lastFound = "";
        private int scanned, foundCount;

        public Regclean()
        {
            InitializeComponent();
            // Every child of stkCheckPanel has to be a CheckBox, or this cast throws. A box's
            // index becomes its area number.
            foreach (CheckBox box in scanPanel.stkCheckPanel.Children)
                boxes.Add(box);
            // Only StackPanel children count, and each one's first child has to be a RangeBase.
            // The nth such panel is the ring of box n, so the two panels must list areas in the
            // same order.
            foreach (UIElement child in activePanel.stkProgressBarPanel.Children)
                if (child is StackPanel panel)
                    rings.Add((RangeBase)panel.Children[0]);
            // prgMain goes last, after the area rings. Start resets its value but leaves its
            // visibility alone, because its index is not below boxes.Count.
            rings.Add(activePanel.prgMain);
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
            // A second Start during a scan is ignored, which also keeps areas from being swapped
            // under the worker.
            if (worker.IsBusy)
                return;
            areas = new List<int>();
            for (int i = 0; i < boxes.Count; i++)
                if (boxes[i].IsChecked == true)
                    areas.Add(i);
            // With nothing checked, the page stays on the area choice.
            if (areas.Count == 0)
                return;
            for (int i = 0; i < rings.Count; i++)
            {
                rings[i].Value = 0;
                if (i < boxes.Count)
                    ((FrameworkElement)rings[i].Parent).Visibility = areas.Contains(i) ? Visibility.Visible : Visibility.Collapsed;
            }
            scanPanel.Visibility = Visibility.Collapsed;
            activePanel.Visibility = Visibility.Visible;
            clock.Restart();
            worker.RunWorkerAsync();
        }

        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            // This only sets a flag. Scan checks it before each entry, and Scan_Completed then
            // shows the area choice again.
            worker.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread over the areas chosen (the list is not replaced while the
        /// worker is busy) and only reads: every key is opened without write access. A report's
        /// UserState is the area's place in areas.
        /// </summary>
        private void Scan(object? sender, DoWorkEventArgs e)
        {
            var hits = new List<Finding>();
            string fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            scanned = foundCount = 0;
            lastFound = "";
            for (int n = 0; n < areas.Count; n++)
            {
                // Indexed like AreaKeys. Only this area's keys are opened, and keys that are
                // missing or belong to other areas stay null.
                var keys = new RegistryKey?[AreaKeys.Length];
                int total = 0, done = 0;
                for (int i = 0; i < AreaKeys.Length; i++)
                    if (AreaKeys[i].Area == areas[n] && (keys[i] = AreaKeys[i].Hive.OpenSubKey(AreaKeys[i].Path)) != null)
                        total += AreaKeys[i].Look == Look.Key ? keys[i]!.SubKeyCount : keys[i]!.ValueCount;
                for (int i = 0; i < AreaKeys.Length; i++)
                {
                    if (keys[i] == null)
                        continue;
                    AreaKey root = AreaKeys[i];
                    using RegistryKey key = keys[i]!;
                    scanHive = root.Hive.Name;
                    scanKey = root.Path;
                    foreach (string name in root.Look == Look.Key ? key.GetSubKeyNames() : key.GetValueNames())
                    {
                        // On cancel, every key opened for this area is closed, including keys not
                        // reached yet. e.Result stays unset.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            foreach (RegistryKey? open in keys)
                                open?.Dispose();
                            return;
                        }
                        try
                        {
                            // Name: the name itself is the path text. Data: the value's data. Key:
                            // the value under the subkey, through SubValue.
                            object? value = root.Look == Look.Name ? name : root.Look == Look.Data ? key.GetValue(name) : SubValue(key, name, root.Sub);
                            // A multi-string value gives each string separately. Null or other
                            // data kinds, such as numbers, give no text and find nothing.
                            foreach (string text in value is string one ? new[] { one } : value as string[] ?? new string[0])
                            {
                                // HKLM's Fonts key holds bare file names of the Fonts folder.
                                string? path = PathIn(root.Area == 3 && !text.Contains('\\') ? Path.Combine(fonts, text) : text);
                                // Null means no certain full path could be read. Only text whose
                                // path is neither a file nor a folder counts as a finding.
                                if (path == null || File.Exists(path) || Directory.Exists(path))
                                    continue;
                                // Item is set only for lists, so Fix later removes just that
                                // string and keeps the rest of the value.
                                hits.Add(new Finding { Root = root, Name = name, Item = value is string[] ? text : null, Path = path });
                                lastFound = hits[hits.Count - 1].ToString();
                                foundCount = hits.Count;
                            }
                        }
                        catch (SecurityException) { }
                        scanName = name;
                        scanned++;
                        // Example: with total 40, the tenth entry reports 10 * 100 / 40 = 25.
                        worker.ReportProgress(++done * 100 / total, n);
                    }
                }
                scanHive = scanKey = scanName = "";
                // An area where no key opened still reaches 100, and a report of 100 marks the
                // area done in the progress handler.
                worker.ReportProgress(100, n);
            }
            e.Result = hits;
        }

        private static object? SubValue(RegistryKey key, string name, string sub)
        {
            // Sub "shell\open\command\" opens name\shell\open\command and reads its default value
            // (the text after the last '\' is ""). Sub "UninstallString" has no '\', so i is -1:
            // it opens the subkey name itself and reads UninstallString.
            int i = sub.LastIndexOf('\\');
            using RegistryKey? subKey = key.OpenSubKey(Path.Combine(name, sub.Substring(0, Math.Max(i, 0))));
            return subKey?.GetValue(sub.Substring(i + 1));
        }

        /// <summary>
        /// The file or folder a registry string names: the quoted part, else up to the first listed
        /// extension, else the string up to a comma if it holds no white space (arguments would
        /// follow one). Null when no path is certain or it is no full local path. MuiCache names
        /// end in ".FriendlyAppName" or ".ApplicationCompany" after the file.
        /// </summary>
        private static string? PathIn(string text)
        {
            // Expands %variables% and drops a leading '@'. For example,
            // "@%SystemRoot%\system32\shell32.dll,-22" expands, and the regex below stops at
            // ".dll" because a comma follows it.
            string s = Environment.ExpandEnvironmentVariables(text).Trim().TrimStart('@');
            if (s.StartsWith("\""))
                s = s.Substring(1).Split('"')[0];
            else
            {
                // The lazy match stops at the first listed extension that is followed by the end,
                // white space, a comma, a quote, a slash or a MuiCache suffix. Example:
                // "C:\Program Files\App\app.exe /S" gives "C:\Program Files\App\app.exe".
                Match m = Regex.Match(s, @"^.+?\.(exe|dll|cpl|ocx|sys|drv|ttf|ttc|otf|fon|chm|hlp|scr|msc|bat|cmd)(?=$|[\s,""/]|\.(FriendlyAppName|ApplicationCompany)$)", RegexOptions.IgnoreCase);
                s = m.Success ? m.Value : s.Split(',')[0];
                // Without a known extension, white space leaves it unclear where arguments begin,
                // so no path is claimed.
                if (!m.Success && Regex.IsMatch(s, @"\s"))
                    return null;
            }
            // Length 3 or less drops bare roots like "C:\". UNC paths, relative names and paths
            // with invalid characters also give null and are never reported.
            return s.Length > 3 && !s.StartsWith(@"\\") && s.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathFullyQualified(s) ? s : null;
        }

        private void Scan_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            // UserState is the index into areas, not the area number. rings and boxes are indexed
            // by the area number.
            int n = (int)e.UserState!;
            rings[areas[n]].Value = e.ProgressPercentage;
            // Example: with 4 areas, the second one (n = 1) at 50% gives (100 + 50) / 4 = 37
            // overall.
            activePanel.prgMain.Value = (n * 100 + e.ProgressPercentage) / areas.Count;
            activePanel.txtScanPhase.Text = boxes[areas[n]].Content.ToString();
            activePanel.txtScanDescription.Text = scanKey;
            activePanel.txtScanningHive.Text = scanHive;
            activePanel.txtScanningKey.Text = scanName;
            activePanel.txtKeyCount.Text = $"Entries scanned: {scanned}";
            activePanel.txtMatchCount.Text = $"Invalid entries: {foundCount}";
            activePanel.txtLastMatch.Text = lastFound;
            int areasDone = n + (e.ProgressPercentage == 100 ? 1 : 0);
            activePanel.txtSegmentsScanned.Text = $"Areas scanned: {areasDone}";
            activePanel.txtSegmentsRemaining.Text = $"Areas remaining: {areas.Count - areasDone}";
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
            // Reading e.Result after an error throws, so Error is checked first. On error the list
            // is empty and the error message is shown.
            found = e.Error == null ? (List<Finding>)e.Result! : new List<Finding>();
            lstFound.ItemsSource = found;
            txtFound.Text = e.Error?.Message ?? $"{found.Count} invalid registry entries found.";
            resultPanel.Visibility = Visibility.Visible;
        }

        private void Fix_Clicked(object sender, RoutedEventArgs e)
        {
            // Nothing is asked or changed when the list is empty or the user declines.
            if (found.Count == 0 || MessageBox.Show($"Delete the {found.Count} registry entries listed?", "Registry", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            // Deleted entries leave the list. Failed ones stay listed, so Fix can be tried again.
            found.RemoveAll(Fix);
            // List<T> sends no change notice, so ItemsSource is reset to make the list re-read it.
            lstFound.ItemsSource = null;
            lstFound.ItemsSource = found;
            txtFound.Text = found.Count == 0 ? "All entries fixed." : $"{found.Count} entries could not be deleted (some need administrator rights).";
        }

        /// <summary>Deletes the one entry found; true when it is gone.</summary>
        private static bool Fix(Finding finding)
        {
            try
            {
                using RegistryKey? key = finding.Root.Hive.OpenSubKey(finding.Root.Path, true);
                // A key that is already gone counts as fixed.
                if (key == null)
                    return true;
                if (finding.Root.Look == Look.Key)
                    key.DeleteSubKeyTree(finding.Name, false);
                else if (finding.Item != null && key.GetValue(finding.Name) is string[] items)
                    key.SetValue(finding.Name, Array.FindAll(items, item => item != finding.Item), RegistryValueKind.MultiString);
                else
                    key.DeleteValue(finding.Name, false);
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
