using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace WelveDor.Service
{
    /// <summary>
    /// Opens the desktop app (cleaner.exe beside the agent), or brings its window forward when it
    /// already runs. Failures are swallowed like the callers' own.
    /// </summary>
    public static class AppLauncher
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_RESTORE = 9;
        private const string MainAppName = "cleaner";

        public static void OpenMainApplication()
        {
            try
            {
                Process[] running = Process.GetProcessesByName(MainAppName);
                if (running.Length > 0)
                {
                    foreach (Process process in running)
                    {
                        IntPtr hwnd = process.MainWindowHandle;
                        if (hwnd != IntPtr.Zero)
                        {
                            ShowWindow(hwnd, SW_RESTORE);
                            SetForegroundWindow(hwnd);
                            break;
                        }
                    }
                    return;
                }

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string exePath = Path.Combine(baseDir, MainAppName + ".exe");
                if (File.Exists(exePath))
                {
                    Process.Start(new ProcessStartInfo(exePath)
                    {
                        UseShellExecute = true,
                        WorkingDirectory = baseDir
                    });
                }
            }
            catch { }
        }
    }
}
