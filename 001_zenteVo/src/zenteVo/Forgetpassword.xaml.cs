/*
 * Shows the stored password only to a user who types the matching stored token. Submit passes the
 * text box content to checklicencekey, which compares it with the "Token" value read through
 * RegistryManager. It then swaps the input controls for a result text and a second close button.
 * On load the window merges a string resource dictionary chosen by the "Language" registry value,
 * and both result messages are looked up in that merged dictionary.
 */
using Application = System.Windows.Application;
using System;
using System.CodeDom.Compiler;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Net.Http;
using System.ServiceProcess;
using System.Text.Json;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices.ComTypes;

namespace zenteVo
{
    public partial class Forgetpassword : Window
    {
        public Forgetpassword()
        {
            InitializeComponent();
        }
        private void Submit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty input is ignored and the form stays as it is; any exception raised during
                // the check is discarded by the empty catch.
                if (!string.IsNullOrEmpty(textBox1.Text))
                {
                    checklicencekey(textBox1.Text);
                }
            }
            catch
            {
            }
        }
        public void checklicencekey(string key)
        {
            // A missing registry value becomes "", and the "" test below keeps an absent or empty
            // token from ever matching.
            string registrytoken = cleaner.Helpers.RegistryManager.GetString("Token") ?? "";
            if (registrytoken != "" && registrytoken == key)
            {
                string registrypassword = cleaner.Helpers.RegistryManager.GetString("Password") ?? "";
                // Both branches hide the same four input controls and show showpass and Cancel1,
                // so after one attempt the window offers no way back to the input form, only
                // closing.
                textBox1.Visibility = System.Windows.Visibility.Hidden;
                lbltext.Visibility = System.Windows.Visibility.Hidden;
                Submit.Visibility = System.Windows.Visibility.Hidden;
                Cancel.Visibility = System.Windows.Visibility.Hidden;
                showpass.Visibility = Visibility.Visible;
                Cancel1.Visibility = Visibility.Visible;
                // The localized prefix and the stored password are joined with a single space; if
                // the key is not found, the lookup yields null and the text starts with that
                // space.
                var forgetpass = Resources["forgetpass"] as string;

                showpass.Text = forgetpass + " " + registrypassword;
            }
            else
            {
                textBox1.Visibility = System.Windows.Visibility.Hidden;
                lbltext.Visibility = System.Windows.Visibility.Hidden;
                Submit.Visibility = System.Windows.Visibility.Hidden;
                Cancel.Visibility = System.Windows.Visibility.Hidden;
                Cancel1.Visibility = Visibility.Visible;
                showpass.Visibility = Visibility.Visible;
                var forgetpassworng = Resources["forgetpassworng"] as string;
                showpass.Text = forgetpassworng.ToString();
            }
        }
        public void sendmail(string toAddress, string message)
        {
        }

        private void Cancel_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            SetLanguageDictionary();
        }
        /// <summary>
        /// Picks one string resource file from the two-letter code stored under "Language"; for
        /// example "JP" loads StringResources.ja-JP.xaml, while "US", a missing value or any
        /// unrecognized code all load the en-GB file.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                ResourceDictionary dict = new ResourceDictionary();
                switch (cleaner.Helpers.RegistryManager.GetString("Language"))
                {
                    case "US":
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;
                    case "ZH":
                        dict.Source = new Uri("..\\Resources\\StringResources.zh-CN.xaml", UriKind.Relative);
                        break;
                    case "RU":
                        dict.Source = new Uri("..\\Resources\\StringResources.ru-RU.xaml", UriKind.Relative);
                        break;
                    case "ES":
                        dict.Source = new Uri("..\\Resources\\StringResources.es-ES.xaml", UriKind.Relative);
                        break;
                    case "FR":
                        dict.Source = new Uri("..\\Resources\\StringResources.fr-FR.xaml", UriKind.Relative);
                        break;
                    case "JP":
                        dict.Source = new Uri("..\\Resources\\StringResources.ja-JP.xaml", UriKind.Relative);
                        break;
                    case "AE":
                        dict.Source = new Uri("..\\Resources\\StringResources.ar-AE.xaml", UriKind.Relative);
                        break;
                    case "DE":
                        dict.Source = new Uri("..\\Resources\\StringResources.de-DE.xaml", UriKind.Relative);
                        break;
                    default:
                        dict.Source = new Uri("..\\Resources\\StringResources.en-GB.xaml", UriKind.Relative);
                        break;
                }
                // A dictionary merged later wins lookups for keys it shares with earlier ones, so
                // this file's strings take effect; if loading fails, the catch leaves the window
                // with its existing resources.
                Resources.MergedDictionaries.Add(dict);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancel1 is the close button that replaces Cancel once a result is shown.
        /// </summary>
        private void Cancel1_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
