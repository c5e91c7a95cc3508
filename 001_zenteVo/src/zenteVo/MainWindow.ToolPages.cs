/*
 * Switches the window's main area between the browser cleaner, registry cleaner, protection and
 * one-click optimize pages, and handles the activation and purchase buttons. Five selection fields
 * record which side-menu entry is chosen. Each menu click sets its own field to 1 and the rest to
 * 0, repaints the other entries, animates its own background to the accent colour, enlarges its
 * icon and puts a new page into mainload. The hover handlers read the same fields so the chosen
 * entry keeps its highlight. Browser scan and clean state is read from the registry through
 * RegistryManager by browserstatus, and clickbrowser hands it to each new Browser2 page.
 * OpenPassedPage lets a stored value open one page by calling the matching handler.
 */
using cleaner;
using cleaner.Helpers;
using zenteVo;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Diagnostics;
using System.Management;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Selection flags for the side-menu entries: 1 marks the chosen entry, 0 the others. Every
        /// menu handler here sets exactly one of them to 1. Of the hover handlers shown, only the
        /// registry and protection ones read them.
        /// </summary>
        private int dashboardSelected = 0;
        private int Optimize = 0;
        private int browserSelected = 0;
        private int registrySelected = 0;
        private int protectSelected = 0;
        /// <summary>
        /// Refreshed by browserstatus and passed to each Browser2 page as CleanState. clickbrowser
        /// also reads it to keep the part choices while a clean is running.
        /// </summary>
        private int browserCleanState=0;

        /// <summary>
        /// Selects the browser entry. The four other entries get a fixed #202D40 brush, which drops
        /// any highlight or hover colour they had. This entry is then animated to the accent colour
        /// over 1.5 seconds.
        /// </summary>
        private void BrowserCleaner_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            browserSelected = 1;
            Optimize = 0;
            dashboardSelected = 0;
            registrySelected = 0;
            protectSelected = 0;
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            // The animation has no From value, so it starts from whatever colour the entry shows
            // now (the hover colour if the pointer is on it) and ends on the accent.
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

            // The path reaches the Color of the brush held in Background, so Background must be a
            // SolidColorBrush, which is the kind every handler here assigns.
            PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
            Storyboard backgroundStoryboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, BrowserCleaner);
            Storyboard.SetTargetProperty(colorAnimation, propertyPath);
            backgroundStoryboard.Children.Add(colorAnimation);
            backgroundStoryboard.Begin();
    
        
            // Each transform scales around the point (25, 25) rather than the top-left corner.
            // Four icons go back to normal size, and image12 grows by 10% to mark this entry.
            ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
            image1.RenderTransform = scaleTransform1;

            ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
            image11.RenderTransform = scaleTransform2;
            ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
            image14.RenderTransform = scaleTransform3;
            ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
            image13.RenderTransform = scaleTransform4;
            ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
            image12.RenderTransform = scaleTransform5;

            (this.Resources["tehide"] as Storyboard).Begin();

            (this.Resources["Optimizehide"] as Storyboard).Begin();
            (this.Resources["Scanhide"] as Storyboard).Begin();
            (this.Resources["BrowserScanhide"] as Storyboard).Begin();
            // show runs before clickbrowser. The per-browser flags it derives stay in force while
            // a scan or clean is running; when neither is running, clickbrowser clears choices and
            // flags straight afterwards.
            show();
            clickbrowser();
        }

        /// <summary>
        /// Refreshes the browser figures first so the new page receives the current total and last
        /// scan values rather than stale ones. The new page shows every option cleared, and so
        /// do the browser choices the next scan and clean take (a running one still reads them).
        /// </summary>
        public void clickbrowser()
        {
            browserstatus();
            // Worked cases: state 0 or 1 with scan text "0" clears everything. State 2, or any
            // scan text other than "0", skips the clearing.
            if (browserCleanState != 2 && browserScanText == "0")
            {
                GoogleCacheOn = GoogleHistoryOn = GoogleBookmarksOn = GoogleExtensionsOn = GoogleLoginDataOn = InternetCacheOn = InternetHistoryOn = InternetBookmarksOn = InternetExtensionsOn = InternetLoginDataOn = false;
                FirefoxCacheOn = FirefoxHistoryOn = FirefoxBookmarksOn = FirefoxExtensionsOn = FirefoxLoginDataOn = OperaCacheOn = OperaHistoryOn = OperaBookmarksOn = OperaExtensionsOn = OperaLoginDataOn = false;
                // The per-browser flags are cleared as well, which overrides what show set just
                // before in the menu handler.
                Google = Internet = Firefox = Opera = false;
            }
            Browser2 browserPage = new Browser2();
            browserPage.CleanState = browserCleanState;
            browserPage.LastScanText=browserScanText;
            // mainload is emptied first so the new page is the only child it holds.
            mainload.Children.Clear();
            mainload.Children.Add(browserPage);
   
         

        }
        /// <summary>
        /// Holds either the scanning text from the window resources or the literal "0", which
        /// clickbrowser treats as "no scan running". It is a marker, not a count.
        /// </summary>
        private string browserScanText;

        /// <summary>
        /// Marks a browser as on when it is installed (the check Browser2.show uses for its cards)
        /// and any of its parts is chosen; BrowserOptimize and the clean start with the first one on.
        /// </summary>
        public void show()
        {
            // && evaluates the part choices first, so the installation lookup runs only when at
            // least one Chrome part is chosen. A lookup result other than 1 leaves the flag false.
            Google = (GoogleCacheOn || GoogleHistoryOn || GoogleBookmarksOn || GoogleExtensionsOn || GoogleLoginDataOn) && Browser2.MachineBrowserInstalled("Google Chrome") == 1;
            Internet = (InternetCacheOn || InternetHistoryOn || InternetBookmarksOn || InternetExtensionsOn || InternetLoginDataOn) && Browser2.MachineBrowserInstalled("Internet Explorer") == 1;
            Firefox = (FirefoxCacheOn || FirefoxHistoryOn || FirefoxBookmarksOn || FirefoxExtensionsOn || FirefoxLoginDataOn) && Browser2.MachineBrowserInstalled("Mozilla Firefox") == 1;
            // Opera alone is checked with UserBrowserInstalled under the name "Opera Stable"; the
            // other three browsers use MachineBrowserInstalled.
            Opera = (OperaCacheOn || OperaHistoryOn || OperaBookmarksOn || OperaExtensionsOn || OperaLoginDataOn) && Browser2.UserBrowserInstalled("Opera Stable") == 1;
        }

        /// <summary>
        /// Sets what the Browser page shows from the flags the browser scan and clean store:
        /// browserCleanState 0 (no clean yet: no mark), 1 (last clean ended: optimized) or 2 (a clean
        /// is on: not optimized); browserScanText the scanning text while a scan is on, else "0"
        /// (empty).
        /// </summary>
        private void browserstatus()
        {
            // A missing value comes back as null, which the next line maps to 0.
            string? browserFixFlag = RegistryManager.GetString("browserCheckFix");
            // Any value other than null or "off" counts as 2, so "on" and every unexpected string
            // both read as a clean in progress.
            browserCleanState = browserFixFlag == null ? 0 : browserFixFlag == "off" ? 1 : 2;
            // Only the exact value "on" counts as scanning; a missing value or any other value
            // gives "0".
            browserScanText = RegistryManager.GetString("browserCheck") == "on" ? Resources["txtScanning"] as string : "0";
        }


        /// <summary>
        /// Skipped while the registry entry is selected, so its accent colour stays. Otherwise a
        /// fresh #202D40 brush replaces the brush the enter animation was colouring, which resets
        /// the colour at once, and then the OUT storyboard plays.
        /// </summary>
        private void RegistryCleaner_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (registrySelected != 1)
            {
              
                RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
                Storyboard storyboard = (Storyboard)Resources["RegistryOUTStoryboard"];
                storyboard.Begin();
            }
        }

        /// <summary>
        /// Plays the IN storyboard and fades the background to #111624 over one second, unless this
        /// entry is the selected one.
        /// </summary>
        private void RegistryCleaner_MouseEnter_1(object sender, MouseEventArgs e)
        {
            if (registrySelected != 1)
            {

                Storyboard storyboard = (Storyboard)Resources["RegistryINStoryboard"];
                storyboard.Begin();
                ColorAnimation colorAnimation = new ColorAnimation();
                colorAnimation.To = (Color)ColorConverter.ConvertFromString("#111624");
                colorAnimation.Duration = TimeSpan.FromSeconds(1);

                PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
                Storyboard backgroundStoryboard = new Storyboard();
                Storyboard.SetTarget(colorAnimation, RegistryCleaner);
                Storyboard.SetTargetProperty(colorAnimation, propertyPath);
                backgroundStoryboard.Children.Add(colorAnimation);
                backgroundStoryboard.Begin();
            }
        }

        /// <summary>
        /// Follows the same sequence as the browser entry, this time for the registry page. image13
        /// is the icon enlarged here.
        /// </summary>
        private void RegistryCleaner_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            registrySelected = 1;
            browserSelected = 0;
            Optimize = 0;
            dashboardSelected = 0;
            protectSelected = 0;
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

            PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
            Storyboard backgroundStoryboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, RegistryCleaner);
            Storyboard.SetTargetProperty(colorAnimation, propertyPath);
            backgroundStoryboard.Children.Add(colorAnimation);
            backgroundStoryboard.Begin();
            ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
            image1.RenderTransform = scaleTransform1;

            ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
            image11.RenderTransform = scaleTransform2;
            ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
            image12.RenderTransform = scaleTransform3;
            ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
            image14.RenderTransform = scaleTransform4;
            ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
            image13.RenderTransform = scaleTransform5;

            (this.Resources["tehide"] as Storyboard).Begin();

            (this.Resources["Optimizehide"] as Storyboard).Begin();
            (this.Resources["Scanhide"] as Storyboard).Begin();
            (this.Resources["BrowserScanhide"] as Storyboard).Begin();
            // Regclean is built before mainload is cleared. If its constructor throws, the empty
            // catch leaves the previous page showing while the menu already shows the registry
            // entry as selected.
            try
            {
                Regclean registryPage = new Regclean();
                mainload.Children.Clear();
                mainload.Children.Add(registryPage);
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// Hover-in for the protection entry, following the same pattern as the registry entry and
        /// keyed on protectSelected.
        /// </summary>
        private void Protect_MouseEnter_2(object sender, MouseEventArgs e)
        {
            if (protectSelected != 1)
            {

                Storyboard storyboard = (Storyboard)Resources["ProtectINStoryboard"];
                storyboard.Begin();
                ColorAnimation colorAnimation = new ColorAnimation();
                colorAnimation.To = (Color)ColorConverter.ConvertFromString("#111624");
                colorAnimation.Duration = TimeSpan.FromSeconds(1);

                PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
                Storyboard backgroundStoryboard = new Storyboard();
                Storyboard.SetTarget(colorAnimation, Protect);
                Storyboard.SetTargetProperty(colorAnimation, propertyPath);
                backgroundStoryboard.Children.Add(colorAnimation);
                backgroundStoryboard.Begin();
            }
        }

        /// <summary>
        /// Hover-out for the protection entry: it resets the colour with a new brush and plays the
        /// OUT storyboard, but only when the entry is not selected.
        /// </summary>
        private void Protect_MouseLeave_2(object sender, MouseEventArgs e)
        {
            if (protectSelected != 1)
            {

                Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
                Storyboard storyboard = (Storyboard)Resources["ProtectOUTStoryboard"];
                storyboard.Begin();
            }
        }

        /// <summary>
        /// Selects the protection entry, enlarges image14 and shows the protection page.
        /// </summary>
        private void Protect_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {

            protectSelected = 1;
            browserSelected = 0;
            Optimize = 0;
            dashboardSelected = 0;
            registrySelected = 0;
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

            PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
            Storyboard backgroundStoryboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, Protect);
            Storyboard.SetTargetProperty(colorAnimation, propertyPath);
            backgroundStoryboard.Children.Add(colorAnimation);
            backgroundStoryboard.Begin();
            ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
            image1.RenderTransform = scaleTransform1;

            ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
            image11.RenderTransform = scaleTransform2;
            ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
            image13.RenderTransform = scaleTransform3;
            ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
            image12.RenderTransform = scaleTransform4;
            ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
            image14.RenderTransform = scaleTransform5;

            (this.Resources["tehide"] as Storyboard).Begin();

            (this.Resources["Optimizehide"] as Storyboard).Begin();
            (this.Resources["Scanhide"] as Storyboard).Begin();
            (this.Resources["BrowserScanhide"] as Storyboard).Begin();
            // zenteVo.Protect is written in full because Protect on its own refers to the menu
            // element of the same name in this window.
            zenteVo.Protect protectPage = new zenteVo.Protect();
            mainload.Children.Clear();
            mainload.Children.Add(protectPage);
        }

        #region Activation/Renewal

        /// <summary>
        /// Branches on the stored Condition value. "Trial" opens the activation dialog and
        /// "ACTIVATED" checks the expiry. Any other value, including a missing one, does nothing.
        /// </summary>
        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                var cond = cleaner.Helpers.RegistryManager.GetString("Condition");
                if (cond == "Trial")
                {
                    Activation ac = new Activation();

                    // The dialog fades from transparent to opaque over 0.2 seconds. The animation
                    // starts before ShowDialog so it plays as the window appears.
                    DoubleAnimation fadeInAnimation = new DoubleAnimation();
                    fadeInAnimation.From = 0;
                    fadeInAnimation.To = 1;
                    fadeInAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                    ac.BeginAnimation(OpacityProperty, fadeInAnimation);

                    // shadow dims the main window while the modal dialog is open. ShowDialog
                    // blocks until the dialog closes, so the overlay is hidden only after that.
                    shadow.Visibility = Visibility.Visible;
                    ac.ShowDialog();
                    
                    shadow.Visibility = Visibility.Hidden;
                }
                else if (cond == "ACTIVATED")
                {
                    string expire = cleaner.Helpers.RegistryManager.GetString("Expire");

                    // Formatting now as day/month/year and parsing it back drops the time of day.
                    // Both dates are therefore midnight, and their difference is a whole number of
                    // days. Expire must use the same pattern, or ParseExact throws and the empty
                    // catch ends the click.
                    string dtnow = DateTime.Now.ToString("dd/MM/yyyy");
                    DateTime ex = DateTime.ParseExact(expire, "dd/MM/yyyy", null);
                    DateTime n = DateTime.ParseExact(dtnow, "dd/MM/yyyy", null);
                    TimeSpan remains = ex - n;
                    // Because the span is a whole number of days, TotalDays prints without a
                    // fraction and int.Parse accepts it. An expiry three days ahead gives 3; today
                    // gives 0 and still counts as active; yesterday gives -1.
                    int exdays = int.Parse(remains.TotalDays.ToString());
                    if (exdays >= 0)
                    {
                        string lblactive = this.Resources["lblactivationAlready"] as string;
                        // A notification reports the install as already active before the reset
                        // dialog opens. Owner = this keeps that dialog tied to, and above, the
                        // main window.
                        new Notificationpopup(lblactive).Show();
                        // An activated install is offered the reset of its key here.
                        new cleaner.ResetActivationKey { Owner = this }.ShowDialog();
                    }
                    else
                    {
                        // Once the expiry has passed, the activation dialog opens again under the
                        // overlay, this time without the fade-in.
                        Activation ac = new Activation();
                        shadow.Visibility = Visibility.Visible;
                        ac.ShowDialog();
                        shadow.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the purchase address with the system's default handler. UseShellExecute must be
        /// true for a web address to be opened rather than started as a program, and any failure is
        /// ignored.
        /// </summary>
        private void Cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each part has its trailing slashes trimmed before the two are joined, so a
                // trailing slash on either part does not end up in the joined address.
                var llUrl = "https://shop.example".TrimEnd('/') + "/pricing".TrimEnd('/');
                Process.Start(new ProcessStartInfo { FileName = llUrl, UseShellExecute = true });
            }
            catch { }
        }
        #endregion



        /// <summary>
        /// This icon shortcut opens the browser page and starts a browser optimisation straight
        /// away.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OpenBrowserPageAndScan();
        }


        /// <summary>
        /// Unlike the side-menu handler, this resets the other entries to #2A374B and plays only
        /// the tehide storyboard. It skips browserstatus, so the current part choices are kept for
        /// the run and the new page gets neither CleanState nor LastScanText.
        /// </summary>
        public void OpenBrowserPageAndScan()
        {

            browserSelected = 1;
            Optimize = 0;
            dashboardSelected = 0;
            registrySelected = 0;
            protectSelected = 0;
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

            PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
            Storyboard backgroundStoryboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, BrowserCleaner);
            Storyboard.SetTargetProperty(colorAnimation, propertyPath);
            backgroundStoryboard.Children.Add(colorAnimation);
            backgroundStoryboard.Begin();


            ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
            image1.RenderTransform = scaleTransform1;

            ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
            image11.RenderTransform = scaleTransform2;
            ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
            image14.RenderTransform = scaleTransform3;
            ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
            image13.RenderTransform = scaleTransform4;
            ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
            image12.RenderTransform = scaleTransform5;

            (this.Resources["tehide"] as Storyboard).Begin();

            // The page is already in mainload when show and BrowserOptimize run.
            Browser2 browserPage = new Browser2();
            mainload.Children.Clear();
            mainload.Children.Add(browserPage);
            // show refreshes the per-browser flags that BrowserOptimize reads, so it has to run
            // first.
            show();
            BrowserOptimize();


        }

        /// <summary>
        /// This icon shortcut leads to the same registry page as the menu entry, by way of
        /// regclick.
        /// </summary>
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            regclick();
        }

        /// <summary>
        /// Opens the page that a tray popup tile chose through "Passingvalues" (1 one-click
        /// optimize, 2 browser cleaner, 3 registry cleaner), once, as its side-menu entry does.
        /// </summary>
        private void OpenPassedPage()
        {
            // The value is deleted right after it is read, so a later call opens nothing. A
            // missing value, or one other than "1", "2" or "3", also opens nothing.
            string? page = cleaner.Helpers.RegistryManager.GetString("Passingvalues");
            cleaner.Helpers.RegistryManager.Delete("Passingvalues");
            // The menu handlers shown never touch their sender or event arguments, so null is
            // passed for both.
            if (page == "1") onclick();
            else if (page == "2") BrowserCleaner_MouseLeftButtonDown_1(null, null);
            else if (page == "3") RegistryCleaner_MouseLeftButtonDown_1(null, null);
        }

        /// <summary>
        /// Passes the current registrySelected flag to the page; at this point it is always 1, having just been
        /// set above.
        /// </summary>
        public void regclick()
        {
            
              
                // Gives the same highlighting as the registry menu click, except that the other
                // entries get #2A374B and only the tehide storyboard plays.
                registrySelected = 1;
                browserSelected = 0;
                Optimize = 0;
                dashboardSelected = 0;
               protectSelected = 0;
                Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
                optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
                OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
               BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
                ColorAnimation colorAnimation = new ColorAnimation();
                colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
                colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

                PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
                Storyboard backgroundStoryboard = new Storyboard();
                Storyboard.SetTarget(colorAnimation, RegistryCleaner);
                Storyboard.SetTargetProperty(colorAnimation, propertyPath);
                backgroundStoryboard.Children.Add(colorAnimation);
                backgroundStoryboard.Begin();


                ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
                image1.RenderTransform = scaleTransform1;

                ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
                image11.RenderTransform = scaleTransform2;
                ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
                image12.RenderTransform = scaleTransform3;
                ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
                image14.RenderTransform = scaleTransform4;
                ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
                image13.RenderTransform = scaleTransform5;

                (this.Resources["tehide"] as Storyboard).Begin();

            // As in the menu handler, the page is built before mainload is cleared, so a failing
            // constructor leaves the old page in place.
            try
            {
                Regclean registryPage = new Regclean();
                registryPage.Regpassvaluse = registrySelected;
                mainload.Children.Clear();
                mainload.Children.Add(registryPage);
            }
            catch (Exception)
            {
               
            }

        }
        

        /// <summary>
        /// This icon shortcut selects the one-click entry and runs the optimisation, by way of
        /// optimizeallclick.
        /// </summary>
        private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {

            optimizeallclick();
        }

        /// <summary>
        /// Highlights the one-click entry, enlarges image11 and then runs optimizeall. It does not
        /// replace the page in mainload itself.
        /// </summary>
        public void optimizeallclick()
        {

            
                    Optimize = 1;
                    dashboardSelected = 0;
                    browserSelected = 0;
                    registrySelected = 0;
                    protectSelected = 0;
                    Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
                    RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
                    ColorAnimation colorAnimation = new ColorAnimation();
                    colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
                    colorAnimation.Duration = TimeSpan.FromSeconds(1.5);

                    PropertyPath propertyPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
                    Storyboard backgroundStoryboard = new Storyboard();
                    Storyboard.SetTarget(colorAnimation, OneClickOptimize);
                    Storyboard.SetTargetProperty(colorAnimation, propertyPath);
                    backgroundStoryboard.Children.Add(colorAnimation);
                    backgroundStoryboard.Begin();


            ScaleTransform scaleTransform1 = new ScaleTransform(1, 1, 25, 25);
                    image1.RenderTransform = scaleTransform1;

                    ScaleTransform scaleTransform2 = new ScaleTransform(1, 1, 25, 25);
                    image14.RenderTransform = scaleTransform2;
            ScaleTransform scaleTransform3 = new ScaleTransform(1, 1, 25, 25);
            image13.RenderTransform = scaleTransform3;
            ScaleTransform scaleTransform4 = new ScaleTransform(1, 1, 25, 25);
            image12.RenderTransform = scaleTransform4;
            ScaleTransform scaleTransform5 = new ScaleTransform(1.1, 1.1, 25, 25);
            image11.RenderTransform = scaleTransform5;

            (this.Resources["tehide"] as Storyboard).Begin();

            
                   
                    // The work starts only after the menu has been repainted and tehide has begun.
                    optimizeall();
              
        }



        /// <summary>
        /// This button runs optimizeall directly and leaves the selection flags and menu colours as
        /// they are.
        /// </summary>
        private void optimize_Click_1(object sender, RoutedEventArgs e)
        {
            optimizeall();
        }
    }
}
