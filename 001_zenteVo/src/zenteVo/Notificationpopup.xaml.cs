using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace zenteVo
{
    public partial class Notificationpopup : Window
    {
        private System.Windows.Forms.Timer closeTimer;

        public Notificationpopup(string message)
        {
            this.InitializeComponent();

            // These values must equal the Width and Height set in the XAML. Otherwise the popup
            // will overhang the screen edge or leave a gap.
            double width = 410;
            double height = 180;

            // This anchors the popup to the bottom-right of the work area, wherever the taskbar
            // is. With 410 by 180, Left equals the work area's right edge minus 410.
            Left = SystemParameters.WorkArea.Right - width;
            Top = SystemParameters.WorkArea.Bottom - height;
            // A null message shows as empty text instead of throwing.
            mesage1.Text = message?.ToString() ?? "";

            // A WinForms timer ticks on the thread that created it, so Close runs on the UI
            // thread.
            closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Tick += (s, ev) => this.Close();
            Closed += (s, ev) => closeTimer.Dispose();
            // The interval is 4 seconds, which is 4000 ms.
            closeTimer.Interval = (int)TimeSpan.FromSeconds(4).TotalMilliseconds;
            closeTimer.Start();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        private void leftmenuclose_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Closing here happens before the timer fires. The popup then does not wait out the 4
            // seconds.
            this.Close();
        }
    }
}
