/*
 * Holds the main window's shared state and one setup method. It has static cleanup target folders,
 * built either as fixed paths under C:\Windows or from the user profile and known-folder lookups.
 * It also has the background workers, the integer and boolean scan and skip flags, the per-browser
 * option flags and the freed-size totals. The private delegate types fix the call signatures for
 * scan, clean and notification progress reporting. SetLanguageDictionary picks a localized string
 * resource file from a stored "Language" value and merges it into the window's resources.
 */
using zenteVo.Customtool;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Data.SQLite;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.ServiceProcess;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;


namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static initializers run once, when MainWindow is first touched, so every environment and
        /// known-folder lookup below is read a single time per process and later changes to the
        /// environment are not seen. The fixed C:\Windows paths do not follow the value of any
        /// environment variable.
        /// </summary>
        public static string SecurityLogs = "C:\\Windows\\security\\logs";
        public static string WindowsLogs = "C:\\Windows\\Logs";
        public static string PantherLogs = "C:\\Windows\\Panther";
        /// <summary>
        /// If USERPROFILE is unset, GetEnvironmentVariable returns null and string concatenation
        /// treats it as empty. The field then holds just the suffix, e.g. "\AppData\Local\Temp", a
        /// path rooted at the current drive. The same holds for every USERPROFILE-based field here.
        /// </summary>
        public static string temp_file_path = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Temp";
        public static string windows_temp_path = "C:\\Windows\\Temp";
        public static string CBSLogs = "C:\\Windows\\Logs\\CBS";
        /// <summary>
        /// CommonApplicationData is the machine-wide application data folder (C:\ProgramData on a
        /// default install), so this and Searchhistory point at data shared by all users rather
        /// than the current profile.
        /// </summary>
        public static string windowsErrorReporting = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Microsoft\Windows\WER";
        /// <summary>
        /// The download folder and its sibling log folder under SoftwareDistribution are kept as
        /// two separate fields, so each can be targeted on its own.
        /// </summary>
        public static string WindowsUpdate = "C:\\Windows\\SoftwareDistribution\\Download";
        public static string WindowsUpdateLogs = "C:\\Windows\\SoftwareDistribution\\DataStore\\Logs";
        public static string FeedsCache = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Feeds";
        public static string RecentNetworkConnections = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Roaming\Microsoft\Network\Connections";
        public static string NotificationsCache = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\Notifications";
        public static string Searchhistory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Microsoft\Search\Data\Applications\Windows";
        public static string ThumbnailCache = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\Explorer";
        /// <summary>
        /// DocumentHistory and InternetEx below hold exactly the same path string, so anything done
        /// to one folder through either field affects the other.
        /// </summary>
        public static string DocumentHistory = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\History";
        public static string ApplicationShortcuts = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\Application Shortcuts";
        public static string GameExplorer = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\GameExplorer";
        public static string CDBurn = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\Burn";
        public static string MSManagementConsole = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Roaming\Microsoft\MMC";
        public static string OfflineWebpages = "C:\\Windows\\Offline Web Pages";
        /// <summary>
        /// Several of these browser paths end in a "Default" profile folder, so only that one
        /// profile is addressed and any additional profiles are not covered.
        /// </summary>
        public static string MSEdge = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Packages\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\AC\MicrosoftEdge\User\Default";
        public static string MSword = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Roaming\Microsoft\Word";
        /// <summary>
        /// GooglePathExtall is the parent of both GooglePath and GooglePathExt. A recursive walk of
        /// it therefore also reaches the cache and extension folders.
        /// </summary>
        public static string GooglePath = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Google\Chrome\User Data\Default\Cache";
        public static string GooglePathExt = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Google\Chrome\User Data\Default\Extensions";
        public static string GooglePathExtall = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Google\Chrome\User Data\Default";
        public static string Operacache = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Opera Software\Opera Stable\Cache";
        /// <summary>
        /// The cache field sits under AppData\Local while this one sits under AppData\Roaming, so
        /// the two point at different trees for the same browser.
        /// </summary>
        public static string Operaall = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Roaming\Opera Software\Opera Stable";
        /// <summary>
        /// Here the fields stop at the Profiles folder, one level above the individual profile
        /// folders, unlike the "Default"-based paths above.
        /// </summary>
        public static string Mozillacache = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Mozilla\Firefox\Profiles";
        public static string Mozillaall = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Roaming\Mozilla\Firefox\Profiles";
        public static string InternetEx = Environment.GetEnvironmentVariable("USERPROFILE") + @"\AppData\Local\Microsoft\Windows\History";
        public static string prefetch = "C:\\Windows\\Prefetch";
        /// <summary>
        /// SpecialFolder.Recent resolves to the current user's Recent items folder, which holds
        /// shortcut files rather than the documents they point to.
        /// </summary>
        public static string recent_path = Environment.GetFolderPath(Environment.SpecialFolder.Recent);

        // The workers that run each scan and clean; the handlers are joined where each is started,
        // or in the constructor for those started from several places.
        System.ComponentModel.BackgroundWorker Cachework, Cleanallwork, Cleantextallwork, Completework, FirstWorker, Log, RecentFilework, SearchHistorywork, Thumbnailwork, prefetchwork, tempWorkerClean, windowsErrorReportingwork;
        /// <summary>
        /// A BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the synchronization
        /// context it was started from. DoWork runs on a pool thread, so any UI access from DoWork
        /// needs the dispatcher.
        /// </summary>
        System.ComponentModel.BackgroundWorker MyWorker, InternetexplWorker, MozillaWorker, OperaWorker, lastscan, BrowserCleanDoneWorker, googleClean, InternetexplWorkerClean, MozillaWorkerClean, OperaWorkerClean, NotificationWorker;

        // Scan state: running flags, the category and browser in progress, and each category's skip flag (1: nothing to clean).
        int scan, scanstop, subscan, scantype, Allcountscan, checkvisible, close_minimize;
        /// <summary>
        /// These are ints rather than bools, so a value other than 0 or 1 is possible. Code testing
        /// "== 1" and code testing "!= 0" would disagree on it.
        /// </summary>
        int tempskip1, cacheskip1, searchskip1, Logskip1, prefetchskip1, RecentFileskip1, ErrorReportingskip1, Thumbnailskip1;
        int Browsescanstop, Browsescantype, BrowseCleanstop, Chromeskip1, internetskip1, mozillaskip1, operaskip1;
        bool Ischetemp, Ischecache, Ischesearch, Ischelog, Ischeprefetch, Ischerecent, Ischeerror, Ischethumb, browserrunning, novistring;

        // Which parts of each browser are chosen (set from the browser cards), and what each clean freed.
        bool Google, GoogleCacheOn, GoogleHistoryOn, GoogleBookmarksOn, GoogleExtensionsOn, GoogleLoginDataOn, Internet, InternetCacheOn, InternetHistoryOn, InternetBookmarksOn, InternetExtensionsOn, InternetLoginDataOn;
        bool Firefox, FirefoxCacheOn, FirefoxHistoryOn, FirefoxBookmarksOn, FirefoxExtensionsOn, FirefoxLoginDataOn, Opera, OperaCacheOn, OperaHistoryOn, OperaBookmarksOn, OperaExtensionsOn, OperaLoginDataOn;
        /// <summary>
        /// Sizes are doubles, so adding many file sizes cannot overflow the way an int would, at
        /// the cost of exact integer precision for very large totals.
        /// </summary>
        double Chrometotclean, internettotclean, Firefoxtotclean, Operatotclean, globalCleanfileSize;

        /// <summary>
        /// Title, Message and Link line up with the title, message and url parameters of
        /// NotificationCallback.
        /// </summary>
        public class NotificationItem
        {
            public string Title { get; set; }
            public string Message { get; set; }
            public string Link { get; set; }
        }

        /// <summary>
        /// Test carries a single string property and has no behaviour of its own.
        /// </summary>
        public class Test
        {
            public string Test1 { get; set; }
        }

        /// <summary>
        /// Each delegate type only fixes a signature. A handler method must take exactly these
        /// parameter types, in this order, to be wrapped in it.
        /// </summary>
        private delegate void CleanAreaEmptyCallback(int i);
        private delegate void CleanReportedFileCallback(int i, int clentype, string filename, string filepath, int pro);
        private delegate void ScanSummaryCallback(int i);
        private delegate void LogScanEmptyCallback(int i);
        private delegate void CacheScanEmptyCallback(int i);
        private delegate void RecentScanEmptyCallback(int i);
        /// <summary>
        /// The scan-file callbacks share a tail of two progress ints, a running file count and a
        /// double size. The Temp and ErrorReport variants insert an extra string before them.
        /// </summary>
        private delegate void RecentScanFileCallback(int i, string file, int pro, int pro1, int filecount, double size);
        /// <summary>
        /// The parameters are named differently from the matching Recent and Thumbnail callbacks,
        /// but only the types and order matter when a method is bound to the delegate.
        /// </summary>
        private delegate void LogScanFileCallback(int totalCount, string file, int progress, int pro1, int filecount, double size);
        private delegate void TempScanEmptyCallback(int i);
        private delegate void TempScanFileCallback(int i, string file, string f1, int pro, int pro1, int filecount, double size);
        private delegate void ErrorReportScanEmptyCallback(int i);
        private delegate void ErrorReportScanFileCallback(int i, string file, string f1, int pro, int pro1, int filecount, double size);
        private delegate void SearchHistoryScanEmptyCallback(int i);
        private delegate void SearchHistoryScanFileCallback(int totalCount, string path, string name, int progress, int pro1, int filecount, double size);
        private delegate void ThumbnailScanEmptyCallback(int i);
        private delegate void ThumbnailScanFileCallback(int i, string file, int pro, int pro1, int filecount, double size);
        private delegate void CleanTextCallback(string name, string text);
        private delegate void InternetExplorerCleanFileCallback(int i, string file, int pro);
        private delegate void ChromeCleanFileCallback(int i, string file, int pro);
        private delegate void FirefoxCleanFileCallback(int i, string file, int pro);
        private delegate void OperaCleanFileCallback(int i, string file, int pro);
        private delegate void TotalFileCountCallback(int totalFiles);
        private delegate void ChromeScanFileCallback(int i, string file, int pro);
        /// <summary>
        /// The hours, minutes and seconds arguments are passed as separate integers rather than as a
        /// TimeSpan.
        /// </summary>
        private delegate void CountAndStatusCallback(int type, int count, int hours, int minutes, int seconds);
        /// <summary>
        /// anyUnread is an int, not a bool, so a caller can pass a count as well as a 0 or 1 flag.
        /// </summary>
        private delegate void NotificationCallback(string title, string message, string url, int count, int anyUnread);
        private delegate void BrowserScanSummaryCallback(int i);
        private delegate void BrowserCleanDoneStepCallback(int i);

        /// <summary>
        /// Maps the stored two-letter code to one resource file. "US", any unknown code and a null
        /// value all fall to the default en-GB file, because a switch on a null string matches no
        /// case label. The new dictionary is appended to MergedDictionaries. In WPF the last merged
        /// dictionary wins a key lookup, so a second call overrides strings from the first rather
        /// than replacing its dictionary.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                ResourceDictionary dict = new ResourceDictionary();
                switch (cleaner.Helpers.RegistryManager.GetString("Language"))
                {
                    case "US":
                        // The URIs are relative with "..\" and backslashes. They are resolved
                        // against the window's base URI when Source is set, so moving this class's
                        // XAML to another folder changes where the files are looked up.
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;
                    case "ZH":
                        dict.Source = new Uri("..\\Resources\\StringResources.zh-CN.xaml", UriKind.Relative);
                        break;
                    case "RU":
                        dict.Source = new Uri("..\\Resources\\StringResources.ru-RU.xaml", UriKind.Relative);
                        break;
                    case "ES":
                        dict.Source = new Uri("..\\Resources\\StringResources.es-ES.xaml", UriKind.Relative);
                        break;
                    case "FR":
                        dict.Source = new Uri("..\\Resources\\StringResources.fr-FR.xaml", UriKind.Relative);
                        break;
                    case "JP":
                        dict.Source = new Uri("..\\Resources\\StringResources.ja-JP.xaml", UriKind.Relative);
                        break;
                    case "AE":
                        dict.Source = new Uri("..\\Resources\\StringResources.ar-AE.xaml", UriKind.Relative);
                        break;
                    case "DE":
                        dict.Source = new Uri("..\\Resources\\StringResources.de-DE.xaml", UriKind.Relative);
                        break;
                    default:
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;
                }
                // If building the URI or loading the XAML throws, the empty catch below swallows
                // it before this line runs. The window then keeps only the resources it already
                // had, with no error shown.
                Resources.MergedDictionaries.Add(dict);
            }
            catch
            {
            }
        }
    }
}
