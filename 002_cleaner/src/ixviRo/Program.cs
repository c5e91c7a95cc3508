/*
 * Runs one of several modes chosen from the command-line arguments: render a one-shot
 * notification, forward a toast click to the main application, run a single-instance user-mode
 * background listener, or host the agent as a Windows service or an interactive test of it. Main
 * first sets the process app id and writes the per-user registration, so any toast shown later
 * carries the registered display name and icon. The service host and the background listener both
 * drive AgentBackgroundService and stop it only by cancelling a token. EnsureAppRegistration is
 * public because NotificationService calls it again before building each toast.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using WelveDor.Service;

namespace ixviRo
{
    /// <summary>
    /// Service host whose two fields are created in OnStart and read in OnStop; the
    /// null-conditional calls in OnStop make a stop before any start a no-op.
    /// </summary>
    public class AgentService : ServiceBase
    {
        private CancellationTokenSource? _cts;
        private Task? _serviceTask;

        public AgentService()
        {
            // This is the name the Service Control Manager uses for this host; it matches none of
            // the names in the cleanup list in OnStart, so that loop never stops or deletes this
            // service.
            ServiceName = "WelveDorService";
        }

        protected override void OnStart(string[] args)
        {
            _cts = new CancellationTokenSource();
            // Automatically clean up stale soldavio services
            _ = Task.Run(() =>
            {
                // The cleanup runs on the thread pool and its task is discarded, so OnStart
                // returns at once and OnStop neither waits for nor cancels it.
                try
                {
                    string[] staleServices = { "ixviRo", "ElitePCService", "GeeksPCService" };
                    // Each name gets a stop, then a delete, each waited on for up to 2000 ms, so
                    // three names can take about 12 seconds; the sc.exe exit codes are not read,
                    // and an exception for one name is swallowed so the loop still reaches the
                    // next name.
                    foreach (var svc in staleServices)
                    {
                        try
                        {
                            var stopInfo = new System.Diagnostics.ProcessStartInfo("sc.exe", $"stop \"{svc}\"")
                            {
                                UseShellExecute = false,
                                CreateNoWindow = true
                            };
                            using (var p = System.Diagnostics.Process.Start(stopInfo))
                            {
                                // If sc.exe is still running after 2000 ms the wait just ends; the
                                // handle is disposed and the process is left running.
                                p?.WaitForExit(2000);
                            }

                            var deleteInfo = new System.Diagnostics.ProcessStartInfo("sc.exe", $"delete \"{svc}\"")
                            {
                                UseShellExecute = false,
                                CreateNoWindow = true
                            };
                            using (var p = System.Diagnostics.Process.Start(deleteInfo))
                            {
                                p?.WaitForExit(2000);
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            });

            // The background work is started with the token from _cts, and cancelling that token
            // in OnStop is the only stop signal it gets.
            var backgroundService = new AgentBackgroundService(null);
            // Task.Run keeps a long StartAsync from delaying OnStart; _serviceTask is the task
            // OnStop waits on.
            _serviceTask = Task.Run(() => backgroundService.StartAsync(_cts.Token));
        }

        /// <summary>
        /// Used when Main runs interactively: starts the service, blocks on a modal box, and stops
        /// the service once the box is closed.
        /// </summary>
        public void TestStartupAndStop(string[] args)
        {
            this.OnStart(args);
            try
            {
                System.Windows.MessageBox.Show(
                    "WelveDor Background Service is running in interactive test mode.\n\nClick OK to stop the service.",
                    "WelveDor Service",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Information
                );
            }
            catch
            {
                // If the box cannot be shown, this thread sleeps forever and OnStop is never
                // reached, so the process must be ended from outside.
                Thread.Sleep(Timeout.Infinite); // fallback
            }
            this.OnStop();
        }

        protected override void OnStop()
        {
            // Cancel comes before the wait so the task has a reason to finish; the wait is capped
            // at 3000 ms and any exception thrown by the task is swallowed, so OnStop returns even
            // if the work is still running.
            _cts?.Cancel();
            try
            {
                _serviceTask?.Wait(3000);
            }
            catch { }
        }
    }

    static class Program
    {
        [DllImport("shell32.dll", SetLastError = true)]
        static extern void SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string AppID);

        [STAThread]
        static void Main(string[] args)
        {
            // This runs before any window or toast exists, so the shell links them to this id; a
            // failure is ignored and startup goes on.
            try
            {
                // 1. Set the Explicit App User Model ID for this process.
                // This ensures toast notifications are bound to WelveDor.
                SetCurrentProcessExplicitAppUserModelID("WelveDor");
            }
            catch { }

            try
            {
                // Register AppUserModelId in HKCU to show "WelveDor" with its icon
                EnsureAppRegistration();
            }
            catch { }

            // The checks run in a fixed order: "-show-" commands, toast activation, the
            // "ToastActivated" argument, background switches, and finally service or interactive
            // mode. Each earlier match returns before the later ones are tried.
            try
            {
                // Check if we were triggered by a direct notification launch (-show-toast, -show-in-app, ...)
                if (args.Length > 0 && args[0].StartsWith("-show-"))
                {
                    string title = "WelveDor";
                    string inAppBody = "Notification received.";
                    string pushBody = "Notification received.";

                    // High-fidelity data parsing using PushNotificationData mapping !
                    cleaner.Models.PushNotificationData? notificationData = null;

                    // Example: "-show-toast-b64-json <base64>" decodes args[1] as UTF-8 text and
                    // deserializes it as JSON; bad base64 or bad JSON is caught and leaves the
                    // three default strings unchanged.
                    if (args[0].EndsWith("-b64-json"))
                    {
                        // Robust Base64-encoded JSON has arrived (perfectly preserving emojis and special formatting!)
                        try
                        {
                            if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
                            {
                                string jsonStr = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(args[1]));
                                notificationData = System.Text.Json.JsonSerializer.Deserialize<cleaner.Models.PushNotificationData>(jsonStr);
                                
                                if (notificationData != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(notificationData.Title))
                                    {
                                        title = notificationData.Title;
                                    }
                                    // Each body falls back to the other and then to the default.
                                    // Example: JSON with only PushBody "Hi" sets both bodies to
                                    // "Hi". A blank Title keeps the default title.
                                    inAppBody = notificationData.InAppBody ?? notificationData.PushBody ?? "Notification received.";
                                    pushBody = notificationData.PushBody ?? notificationData.InAppBody ?? "Notification received.";
                                }
                            }
                        }
                        catch { }
                    }
                    else if (args[0].EndsWith("-b64"))
                    {
                        // Basic Base64-encoded args
                        try
                        {
                            // The decodes run in order inside one try. If args[1] decodes but
                            // args[2] is not valid base64, the new title is kept and pushBody
                            // keeps its default, because the copy below is skipped.
                            if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
                            {
                                title = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(args[1]));
                            }
                            if (args.Length > 2 && !string.IsNullOrWhiteSpace(args[2]))
                            {
                                inAppBody = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(args[2]));
                            }
                            pushBody = inAppBody;
                        }
                        catch { }
                    }
                    else
                    {
                        // Standard command-line arguments
                        if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
                        {
                            // Plain arguments are used as given; a missing or blank argument keeps
                            // its default.
                            title = args[1];
                        }
                        if (args.Length > 2 && !string.IsNullOrWhiteSpace(args[2]))
                        {
                            inAppBody = args[2];
                        }
                        pushBody = inAppBody;
                    }

                    // Clean raw body for standard Desktop OS Toast
                    string toastBody = System.Text.RegularExpressions.Regex.Replace(pushBody ?? "", "<.*?>", string.Empty);

                    // Resolve the absolute physical URI of our high-resolution raster (PNG) app icon
                    string? imageUriStr = null;
                    try
                    {
                        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                        string iconPath = System.IO.Path.Combine(baseDir, "app_icon.png");
                        // The icon is looked up in this order: app_icon.png, logo.ico,
                        // toast_logo.png; if none exists imageUriStr stays null.
                        if (!System.IO.File.Exists(iconPath))
                        {
                            iconPath = System.IO.Path.Combine(baseDir, "logo.ico");
                        }
                        if (!System.IO.File.Exists(iconPath))
                        {
                            iconPath = System.IO.Path.Combine(baseDir, "toast_logo.png");
                        }

                        if (System.IO.File.Exists(iconPath))
                        {
                            imageUriStr = new Uri(iconPath).AbsoluteUri;
                        }
                    }
                    catch { }

                    // Render the appropriate visual window or toast
                    if (args[0].Contains("toast"))
                    {
                        try
                        {
                            // The toast gets toastBody, the pushBody with its non-greedy "<...>"
                            // spans removed, so "<b>Hi</b> there" shows as "Hi there".
                            NotificationService.ShowToast(title, toastBody, null, imageUriStr);
                        }
                        catch { }
                    }
                    else if (args[0].Contains("in-app"))
                    {
                        try
                        {
                            var notifyData = notificationData ?? new cleaner.Models.PushNotificationData { Title = title, InAppBody = inAppBody, PushBody = pushBody };
                            // Parsed JSON data is passed on whole when present; otherwise a new
                            // object is built from the parsed strings, so the window receives the
                            // raw inAppBody with its tags intact.
                            var win = new PushNotificationWindow(notifyData, null, shutdownDispatcherOnClose: true);
                            win.Show();
                            // Dispatcher.Run pumps messages on this thread and blocks until the
                            // dispatcher is shut down; the window is built with
                            // shutdownDispatcherOnClose set, and Main then reaches the return
                            // below.
                            System.Windows.Threading.Dispatcher.Run(); // Keep the dispatcher running on the main thread!
                        }
                        catch { }
                    }
                    else
                    {
                        // Fallback: Show both!
                        try
                        {
                            // The toast call comes first because Dispatcher.Run below blocks until
                            // the window's dispatcher ends.
                            NotificationService.ShowToast(title, toastBody, null, imageUriStr);
                        }
                        catch { }

                        try
                        {
                            var notifyData = notificationData ?? new cleaner.Models.PushNotificationData { Title = title, InAppBody = inAppBody, PushBody = pushBody };
                            var win = new PushNotificationWindow(notifyData, null, shutdownDispatcherOnClose: true);
                            win.Show();
                            System.Windows.Threading.Dispatcher.Run();
                        }
                        catch { }
                    }
                    // Returning here keeps a notification process from going on into the service
                    // or background modes.
                    return;
                }

                // ---- LOCK-SCREEN / TOAST ACTIVATION DETECTION ----
                // If this process was launched by clicking a desktop toast (i.e., via the toast protocol activation),
                // we MUST return immediately and let the normal WelveDor app handle it.
                // Do NOT keep a headless dispatcher alive as the window gets stuck invisible.
                try
                {
                    // Reflection is used so a missing toolkit assembly makes Type.GetType return
                    // null and skips this check instead of failing Main.
                    Type? tncType = Type.GetType("Microsoft.Toolkit.Uwp.Notifications.ToastNotificationManagerCompat, Microsoft.Toolkit.Uwp.Notifications");
                    if (tncType != null)
                    {
                        var wasActivatedMethod = tncType.GetMethod("WasCurrentProcessToastActivated");
                        if (wasActivatedMethod != null)
                        {
                            object? activatedObj = wasActivatedMethod.Invoke(null, null);
                            // A null or non-bool result counts as not activated.
                            bool wasActivated = activatedObj is bool b && b;
                            if (wasActivated)
                            {
                                // This process was launched by a toast click.
                                // Launch the full WelveDor application and exit.
                                AppLauncher.OpenMainApplication();
                                // Returning right after the launch means this process keeps no
                                // dispatcher or window of its own alive.
                                return;
                            }
                        }
                    }
                }
                catch { }

                // Fallback: Check arguments if launched with toast-activated notification parameter
                if (args.Length > 0 && args[0].IndexOf("ToastActivated", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // This is the argument-based check for toast activation, used when the
                    // reflection check did not return; it matches "ToastActivated" anywhere in
                    // args[0], ignoring case.
                    AppLauncher.OpenMainApplication();
                    return;
                }

                // Only these four exact switches match, ignoring case: "--BACKGROUND" matches,
                // "-background2" does not.
                if (args.Length > 0 && (args[0].Equals("-background", StringComparison.OrdinalIgnoreCase) ||
                    args[0].Equals("--background", StringComparison.OrdinalIgnoreCase) ||
                    args[0].Equals("-silent", StringComparison.OrdinalIgnoreCase) ||
                    args[0].Equals("/background", StringComparison.OrdinalIgnoreCase)))
                {
                    // User-mode background listener
                    using (var mutex = new System.Threading.Mutex(true, "Global\\WelveDorService_BackgroundInstance", out bool createdNew))
                    {
                        // The named mutex in the Global namespace allows one listener per machine:
                        // a second launch finds createdNew false and exits at once, and disposing
                        // the mutex at the end frees the name.
                        if (!createdNew)
                        {
                            // Another background listener is already running, perfect! Just exit.
                            return;
                        }

                        using (var cts = new CancellationTokenSource())
                        {
                            var service = new AgentBackgroundService(null);
                            
                            // ProcessExit cancels the token so StartAsync can finish; GetResult
                            // blocks the main thread until then and rethrows any failure into the
                            // outer catch.
                            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                            {
                                try { cts.Cancel(); } catch { }
                            };

                            service.StartAsync(cts.Token).GetAwaiter().GetResult();
                        }
                    }
                }
                else
                {
                    // With no arguments, or an argument that matched nothing above, a desktop
                    // session gets the message-box test mode and a non-interactive session is
                    // handed to the Service Control Manager.
                    if (Environment.UserInteractive)
                    {
                        var service = new AgentService();
                        service.TestStartupAndStop(args);
                    }
                    else
                    {
                        ServiceBase.Run(new ServiceBase[] { new AgentService() });
                    }
                }
            }
            catch (Exception ex)
            {
                // Every mode's unhandled exception ends here; if the log cannot be written, that
                // is ignored too, so Main never throws.
                try
                {
                    File.AppendAllText(
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service_error.log"),
                        $"[{DateTime.Now}] Exception: {ex.Message}\n{ex.StackTrace}\n"
                    );
                }
                catch { }
            }
        }

        /// <summary>
        /// Safe to call repeatedly: it fills in missing icon files, then rewrites the same registry
        /// values. Every error is swallowed, so a failure leaves registration partial and the
        /// caller is not told.
        /// </summary>
        public static void EnsureAppRegistration()
        {
            try
            {
                string? procPath = System.Diagnostics.Process.GetCurrentProcess().MainModule?.FileName;
                // With no main module path there is nothing to register, and the method returns
                // before touching any file or key.
                if (string.IsNullOrEmpty(procPath)) return;
                // A backslash in a registry key name would create nested keys, so "C:\App\svc.exe"
                // becomes "C:/App/svc.exe" and stays one key name.
                string aumidPath = procPath.Replace('\\', '/');

                // 1. Resolve absolute base directory of our Service executable
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string icoPath = Path.Combine(baseDir, "logo.ico");
                string pngPath = Path.Combine(baseDir, "app_icon.png");

                // Copy logo.ico from Images folder if missing in base dir
                if (!File.Exists(icoPath))
                {
                    // logo.ico is copied from the Images folder when it is present there;
                    // otherwise it is saved from the icon associated with the executable.
                    string sourceIco = Path.Combine(baseDir, "Images", "logo.ico");
                    if (File.Exists(sourceIco))
                    {
                        try { File.Copy(sourceIco, icoPath, true); } catch { }
                    }
                    else
                    {
                        // Fallback: Extract icon from executable itself
                        try
                        {
                            using (var extractedIcon = System.Drawing.Icon.ExtractAssociatedIcon(procPath))
                            {
                                if (extractedIcon != null)
                                {
                                    using (var fs = new FileStream(icoPath, FileMode.Create))
                                    {
                                        extractedIcon.Save(fs);
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }

                // Convert .ico to .png (32-bit RGBA with full transparency support) if missing
                if (!File.Exists(pngPath) && File.Exists(icoPath))
                {
                    // The PNG is made only when it is missing, so an existing app_icon.png is
                    // never overwritten.
                    try
                    {
                        using (var icon = new System.Drawing.Icon(icoPath))
                        using (var bitmap = icon.ToBitmap())
                        {
                            bitmap.Save(pngPath, System.Drawing.Imaging.ImageFormat.Png);
                        }
                    }
                    catch { }
                }

                // Determine best icon URI for toast registration (prefer PNG)
                string? toastIconUri = File.Exists(pngPath) ? pngPath : (File.Exists(icoPath) ? icoPath : null);

                // 2. Register AppUserModelId keys in HKCU\Software\Classes\AppUserModelId
                string[] keysToRegister = {
                    @"Software\Classes\AppUserModelId\WelveDor",
                    @"Software\Classes\AppUserModelId\" + aumidPath,
                    @"Software\Classes\AppUserModelId\WelveDor"
                };

                // CreateSubKey opens a key that already exists, so running this again overwrites
                // the same values rather than failing.
                foreach (string regPath in keysToRegister)
                {
                    using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath))
                    {
                        if (key != null)
                        {
                            key.SetValue("DisplayName", "WelveDor", Microsoft.Win32.RegistryValueKind.String);
                            // IconUri is written only when an icon file exists; otherwise a value
                            // left there earlier stays as it was.
                            if (!string.IsNullOrEmpty(toastIconUri))
                            {
                                key.SetValue("IconUri", toastIconUri, Microsoft.Win32.RegistryValueKind.String);
                            }
                            key.SetValue("IconBackgroundColor", "0", Microsoft.Win32.RegistryValueKind.String);
                            key.SetValue("ShowInSettings", 1, Microsoft.Win32.RegistryValueKind.DWord);
                        }
                    }
                }

                // 3. Enable Action Center display globally
                string notifySettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Notifications\Settings\WelveDor";
                // This per-user notification settings key turns on Action Center display and
                // enables notifications for the same name as the first AppUserModelId key.
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(notifySettingsKey))
                {
                    if (key != null)
                    {
                        key.SetValue("ShowInActionCenter", 1, Microsoft.Win32.RegistryValueKind.DWord);
                        key.SetValue("Enabled", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                }
            }
            catch { }
        }
    }
}
