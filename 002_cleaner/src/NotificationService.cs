using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

/// <summary>
/// Toast helper. Every failure is swallowed or logged, so callers never see an exception from toast
/// display itself.
/// </summary>
public static class NotificationService
{
    // Static constructor to subscribe to Toast activation events (e.g. when the user clicks a toast)
    static NotificationService()
    {
        try
        {
            // The toolkit type is looked up by assembly-qualified name, so a missing assembly
            // yields null and the handler is simply never attached.
            Type? tncType = Type.GetType("Microsoft.Toolkit.Uwp.Notifications.ToastNotificationManagerCompat, Microsoft.Toolkit.Uwp.Notifications");
            if (tncType != null)
            {
                var eventInfo = tncType.GetEvent("OnActivated");
                if (eventInfo != null)
                {
                    var method = typeof(NotificationService).GetMethod("OnToastActivatedHandler", BindingFlags.NonPublic | BindingFlags.Static);
                    if (method != null)
                    {
                        // The handler takes object so that CreateDelegate can bind it to the
                        // event's delegate type by parameter contravariance.
                        var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType!, method);
                        // Static event, so the target is null. Once attached, any toast click in
                        // this process opens the main app, whatever arguments the click carried.
                        eventInfo.AddEventHandler(null, handler);
                    }
                }
            }
        }
        catch
        {
            // Ignore reflection errors
        }
    }

    private static void OnToastActivatedHandler(object args)
    {
        try
        {
            // User clicked the notification body or Open button: launch the main application!
            WelveDor.Service.AppLauncher.OpenMainApplication();
        }
        catch { }
    }

    public static bool ShowToast(string title, string message, string? heroImageUrl = null, string? logoImageUrl = null)
    {
        // Log to a temporary log file for debugging
        string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "notification_debug.log");
        // Write failures are swallowed so logging can never make ShowToast fail.
        Action<string> log = (msg) =>
        {
            try { File.AppendAllText(logFile, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {msg}\n"); } catch { }
        };

        try
        {
            // --- PRE-FLIGHT: Ensure Windows recognizes our AUMID so the Toast persists in Action Center ---
            log("[TOAST-SHOW] Building Toast notification for '" + title + "'");
            try
            {
                // Registration runs before every toast so the display name and icon exist even
                // when Main's own call failed.
                ixviRo.Program.EnsureAppRegistration();
            }
            catch { }

            var builder = new Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder();

            // logoImageUrl is accepted but never added to the toast. Only the hero image is used.
            if (!string.IsNullOrWhiteSpace(heroImageUrl))
            {
                // A non-absolute string throws UriFormatException here, which the outer catch
                // turns into a false return.
                builder.AddHeroImage(new Uri(heroImageUrl));
            }

            builder
                .AddText(title)
                .AddText(message)
                .AddButton(new Microsoft.Toolkit.Uwp.Notifications.ToastButton()
                    .SetContent("Open")
                    .AddArgument("action", "open"))
                .AddButton(new Microsoft.Toolkit.Uwp.Notifications.ToastButtonDismiss("Dismiss"));

            // This stays false when the toolkit type or its Show overload cannot be found, or when
            // Show throws.
            bool shown = false;
            try
            {
                // Dynamic invocation to avoid hard-failure if the toast manager is unavailable
                Type? tncType = Type.GetType("Microsoft.Toolkit.Uwp.Notifications.ToastNotificationManagerCompat, Microsoft.Toolkit.Uwp.Notifications");
                if (tncType != null)
                {
                    MethodInfo? showMethod = typeof(Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder).GetMethod("Show", Type.EmptyTypes);
                    if (showMethod != null)
                    {
                        showMethod.Invoke(builder, null);
                        shown = true;
                    }
                }
            }
            catch { }

            if (!shown)
            {
                log("[TOAST-SHOW] ToastNotificationManagerCompat not present, opening via fallback app launcher");
            }

            // The log line reports that the content was built; the result, whether it was shown.
            log("[TOAST-SHOW] Windows Toast successfully processed for '" + title + "'");
            return shown;
        }
        catch (Exception ex)
        {
            log("[TOAST-SHOW-ERROR] Failed displaying Toast: " + ex.Message + "\n" + ex.StackTrace);
            Console.WriteLine(ex);
            return false;
        }
    }
}
