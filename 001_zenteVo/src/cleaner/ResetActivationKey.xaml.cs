/*
 * Clears the stored account, plan and token values and puts the registry back into the trial
 * state. It then restarts the application so the new process starts as a trial. Cancel only closes
 * the window. Localized strings are merged into the window's resources before the markup is built,
 * using the same language-code mapping as the other dialogs.
 */
using System;
using System.Windows;
using cleaner.Helpers;

namespace cleaner
{
    public partial class ResetActivationKey : Window
    {
        public ResetActivationKey()
        {
            SetLanguageDictionary();
            InitializeComponent();
        }

        private void ResetConfirmBtn(object sender, RoutedEventArgs e)
        {
            // Removes the user and guest identity, contact details, plan, token, validity and
            // per-feature entries, one key at a time.
            RegistryManager.Delete("User_id");
            RegistryManager.Delete("Guest_id");
            RegistryManager.Delete("UserName");
            RegistryManager.Delete("Useremail");
            RegistryManager.Delete("Usermobil");
            RegistryManager.Delete("Plan_id");
            RegistryManager.Delete("Plan_name");
            RegistryManager.Delete("Token_id");
            RegistryManager.Delete("Token");
            RegistryManager.Delete("Validity_days");
            RegistryManager.Delete("Browser_cleaner");
            RegistryManager.Delete("Registry_cleaner");
            RegistryManager.Delete("System_optimizer");

            // To Reset complete version
            RegistryManager.Set("Condition", "Trial");
            // Both trial message flags are switched off along with the Trial condition set just
            // above.
            RegistryManager.Set("Trialmess1", "off");
            RegistryManager.Set("Trialmess2", "off");

            // Expiry values are removed as well, so the restarted instance has no earlier expiry
            // to read.
            RegistryManager.Delete("Expire");
            RegistryManager.Delete("ExpireDay");

            // Every registry write comes before this call, so the new process reads the reset
            // values. Restart launches the new instance, and the WPF application is then shut down
            // explicitly.
            System.Windows.Forms.Application.Restart();
            Application.Current.Shutdown();
        }

        private void ResetCancelBtn(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SetLanguageDictionary()
        {
            try
            {
                var dict = new ResourceDictionary();
                // Same mapping as the other dialogs: an unknown or absent code falls back to
                // en-GB, and a failure leaves no dictionary merged.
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
