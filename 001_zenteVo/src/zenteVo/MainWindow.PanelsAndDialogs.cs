/*
 * Handles the main window's option toggles, user-name editing, result-list navigation and the
 * close/minimize and stop-scan confirmation panels. Each option checkbox pair stores "1" or "0"
 * under a fixed registry key through RegistryManager, deleting any earlier value first. Category
 * click handlers swap the summary panels for one list box, and a shared back handler collapses
 * every list box those handlers can open. The confirmation handlers read close_minimize, scantype
 * and typestop.Text, all set elsewhere, to decide which worker to cancel and which screen to
 * return to. Modal child windows fade in over the shadow overlay, which is hidden again once
 * ShowDialog returns.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using cleaner;
using cleaner.Class;
using Microsoft.Toolkit.Uwp.Notifications;
using System.Diagnostics;
using cleaner.Helpers;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Checking writes "1" under RegHelpFiles and the Unchecked twin below writes "0". The old
        /// value is deleted before Set, so after either handler the key holds only the latest
        /// toggle state.
        /// </summary>
        private void cheLogFile181_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegHelpFiles"))
            {
                RegistryManager.Delete("RegHelpFiles");
            }
            RegistryManager.Set("RegHelpFiles", "1");
        }

        /// <summary>
        /// Unchecking stores "0" rather than removing the key, so the key still exists after this
        /// handler runs.
        /// </summary>
        private void cheLogFile181_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegHelpFiles"))
            {
                RegistryManager.Delete("RegHelpFiles");
            }
            RegistryManager.Set("RegHelpFiles", "0");
        }

        /// <summary>
        /// Same delete-then-set pattern for RegLibraries: "1" when checked, "0" in the handler
        /// below when unchecked.
        /// </summary>
        private void cheLogFile121_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegLibraries"))
            {
                RegistryManager.Delete("RegLibraries");
            }
            RegistryManager.Set("RegLibraries", "1");
        }

        private void cheLogFile121_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegLibraries"))
            {
                RegistryManager.Delete("RegLibraries");
            }
            RegistryManager.Set("RegLibraries", "0");
        }

        /// <summary>
        /// Same pattern for RegStartup, with "1" on check and "0" on uncheck.
        /// </summary>
        private void cheLogFile161_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegStartup"))
            {
                RegistryManager.Delete("RegStartup");
            }
            RegistryManager.Set("RegStartup", "1");
        }

        private void cheLogFile161_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegStartup"))
            {
                RegistryManager.Delete("RegStartup");
            }
            RegistryManager.Set("RegStartup", "0");
        }

        /// <summary>
        /// Same pattern for RegInstallation, with "1" on check and "0" on uncheck.
        /// </summary>
        private void cheLogFile171_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegInstallation"))
            {
                RegistryManager.Delete("RegInstallation");
            }
            RegistryManager.Set("RegInstallation", "1");
        }

        private void cheLogFile171_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegInstallation"))
            {
                RegistryManager.Delete("RegInstallation");
            }
            RegistryManager.Set("RegInstallation", "0");
        }

        /// <summary>
        /// Same pattern for RegVirtual, with "1" on check and "0" on uncheck.
        /// </summary>
        private void cheLogFile1813_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegVirtual"))
            {
                RegistryManager.Delete("RegVirtual");
            }
            RegistryManager.Set("RegVirtual", "1");
        }

        private void cheLogFile1813_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegVirtual"))
            {
                RegistryManager.Delete("RegVirtual");
            }
            RegistryManager.Set("RegVirtual", "0");
        }

        /// <summary>
        /// Same pattern for RegStart, with "1" on check and "0" on uncheck.
        /// </summary>
        private void cheLogFile1811_Checked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegStart"))
            {
                RegistryManager.Delete("RegStart");
            }
            RegistryManager.Set("RegStart", "1");
        }

        private void cheLogFile1811_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (RegistryManager.Exists("RegStart"))
            {
                RegistryManager.Delete("RegStart");
            }
            RegistryManager.Set("RegStart", "0");
        }
        /// <summary>
        /// Closes the side menu, then opens UserEdit as a modal dialog over the shadow overlay.
        /// After the dialog closes, the label is reloaded from the registry.
        /// </summary>
        private void btnEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//edit
        {
            try
            {
                // If the CloseSidemenu resource is missing, the cast yields null and Begin throws;
                // the empty catch absorbs it before the dialog is created.
                var closeSidemenu = Resources["CloseSidemenu"] as Storyboard;
                closeSidemenu.Begin();

                UserEdit userEdit = new UserEdit();
                // Making this window the owner keeps the dialog above it and minimizes the two
                // together.
                userEdit.Owner = Window.GetWindow(this);
                // The 0-to-1 opacity fade over 0.2 s is started before ShowDialog, because
                // ShowDialog does not return until the dialog closes.
                DoubleAnimation fadeIn = new DoubleAnimation();
                fadeIn.From = 0;
                fadeIn.To = 1;
                fadeIn.Duration = new Duration(TimeSpan.FromSeconds(.2));
                userEdit.BeginAnimation(OpacityProperty, fadeIn);
                shadow.Visibility = Visibility.Visible;
                // Execution blocks here while the dialog is open, so the shadow is hidden and the
                // name is refreshed only after it closes.
                userEdit.ShowDialog();
                shadow.Visibility = Visibility.Hidden;
                usernameget();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the typed name (txtxusername) to the UserDetails row whose MAC_Address matches
        /// the "Mac" registry value. It then copies the name into the label (txtusername) and the
        /// registry and switches back to the read-only layout.
        /// </summary>
        internal void btnsave_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//save username
        {
            try
            {
                // GetIsNetworkAvailable only reports whether some network interface is up, not
                // whether the database can be reached. A connection or query failure therefore
                // lands in the catch below instead of this else branch.
                if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {

                    // A missing registry value yields null here, and that null is passed on as the
                    // @mac parameter value.
                    string mac = RegistryManager.GetString("Mac", null);

                    // The using declaration disposes the connection when the enclosing if block
                    // ends. That happens after the registry and layout updates below have run.
                    using var connection = ClassCon.Connection();

                    // Open is called only for a connection that is not already open, so the code
                    // works whether the helper returns it opened or closed.
                    if (connection.State != System.Data.ConnectionState.Open)
                    {
                        connection.Open();
                    }
                    // The name and the MAC value go in as parameters, so quotes or other SQL
                    // characters in the typed name stay as data. If no row matches,
                    // ExecuteNonQuery returns 0 and the code still carries on as on success.
                    var updateCommand = new System.Data.SqlClient.SqlCommand("Update UserDetails Set Name=@Name where MAC_Address=@mac", connection);
                    updateCommand.Parameters.AddWithValue("@Name", txtxusername.Text);
                    updateCommand.Parameters.AddWithValue("@mac", mac);
                    updateCommand.ExecuteNonQuery();

                    // The label and the registry take the new name only after the database write.
                    txtusername.Text = txtxusername.Text;
                    // The registry copy uses the same delete-then-set pattern as the option
                    // toggles, so later reads through usernameget see the new name.
                    if (RegistryManager.Exists("UserName"))
                    {
                        RegistryManager.Delete("UserName");
                    }
                    RegistryManager.Set("UserName", txtxusername.Text);

                    // These five assignments restore the read-only layout: the text box and the
                    // Save and Back buttons are hidden, and the Edit button and sidemenuday are
                    // shown. The same five appear in the catch below and in btnBack.
                    txtxusername.Visibility = Visibility.Hidden;
                    btnsave.Visibility = Visibility.Hidden;
                    btnBack.Visibility = Visibility.Hidden;
                    btnEdit.Visibility = Visibility.Visible;
                    sidemenuday.Visibility = Visibility.Visible;
                }
                else
                {
                    // With no network, the localized txtMessageInternet text is shown and the edit
                    // controls stay visible, so the user can retry without retyping.
                    new Notificationpopup(Resources["txtMessageInternet"] as string).Show();
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is shown and the edit controls are put back to their
                // read-only layout, so the user is never left in edit mode.
                new Notificationpopup(ex.Message).Show();
                txtxusername.Visibility = Visibility.Hidden;
                btnsave.Visibility = Visibility.Hidden;
                btnBack.Visibility = Visibility.Hidden;
                btnEdit.Visibility = Visibility.Visible;
                sidemenuday.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Leaves edit mode without saving. The typed text is neither copied to the label nor
        /// written to the registry; only the layout is switched back.
        /// </summary>
        private void btnBack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)// username hide button
        {
            try
            {
                txtxusername.Visibility = Visibility.Hidden;
                btnsave.Visibility = Visibility.Hidden;
                btnBack.Visibility = Visibility.Hidden;
                btnEdit.Visibility = Visibility.Visible;
                sidemenuday.Visibility = Visibility.Visible;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the stored user name.
        /// </summary>
        public void usernameget()
        {
            // An absent UserName key returns the "" default, so the label is cleared rather than
            // left with its previous text.
            txtusername.Text = RegistryManager.GetString("UserName", "");
        }

        private void website_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Trimming at the join leaves exactly one slash between base and path, even when
                // the base ends with a slash and the path starts with one.
                string baseUrl = "https://www.pc-optimizer.example";
                string relativePath = "/contact";
                string fullUrl = baseUrl.TrimEnd('/') + "/" + relativePath.TrimStart('/');

                // UseShellExecute true passes the address to the shell, which opens it with the
                // default handler for its scheme. Without it, Process.Start would try to run the
                // address as an executable and fail.
                Process.Start(new ProcessStartInfo
                {
                 FileName = fullUrl, UseShellExecute = true
                });

            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the first result category: the heading comes from resource btnoptimize1, the two
        /// summary panels collapse, and the item list, listBoxtemp and the back bar are shown. The
        /// seven handlers below repeat this with btnoptimize2 to btnoptimize8, each showing its own
        /// list box.
        /// </summary>
        private void tempresult_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize1"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxtemp.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Restores the summary panels and collapses all eight list boxes that the category
        /// handlers can open. Whichever one was shown is hidden without any need to track which it
        /// was.
        /// </summary>
        private void btnbackPanel_Click_1(object sender, RoutedEventArgs e)
        {
            panelres1244.Visibility = Visibility.Visible;
            panelres123.Visibility = Visibility.Visible;
            panelitemlist.Visibility = Visibility.Collapsed;
            backpanel.Visibility = Visibility.Collapsed;
            listBoxtemp.Visibility = Visibility.Collapsed;
            listBoxcacheresult.Visibility = Visibility.Collapsed;
            listBoxsearchresult.Visibility = Visibility.Collapsed;
            listBoxlogresult.Visibility = Visibility.Collapsed;
            listBoxPrefetchresult.Visibility = Visibility.Collapsed;
            listBoxrecentresult.Visibility = Visibility.Collapsed;
            listBoxerrorresult.Visibility = Visibility.Collapsed;
            listBoxthumbnialresult.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Category 2: heading from btnoptimize2, shows listBoxcacheresult.
        /// </summary>
        private void cacheresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize2"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxcacheresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 3: heading from btnoptimize3, shows listBoxsearchresult.
        /// </summary>
        private void searchresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize3"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxsearchresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 4: heading from btnoptimize4, shows listBoxlogresult.
        /// </summary>
        private void logresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize4"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxlogresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 5: heading from btnoptimize5, shows listBoxPrefetchresult.
        /// </summary>
        private void Prefetchresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize5"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxPrefetchresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 6: heading from btnoptimize6, shows listBoxrecentresult.
        /// </summary>
        private void recentresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize6"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxrecentresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 7: heading from btnoptimize7, shows listBoxerrorresult.
        /// </summary>
        private void errorresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize7"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxerrorresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Category 8: heading from btnoptimize8, shows listBoxthumbnialresult.
        /// </summary>
        private void thumbnialresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["btnoptimize8"] as string;
            filetype.Text = fileTypeText;

            panelres1244.Visibility = Visibility.Collapsed;
            panelres123.Visibility = Visibility.Collapsed;
            panelitemlist.Visibility = Visibility.Visible;
            listBoxthumbnialresult.Visibility = Visibility.Visible;
            backpanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes the browser item view by collapsing its back bar, its container and all four
        /// browser list boxes. No summary panel is re-shown here, because the browser handlers
        /// below never collapse one.
        /// </summary>
        private void backbrowserbtn_Click_1(object sender, RoutedEventArgs e) //back page
        {
            try
            {
                backbrowserpanel.Visibility = Visibility.Collapsed;
                browseritem.Visibility = Visibility.Collapsed;
                listBoxChorm.Visibility = Visibility.Collapsed;
                listBoxEdge.Visibility = Visibility.Collapsed;
                listBoxfirefox.Visibility = Visibility.Collapsed;
                listBoxopera.Visibility = Visibility.Collapsed;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets the browser heading from txtChromeFile and shows the browser back bar, its
        /// container and listBoxChorm. The three handlers below follow the same pattern.
        /// </summary>
        private void Chromeresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["txtChromeFile"] as string;
            filebrowertype.Text = fileTypeText;
            backbrowserpanel.Visibility = Visibility.Visible;
            browseritem.Visibility = Visibility.Visible;
            listBoxChorm.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This handler shows listBoxEdge, with its heading taken from txtinterFile.
        /// </summary>
        private void Explorerresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["txtinterFile"] as string;
            filebrowertype.Text = fileTypeText;
            backbrowserpanel.Visibility = Visibility.Visible;
            browseritem.Visibility = Visibility.Visible;
            listBoxEdge.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows listBoxfirefox with the txtMozilaFile heading.
        /// </summary>
        private void Firefoxresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["txtMozilaFile"] as string;
            filebrowertype.Text = fileTypeText;
            backbrowserpanel.Visibility = Visibility.Visible;
            browseritem.Visibility = Visibility.Visible;
            listBoxfirefox.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows listBoxopera with the txtoperaFile heading.
        /// </summary>
        private void Operaresult_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string fileTypeText = Resources["txtoperaFile"] as string;
            filebrowertype.Text = fileTypeText;
            backbrowserpanel.Visibility = Visibility.Visible;
            browseritem.Visibility = Visibility.Visible;
            listBoxopera.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resetting close_minimize to 0 keeps a later confirmation from acting on a close or
        /// minimize request the user has just cancelled.
        /// </summary>
        private void execloceCancel_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                close_minimize = 0;
                Execlosepanel.Visibility = Visibility.Collapsed;
                rectanglenoti.Visibility = Visibility.Collapsed;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Confirms the pending close_minimize request. A value of 1 stops the WelveDorService
        /// service and kills processes named "soldavio BravoNo", and 2 hides the panel and
        /// minimizes the window. Any other value only resets the flag.
        /// </summary>
        private void execloseback_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (close_minimize == 1)
                {
                    //closebtn
                    try
                    {
                        //service Stop
                        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("WelveDorService");
                        // ServiceController.Stop throws when the service is already stopped, so it
                        // is called only in other states. A missing service or a denied stop is
                        // caught right here, so the process loop below still runs.
                        if (!service.Status.Equals(System.ServiceProcess.ServiceControllerStatus.Stopped) &&
                        !service.Status.Equals(System.ServiceProcess.ServiceControllerStatus.StopPending))
                        {
                            service.Stop();
                        }
                    }
                    catch (Exception) { }
                    // Every running process is scanned for an exact, case-sensitive name match.
                    foreach (Process proc in Process.GetProcesses())
                    {

                        // Processes whose name comes back empty are skipped before the comparison.
                        if (!string.IsNullOrEmpty(proc.ProcessName))
                        {

                            string processname = proc.ProcessName;

                            if (processname == "soldavio BravoNo")
                            {
                                try
                                {
                                    // For each match, every instance with that name is looked up
                                    // and killed. A Kill that fails, for example because access is
                                    // denied or the process has already exited, is swallowed so
                                    // the outer loop continues.
                                    Process[] processes = Process.GetProcessesByName(processname);
                                    foreach (Process process in processes)
                                    {
                                        process.Kill();
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                else if (close_minimize == 2)
                {
                    //minimizebtn
                    Execlosepanel.Visibility = Visibility.Collapsed;
                    rectanglenoti.Visibility = Visibility.Collapsed;
                    WindowState = WindowState.Minimized;
                }
                // Reached after either branch, so the next confirmation starts from "no request".
                close_minimize = 0;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Stops the running scan and returns to the screen named in typestop.Text. scantype 1 to 8
        /// selects the one worker that gets CancelAsync; any other value cancels nothing.
        /// CancelAsync only requests cancellation, so each worker must check for it itself.
        /// </summary>
        private void scanonAllStop_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (scantype == 1)
                {
                    tempWorkerClean.CancelAsync();
                }
                if (scantype == 2)
                {
                    Cachework.CancelAsync();
                }
                if (scantype == 3)
                {
                    SearchHistorywork.CancelAsync();
                }
                if (scantype == 4)
                {
                    Log.CancelAsync();
                }
                if (scantype == 5)
                {
                    prefetchwork.CancelAsync();
                }
                if (scantype == 6)
                {
                    RecentFilework.CancelAsync();
                }
                if (scantype == 7)
                {
                    windowsErrorReportingwork.CancelAsync();
                }
                if (scantype == 8)
                {
                    Thumbnailwork.CancelAsync();
                }
                // The confirmation panel and its overlay are hidden whatever typestop holds. If
                // typestop matches none of the four values below, the method does nothing more.
                hide();
                rectanglenoti.Visibility = Visibility.Collapsed;
                scanonAllpanel.Visibility = Visibility.Collapsed;

                // "home" rebuilds the dashboard. Scanhide plays only when scan is 1, the four
                // navigation buttons go back to the base color, and optimize1's background
                // animates to the highlight color.
                if (typestop.Text == "home")
                {
                    if (scan == 1)
                    {
                        var scanHide = Resources["Scanhide"] as Storyboard;
                        scanHide.Begin();
                    }
                    rectanglenoti1.Visibility = Visibility.Collapsed;
                    // The same base color is applied to the Protect, RegistryCleaner,
                    // BrowserCleaner and OneClickOptimize buttons, each with its own brush.
                    Color protectColor = (Color)ColorConverter.ConvertFromString("#2A374B");
                    Brush protectBrush = new SolidColorBrush(protectColor);
                    Protect.Background = protectBrush;
                    Color registryColor = (Color)ColorConverter.ConvertFromString("#2A374B");
                    Brush registryBrush = new SolidColorBrush(registryColor);
                    RegistryCleaner.Background = registryBrush;
                    Color browserColor = (Color)ColorConverter.ConvertFromString("#2A374B");
                    Brush browserBrush = new SolidColorBrush(browserColor);
                    BrowserCleaner.Background = browserBrush;
                    Color oneClickColor = (Color)ColorConverter.ConvertFromString("#2A374B");
                    Brush oneClickBrush = new SolidColorBrush(oneClickColor);
                    OneClickOptimize.Background = oneClickBrush;
                    ColorAnimation highlightAnimation = new ColorAnimation();
                    highlightAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
                    highlightAnimation.Duration = TimeSpan.FromSeconds(1.5);
                    // The path targets the Color of a SolidColorBrush in Panel.Background, so
                    // optimize1 must be a Panel whose Background is a SolidColorBrush. The
                    // animation has no From, so it starts from the current color and reaches the
                    // highlight after 1.5 s.
                    PropertyPath backgroundColorPath = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)");
                    Storyboard highlightStoryboard = new Storyboard();
                    Storyboard.SetTarget(highlightAnimation, optimize1);
                    Storyboard.SetTargetProperty(highlightAnimation, backgroundColorPath);
                    highlightStoryboard.Children.Add(highlightAnimation);
                    highlightStoryboard.Begin();
                    // The selection flags mark the dashboard as the selected view and clear the
                    // other four.
                    dashboardSelected = 1;
                    Optimize = 0;
                    browserSelected = 0;
                    registrySelected = 0;
                    protectSelected = 0;
                    // Each ScaleTransform takes scaleX, scaleY, centerX and centerY. image11 gets
                    // 1.1 and the rest get 1, so only image11 appears enlarged. For a
                    // 50-unit-square image, the (25,25) centre is its middle, so 1.1 grows it by
                    // 2.5 units on each side.
                    ScaleTransform scaleImage1 = new ScaleTransform(1, 1, 25, 25);
                    image1.RenderTransform = scaleImage1;

                    ScaleTransform scaleImage14 = new ScaleTransform(1, 1, 25, 25);
                    image14.RenderTransform = scaleImage14;

                    ScaleTransform scaleImage13 = new ScaleTransform(1, 1, 25, 25);
                    image13.RenderTransform = scaleImage13;

                    ScaleTransform scaleImage12 = new ScaleTransform(1, 1, 25, 25);
                    image12.RenderTransform = scaleImage12;

                    ScaleTransform scaleImage11 = new ScaleTransform(1.1, 1.1, 25, 25);
                    image11.RenderTransform = scaleImage11;

                    var browserScanHide = Resources["BrowserScanhide"] as Storyboard;
                    browserScanHide.Begin();

                    var optimizeHide = Resources["Optimizehide"] as Storyboard;
                    optimizeHide.Begin();

                    // Clearing mainload removes whatever page was hosted there, so the dashboard
                    // that teopen reveals is not covered.
                    mainload.Children.Clear();

                    var dashboardOpen = Resources["teopen"] as Storyboard;
                    dashboardOpen.Begin();

                    // All four branches finish the same way: scanstop becomes 1, scan becomes 0,
                    // ScanCheck is stored as "off" and the optimize panel collapses.
                    scanstop = 1;
                    scan = 0;

                    if (RegistryManager.Exists("ScanCheck"))
                    {
                        RegistryManager.Delete("ScanCheck");
                    }
                    RegistryManager.Set("ScanCheck", "off");

                    optimizepanel.Visibility = Visibility.Collapsed;

                }
                else if (typestop.Text == "linkopti")
                {
                    // "linkopti" plays Scanhide without checking scan and calls onclick. After
                    // resetting the scan state, it opens the details dialog, which blocks this
                    // handler until that window closes.
                    var scanHide = Resources["Scanhide"] as Storyboard;
                    scanHide.Begin();
                    onclick();
                    rectanglenoti1.Visibility = Visibility.Collapsed;
                    scanstop = 1;
                    scan = 0;
                    if (RegistryManager.Exists("ScanCheck"))
                    {
                        RegistryManager.Delete("ScanCheck");
                    }
                    RegistryManager.Set("ScanCheck", "off");
                    optimizepanel.Visibility = Visibility.Collapsed;
                    showdetail();
                }
                else if (typestop.Text == "sidemenu")
                {
                    // "sidemenu" hides the scan view and then reopens the side menu with the
                    // opensidemenu storyboard.
                    var scanHide = Resources["Scanhide"] as Storyboard;
                    scanHide.Begin();
                    onclick();
                    rectanglenoti1.Visibility = Visibility.Collapsed;
                    var openSidemenu = Resources["opensidemenu"] as Storyboard;
                    openSidemenu.Begin();
                    scanstop = 1;
                    scan = 0;
                    if (RegistryManager.Exists("ScanCheck"))
                    {
                        RegistryManager.Delete("ScanCheck");
                    }
                    RegistryManager.Set("ScanCheck", "off");
                    optimizepanel.Visibility = Visibility.Collapsed;
                }
                else if (typestop.Text == "noti")
                {
                    // "noti" hides the scan view and then opens the notification side panel with
                    // the opensideNoti storyboard.
                    var scanHide = Resources["Scanhide"] as Storyboard;
                    scanHide.Begin();
                    onclick();
                    rectanglenoti1.Visibility = Visibility.Collapsed;
                    var openSideNoti = Resources["opensideNoti"] as Storyboard;
                    openSideNoti.Begin();
                    scanstop = 1;
                    scan = 0;
                    if (RegistryManager.Exists("ScanCheck"))
                    {
                        RegistryManager.Delete("ScanCheck");
                    }
                    RegistryManager.Set("ScanCheck", "off");
                    optimizepanel.Visibility = Visibility.Collapsed;
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the details window, the files the scan listed under each category.
        /// </summary>
        private void showdetail()
        {
            // Uses the same owned, faded-in modal pattern as the edit dialog. There is no try
            // here, so a failure reaches the caller; the stop-scan handler that calls it absorbs
            // that failure in its own catch.
            ShowDetails showDetails = new ShowDetails();
            showDetails.Owner = Window.GetWindow(this);
            DoubleAnimation fadeIn = new DoubleAnimation();
            fadeIn.From = 0;
            fadeIn.To = 1;
            fadeIn.Duration = new Duration(TimeSpan.FromSeconds(.2));
            showDetails.BeginAnimation(OpacityProperty, fadeIn);
            shadow.Visibility = Visibility.Visible;
            showDetails.ShowDialog();
            shadow.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Dismisses the stop-scan confirmation and both overlays without calling CancelAsync or
        /// changing scantype, so a scan in progress keeps running.
        /// </summary>
        private void scanonAllCancel_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                rectanglenoti1.Visibility = Visibility.Collapsed;
                rectanglenoti.Visibility = Visibility.Collapsed;
                scanonAllpanel.Visibility = Visibility.Collapsed;

            }
            catch
            {

            }
        }
    }
}
