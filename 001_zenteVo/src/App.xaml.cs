using System;
using System.Linq;
using System.Windows;
using cleaner;
using cleaner.Helpers;
using cleaner.widget;

namespace zenteVo
{
    /// <summary>
    /// The desktop app's start: the password check, the tray icon with its popup, the widget, and
    /// the first window (the setup popup until setup is done, else the main window). The app lives
    /// in the tray until MainWindow's exit shuts it down.
    /// </summary>
    public partial class App : Application
    {
        private System.Windows.Forms.NotifyIcon? trayIcon;
        private TrayPopupWindow? trayPopup;

        /// <summary>
        /// Setup is done once a licence is activated, or a trial sign-up has stored its token;
        /// ResetActivationKey writes "Trial" and deletes the token before it restarts the app.
        /// </summary>
        public static bool SetupDone()
        {
            string? condition = RegistryManager.GetString("Condition");
            return condition != null && (condition != "Trial" || RegistryManager.Exists("Token"));
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            if (RegistryManager.Exists("Password"))
            {
                var check = new Checkpassword();
                check.ShowDialog();
                if (!check.status)
                {
                    Shutdown();
                    return;
                }
            }

            trayPopup = new TrayPopupWindow();
            trayIcon = new System.Windows.Forms.NotifyIcon
            {
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(Environment.ProcessPath!),
                Text = "zenteVo",
                Visible = true
            };
            trayIcon.Click += (s, a) =>
            {
                trayPopup.Show();
                trayPopup.ShowTrayPopup();
            };

            if (new[] { "widget_ram_usage", "widget_cpu_usage", "widget_internet_speed" }.Any(name => RegistryManager.GetString(name) == "1"))
            {
                WidgetManager.ShowWidget();
            }

            Window first = SetupDone() ? new MainWindow() : new Firstpopup();
            first.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            trayIcon?.Dispose();
            base.OnExit(e);
        }
    }
}
