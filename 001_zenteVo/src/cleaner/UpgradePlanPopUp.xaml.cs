/*
 * Shows an upgrade prompt whose title comes from PopupTitle, or from the localized dictionary when
 * no title is set. The "ShowUpgrade" flag chooses between the upgrade button and a coming-soon
 * notice. Upgrading builds a portal URL from the stored user, plan and token values and opens it
 * in the default browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using cleaner.Helpers;

namespace cleaner
{
    public partial class UpgradePlanPopUp : Window
    {
        /// <summary>
        /// Read in Window_Loaded, so a caller must set it between construction and showing the
        /// window.
        /// </summary>
        public string? PopupTitle { get; set; }

        public UpgradePlanPopUp()
        {
            SetLanguageDictionary();
            InitializeComponent();

            // "no" shows the coming-soon notice in place of the button, and "yes" shows the
            // button. Any other value keeps the markup's defaults.
            string Validitymessrequired = RegistryManager.GetString("ShowUpgrade", "no");
            if (Validitymessrequired == "no")
            {
                UpgradeButton.Visibility = Visibility.Collapsed;
                ComingSoon.Visibility = Visibility.Visible;
            }
            else if (Validitymessrequired == "yes")
            {
                UpgradeButton.Visibility = Visibility.Visible;
                ComingSoon.Visibility = Visibility.Collapsed;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(PopupTitle))
            {
                upgradeTitle.Text = PopupTitle;
            }
            else
            {
                // Falls back to the localized title. This depends on SetLanguageDictionary having
                // merged a dictionary that defines this key.
                upgradeTitle.Text = Resources["lblUpgradePlanePopupTitle"].ToString();
            }
        }

        private void Upgrade_plan(object sender, RoutedEventArgs e)
        {
            var BaseUrl = "https://portal.example";
            string token = RegistryManager.GetString("Token", null);
            // Convert.ToInt32 on a null string returns 0, so a missing id appears as 0 in the URL.
            // A non-numeric value throws, and nothing in this handler catches it.
            int apatid = Convert.ToInt32(RegistryManager.GetString("Token_id", null));
            int apid = Convert.ToInt32(RegistryManager.GetString("Plan_id", null));
            int auid = Convert.ToInt32(RegistryManager.GetString("User_id", null));
            // For example, User_id "42", Plan_id "3" and Token_id "7" give the query
            // auid=42&apid=3&atid=7&at= followed by the stored token, appended to the trimmed base
            // with "/token-upgrade".
            var planurl = $"{BaseUrl.TrimEnd('/')}/token-upgrade?auid={auid}&apid={apid}&atid={apatid}&at={token}";
            // Opens the URL through the shell so the default browser handles it, then closes the
            // popup.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = planurl, UseShellExecute = true });
            Close();
        }

        private void Cancel_Plan(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SetLanguageDictionary()
        {
            try
            {
                var dict = new ResourceDictionary();
                // Same language-code mapping as the other dialogs: an unknown or absent code loads
                // en-GB, and failures are swallowed.
                var lang = RegistryManager.GetString("Language", "US");
                switch (lang)
                {
                    case "US": dict.Source = new Uri("Resources/StringResources.en-GB.xaml", UriKind.Relative); break;
                    case "ZH": dict.Source = new Uri("Resources/StringResources.zh-CN.xaml", UriKind.Relative); break;
                    case "RU": dict.Source = new Uri("Resources/StringResources.ru-RU.xaml", UriKind.Relative); break;
                    case "ES": dict.Source = new Uri("Resources/StringResources.es-ES.xaml", UriKind.Relative); break;
                    case "FR": dict.Source = new Uri("Resources/StringResources.fr-FR.xaml", UriKind.Relative); break;
                    case "JP": dict.Source = new Uri("Resources/StringResources.ja-JP.xaml", UriKind.Relative); break;
                    case "AE": dict.Source = new Uri("Resources/StringResources.ar-AE.xaml", UriKind.Relative); break;
                    case "DE": dict.Source = new Uri("Resources/StringResources.de-DE.xaml", UriKind.Relative); break;
                    default: dict.Source = new Uri("Resources/StringResources.en-GB.xaml", UriKind.Relative); break;
                }
                Resources.MergedDictionaries.Add(dict);
            }
            catch { }
        }
    }
}
