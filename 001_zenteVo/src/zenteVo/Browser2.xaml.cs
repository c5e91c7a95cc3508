/*
 * Shows which browsers can be cleaned and the last browser-cleaning result, inside a host
 * MainWindow. When the control loads, show() checks the registry for four browsers and enables or
 * dims their panels. CleanState and LastScanText, which the host sets before loading, then choose
 * the status icon, the labels and the status text. Both registry checks walk the StartMenuInternet
 * client keys in the same way: MachineBrowserInstalled uses the machine hive and
 * UserBrowserInstalled the current user's. The optimize button hands the work back to
 * MainWindow.BrowserOptimize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;
using System.Windows.Controls.Primitives;


namespace zenteVo
{
    /// <summary>
    /// Interaction logic for Browser2.xaml
    /// </summary>
    public partial class Browser2 : UserControl
    {

        




        public Browser2()
        {
            InitializeComponent();
            
        }

     




        private void optimize_Click_1(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow returns the window hosting this control, so the button relies on
            // that window being a MainWindow.
            var window = Window.GetWindow(this) as MainWindow;
           window.BrowserOptimize();
        }

        /// <summary>
        /// Read only in UserControl_Loaded_1, so a value set after the control has loaded does not
        /// appear until it loads again; 0 keeps the XAML look, 1 shows the optimized state and any
        /// other value shows the not-optimized state.
        /// </summary>
        public int CleanState { get; set; }
        /// <summary>
        /// Also read only on load; null and the text "0" both leave the status text empty.
        /// </summary>
        public string LastScanText { get; set; }
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {

            // An exception from the registry checks or the image loading is shown in a message
            // box, and every step after the failing one is skipped.
            try
            {
                // Runs before the status handling, so a failed check also leaves the status icon
                // and labels untouched.
                show();



                switch (CleanState)
                {
                    
                    // 0 keeps whatever icon and label visibility the XAML declares.
                    case 0:
                        
                        break;
                    case 1:

                        // UriSource is set between BeginInit and EndInit, as BitmapImage
                        // initialization requires.
                        System.Windows.Media.Imaging.BitmapImage optimizedIcon = new System.Windows.Media.Imaging.BitmapImage();
                        optimizedIcon.BeginInit();
                        optimizedIcon.UriSource = new System.Uri("menuicon/KKSoldaVio_31032021_04.png", UriKind.Relative);
                        optimizedIcon.EndInit();
                        statusimg.Source = optimizedIcon;
                        lbloptimize.Visibility = Visibility.Visible;
                        lblNotoptimize.Visibility = Visibility.Hidden;
                        break;
                        
                    // Any value other than 0 or 1, for example 2 or -1, is shown as not optimized.
                    default:
                        System.Windows.Media.Imaging.BitmapImage notOptimizedIcon = new System.Windows.Media.Imaging.BitmapImage();
                        notOptimizedIcon.BeginInit();
                        notOptimizedIcon.UriSource = new System.Uri("menuicon/KKSoldaVio_31032021_05.png", UriKind.Relative);
                        notOptimizedIcon.EndInit();
                        statusimg.Source = notOptimizedIcon;
                        lbloptimize.Visibility = Visibility.Hidden;
                        lblNotoptimize.Visibility = Visibility.Visible;
                        break;
                }

                if (LastScanText != null)
                    {
                       string lastScanText = LastScanText.ToString();

                        // "0" is treated as no result yet, so the label is cleared instead of
                        // showing a zero.
                        if (lastScanText == "0")
                        {
                            lblbrowserstatus.Text = "";
                        }
                        else {
                            lblbrowserstatus.Text =lastScanText;
                        }
                        
                            
                       
                    }
                    else
                    {
                        lblbrowserstatus.Text = "";
                        
                    }



            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A panel is enabled when its check returns 1; otherwise it is disabled and drawn at half
        /// opacity. Three browsers are looked up in the machine hive and Opera Stable in the
        /// current-user hive.
        /// </summary>
        public void show()
        {
            // Install
            int chromeStatus = MachineBrowserInstalled("Google Chrome");
            if (chromeStatus == 1)
            {
                ui2.IsEnabled = true;
            }
            else
            {
                ui2.IsEnabled = false;
                ui2.Opacity = 0.5;
            }


            int explorerStatus = MachineBrowserInstalled("Internet Explorer");
            if (explorerStatus == 1)
            {
                ui1.IsEnabled = true;
            }
            else
            {
                ui1.IsEnabled = false;
                ui1.Opacity = 0.5;
            }


            int firefoxStatus = MachineBrowserInstalled("Mozilla Firefox");
            if (firefoxStatus == 1)
            {
                 ui3.IsEnabled = true;
            }
            else
            {
                 ui3.IsEnabled = false;
                 ui3.Opacity = 0.5;

            }


            int operaStatus = UserBrowserInstalled("Opera Stable");
            if (operaStatus == 1)
            {
                    ui4.IsEnabled = true;
            }
            else
            {
                    ui4.IsEnabled = false;
                    ui4.Opacity = 0.5;
            }


        }

        public void browserstatus()
        {

        }

        /// <summary>
        /// Returns 1 when any subkey of SOFTWARE\Clients\StartMenuInternet has a non-empty default
        /// value under shell\open\command and its own default value equals displayName exactly,
        /// including case; otherwise it returns 0, also when the key is absent. The loop keeps
        /// going after a match. For example, with "Mozilla Firefox", a client key whose default
        /// value reads "mozilla firefox", or whose command is empty, does not count.
        /// </summary>
        public static int MachineBrowserInstalled(string displayName)
        {
            int status = 0;
            // Registry32 selects the 32-bit registry view, which on 64-bit Windows maps to the
            // redirected WOW6432Node branch of this hive.
            using (var key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
            {
                var browsers = key.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
                if (browsers != null)
                {
                    foreach (string browserName in browsers.GetSubKeyNames())
                    {
                        if (browsers.OpenSubKey(browserName) != null)
                        {
                            if (browsers.OpenSubKey(browserName).OpenSubKey("shell") != null)
                            {
                                if (browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open") != null)
                                {

                                    if (browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command") != null)
                                    {
                                        var commandLine = browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command").GetValue(null) as string;
                                        // A client with no open command is skipped even when its
                                        // display name matches.
                                        if (!string.IsNullOrEmpty(commandLine))
                                        {
                                            commandLine = commandLine.Trim("\"".ToCharArray());
                                            var value = browsers.OpenSubKey(browserName).GetValue(null);
                                            // The explicit cast throws if the default value is
                                            // stored as a non-string type, and that exception
                                            // reaches the handler in UserControl_Loaded_1.
                                            if ((string)value == displayName)
                                            {
                                                status = 1;
                                                

                                            }


                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return status;
        }


        //current user
        public static int UserBrowserInstalled(string displayName)
        {

            // Same walk and matching as MachineBrowserInstalled, but in the current user's hive,
            // so it finds only client keys registered for this user.
            int status = 0;
            using (var key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32))
            {
                var browsers = key.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
                if (browsers != null)
                {
                    foreach (string browserName in browsers.GetSubKeyNames())
                    {
                        if (browsers.OpenSubKey(browserName) != null)
                        {
                            if (browsers.OpenSubKey(browserName).OpenSubKey("shell") != null)
                            {
                                if (browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open") != null)
                                {

                                    if (browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command") != null)
                                    {
                                        var commandLine = browsers.OpenSubKey(browserName).OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command").GetValue(null) as string;
                                        if (!string.IsNullOrEmpty(commandLine))
                                        {
                                            commandLine = commandLine.Trim("\"".ToCharArray());
                                            var value = browsers.OpenSubKey(browserName).GetValue(null);
                                            if ((string)value == displayName)
                                            {
                                                status = 1;
                                            }


                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return status;

        }
    }

    }
