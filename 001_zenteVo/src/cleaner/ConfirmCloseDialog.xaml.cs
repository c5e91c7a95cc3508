/*
 * Asks the user whether to exit the application. The localized string dictionary is loaded before
 * the XAML is built. Exit and Cancel each record the answer in ShouldClose and then close the
 * window, so a caller shows the dialog modally and reads ShouldClose afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using cleaner.Helpers;

namespace cleaner
{
    public partial class ConfirmCloseDialog : Window
    {
        /// <summary>
        /// Stays false unless Exit was clicked, including when the window is closed from the title
        /// bar or by Cancel.
        /// </summary>
        public bool ShouldClose { get; private set; }

        public ConfirmCloseDialog()
        {
            // Runs before InitializeComponent so the merged string dictionary is already in
            // Resources when the markup is parsed.
            SetLanguageDictionary();
            InitializeComponent();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            ShouldClose = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ShouldClose = false;
            Close();
        }

        private void SetLanguageDictionary()
        {
            try
            {
                var dict = new ResourceDictionary();
                // Maps the stored language code to a resource file. "ZH" loads zh-CN, while "US",
                // an absent value (with "US" passed as the fallback) or any unknown code such as
                // "IT" loads en-GB. Any load failure is swallowed and no dictionary is merged.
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
