/*
 * Lets the user choose the interface language and stores the choice as a two-letter code under the
 * "Language" registry value. On load, selectlang moves the combo box to the stored code's
 * position, and SetLanguageDictionary merges the matching string resource file into this window.
 * Submit takes the code from the selected item's Name, saves it, re-merges the dictionary from the
 * saved value and closes. Forgetpassword reads the same registry value in its own Loaded handler,
 * so other windows apply the new language when they next load. LanguagePopup writes "off" under a
 * fixed current-user registry key.
 */
namespace zenteVo
{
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

    /// <summary>
    /// Language.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Language : System.Windows.Window
    {
        public Language()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Closes without saving, so the stored language is left unchanged.
        /// </summary>
        private void leftmenuclose_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Close();
        }
        private void StackPanel_MouseMove_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove is only valid while the left button is held, and it throws otherwise; the
            // check limits it to real drags.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            // The selected item's Name is used as the language code itself, so each ComboBoxItem
            // must be named exactly as the registry codes in the switches; for example, an item
            // named "FR" stores "FR" and later loads fr-FR.
            string languageCode = ((System.Windows.Controls.ComboBoxItem)combo1.SelectedItem).Name;
            SaveLanguage(languageCode);
            // Reads the code back from the registry rather than using languageCode, so a failed
            // save re-merges whatever value was stored before.
            SetLanguageDictionary();
            Close();
        }
        public void LanguagePopup()
        {
            try
            {
                using RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\WelveDor\\Protection");
                if (key.GetValue("LanguagePopup") != null)
                {
                    // Any earlier value is removed, and "off" is then written as a string; passing
                    // false means a missing value does not throw.
                    key.DeleteValue("LanguagePopup", false);
                }
                key.SetValue("LanguagePopup", "off");
            }
            catch
            {
            }
        }
        private void SetLanguageDictionary()
        {
            try
            {
                ResourceDictionary dict = new ResourceDictionary();
                // Uses the same code-to-file mapping as the Forgetpassword window, so a code added
                // here must be added there too to be honoured.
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
                // Each call adds another merged dictionary instead of replacing the last one;
                // because the newest wins key lookups, the file merged in Submit overrides the one
                // merged in Loaded.
                Resources.MergedDictionaries.Add(dict);
            }
            catch
            {
            }
        }

        public void SaveLanguage(string name)
        {
            try
            {
                // The old value is deleted before the new one is set, and failures are swallowed;
                // if Set fails after Delete, no language is stored and every switch falls back to
                // its default.
                cleaner.Helpers.RegistryManager.Delete("Language");
                cleaner.Helpers.RegistryManager.Set("Language", name);
            }
            catch
            {
            }
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            selectlang();
            SetLanguageDictionary();
        }
        public void selectlang()
        {
            try
            {
                // The indexes must follow the combo box's item order: US 0, ZH 1, RU 2, ES 3, FR
                // 4, JP 5, AE 6, DE 7. A missing or unknown code selects the first item.
                switch (cleaner.Helpers.RegistryManager.GetString("Language"))
                {
                    case "US":
                        combo1.SelectedIndex = 0;//us
                        break;
                    case "ZH":
                        combo1.SelectedIndex = 1;
                        break;
                    case "RU":
                        combo1.SelectedIndex = 2;
                        break;
                    case "ES":
                        combo1.SelectedIndex = 3;
                        break;
                    case "FR":
                        combo1.SelectedIndex = 4;
                        break;
                    case "JP":
                        combo1.SelectedIndex = 5;
                        break;
                    case "AE":
                        combo1.SelectedIndex = 6;
                        break;
                    case "DE":
                        combo1.SelectedIndex = 7;
                        break;
                    default:
                        combo1.SelectedIndex = 0;//us
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
