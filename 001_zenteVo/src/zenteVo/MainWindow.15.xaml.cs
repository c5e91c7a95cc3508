using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Text.Json;
using System.Collections.ObjectModel;
using System.Management.Automation;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Json;
using zenteVo.Customtool;
using Properties = cleaner.Properties;

namespace zenteVo
{
    public partial class MainWindow : Window
    {
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // The side menus, main panel and notice are collapsed before allwork runs, so the work
            // starts from a known layout.
            RightMenu.Visibility = Visibility.Collapsed;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            mainOpen.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            allwork();

        }
        /// <summary>
        /// One Mainwork instance is created per window and lives as long as the window does.
        /// </summary>
        Mainwork mainwork = new Mainwork();
        bool op = false;
        /// <summary>
        /// scanner and Browser tell the menu handlers whether a file scan or a browser scan is in
        /// progress, so its panel can be shown again after a page switch.
        /// </summary>
        bool scanner = false;
        bool Browser = false;
        private void optimize1_MouseEnter_1(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image1.Source = new BitmapImage(new Uri("/icons/traffic010.png", UriKind.Relative));
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void optimize1_MouseLeave_1(object sender, MouseEventArgs e)
        {

            var uiResource = FindResource("ColorfulGray");
            image1.Source = new BitmapImage(new Uri("/icons/traffic008.png", UriKind.Relative));
            optimize1.Background = (System.Windows.Media.Brush)uiResource;

        }

        private void optimize1_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // op is false only for the optimize page; the other four menu handlers set it to true.
            op = false;
            var uiResource = FindResource("optimizeblue");
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
            image1.Source = new BitmapImage(new Uri("/icons/traffic010.png", UriKind.Relative));
            // Only the selected item keeps the highlight colour and bold weight; the other four
            // items are reset to grey and medium below.
            dash4.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#4bb9fc");
            dash4.FontWeight = FontWeights.Bold;

            OneClickOptimize.Background = Brushes.Transparent;
            image11.Source = new BitmapImage(new Uri("/icons/traffic004.png", UriKind.Relative));
            dash41.Foreground = new SolidColorBrush(Colors.Gray);
            dash41.FontWeight = FontWeights.Medium;
            BrowserCleaner.Background = Brushes.Transparent;
            image12.Source = new BitmapImage(new Uri("/icons/traffic006.png", UriKind.Relative));
            dash42.Foreground = new SolidColorBrush(Colors.Gray);
            dash42.FontWeight = FontWeights.Medium;
            RegistryCleaner.Background = Brushes.Transparent;
            image13.Source = new BitmapImage(new Uri("/icons/traffic012.png", UriKind.Relative));
            dash43.Foreground = new SolidColorBrush(Colors.Gray);
            dash43.FontWeight = FontWeights.Medium;
            Protect.Background = Brushes.Transparent;
            image14.Source = new BitmapImage(new Uri("/icons/traffic014.png", UriKind.Relative));
            dash44.Foreground = new SolidColorBrush(Colors.Gray);
            dash44.FontWeight = FontWeights.Medium;

            var uiResource1 = FindResource("ColorfulGray");
            newGird.Background = (System.Windows.Media.Brush)uiResource1;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            onUpdate.Visibility = Visibility.Collapsed;
            // Option panels go back to their collapsed width of 40 and the side menu to width 0,
            // which matches the state reached through the side-menu storyboards.
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
            detailpanel.Visibility = Visibility.Hidden;
            block.Visibility = Visibility.Collapsed;
            NotiLink.Visibility = Visibility.Hidden;
            Gridoptmize.Visibility = Visibility.Collapsed;

            // A browser scan still running (its stop button is visible) gets its minimized message
            // and panel shown again, so leaving the page does not hide a live scan.
            if (Browser)
            {
                if (BrowserCleenStop.IsVisible)
                {
                    BrowserOptMess.Visibility = Visibility.Visible;
                    BrowserMinimize.Visibility = Visibility.Visible;
                    newGird5.Visibility = Visibility.Visible;
                }
            }
            // The same applies to a running file scan: if its stop button is visible, its message,
            // minimize control and panel are restored.
            if (scanner)
            {
                if (CleenStop.IsVisible)
                {
                    OptMess.Visibility = Visibility.Visible;
                    Minimize.Visibility = Visibility.Visible;
                    newGird.Visibility = Visibility.Visible;
                }
            }

        }

        private void OneClickOptimize_MouseEnter_2(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image11.Source = new BitmapImage(new Uri("/icons/traffic013.png", UriKind.Relative));
            OneClickOptimize.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void OneClickOptimize_MouseLeave_2(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image11.Source = new BitmapImage(new Uri("/icons/traffic005.png", UriKind.Relative));
            OneClickOptimize.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void OneClickOptimize_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // Selecting this page resets all five menu items to the unselected look, this one
            // included; its icon is set back to the normal image.
            op = true;
            var uiResource = FindResource("ColorfulGray");
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
            image1.Source = new BitmapImage(new Uri("/icons/traffic008.png", UriKind.Relative));
            dash4.Foreground = new SolidColorBrush(Colors.Gray);
            dash4.FontWeight = FontWeights.Medium;

            OneClickOptimize.Background = Brushes.Transparent;
            image11.Source = new BitmapImage(new Uri("/icons/traffic005.png", UriKind.Relative));
            dash41.Foreground = new SolidColorBrush(Colors.Gray);
            dash41.FontWeight = FontWeights.Medium;

            BrowserCleaner.Background = Brushes.Transparent;
            image12.Source = new BitmapImage(new Uri("/icons/traffic006.png", UriKind.Relative));
            dash42.Foreground = new SolidColorBrush(Colors.Gray);
            dash42.FontWeight = FontWeights.Medium;

            RegistryCleaner.Background = Brushes.Transparent;
            image13.Source = new BitmapImage(new Uri("/icons/traffic012.png", UriKind.Relative));
            dash43.Foreground = new SolidColorBrush(Colors.Gray);
            dash43.FontWeight = FontWeights.Medium;

            Protect.Background = Brushes.Transparent;
            image14.Source = new BitmapImage(new Uri("/icons/traffic014.png", UriKind.Relative));
            dash44.Foreground = new SolidColorBrush(Colors.Gray);
            dash44.FontWeight = FontWeights.Medium;

            var uiResource1 = FindResource("ColorfulGray");
            newGird.Background = (System.Windows.Media.Brush)uiResource1;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;

            onUpdate.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
            detailpanel.Visibility = Visibility.Hidden;
            block.Visibility = Visibility.Collapsed;
            NotiLink.Visibility = Visibility.Hidden;
            Gridoptmize.Visibility = Visibility.Collapsed;

            if (Browser)
            {
                if (BrowserCleenStop.IsVisible)
                {
                    BrowserOptMess.Visibility = Visibility.Visible;
                    BrowserMinimize.Visibility = Visibility.Visible;
                    newGird5.Visibility = Visibility.Visible;
                }
            }
            if (scanner)
            {
                if (CleenStop.IsVisible)
                {
                    OptMess.Visibility = Visibility.Visible;
                    Minimize.Visibility = Visibility.Visible;
                    newGird.Visibility = Visibility.Visible;
                }
            }
        }

        private void BrowserCleaner_MouseEnter_1(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image12.Source = new BitmapImage(new Uri("/icons/traffic007.png", UriKind.Relative));
            BrowserCleaner.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void BrowserCleaner_MouseLeave_1(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image12.Source = new BitmapImage(new Uri("/icons/traffic006.png", UriKind.Relative));
            BrowserCleaner.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void BrowserCleaner_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Every menu item is shown unselected here; only this item's icon changes to the hover
            // image.
            op = true;
            var uiResource = FindResource("ColorfulGray");
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
            image1.Source = new BitmapImage(new Uri("/icons/traffic008.png", UriKind.Relative));
            dash4.Foreground = new SolidColorBrush(Colors.Gray);
            dash4.FontWeight = FontWeights.Medium;

            OneClickOptimize.Background = Brushes.Transparent;
            image11.Source = new BitmapImage(new Uri("/icons/traffic005.png", UriKind.Relative));
            dash41.Foreground = new SolidColorBrush(Colors.Gray);
            dash41.FontWeight = FontWeights.Medium;

            BrowserCleaner.Background = Brushes.Transparent;
            image12.Source = new BitmapImage(new Uri("/icons/traffic007.png", UriKind.Relative));
            dash42.Foreground = new SolidColorBrush(Colors.Gray);
            dash42.FontWeight = FontWeights.Medium;

            RegistryCleaner.Background = Brushes.Transparent;
            image13.Source = new BitmapImage(new Uri("/icons/traffic012.png", UriKind.Relative));
            dash43.Foreground = new SolidColorBrush(Colors.Gray);
            dash43.FontWeight = FontWeights.Medium;

            Protect.Background = Brushes.Transparent;
            image14.Source = new BitmapImage(new Uri("/icons/traffic014.png", UriKind.Relative));
            dash44.Foreground = new SolidColorBrush(Colors.Gray);
            dash44.FontWeight = FontWeights.Medium;


            var uiResource1 = FindResource("ColorfulGray");
            newGird.Background = (System.Windows.Media.Brush)uiResource1;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            onUpdate.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
            detailpanel.Visibility = Visibility.Hidden;
            block.Visibility = Visibility.Collapsed;
            NotiLink.Visibility = Visibility.Hidden;
            Gridoptmize.Visibility = Visibility.Collapsed;

            if (Browser)
            {
                if (BrowserCleenStop.IsVisible)
                {
                    BrowserOptMess.Visibility = Visibility.Visible;
                    BrowserMinimize.Visibility = Visibility.Visible;
                    newGird5.Visibility = Visibility.Visible;
                }
            }
            if (scanner)
            {
                if (CleenStop.IsVisible)
                {
                    OptMess.Visibility = Visibility.Visible;
                    Minimize.Visibility = Visibility.Visible;
                    newGird.Visibility = Visibility.Visible;
                }
            }
        }
        private void RegistryCleaner_MouseEnter_1(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image13.Source = new BitmapImage(new Uri("/icons/traffic013.png", UriKind.Relative));
            RegistryCleaner.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void RegistryCleaner_MouseLeave_1(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image13.Source = new BitmapImage(new Uri("/icons/traffic012.png", UriKind.Relative));
            RegistryCleaner.Background = (System.Windows.Media.Brush)uiResource;
        }

        /// <summary>
        /// Like the other menu handlers, this resets all items, sets op to true and restores any
        /// running scan panels.
        /// </summary>
        private void RegistryCleaner_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            op = true;
            var uiResource = FindResource("ColorfulGray");
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
            image1.Source = new BitmapImage(new Uri("/icons/traffic008.png", UriKind.Relative));
            dash4.Foreground = new SolidColorBrush(Colors.Gray);
            dash4.FontWeight = FontWeights.Medium;

            OneClickOptimize.Background = Brushes.Transparent;
            image11.Source = new BitmapImage(new Uri("/icons/traffic005.png", UriKind.Relative));
            dash41.Foreground = new SolidColorBrush(Colors.Gray);
            dash41.FontWeight = FontWeights.Medium;

            BrowserCleaner.Background = Brushes.Transparent;
            image12.Source = new BitmapImage(new Uri("/icons/traffic006.png", UriKind.Relative));
            dash42.Foreground = new SolidColorBrush(Colors.Gray);
            dash42.FontWeight = FontWeights.Medium;

            RegistryCleaner.Background = Brushes.Transparent;
            image13.Source = new BitmapImage(new Uri("/icons/traffic013.png", UriKind.Relative));
            dash43.Foreground = new SolidColorBrush(Colors.Gray);
            dash43.FontWeight = FontWeights.Medium;

            Protect.Background = Brushes.Transparent;
            image14.Source = new BitmapImage(new Uri("/icons/traffic014.png", UriKind.Relative));
            dash44.Foreground = new SolidColorBrush(Colors.Gray);
            dash44.FontWeight = FontWeights.Medium;

            var uiResource1 = FindResource("ColorfulGray");
            newGird.Background = (System.Windows.Media.Brush)uiResource1;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            onUpdate.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
            detailpanel.Visibility = Visibility.Hidden;
            block.Visibility = Visibility.Collapsed;
            NotiLink.Visibility = Visibility.Hidden;
            Gridoptmize.Visibility = Visibility.Collapsed;

            if (Browser)
            {
                if (BrowserCleenStop.IsVisible)
                {
                    BrowserOptMess.Visibility = Visibility.Visible;
                    BrowserMinimize.Visibility = Visibility.Visible;
                    newGird5.Visibility = Visibility.Visible;
                }
            }
            if (scanner)
            {
                if (CleenStop.IsVisible)
                {
                    OptMess.Visibility = Visibility.Visible;
                    Minimize.Visibility = Visibility.Visible;
                    newGird.Visibility = Visibility.Visible;
                }
            }
        }
        private void Protect_MouseEnter_2(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image14.Source = new BitmapImage(new Uri("/icons/traffic015.png", UriKind.Relative));
            Protect.Background = (System.Windows.Media.Brush)uiResource;
        }

        private void Protect_MouseLeave_2(object sender, MouseEventArgs e)
        {
            var uiResource = FindResource("ColorfulGray");
            image14.Source = new BitmapImage(new Uri("/icons/traffic014.png", UriKind.Relative));
            Protect.Background = (System.Windows.Media.Brush)uiResource;
        }

        /// <summary>
        /// Like the other menu handlers, this resets all items, sets op to true and restores any
        /// running scan panels.
        /// </summary>
        private void Protect_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            op = true;
            var uiResource = FindResource("ColorfulGray");
            optimize1.Background = (System.Windows.Media.Brush)uiResource;
            image1.Source = new BitmapImage(new Uri("/icons/traffic008.png", UriKind.Relative));
            dash4.Foreground = new SolidColorBrush(Colors.Gray);
            dash4.FontWeight = FontWeights.Medium;

            OneClickOptimize.Background = Brushes.Transparent;
            image11.Source = new BitmapImage(new Uri("/icons/traffic005.png", UriKind.Relative));
            dash41.Foreground = new SolidColorBrush(Colors.Gray);
            dash41.FontWeight = FontWeights.Medium;

            BrowserCleaner.Background = Brushes.Transparent;
            image12.Source = new BitmapImage(new Uri("/icons/traffic006.png", UriKind.Relative));
            dash42.Foreground = new SolidColorBrush(Colors.Gray);
            dash42.FontWeight = FontWeights.Medium;

            RegistryCleaner.Background = Brushes.Transparent;
            image13.Source = new BitmapImage(new Uri("/icons/traffic012.png", UriKind.Relative));
            dash43.Foreground = new SolidColorBrush(Colors.Gray);
            dash43.FontWeight = FontWeights.Medium;

            Protect.Background = Brushes.Transparent;
            image14.Source = new BitmapImage(new Uri("/icons/traffic015.png", UriKind.Relative));
            dash44.Foreground = new SolidColorBrush(Colors.Gray);
            dash44.FontWeight = FontWeights.Medium;

            var uiResource1 = FindResource("ColorfulGray");
            newGird.Background = (System.Windows.Media.Brush)uiResource1;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            onUpdate.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
            detailpanel.Visibility = Visibility.Hidden;
            block.Visibility = Visibility.Collapsed;
            NotiLink.Visibility = Visibility.Hidden;
            Gridoptmize.Visibility = Visibility.Collapsed;

            if (Browser)
            {
                if (BrowserCleenStop.IsVisible)
                {
                    BrowserOptMess.Visibility = Visibility.Visible;
                    BrowserMinimize.Visibility = Visibility.Visible;
                    newGird5.Visibility = Visibility.Visible;
                }
            }
            if (scanner)
            {
                if (CleenStop.IsVisible)
                {
                    OptMess.Visibility = Visibility.Visible;
                    Minimize.Visibility = Visibility.Visible;
                    newGird.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Switches the power scheme, turns off the AC timeouts, then reports the wake-timer query
        /// in a dialog.
        /// </summary>
        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            // Each powercfg command runs in its own PowerShell instance, disposed by using before
            // the next one starts. The commands therefore run strictly in order, and each Invoke
            // blocks the UI thread until it returns.
            using (PowerShell ps = PowerShell.Create())
            {
                string activeprofile = "powercfg /s dae1b787-2370-4457-bc62-adceced3cae1";
                ps.AddScript(activeprofile);
                ps.Invoke();
            }
            //실행
            using (PowerShell ps = PowerShell.Create())
            {
                // With powercfg, a timeout of 0 means never. The standby, monitor and disk
                // timeouts are turned off for AC power only; battery settings stay as they were.
                string activeprofile = "powercfg /change -standby-timeout-ac 0";
                ps.AddScript(activeprofile);
                ps.Invoke();
            }
            using (PowerShell ps = PowerShell.Create())
            {
                string activeprofile = "powercfg /change -monitor-timeout-ac 0";
                ps.AddScript(activeprofile);
                ps.Invoke();
            }
            using (PowerShell ps = PowerShell.Create())
            {
                string activeprofile = "powercfg /change -disk-timeout-ac 0";
                ps.AddScript(activeprofile);
                ps.Invoke();
            }
            //고성능 프로필 활성화 됨
            using (PowerShell ps = PowerShell.Create())
            {
                string activeprofile = "powercfg /waketimers";
                ps.AddScript(activeprofile);
                Collection<PSObject> results = ps.Invoke();

                // Each output object is also written to the console.
                foreach (var obj in results)
                {
                    Console.WriteLine(obj.ToString());
                }

                // The first output line of the wake-timer query is shown, or "No Data" when the
                // command produced no output.
                var arr = new[] { "고성능", (results.Count == 0 ? "No Data" : results[0].ToString()) };
                frmmsg.ShowDialog("", arr, 350);
                // The button is hidden and disabled after one run so the plan commands are not
                // sent again, and the activated state is shown instead.
                Activate.Visibility = Visibility.Collapsed;
                activatedPlanStack.Visibility = Visibility.Visible;
                Activate.IsEnabled = false;
            } //command-line 값을 루프를 돌며 받아옴
        }

        // -------------------- 최적화 -----------------

        private void optimize_Click_1(object sender, RoutedEventArgs e)
        {
            if (cheTempFile11.IsChecked == true)
            {
                optiTemp();

            }
            if (cheCacheFile21.IsChecked == true)
            {
                optiCache();
            }
            if (cheSearchFile31.IsChecked == true)
            {

                // The search cleaner is the only one that takes an argument here, and it is given
                // an empty string.
                optiSearch("");
            }
            if (cheLogFile41.IsChecked == true)
            {
                optiLog();
            }
            if (chePrefetchFile51.IsChecked == true)
            {

                optiPrefetch();
            }
            if (cheRecentFile61.IsChecked == true)
            {
                optiReceint();
            }
            if (cheErrorFile71.IsChecked == true)
            {
                optiError();
            }
            if (cheThumbFile81.IsChecked == true)
            {
                optiThumbnail();
            }
        }

        private void cheTempFile_Checked_1(object sender, RoutedEventArgs e)
        {
            // The flag records the choice for later passes such as cancelfileopti, which resets
            // only the flagged rows. The row control is switched to its opposite look, since
            // checking calls @unchecked.
            Ischetemp = true;
            ui1.@unchecked();

        }

        private void cheTempFile_Unchecked_1(object sender, RoutedEventArgs e)
        {
            // Clearing the box clears the flag and calls checked1, the mirror of the Checked
            // handler.
            Ischetemp = false;
            ui1.checked1();

        }

        private void cheCacheFile2_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischecache = true;
            ui2.@unchecked();
        }

        private void cheCacheFile2_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischecache = false;
            ui2.checked1();
        }

        private void cheSearchFile3_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischesearch = true;
            ui3.@unchecked();
        }

        private void cheSearchFile3_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischesearch = false;
            ui3.checked1();
        }

        private void cheLogFile4_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischelog = true;
            ui4.@unchecked();
        }

        private void cheLogFile4_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischelog = false;
            ui4.checked1();
        }

        private void chePrefetchFile5_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischepreftch = true;
            ui5.@unchecked();
        }

        private void chePrefetchFile5_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischepreftch = false;
            ui5.checked1();
        }

        private void cheRecentFile6_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischerecent = true;
            ui6.@unchecked();
        }

        private void cheRecentFile6_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischerecent = false;
            ui6.checked1();
        }

        private void cheErrorFile7_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischeerror = true;
            ui7.@unchecked();
        }

        private void cheErrorFile7_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischeerror = false;
            ui7.checked1();
        }

        private void cheThumbFile8_Checked_1(object sender, RoutedEventArgs e)
        {
            Ischethumb = true;
            ui8.@unchecked();
        }

        private void cheThumbFile8_Unchecked_1(object sender, RoutedEventArgs e)
        {
            Ischethumb = false;
            ui8.checked1();
        }

        private void imgfirst_MouseEnter_1(object sender, MouseEventArgs e)
        {
            first.Background = new SolidColorBrush(Colors.White);
        }

        private void imgfirst_MouseLeave_1(object sender, MouseEventArgs e)
        {
            first.Background = new SolidColorBrush(Colors.Transparent);
        }



        // --------------- 메뉴 -------------------

        private void mainimg_MouseEnter_1(object sender, MouseEventArgs e)
        {
            Main.Background = new SolidColorBrush(Colors.White);
        }

        private void mainimg_MouseLeave_1(object sender, MouseEventArgs e)
        {
            Main.Background = new SolidColorBrush(Colors.Transparent);
        }

        private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {

            main.Visibility = Visibility.Visible;
            Protec.Visibility = Visibility.Collapsed;
            mainimg.Source = new BitmapImage(new Uri("/detail.png", UriKind.Relative));
            maintxt.Foreground = new SolidColorBrush(Colors.Black);
            maintxt.FontWeight = FontWeights.Bold;
            regimg.Source = new BitmapImage(new Uri("/detail_protect.png", UriKind.Relative));
            regtxt.Foreground = new SolidColorBrush(Colors.Gray);
            regtxt.FontWeight = FontWeights.Medium;

            detailpage.Visibility = Visibility.Visible;



        }

        private void regimg_MouseEnter_1(object sender, MouseEventArgs e)
        {
            Regis.Background = new SolidColorBrush(Colors.White);
        }

        private void regimg_MouseLeave_1(object sender, MouseEventArgs e)
        {
            Regis.Background = new SolidColorBrush(Colors.Transparent);
        }

        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            main.Visibility = Visibility.Collapsed;
            Protec.Visibility = Visibility.Visible;
            mainimg.Source = new BitmapImage(new Uri("/detail_system.png", UriKind.Relative));
            maintxt.Foreground = new SolidColorBrush(Colors.Gray);
            maintxt.FontWeight = FontWeights.Medium;
            regimg.Source = new BitmapImage(new Uri("/detail_protect1.png", UriKind.Relative));
            regtxt.Foreground = new SolidColorBrush(Colors.Black);
            regtxt.FontWeight = FontWeights.Bold;

            detailpage.Visibility = Visibility.Collapsed;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            main.Visibility = Visibility.Visible;
            Protec.Visibility = Visibility.Collapsed;
            mainimg.Source = new BitmapImage(new Uri("/detail.png", UriKind.Relative));
            maintxt.Foreground = new SolidColorBrush(Colors.Black);
            maintxt.FontWeight = FontWeights.Bold;
            regimg.Source = new BitmapImage(new Uri("/detail_protect.png", UriKind.Relative));
            regtxt.Foreground = new SolidColorBrush(Colors.Gray);
            regtxt.FontWeight = FontWeights.Medium;

            detailpage.Visibility = Visibility.Visible;
        }

        private void StackPanel_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            Window win = Window.GetWindow(this);
            // DragMove must be called while the left button is down; this handler is bound to a
            // button-down event.
            win.DragMove();
        }

        private void StackPanel_MouseMove_1(object sender, MouseEventArgs e)
        {
            // Only a held left button moves the window; plain hovering does nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The window is activated and restored to Normal first, because a maximized window
                // cannot be moved by setting Left and Top.
                base.Activate();
                this.WindowState = System.Windows.WindowState.Normal;
                System.Windows.Point mouse = PointToScreen(e.GetPosition(this));
                // The fixed offsets keep the cursor 45 px from the left edge and 20 px from the
                // top edge of the window, so the grab point stays put while dragging.
                this.Left = mouse.X - 45; // 창 이동
                this.Top = mouse.Y - 20;
            }
        }
        private void btnLinkShow_Click_1(object sender, RoutedEventArgs e)
        {
            // UseShellExecute is required to open a link with the default handler; without it, the
            // start fails.
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://helpdesk.example/support/?index_login_action=connect", UseShellExecute = true });
        }

        private void btnLeftMenuShow_Click_1(object sender, RoutedEventArgs e)
        {
            // Each time the menu opens, every checkbox is reloaded from saved settings, so unsaved
            // toggles from an earlier opening are dropped.
            Storyboard OpenMenu = (Storyboard)FindResource("OpenSidemenu");
            OpenMenu.Begin();
            ramUsage.IsChecked = Properties.Settings.Default.isRam;
            cpuUsage.IsChecked = Properties.Settings.Default.isCpu;
            internetSpeed.IsChecked = Properties.Settings.Default.isInternet;
            startup.IsChecked = Properties.Settings.Default.isStartup;
            warning.IsChecked = Properties.Settings.Default.isWarning;
            optimizescan.IsChecked = Properties.Settings.Default.isOptiFix;
            // Pay attention to the pairing here: optimizeFix reads isOptiScan, and optimizescan
            // above reads isOptiFix.
            optimizeFix.IsChecked = Properties.Settings.Default.isOptiScan;
            Browserscan.IsChecked = Properties.Settings.Default.isBrowserscan;
            Browserfix.IsChecked = Properties.Settings.Default.isBrowserfix;

            cheTempFile.IsChecked = Properties.Settings.Default.TempFile;
            cheCacheFile2.IsChecked = Properties.Settings.Default.cacheFile;
            cheSearchFile3.IsChecked = Properties.Settings.Default.SearchFile;
            cheLogFile4.IsChecked = Properties.Settings.Default.LogFile;
            chePrefetchFile5.IsChecked = Properties.Settings.Default.PrefetchFile;
            cheRecentFile6.IsChecked = Properties.Settings.Default.RecentFile;
            cheErrorFile7.IsChecked = Properties.Settings.Default.ErrorFile;
            cheThumbFile8.IsChecked = Properties.Settings.Default.ThumbFile;

            cheControlFile12.IsChecked = Properties.Settings.Default.ControlFile;
            cheLogFile16.IsChecked = Properties.Settings.Default.InstallerFile;
            cheLogFile17.IsChecked = Properties.Settings.Default.WindowsUpdateFile;
            cheLogFile18.IsChecked = Properties.Settings.Default.RamFile;
            cheLogFile181.IsChecked = Properties.Settings.Default.StartupFile;
            cheLogFile121.IsChecked = Properties.Settings.Default.OfficeFile;
            cheLogFile161.IsChecked = Properties.Settings.Default.UWPFile;
            cheLogFile171.IsChecked = Properties.Settings.Default.MSInstallerFile;
            cheLogFile1813.IsChecked = Properties.Settings.Default.UpdateFile;
            cheLogFile1811.IsChecked = Properties.Settings.Default.ApplicationFile;
        }

        // ------------- 메뉴 --------
        private void leftnoticlose_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            Storyboard CloseMenu = (Storyboard)FindResource("CloseSidemenu");
            CloseMenu.Begin();
        }



        private void Browsercleencancel_Click_1(object sender, RoutedEventArgs e)
        {
            Browsermessage.Visibility = Visibility.Collapsed;
            maincircles.Visibility = Visibility.Collapsed;
            BrowserSummarypanel.Visibility = Visibility.Collapsed;
            Browserscanpanel.Visibility = Visibility.Collapsed;
        }

        private void Browserclean_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens the default mail client with a preset support subject through the shell, then
            // hides the message.
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "mailto:support@helpdesk.example?subject=Help center Request&body=", UseShellExecute = true });
            Browsermessage.Visibility = Visibility.Collapsed;
        }

        private void optimizeCancel_Click_2(object sender, RoutedEventArgs e)
        {
            optimizemessage.Visibility = Visibility.Collapsed;
        }

        private void optimizeback_Click_2(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "mailto:support@helpdesk.example?subject=Help center Request&body=", UseShellExecute = true });
            optimizemessage.Visibility = Visibility.Collapsed;
        }

        private void BrowserBack_Click_3(object sender, RoutedEventArgs e)
        {
            Browserbackmessage.Visibility = Visibility.Collapsed;
        }

        private void BrowserBack_Click_2(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "mailto:support@helpdesk.example?subject=Help center Request&body=", UseShellExecute = true });
            Browserbackmessage.Visibility = Visibility.Collapsed;
        }

        private void execloceCancel_Click_1(object sender, RoutedEventArgs e)
        {
            Execlosemessage.Visibility = Visibility.Collapsed;
        }

        private void execloseback_Click_1(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "mailto:support@helpdesk.example?subject=Help center Request&body=", UseShellExecute = true });
            Execlosemessage.Visibility = Visibility.Collapsed;
        }

        private void scanonAllCancel_Click_1(object sender, RoutedEventArgs e)
        {
            ScanonAllmessage.Visibility = Visibility.Collapsed;
            // All eight category skips and the scan stop are run in turn so the whole scan ends in
            // one step. Each handler ignores sender and e, so nulls are passed.
            stopskip_Click_1(null, null);
            Cacheskip_Click_1(null, null);
            Searchskip_Click_1(null, null);
            logskip_Click_1(null, null);
            Prefetchskip_Click_1(null, null);
            Recentskip_Click_1(null, null);
            Errorskip_Click_1(null, null);
            Thumbnailskip_Click_1(null, null);
            Stopsub_Click_1(null, null);
            // The process check runs last so it sees the state left after every skip has been
            // applied.
            Processcheck();


        }


        private void BrowseronAllCancel_Click_1(object sender, RoutedEventArgs e)
        {
            Processcheck();
            BrowseronAllpanel.Visibility = Visibility.Collapsed;
        }

        private void scanonAllStop_Click_1(object sender, RoutedEventArgs e)
        {

            // The full reset runs before the process check so the check sees a cleared main scan.
            mainReset();
            Processcheck();
            ScanonAllmessage.Visibility = Visibility.Collapsed;
        }

        private void BrowseronAllStop_Click_1(object sender, RoutedEventArgs e)
        {


            // Browser state is reset first, then processes are checked, then the confirmation
            // panel is hidden.
            BrowserReset();

            Processcheck();
            BrowseronAllpanel.Visibility = Visibility.Collapsed;
        }

        // ------------ 결과 -------------
        #region mainop
        private void Finish_Click_1(object sender, RoutedEventArgs e)
        {
            finishreset();
        }



        private void Fix_Click_1(object sender, RoutedEventArgs e)
        {
            // The fix results are computed before the panel switches to the "used" view.
            fixresult();
            first.Visibility = Visibility.Collapsed;
            rowtop.Visibility = Visibility.Collapsed;
            optimizeundo.Visibility = Visibility.Visible;
            used.Visibility = Visibility.Visible;
            notused.Visibility = Visibility.Collapsed;
            titletxt.Text = "Optimization Used";
        }

        private void Back_Click_1(object sender, RoutedEventArgs e)
        {
            resultreset();

        }

        private void btnbackPanel_Click_1(object sender, RoutedEventArgs e)
        {
            first.Visibility = Visibility.Collapsed;
            rowtop.Visibility = Visibility.Collapsed;
            optimizeundo.Visibility = Visibility.Visible;
            used.Visibility = Visibility.Visible;
            notused.Visibility = Visibility.Collapsed;
            mainop.Visibility = Visibility.Collapsed;
            Browserscan.IsEnabled = true;
            detailpage.Visibility = Visibility.Collapsed;

            backpanel.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;

            // After returning, one message reports a cleaning error, naming ErrorFolderName, if
            // any error was counted.
            if (Errorcount > 0)
            {
                MessageBox.Show("Clenaer encountered an error while cleaning the " + ErrorFolderName);
            }

        }



        private void cancelfileopti_Click_1(object sender, RoutedEventArgs e)
        {
            // Only categories flagged as chosen have their row put into the finished state, with
            // the count "N/A" and zero sizes.
            if (Ischetemp)
            {
                tempok.Visibility = Visibility.Visible;
                tempCircleload.Visibility = Visibility.Collapsed;
                tempproductnum.Visibility = Visibility.Visible;
                Tasktxt.Text = "observing...";
                tempfilecount.Content = "N/A";
                temptotmb.Text = "0";
                temptotclen.Text = "0";
                temptotfile.Visibility = Visibility.Collapsed;
                imgtemp.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                tempSkip.Visibility = Visibility.Visible;
                tempSkip.IsEnabled = false;
                tempstatus.Visibility = Visibility.Visible;
                Resulttemp.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischecache)
            {
                cacheok.Visibility = Visibility.Visible;
                CacheCircleload.Visibility = Visibility.Collapsed;
                cacheproductnum.Visibility = Visibility.Visible;
                CacheTasktxt.Text = "observing....";
                Cachefilecount.Content = "N/A";
                Cachetotmb.Text = "0";
                Cachetotclen.Text = "0";
                Cachetotfile.Visibility = Visibility.Collapsed;
                imgCache.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                CacheSkip.Visibility = Visibility.Visible;
                CacheSkip.IsEnabled = false;
                Cachestatus.Visibility = Visibility.Visible;
                Resultcache.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischesearch)
            {
                Searchok.Visibility = Visibility.Visible;
                SearchCircleload.Visibility = Visibility.Collapsed;
                Searchproductnum.Visibility = Visibility.Visible;
                SearchTasktxt.Text = "observing....";
                Searchfilecount.Content = "N/A";
                Searchtotmb.Text = "0";
                Searchtotclen.Text = "0";
                Searchtotfile.Visibility = Visibility.Collapsed;
                imgUndo.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                SearchSkip.Visibility = Visibility.Visible;
                SearchSkip.IsEnabled = false;
                Searchstatus.Visibility = Visibility.Visible;
                Resultsearch.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            if (Ischelog)
            {
                Logok.Visibility = Visibility.Visible;
                LogCircleload.Visibility = Visibility.Collapsed;
                Logproductnum.Visibility = Visibility.Visible;
                LogTasktxt.Text = "observing....";
                Logfilecount.Content = "N/A";
                Logtotmb.Text = "0";
                Logtotclen.Text = "0";
                Logtotfile.Visibility = Visibility.Collapsed;
                imgLog.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                LogSkip.Visibility = Visibility.Visible;
                LogSkip.IsEnabled = false;
                Logstatus.Visibility = Visibility.Visible;
                Resultlog.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            if (Ischepreftch)
            {

                Prefetchok.Visibility = Visibility.Visible;
                PrefetchCircleload.Visibility = Visibility.Collapsed;
                Prefetchproductnum.Visibility = Visibility.Visible;
                PrefetchTasktxt.Text = "observing....";
                Prefetchfilecount.Content = "N/A";
                Prefetchtotmb.Text = "0";
                Prefetchtotclen.Text = "0";
                Prefetchtotfile.Visibility = Visibility.Collapsed;
                imgPrefetch.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                PrefetchSkip.Visibility = Visibility.Visible;
                PrefetchSkip.IsEnabled = false;
                Prefetchstatus.Visibility = Visibility.Visible;
                Resultprefetch.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischerecent)
            {
                Recentok.Visibility = Visibility.Visible;
                RecentCircleload.Visibility = Visibility.Collapsed;
                Recentproductnum.Visibility = Visibility.Visible;
                RecentTasktxt.Text = "observing....";
                Recentfilecount.Content = "N/A";
                Recenttotmb.Text = "0";
                Recenttotclen.Text = "0";
                Recenttotfile.Visibility = Visibility.Collapsed;
                imgOffice.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                RecentSkip.Visibility = Visibility.Visible;
                RecentSkip.IsEnabled = false;
                Recentstatus.Visibility = Visibility.Visible;
                Resultrecent.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischeerror)
            {
                Errorok.Visibility = Visibility.Visible;
                ErrorCircleload.Visibility = Visibility.Collapsed;
                Errorproductnum.Visibility = Visibility.Visible;
                ErrorTasktxt.Text = "observing....";
                Errorfilecount.Content = "N/A";
                Errortotmb.Text = "0";
                Errortotclen.Text = "0";
                Errortotfile.Visibility = Visibility.Collapsed;
                imgStore.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                ErrorSkip.Visibility = Visibility.Visible;
                ErrorSkip.IsEnabled = false;
                Errorstatus.Visibility = Visibility.Visible;
                Resulterror.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Ischethumb)
            {
                Thumbnailok.Visibility = Visibility.Visible;
                ThumbnailCircleload.Visibility = Visibility.Collapsed;
                Thumbnailproductnum.Visibility = Visibility.Visible;
                ThumbnailTasktxt.Text = "observing....";
                Thumbnailfilecount.Content = "N/A";
                Thumbnailtotmb.Text = "0";
                Thumbnailtotclen.Text = "0";
                Thumbnailtotfile.Visibility = Visibility.Collapsed;
                imgSetup.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                ThumbnailSkip.Visibility = Visibility.Visible;
                ThumbnailSkip.IsEnabled = false;
                Thumbnailstatus.Visibility = Visibility.Visible;
                Resultthumb.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

            // After a cancel, the optimize button is enabled again and every category box is
            // checked once more, so the next run starts from the full set.
            optimize.IsEnabled = true;
            cheTempFile11.IsChecked = true;
            cheCacheFile21.IsChecked = true;
            cheSearchFile31.IsChecked = true;
            cheLogFile41.IsChecked = true;
            chePrefetchFile51.IsChecked = true;
            cheRecentFile61.IsChecked = true;
            cheErrorFile71.IsChecked = true;
            cheThumbFile81.IsChecked = true;
            cheControlFile12.IsChecked = true;
            cheLogFile16.IsChecked = true;
            cheLogFile17.IsChecked = true;
            cheLogFile18.IsChecked = true;
            cheLogFile181.IsChecked = true;
            cheLogFile121.IsChecked = true;
            cheLogFile161.IsChecked = true;
            cheLogFile171.IsChecked = true;
            cheLogFile1813.IsChecked = true;

        }
        #endregion
        #region Browser
        bool ischrome = false;
        bool isEdge = false;
        bool isfox = false;
        bool isopera = false;

        private void Chromeskip_Click_1(object sender, RoutedEventArgs e)
        {
            // The flag makes a later stop-all treat this browser as finished. Its counters stay
            // visible, and only the in-progress total is hidden.
            ischrome = true;
            Chromestatus.Visibility = Visibility.Visible;
            ChromeCircleload.Visibility = Visibility.Collapsed;
            ChromeSkip.Visibility = Visibility.Visible;
            ChromeSkip.IsEnabled = false;
            Chromeok.Visibility = Visibility.Visible;
            limg.Source = new BitmapImage(new Uri("icons/traffic-lan.png", UriKind.Relative));
            Chromeok.Visibility = Visibility.Visible;
            Resultchrome.Text = "Finish";
            Browserstatus.Visibility = Visibility.Visible;

            Chromefilecount.Visibility = Visibility.Visible;
            Chrometotmb.Visibility = Visibility.Visible;
            Chrometotclen.Visibility = Visibility.Visible;
            Chrometotfile.Visibility = Visibility.Collapsed;

        }

        private void stopbuttoninternet_Click_1(object sender, RoutedEventArgs e)
        {
            isEdge = true;
            internetstatus.Visibility = Visibility.Visible;
            internetCircleload.Visibility = Visibility.Collapsed;
            internetSkip.Visibility = Visibility.Visible;
            internetSkip.IsEnabled = false;
            internetok.Visibility = Visibility.Visible;
            edgeimg.Source = new BitmapImage(new Uri("icons/traffic-edge.png", UriKind.Relative));
            internetok.Visibility = Visibility.Visible;
            Resultinternet.Text = "Finish";
            Browserstatus.Visibility = Visibility.Visible;

            internetfilecount.Visibility = Visibility.Visible;
            internettotmb.Visibility = Visibility.Visible;
            internettotclen.Visibility = Visibility.Visible;
            internettotfile.Visibility = Visibility.Collapsed;
        }

        private void stopbuttonMozilla_Click_1(object sender, RoutedEventArgs e)
        {
            isfox = true;
            Firefoxstatus.Visibility = Visibility.Visible;
            FirefoxCircleload.Visibility = Visibility.Collapsed;
            FirefoxSkip.Visibility = Visibility.Visible;
            FirefoxSkip.IsEnabled = false;
            Firefoxok.Visibility = Visibility.Visible;
            firefoximg.Source = new BitmapImage(new Uri("icons/traffic-fox.png", UriKind.Relative));
            Firefoxok.Visibility = Visibility.Visible;
            Resultfirefox.Text = "Finish";
            Browserstatus.Visibility = Visibility.Visible;

            Firefoxfilecount.Visibility = Visibility.Visible;
            Firefoxtotmb.Visibility = Visibility.Visible;
            Firefoxtotclen.Visibility = Visibility.Visible;
            Firefoxtotfile.Visibility = Visibility.Collapsed;
        }

        private void stopbuttonopera_Click_1(object sender, RoutedEventArgs e)
        {
            isopera = true;
            Operastatus.Visibility = Visibility.Visible;
            OperaCircleload.Visibility = Visibility.Collapsed;
            OperaSkip.Visibility = Visibility.Visible;
            OperaSkip.IsEnabled = false;
            Operaok.Visibility = Visibility.Visible;
            Operaimg.Source = new BitmapImage(new Uri("icons/traffic-opera.png", UriKind.Relative));
            Operaok.Visibility = Visibility.Visible;
            Resultopera.Text = "Finish";
            Browserstatus.Visibility = Visibility.Visible;

            Operafilecount.Visibility = Visibility.Visible;
            Operatotmb.Visibility = Visibility.Visible;
            Operatotclen.Visibility = Visibility.Visible;
            Operatotfile.Visibility = Visibility.Collapsed;
        }

        private void BrowserCleenStop_Click_1(object sender, RoutedEventArgs e)
        {

            // Each browser stopped by its skip button is put into the finished state. The shared
            // stop button and summary are hidden if at least one browser was skipped.
            if (ischrome)
            {
                Chromeok.Visibility = Visibility.Visible;
                ChromeCircleload.Visibility = Visibility.Collapsed;
                limg.Source = new BitmapImage(new Uri("icons/traffic-lan.png", UriKind.Relative));
                Chromeok.Visibility = Visibility.Visible;
                Resultchrome.Text = "Finish";
                Browserstatus.Visibility = Visibility.Visible;
                Chromestatus.Visibility = Visibility.Visible;
                ChromeSkip.Visibility = Visibility.Visible;
                ChromeSkip.IsEnabled = false;
                Chrometotfile.Visibility = Visibility.Collapsed;
                refreshstatusbrowser.Visibility = Visibility.Visible;
                BrowserCleenStop.Visibility = Visibility.Collapsed;
                BrowserSummarypanel.Visibility = Visibility.Collapsed;
            }
            if (isEdge)
            {
                internetok.Visibility = Visibility.Visible;
                internetCircleload.Visibility = Visibility.Collapsed;
                edgeimg.Source = new BitmapImage(new Uri("icons/traffic-edge.png", UriKind.Relative));
                internetok.Visibility = Visibility.Visible;
                Resultinternet.Text = "Finish";
                Browserstatus.Visibility = Visibility.Visible;
                internetstatus.Visibility = Visibility.Visible;
                internetSkip.Visibility = Visibility.Visible;
                internetSkip.IsEnabled = false;
                internettotfile.Visibility = Visibility.Collapsed;
                refreshstatusbrowser.Visibility = Visibility.Visible;
                BrowserCleenStop.Visibility = Visibility.Collapsed;
                BrowserSummarypanel.Visibility = Visibility.Collapsed;
            }
            if (isfox)
            {

                Firefoxok.Visibility = Visibility.Visible;
                FirefoxCircleload.Visibility = Visibility.Collapsed;
                firefoximg.Source = new BitmapImage(new Uri("icons/traffic-fox.png", UriKind.Relative));
                Firefoxok.Visibility = Visibility.Visible;
                Resultfirefox.Text = "Finish";
                Browserstatus.Visibility = Visibility.Visible;
                Firefoxstatus.Visibility = Visibility.Visible;
                FirefoxSkip.Visibility = Visibility.Visible;
                FirefoxSkip.IsEnabled = false;
                Firefoxtotfile.Visibility = Visibility.Collapsed;
                refreshstatusbrowser.Visibility = Visibility.Visible;
                BrowserCleenStop.Visibility = Visibility.Collapsed;
                BrowserSummarypanel.Visibility = Visibility.Collapsed;
            }
            if (isopera)
            {
                Operaok.Visibility = Visibility.Visible;
                OperaCircleload.Visibility = Visibility.Collapsed;
                Operaimg.Source = new BitmapImage(new Uri("icons/traffic-opera.png", UriKind.Relative));
                Operaok.Visibility = Visibility.Visible;
                Resultopera.Text = "Finish";
                Browserstatus.Visibility = Visibility.Visible;
                Operastatus.Visibility = Visibility.Visible;
                OperaSkip.Visibility = Visibility.Visible;
                OperaSkip.IsEnabled = false;
                Operatotfile.Visibility = Visibility.Collapsed;
                refreshstatusbrowser.Visibility = Visibility.Visible;
                BrowserCleenStop.Visibility = Visibility.Collapsed;
                BrowserSummarypanel.Visibility = Visibility.Collapsed;
            }


        }
        #endregion
        #region cleen page function        
        private void CleenStop_Click_1(object sender, RoutedEventArgs e)
        {
            // Clearing scanner stops the menu handlers from restoring the file-scan panel. The
            // current process id is passed to window.ActiveProcess before the panel is hidden.
            scanner = false;
            window.ActiveProcess(Process.GetCurrentProcess().Id);
            boolok = false;

            OptMess.Visibility = Visibility.Collapsed;
            Minimize.Visibility = Visibility.Collapsed;
            CleenPanel.Visibility = Visibility.Collapsed;
            // The right margin is restored once the scan panel is gone.
            mainopcornereditbt.Margin = new Thickness(0, 0, 50, 0);
            newGird.Visibility = Visibility.Collapsed;





        }

        private void stop_Click_1(object sender, RoutedEventArgs e)
        {
            scanStop();
        }

        private void stopskip_Click_1(object sender, RoutedEventArgs e)
        {
            tempSkip.IsEnabled = false;
            tempSkip.Visibility = Visibility.Visible;
            tempcheckFileC.Visibility = Visibility.Collapsed;
            tempok.Visibility = Visibility.Visible;
            tempstatus.Visibility = Visibility.Visible;
            tempCircleload.Visibility = Visibility.Collapsed;
            Resulttemp.Text = "Finish";

            tempproductnum.Visibility = Visibility.Visible;
            temptotfile.Visibility = Visibility.Collapsed;
            imgtemp.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The flag is false while this category has not finished. Only then are its file
            // counter, its size and the head entry of its list dropped, and the worker processes
            // ended. A finished category keeps its results when skipped.
            if (boolok == false)
            {
                FilecheckCount22 = 0;
                tmpSize = 0;
                // FirstOrDefault gives the default element when the list is empty, so Remove is
                // still called then but only the head entry, if any, is taken out.
                Listtempview.Remove(Listtempview.FirstOrDefault()); ;

                // Every running process with this name is ended, not only the one tied to this
                // category. Skipping one category therefore also stops work started for the
                // others.
                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    // Close runs after Kill so the Process handle is released for each matched
                    // process.
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void Cacheskip_Click_1(object sender, RoutedEventArgs e)
        {
            CacheSkip.IsEnabled = false;
            CacheSkip.Visibility = Visibility.Visible;
            cachecheckFileC.Visibility = Visibility.Collapsed;
            Cacheok.Visibility = Visibility.Visible;
            Cachestatus.Visibility = Visibility.Visible;
            CacheCircleload.Visibility = Visibility.Collapsed;
            Resultcache.Text = "Finish";

            cacheproductnum.Visibility = Visibility.Visible;
            Cachetotfile.Visibility = Visibility.Collapsed;
            imgCache.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The cache category follows the same rule as the temp skip: only an unfinished scan
            // has its counters, list head and worker processes cleared.
            if (cacheboolok == false)
            {
                CacheFilecheckCount22 = 0;
                CachetmpSize = 0;
                Listcacheview.Remove(Listcacheview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void Searchskip_Click_1(object sender, RoutedEventArgs e)
        {
            SearchSkip.IsEnabled = false;
            SearchSkip.Visibility = Visibility.Visible;
            searchcheckFileC.Visibility = Visibility.Collapsed;
            Searchok.Visibility = Visibility.Visible;
            Searchstatus.Visibility = Visibility.Visible;
            SearchCircleload.Visibility = Visibility.Collapsed;
            Resultsearch.Text = "Finish";

            Searchproductnum.Visibility = Visibility.Visible;
            Searchtotfile.Visibility = Visibility.Collapsed;
            imgUndo.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The search category follows the same rule as the temp skip: its state is cleared
            // only while the scan is unfinished.
            if (searchboolok == false)
            {
                SearchFilecheckCount22 = 0;
                SearchtmpSize = 0;
                Listsearchview.Remove(Listsearchview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void logskip_Click_1(object sender, RoutedEventArgs e)
        {
            LogSkip.IsEnabled = false;
            LogSkip.Visibility = Visibility.Visible;
            logcheckFileC.Visibility = Visibility.Collapsed;
            Logok.Visibility = Visibility.Visible;
            Logstatus.Visibility = Visibility.Visible;
            LogCircleload.Visibility = Visibility.Collapsed;
            Resultlog.Text = "Finish";

            Logproductnum.Visibility = Visibility.Visible;
            Logtotfile.Visibility = Visibility.Collapsed;
            imgLog.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The log category follows the same rule as the temp skip: its state is cleared only
            // while the scan is unfinished.
            if (logboolok == false)
            {
                LogFilecheckCount22 = 0;
                LogtmpSize = 0;
                Listlogview.Remove(Listlogview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }
        }

        private void Prefetchskip_Click_1(object sender, RoutedEventArgs e)
        {
            PrefetchSkip.IsEnabled = false;
            PrefetchSkip.Visibility = Visibility.Visible;
            prefetchcheckFileC.Visibility = Visibility.Collapsed;
            Prefetchok.Visibility = Visibility.Visible;
            Prefetchstatus.Visibility = Visibility.Visible;
            PrefetchCircleload.Visibility = Visibility.Collapsed;
            Resultprefetch.Text = "Finish";

            Prefetchproductnum.Visibility = Visibility.Visible;
            Prefetchtotfile.Visibility = Visibility.Collapsed;
            imgPrefetch.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The prefetch category follows the same rule as the temp skip: its state is cleared
            // only while the scan is unfinished.
            if (prefetchboolok == false)
            {
                PrefetchFilecheckCount22 = 0;
                PrefetchtmpSize = 0;
                Listprefetchview.Remove(Listprefetchview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void Recentskip_Click_1(object sender, RoutedEventArgs e)
        {
            RecentSkip.IsEnabled = false;
            RecentSkip.Visibility = Visibility.Visible;
            recentcheckFileC.Visibility = Visibility.Collapsed;
            Recentok.Visibility = Visibility.Visible;
            Recentstatus.Visibility = Visibility.Visible;
            RecentCircleload.Visibility = Visibility.Collapsed;
            Resultrecent.Text = "Finish";

            Recentproductnum.Visibility = Visibility.Visible;
            Recenttotfile.Visibility = Visibility.Collapsed;
            imgOffice.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The recent category follows the same rule as the temp skip: its state is cleared
            // only while the scan is unfinished.
            if (recentboolok == false)
            {
                RecentFilecheckCount22 = 0;
                RecentoffeSize = 0;
                Listrecentview.Remove(Listrecentview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void Errorskip_Click_1(object sender, RoutedEventArgs e)
        {
            ErrorSkip.IsEnabled = false;
            ErrorSkip.Visibility = Visibility.Visible;
            errorcheckFileC.Visibility = Visibility.Collapsed;
            Errorok.Visibility = Visibility.Visible;
            Errorstatus.Visibility = Visibility.Visible;
            ErrorCircleload.Visibility = Visibility.Collapsed;
            Resulterror.Text = "Finish";

            Errorproductnum.Visibility = Visibility.Visible;
            Errortotfile.Visibility = Visibility.Collapsed;
            imgStore.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The error-report category follows the same rule as the temp skip: its state is
            // cleared only while the scan is unfinished.
            if (errorboolok == false)
            {
                ErrorFilecheckCount22 = 0;
                ErrorstoreSize = 0;
                Listerrorview.Remove(Listerrorview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void Thumbnailskip_Click_1(object sender, RoutedEventArgs e)
        {
            ThumbnailSkip.IsEnabled = false;
            ThumbnailSkip.Visibility = Visibility.Visible;
            thumbnailcheckFileC.Visibility = Visibility.Collapsed;
            Thumbnailok.Visibility = Visibility.Visible;
            Thumbnailstatus.Visibility = Visibility.Visible;
            ThumbnailCircleload.Visibility = Visibility.Collapsed;
            Resultthumb.Text = "Finish";

            Thumbnailproductnum.Visibility = Visibility.Visible;
            Thumbnailtotfile.Visibility = Visibility.Collapsed;
            imgSetup.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
            refreshstatus.Visibility = Visibility.Visible;
            // The thumbnail category follows the same rule as the temp skip: its state is cleared
            // only while the scan is unfinished.
            if (thumbnailboolok == false)
            {
                ThumbnailFilecheckCount22 = 0;
                ThumbnailthumbSize = 0;
                Listthumbnailview.Remove(Listthumbnailview.FirstOrDefault()); ;

                foreach (var p in Processe(new string[] { "Scanner" }))
                {
                    p.Kill();
                    p.Close();
                }
            }

        }

        private void stopAll_Click_1(object sender, RoutedEventArgs e)
        {
            // The per-category maximums are zeroed before the skip handlers run, so every progress
            // value is reset before each row is marked finished.
            Tempmax = 0;
            Cachemax = 0;
            Searchmax = 0;
            Logmax = 0;
            Prefetchmax = 0;
            Recentmax = 0;
            Errormax = 0;
            Thumbnailmax = 0;
            // The stop runs first, then every category skip, then the browser stop. This lets one
            // button end both the file scan and the browser scan. The handlers ignore their
            // arguments, so passing nulls is allowed.
            Stopsub_Click_1(null, null);
            stopskip_Click_1(null, null);
            Cacheskip_Click_1(null, null);
            Searchskip_Click_1(null, null);
            logskip_Click_1(null, null);
            Prefetchskip_Click_1(null, null);
            Recentskip_Click_1(null, null);
            Errorskip_Click_1(null, null);
            Thumbnailskip_Click_1(null, null);
            BrowserCleenStop_Click_1(null, null);


        }
        private void btn_Click(object sender, RoutedEventArgs e)
        {
        }


        private void uc_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc4_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc5_Click(object sender, RoutedEventArgs e)
        {
        }

        private void uc6_Click(object sender, RoutedEventArgs e)
        {
        }

        private void pro2_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region cleen result Back


        private void Browsertotmb()
        {
            // The size shown is the sum of the four per-browser counters. BrowserReset zeroes them
            // before calling this, so a reset run adds 0 to globalClenfileSzie.
            var tot = Chrometotclean + internettotclean + Firefoxtotclean + Operatotclean;
            if (tot < 1024)
            {
                txtstatus.Text = tot.ToString("F2") + " KB";
                txtmb.Text = "KB";
                // A fresh NumberFormatInfo uses invariant-style formatting, so the floored number
                // is written without culture-specific group separators before it is passed on.
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                // Sizes are summed in kilobytes, so below 1024 the total is shown as KB unchanged.
                // Example: 512.4 shows "512.40 KB" and 512 is added to the running total.
                globalClenfileSzie = GetRealFileCount(Math.Floor(tot).ToString(numberFormatInfo)) + Math.Floor(globalClenfileSzie);

            }
            if (tot >= 1024 && tot < 1048576)
            {

                // The total is rescaled in place, so the later range checks test the reduced value
                // and no second branch fires. Example: 2048 KB becomes 2, shows "2.00 MB", and the
                // GB check fails on 2.
                tot = tot / 1024;

                txtstatus.Text = tot.ToString("F2") + " MB";
                txtmb.Text = "MB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();

                globalClenfileSzie = GetRealFileCount(Math.Floor(tot).ToString(numberFormatInfo)) + Math.Floor(globalClenfileSzie);


            }
            if (tot >= 1048576 && tot < 1073741824)
            {
                // Two divisions turn kilobytes into gigabytes. Example: 1572864 KB gives 1.5 and
                // shows "1.5". The "#.##" format drops trailing zeros and adds no unit suffix; the
                // unit appears only in txtmb.
                tot = tot / 1024 / 1024;
                txtstatus.Text = tot.ToString("#.##");
                txtmb.Text = "GB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                globalClenfileSzie = GetRealFileCount(Math.Floor(tot).ToString(numberFormatInfo)) + Math.Floor(globalClenfileSzie);
            }
            if (tot >= 1073741824)
            {
                // Three divisions turn kilobytes into terabytes. Example: 2147483648 KB gives 2
                // and shows "2". With "#.##", a value below 1 would print no leading zero.
                tot = tot / 1024 / 1024 / 1024;
                txtstatus.Text = tot.ToString("#.##");
                txtmb.Text = "TB";
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                globalClenfileSzie = GetRealFileCount(Math.Floor(tot).ToString(numberFormatInfo)) + Math.Floor(globalClenfileSzie);
            }
        }
        private void BrowserReset()
        {
            // Clears all four browser counters and text before Browsertotmb runs, so the summary
            // is recomputed from zero. It then resets the skip flags and the ratings.
            BrowserCleenStop.Visibility = Visibility.Collapsed;
            Browserstatus.Visibility = Visibility.Collapsed;
            novistring = false;
            Chrometotmb.Text = "0";
            internettotmb.Text = "0";
            Firefoxtotmb.Text = "0";
            Operatotmb.Text = "0";

            Chrometotclen.Text = "0 KB";
            internettotclen.Text = "0 KB";
            Firefoxtotclen.Text = "0 KB";
            Operatotclen.Text = "0 KB";

            Chrometotclean = 0;
            internettotclean = 0;
            Firefoxtotclean = 0;
            Operatotclean = 0;

            Browsertotmb();

            Browserscantatus.Text = "Cleen Result";
            // The item count is reset to a placeholder until a new scan fills it in.
            Browsertotitem.Text = "-개";

            Browserbackmessage.Visibility = Visibility.Collapsed;
            BrowserSummarypanel.Visibility = Visibility.Visible;
            // The button text is restored for the next fix run.
            txt.Text = "Fix this issue";
            ischrome = false;
            isEdge = false;
            isfox = false;
            isopera = false;
            Rerating();

            ratingbrowsing();
            findBrowser.Visibility = Visibility.Collapsed;
            BrowserFix.Visibility = Visibility.Visible;
            BrowserBack.Visibility = Visibility.Visible;
            // Clearing browserruning marks that no browser scan is active.
            browserruning = false;
            Browsermessage.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region cleenresult

        private void BrowserFinish_Click_1(object sender, RoutedEventArgs e)
        {
            newGird.Visibility = Visibility.Collapsed;

            // The finish step runs before the per-browser result removal calls.
            BrowserCleenFinish();
            Choremoveresult();
            firefoxremoveresult();
            Operaremoveresult();
            explorerremoveresult();

        }

        private void BrowserFix_Click_1(object sender, RoutedEventArgs e)
        {
            // Browserclean starts before the panel is shown; the circle animation starts from 0.
            Browserclean();
            BrowserCleenPanel.Visibility = Visibility.Visible;
            Browsermaincircle1.scanAnimation(0);


            Settingmess.Visibility = Visibility.Collapsed;
            mainop.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;
            Btnstartscan.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;
            noti0.Visibility = Visibility.Hidden;
        }

        private void backbrowserbtn_Click_1(object sender, RoutedEventArgs e)
        {
            // Going back from the browser panel reuses the finish handler; it ignores its
            // arguments.
            BrowserFinish_Click_1(null, null);
            backbrowserpanel.Visibility = Visibility.Collapsed;
        }

        private void BrowserBack_Click_1(object sender, RoutedEventArgs e)
        {
            BrowserBack.Visibility = Visibility.Visible;
            BrowserFinishpanel.Visibility = Visibility.Collapsed;
            backbrowserpanel.Visibility = Visibility.Collapsed;
            BrowserFinish.Visibility = Visibility.Collapsed;

            mainop.Visibility = Visibility.Collapsed;
            BrowserSummarypanel.Visibility = Visibility.Collapsed;
            BrowserFix.IsEnabled = true;
            detailpage.Visibility = Visibility.Collapsed;

            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;

        }
        #endregion







        #region
        private void home_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            Btnstartscan.Visibility = Visibility.Visible;

            main.Visibility = Visibility.Visible;
            Protec.Visibility = Visibility.Collapsed;

            detailpage.Visibility = Visibility.Collapsed;
            Execlosemessage.Visibility = Visibility.Collapsed;
            Browsermessage.Visibility = Visibility.Collapsed;
            maincircles.Visibility = Visibility.Collapsed;
            optimizemessage.Visibility = Visibility.Collapsed;
            Browserbackmessage.Visibility = Visibility.Collapsed;
            BrowseronAllpanel.Visibility = Visibility.Collapsed;
            ScanonAllmessage.Visibility = Visibility.Collapsed;
            detectedpro.Visibility = Visibility.Visible;
            undetectdpro.Visibility = Visibility.Collapsed;
            refreshstatus.Visibility = Visibility.Visible;
            // While the browser summary is visible, the user is asked before leaving. Yes stops
            // the browser scan, No hides the browser panels, and Cancel leaves everything as it
            // is.
            if (BrowserSummarypanel.IsVisible)
            {
                var result = MessageBox.Show("A virus vulnerability repair task is in progress." + Environment.NewLine + "Are you sure you want to exit and close?", "", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    BrowserCleenStop_Click_1(null, null);
                    browserruning = false;
                }
                if (result == MessageBoxResult.No)
                {
                    BrowserBack.Visibility = Visibility.Visible;
                    BrowserFinishpanel.Visibility = Visibility.Collapsed;
                    backbrowserpanel.Visibility = Visibility.Collapsed;
                    BrowserFinish.Visibility = Visibility.Collapsed;
                    mainop.Visibility = Visibility.Collapsed;
                    BrowserSummarypanel.Visibility = Visibility.Collapsed;
                    detailpage.Visibility = Visibility.Collapsed;
                    Btnstartscan.Visibility = Visibility.Collapsed;
                    noti31.Visibility = Visibility.Collapsed;
                    Option1.Visibility = Visibility.Collapsed;
                    Option.Visibility = Visibility.Collapsed;
                    Settingmess.Visibility = Visibility.Collapsed;
                    mess.Visibility = Visibility.Collapsed;

                    Option.Width = 40;
                    Option1.Width = 40;
                    CloseSidemenu.Width = 0;
                    CloseSidemenu.Visibility = Visibility.Collapsed;
                    noti0.Visibility = Visibility.Hidden;
                }
            }
            // The same prompt guards a running file scan: Yes stops it through CleenStop_Click_1,
            // and No hides the panel and menus.
            if (CleenPanel.IsVisible)
            {
                var result = MessageBox.Show("A virus vulnerability repair task is in progress." + Environment.NewLine + "Are you sure you want to exit and close?", "", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    CleenStop_Click_1(null, null);

                }
                if (result == MessageBoxResult.No)
                {
                    backpanel.Visibility = Visibility.Collapsed;
                    Btnstartscan.Visibility = Visibility.Collapsed;
                    noti31.Visibility = Visibility.Collapsed;
                    Option1.Visibility = Visibility.Collapsed;
                    Option.Visibility = Visibility.Collapsed;
                    Settingmess.Visibility = Visibility.Collapsed;
                    mess.Visibility = Visibility.Collapsed;

                    Option.Width = 40;
                    Option1.Width = 40;
                    CloseSidemenu.Width = 0;
                    CloseSidemenu.Visibility = Visibility.Collapsed;
                    noti0.Visibility = Visibility.Hidden;
                }
            }

            // For each category, an enabled status element makes the browser clean panel visible.
            // A category whose scan has not finished is forced into the finished row state here as
            // well.
            if (Cachestatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;
            if (cacheboolok == false)
            {
                CacheSkip.IsEnabled = false;
                CacheSkip.Visibility = Visibility.Visible;
                cachecheckFileC.Visibility = Visibility.Collapsed;
                Cacheok.Visibility = Visibility.Visible;
                Cachestatus.Visibility = Visibility.Visible;
                CacheCircleload.Visibility = Visibility.Collapsed;
                Resultcache.Text = "Finish";

                cacheproductnum.Visibility = Visibility.Visible;
                Cachetotfile.Visibility = Visibility.Collapsed;
                imgCache.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Searchstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;
            if (searchboolok == false)
            {
                SearchSkip.IsEnabled = false;
                SearchSkip.Visibility = Visibility.Visible;
                searchcheckFileC.Visibility = Visibility.Collapsed;
                Searchok.Visibility = Visibility.Visible;
                Searchstatus.Visibility = Visibility.Visible;
                SearchCircleload.Visibility = Visibility.Collapsed;
                Resultsearch.Text = "Finish";

                Searchproductnum.Visibility = Visibility.Visible;
                Searchtotfile.Visibility = Visibility.Collapsed;
                imgUndo.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Logstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;
            if (logboolok == false)
            {
                LogSkip.IsEnabled = false;
                LogSkip.Visibility = Visibility.Visible;
                logcheckFileC.Visibility = Visibility.Collapsed;
                Logok.Visibility = Visibility.Visible;
                Logstatus.Visibility = Visibility.Visible;
                LogCircleload.Visibility = Visibility.Collapsed;
                Resultlog.Text = "Finish";

                Logproductnum.Visibility = Visibility.Visible;
                Logtotfile.Visibility = Visibility.Collapsed;
                imgLog.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }

            if (Prefetchstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;
            if (prefetchboolok == false)
            {
                PrefetchSkip.IsEnabled = false;
                PrefetchSkip.Visibility = Visibility.Visible;
                prefetchcheckFileC.Visibility = Visibility.Collapsed;
                Prefetchok.Visibility = Visibility.Visible;
                Prefetchstatus.Visibility = Visibility.Visible;
                PrefetchCircleload.Visibility = Visibility.Collapsed;
                Resultprefetch.Text = "Finish";

                Prefetchproductnum.Visibility = Visibility.Visible;
                Prefetchtotfile.Visibility = Visibility.Collapsed;
                imgPrefetch.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;
            }
            if (Recentstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;

            if (recentboolok == false)
            {
                RecentSkip.IsEnabled = false;
                RecentSkip.Visibility = Visibility.Visible;
                recentcheckFileC.Visibility = Visibility.Collapsed;
                Recentok.Visibility = Visibility.Visible;
                Recentstatus.Visibility = Visibility.Visible;
                RecentCircleload.Visibility = Visibility.Collapsed;
                Resultrecent.Text = "Finish";

                Recentproductnum.Visibility = Visibility.Visible;
                Recenttotfile.Visibility = Visibility.Collapsed;
                imgOffice.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Errorstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;

            if (errorboolok == false)
            {
                ErrorSkip.IsEnabled = false;
                ErrorSkip.Visibility = Visibility.Visible;
                errorcheckFileC.Visibility = Visibility.Collapsed;
                Errorok.Visibility = Visibility.Visible;
                Errorstatus.Visibility = Visibility.Visible;
                ErrorCircleload.Visibility = Visibility.Collapsed;
                Resulterror.Text = "Finish";

                Errorproductnum.Visibility = Visibility.Visible;
                Errortotfile.Visibility = Visibility.Collapsed;
                imgStore.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Thumbnailstatus.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;

            if (thumbnailboolok == false)
            {
                ThumbnailSkip.IsEnabled = false;
                ThumbnailSkip.Visibility = Visibility.Visible;
                thumbnailcheckFileC.Visibility = Visibility.Collapsed;
                Thumbnailok.Visibility = Visibility.Visible;
                Thumbnailstatus.Visibility = Visibility.Visible;
                ThumbnailCircleload.Visibility = Visibility.Collapsed;
                Resultthumb.Text = "Finish";

                Thumbnailproductnum.Visibility = Visibility.Visible;
                Thumbnailtotfile.Visibility = Visibility.Collapsed;
                imgSetup.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                refreshstatus.Visibility = Visibility.Visible;

            }
            if (Stop.IsEnabled == true)
                BrowserCleenPanel.Visibility = Visibility.Visible;
            // An unfinished temp scan is reset to its finished placeholder values when going home.
            if (optiboolok == false)
            {
                tempok.Visibility = Visibility.Visible;
                tempCircleload.Visibility = Visibility.Collapsed;
                tempproductnum.Visibility = Visibility.Visible;
                Tasktxt.Text = "observing...";
                tempfilecount.Content = "N/A";
                temptotmb.Text = "0";
                temptotclen.Text = "0";
                temptotfile.Visibility = Visibility.Collapsed;
                imgtemp.Source = new BitmapImage(new Uri("/success1.png", UriKind.Relative));
                tempSkip.Visibility = Visibility.Visible;
                tempSkip.IsEnabled = false;
                tempstatus.Visibility = Visibility.Visible;
                Resulttemp.Text = "Finish";
                refreshstatus.Visibility = Visibility.Visible;

            }

        }
        private void notificationcount_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion
        private void Back_Click_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void Btnexit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // If Shutdown throws, the error is dropped. The finally block still calls
                // Environment.Exit(0), so the process always ends with code 0, even with other
                // threads still running.
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception a)
            {

            }
            finally
            {
                // Exit code 0 is reported whatever the outcome of Shutdown.
                Environment.Exit(0);
            }
        }
        private void Btndownbtn_Click_1(object sender, RoutedEventArgs e)
        {
            // Hides the scheduler, chip-finish and runtime views together.
            Schedulertask.Visibility = Visibility.Collapsed;
            chipFinish.Visibility = Visibility.Collapsed;
            _runtimeView1.Visibility = Visibility.Collapsed;
        }

        private void Btntopbtn_Click_1(object sender, RoutedEventArgs e)
        {
            // Minimizes only; scans keep running.
            this.WindowState = WindowState.Minimized;
        }

        private void Btnstartscan_Click_1(object sender, RoutedEventArgs e)
        {
            // The scanback storyboard is taken from the window's own resources, so an unknown key
            // throws rather than returning null.
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            mainop.Visibility = Visibility.Collapsed;
            Btnstartscan.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            backpanel.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;

        }

        private void License_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The target comes from the clicked button's Tag. A missing Tag or a target that
                // fails to start throws, and the empty catch discards it so the click does
                // nothing.
                Process.Start(new ProcessStartInfo { FileName = ((System.Windows.Controls.Button)sender).Tag.ToString(), UseShellExecute = true });
            }
            catch (Exception)
            {

            }
        }


        private void ListBoxItem_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to start the shell target is discarded by the empty catch.
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://www.autoit.kr/moveArticle.do?at_id=121425&bo_id=17035", UseShellExecute = true }); // 1번째줄

            }
            catch (Exception ex)
            {
            }
        }

        private void Stopsub_Click_1(object sender, RoutedEventArgs e)
        {
            // Shares the stop path with the stop button.
            stop_Click_1(null, null);
        }

        private void Skip_Click_1(object sender, RoutedEventArgs e)
        {
            // Shares the temp-category skip path.
            stopskip_Click_1(null, null);
        }

        private void Minimize_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void Goto_Click_1(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo { FileName = "https://registry.example/regist-management/LayoutC.do", UseShellExecute = true });
        }

        private void Back_Click_2(object sender, RoutedEventArgs e)
        {
            // Going back replays the scan animation, shows the main optimizer panel and hides the
            // fix controls and menus.
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            mainop.Visibility = Visibility.Visible;
            fixStatus.Visibility = Visibility.Collapsed;
            Fix.Visibility = Visibility.Collapsed;
            Back.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            Btnstartscan.Visibility = Visibility.Collapsed;
            backpanel.Visibility = Visibility.Collapsed;
            noti31.Visibility = Visibility.Collapsed;
            Option1.Visibility = Visibility.Collapsed;
            Option.Visibility = Visibility.Collapsed;
            Settingmess.Visibility = Visibility.Collapsed;
            mess.Visibility = Visibility.Collapsed;
            Option.Width = 40;
            Option1.Width = 40;
            CloseSidemenu.Width = 0;
            CloseSidemenu.Visibility = Visibility.Collapsed;
            noti0.Visibility = Visibility.Hidden;
        }

        private void Back_Click_3(object sender, RoutedEventArgs e)
        {
            Storyboard scanback = (Storyboard)this.Resources["scanback"];
            scanback.Begin();
            // A shorter back path: it leaves backpanel, the notices and the side-menu state
            // unchanged.
            mainop.Visibility = Visibility.Visible;
            fixStatus.Visibility = Visibility.Collapsed;
            Fix.Visibility = Visibility.Collapsed;
            Back.Visibility = Visibility.Collapsed;
            detailpage.Visibility = Visibility.Collapsed;

            Btnstartscan.Visibility = Visibility.Collapsed;

            Option.Width = 40;
            Option1.Width = 40;



            noti0.Visibility = Visibility.Hidden;
        }
    }


}
