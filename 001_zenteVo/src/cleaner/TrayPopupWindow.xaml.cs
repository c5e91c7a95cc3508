/*
 * Drives a small popup window in the bottom-right corner of the work area that fades its content
 * grid in and out with two storyboards. Show and hide requests stop whichever storyboard is
 * running before starting the other. The completion handlers of both storyboards set the window's
 * own opacity, so a stale animation cannot override a newer request. A pin toggle keeps the popup
 * open on mouse leave and close. Menu items either record a chosen action in the registry and
 * bring up the main window, open the activation dialog, or open portal pages in the default
 * browser.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using cleaner.Helpers;
using zenteVo;

namespace cleaner
{
    public partial class TrayPopupWindow : Window
    {
        /// <summary>
        /// Both storyboards are looked up by key in the constructor and stay null if the resource
        /// is absent. Every use checks for null.
        /// </summary>
        Storyboard gridFadeInStoryBoard = null;
        Storyboard gridFadeOutStoryBoard = null;
        /// <summary>
        /// Set to 1, 2 or 3 by the optimize, browser and registry items just before ShowMainWindow
        /// reads it. Its initial 0 makes ShowMainWindow write nothing.
        /// </summary>
        int clicktype;
        /// <summary>
        /// Win32 ShowWindow command that restores a minimized or maximized window to its normal
        /// size and position.
        /// </summary>
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public TrayPopupWindow()
        {
            InitializeComponent();

            SetWindowToBottomRightOfScreen();

            // "no" collapses the activation and purchase items and their borders, and "yes" shows
            // them. Any other value leaves the visibility declared in the markup.
            string Helpmenurequired = RegistryManager.GetString("ShowBuyNow", "no");
            if (Helpmenurequired == "no")
            {
                Activationclen.Visibility = Visibility.Collapsed;
                actvBrdrBtmTray.Visibility = Visibility.Collapsed;
                Purchesh.Visibility = Visibility.Collapsed;
                purchBrdrBtmTray.Visibility = Visibility.Collapsed;

            }
            else if (Helpmenurequired == "yes")
            {
                Activationclen.Visibility = Visibility.Visible;
                actvBrdrBtmTray.Visibility = Visibility.Visible;
                Purchesh.Visibility = Visibility.Visible;
                purchBrdrBtmTray.Visibility = Visibility.Visible;
            }

            // Window and grid both start fully transparent, so nothing is seen until ShowTrayPopup
            // runs.
            Opacity = 0;
            uiGridMain.Opacity = 0;
            gridFadeOutStoryBoard = (Storyboard)TryFindResource("gridFadeOutStoryBoard");

            if (gridFadeOutStoryBoard != null)
            {
                // When the fade-out finishes, the window itself also becomes transparent, not just
                // the grid.
                gridFadeOutStoryBoard.Completed += (s, e) => { Opacity = 0; };
            }

            //Get The Storyboard on load
            gridFadeInStoryBoard = (Storyboard)TryFindResource("gridFadeInStoryBoard");
            if (gridFadeInStoryBoard != null)
            {
                // When the fade-in finishes, the window is forced fully opaque.
                gridFadeInStoryBoard.Completed += (s, e) => { Opacity = 1; };
            }
        }

        /// <summary>
        /// Sets window Top and Left to bottom RIGHT of primary screen. Then, calculate offset.
        /// </summary>
        public void SetWindowToBottomRightOfScreen()
        {
            // Uses the work area's right and bottom edges, so the taskbar is excluded on any side;
            // with a 1920x1040 work area and 300x400 window, Left is 1610 and Top is 630.
            this.Left = SystemParameters.WorkArea.Right - this.Width - 10;
            // The 10-pixel margin is applied on both axes.
            this.Top = SystemParameters.WorkArea.Bottom - this.Height - 10;
        }

        public void ShowTrayPopup()
        {
            // Reset window to the bottom RIGHT again in case resolution changed after TrayPopup()
            SetWindowToBottomRightOfScreen();

            // Stops a running fade-out so its Completed handler cannot reset the window opacity to
            // 0 after the popup is shown.
            gridFadeOutStoryBoard?.Stop();

            // Ensure parent is always visible
            Opacity = 1;

            // Workaround to bring to topmost without setting Topmost=True and not actually
            // topmost. If set to topmost=True, window will always be topmost.
            this.Topmost = false;
            this.Topmost = true;
            // Gives the popup keyboard focus after it is raised above other windows.
            this.Activate();

            // If grid opacity is anywhere between above state, cancel current animation and reset opacity again
            if (uiGridMain.Opacity is > 0 and < 1)
                uiGridMain.Opacity = 1;

            // If grid is hidden, just start the storyboard
            else if (uiGridMain.Opacity == 0 && gridFadeInStoryBoard != null)
                gridFadeInStoryBoard.Begin();

            // uiGridMain.Opacity is already up at 1, messing around with _this window's Opacity above. Just reset it now.
            else
                uiGridMain.Opacity = 1;
        }

        public void HideTrayPopup()
        {
            // If Pin is checked, do nothing.
            if (PinButton.IsChecked == true)
                return;

            // Stops a running fade-in so its Completed handler cannot set the window back to
            // opacity 1 after hiding.
            gridFadeInStoryBoard?.Stop();

            // Animates only from the fully shown state. A partly faded grid or window is snapped
            // straight to transparent instead.
            if (uiGridMain.Opacity == 1 && Opacity == 1 && gridFadeOutStoryBoard != null)
                gridFadeOutStoryBoard.Begin();

            else
            {
                uiGridMain.Opacity = 0;
                Opacity = 0;
            }
        }

        private void uiWindowMainNotification_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering during a fade-out cancels it and restores full visibility of both the grid
            // and the window.
            gridFadeOutStoryBoard?.Stop();

            uiGridMain.Opacity = 1;
            Opacity = 1;
        }

        private void uiWindowMainNotification_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hides the popup on mouse leave unless the pin toggle is checked.
            HideTrayPopup();
        }

        /// <summary>
        /// Only swaps the pin icon. The checked state itself is what HideTrayPopup reads to decide
        /// whether to stay open.
        /// </summary>
        private void PinButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Safely get ToggleButton and its checked state
                var toggleButton = sender as System.Windows.Controls.Primitives.ToggleButton;
                if (toggleButton == null)
                {
                    return;
                }

                // Try to find the Image in the button's template
                var pinButtonImage = toggleButton.Template?.FindName("PinButtonBG", toggleButton) as System.Windows.Controls.Image;

                // If not found, try to find it directly in the window
                if (pinButtonImage == null)
                {
                    pinButtonImage = this.FindName("PinButtonBG") as System.Windows.Controls.Image;
                }

                if (pinButtonImage != null)
                {
                    // A null IsChecked, as in a three-state toggle, shows the unpinned icon.
                    // Errors from the lookup or image load are swallowed.
                    if (toggleButton.IsChecked == true)
                    {
                        pinButtonImage.Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/Images/Pinned.png"));
                    }
                    else
                    {
                        pinButtonImage.Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/Images/Un-Pinned.png"));
                    }
                }
            }
            catch
            {
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            HideTrayPopup();
        }

        private void optimize_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // The optimize, browser and registry items share this pattern: hide, record the action
            // number, then bring up the main window.
            HideTrayPopup();
            clicktype = 1;
            ShowMainWindow();
        }

        private void browserclen_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            HideTrayPopup();
            clicktype = 2;
            ShowMainWindow();
        }

        private void Regstryclen_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            HideTrayPopup();
            clicktype = 3;
            ShowMainWindow();
        }

        private void Activationclen_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                HideTrayPopup();
                // A "Trial" condition or a missing or empty value opens the activation dialog
                // modally. Any other value only shows an informational message.
                string version = RegistryManager.GetString("Condition", null);
                if (version == "Trial" || string.IsNullOrEmpty(version))
                {
                    var activation = new Activation();
                    activation.ShowDialog();
                }
                else
                {
                    MessageBox.Show(
                        "Your version is already activated.",
                        "Talvorix Speed Plus",
                        MessageBoxButton.OK,
                        MessageBoxImage.Information
                    );
                }
            }
            catch
            {
            }
        }

        private void About_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var aboutPath = "about";
                // Trailing slashes are trimmed so joining with "/" gives exactly one separator
                // before the path. The same base and join are used for the pricing and contact
                // pages.
                var baseUrl = "https://portal.example".TrimEnd('/');
                var aboutUrl = baseUrl + "/" + aboutPath;
                // UseShellExecute lets the shell hand the URL to the default browser. Failures are
                // swallowed.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(aboutUrl) { UseShellExecute = true });
            }
            catch { }
        }

        private void Purchesh_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var plan = "pricing";
                var baseUrl = "https://portal.example".TrimEnd('/');
                var planUrl = baseUrl + "/" + plan;
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(planUrl) { UseShellExecute = true });
            }
            catch { }
        }

        private void help_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var contactPath = "contact";
                var baseUrl = "https://portal.example".TrimEnd('/');
                var helpUrl = baseUrl + "/" + contactPath;
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(helpUrl) { UseShellExecute = true });
            }
            catch { }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is cancelled and the window is hidden instead, so the same instance stays
            // available for ShowTrayPopup.
            e.Cancel = true;
            Hide();
        }

        private void ShowMainWindow()
        {
            try
            {
                if (clicktype == 1)
                {
                    // Records the chosen action as "1", "2" or "3" in "Passingvalues" before the
                    // main window is shown.
                    RegistryManager.Set("Passingvalues", "1");
                }
                else if (clicktype == 2)
                {
                    RegistryManager.Set("Passingvalues", "2");
                }
                else if (clicktype == 3)
                {
                    RegistryManager.Set("Passingvalues", "3");
                }

                // Reuses the application's main window when it is a MainWindow. Otherwise it
                // creates one and registers it as the application's main window.
                var mainWindow = Application.Current?.MainWindow as MainWindow;
                if (mainWindow == null)
                {
                    mainWindow = new MainWindow();
                    Application.Current.MainWindow = mainWindow;
                }

                mainWindow.Show();
                // Setting Normal after Show un-minimizes a window that was minimized.
                mainWindow.WindowState = WindowState.Normal;
                mainWindow.Activate();

                var hwnd = new System.Windows.Interop.WindowInteropHelper(mainWindow).Handle;
                if (hwnd != IntPtr.Zero)
                {
                    // The Win32 restore and foreground calls repeat the WPF steps on the native
                    // handle. They are skipped when the handle is zero, and any exception here is
                    // swallowed.
                    ShowWindow(hwnd, SW_RESTORE);
                    SetForegroundWindow(hwnd);
                }
            }
            catch { }
        }
    }
}
