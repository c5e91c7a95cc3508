/*
 * Asks for a password and compares it with the one RegistryManager stores under "Password". status
 * becomes true, and the window closes, only on an exact match, so callers read status after
 * ShowDialog returns. When the window loads, its labels come from a string dictionary chosen by
 * the stored "Language" code.
 */
using cleaner.Helpers;
using System;
using System.Windows;

namespace zenteVo
{
	public partial class Checkpassword : Window
	{
		public string pass;
		public bool status;

		public Checkpassword()
		{
			status = false;
			InitializeComponent();
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			string savedPassword = RegistryManager.GetString("Password");
			// Equals is an ordinal, case-sensitive comparison; a wrong entry keeps the window open
			// with status false.
			if (textBox1.Password.Equals(savedPassword))
			{
				status = true;
				Close();
				return;
			}
			status = false;
		}

		private void Forget_Click(object sender, RoutedEventArgs e)
		{
			new Forgetpassword { Owner = this }.ShowDialog();
		}

		/// <summary>
		/// Closing here without a match leaves status false.
		/// </summary>
		private void Button_Click_2(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void Window_Loaded_1(object sender, RoutedEventArgs e)
		{
			SetLanguageDictionary();
		}

		private void SetLanguageDictionary()
		{
			try
			{
				var language = RegistryManager.GetString("Language");
				ResourceDictionary dict = new ResourceDictionary();

				// A null or unknown code goes to the default branch and loads the en-GB strings.
				switch (language)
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

				// Any failure, such as a missing resource file, is swallowed, and the strings
				// declared in the XAML stay in use.
				this.Resources.MergedDictionaries.Add(dict);
			}
			catch
			{
			}
		}
	}
}
