/*
 * Runs the first-run window that offers setup, activation, purchase and language choice. The
 * constructor shows or hides the purchase buttons from the stored ShowBuyNow flag. It also starts
 * a background fetch of server settings, which writes ShowUpgrade and ShowBuyNow back to the
 * registry and updates the Buy Now button on the UI thread. Setup and activation hide this window
 * and run their dialog modally, then open either a fresh Firstpopup or MainWindow depending on
 * App.SetupDone. The language combo box saves its choice through SaveLanguage and merges the
 * matching string dictionary.
 */
using cleaner.API;
using cleaner.Helpers;
using cleaner.Models;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace zenteVo
{
	public partial class Firstpopup : Window
	{
		public Firstpopup()
		{
			InitializeComponent();
			// Only the exact texts "no" and "yes" change the buttons; anything else, such as
			// "Yes", keeps the XAML visibility. LoadSettings, by contrast, trims and lower-cases
			// the value before comparing.
			string showBuyNow = RegistryManager.GetString("ShowBuyNow","no")!;
			if (showBuyNow == "no")
			{
				ActivateNow.Visibility = Visibility.Hidden;
				BuyNowbtn.Visibility = Visibility.Hidden;
				ActivateTrial.Content = "Start Setup";
			}
			else if (showBuyNow == "yes")
			{
				ActivateNow.Visibility = Visibility.Visible;
				BuyNowbtn.Visibility = Visibility.Visible;
			}
			// The task is not awaited, so the window appears at once and the settings arrive
			// later; any exception escaping it is not observed.
			_ = Task.Run(async () => { await LoadSettings(); });
		}

		private async Task LoadSettings()
		{
			try
			{

				var response = await GetSettingsData();

				if (response != null)
				{

					// These registry values are what the next Firstpopup constructor reads, so a
					// changed server flag reaches the constructor check only from the following
					// window onward.
					RegistryManager.Set("ShowUpgrade", response.show_upgrade);
					RegistryManager.Set("ShowBuyNow", response.show_buy_now);

					string? buyNow = response.show_buy_now?.Trim().ToLower();
					// Task.Run puts LoadSettings on a thread-pool thread, so the button can only
					// be changed through the Dispatcher.
					await Dispatcher.BeginInvoke(new Action(() =>
					{


						// Example: a server value of " Yes " becomes "yes" and shows the button,
						// while null or any other text hides it.
						BuyNowbtn.Visibility = buyNow == "yes" ? Visibility.Visible : Visibility.Hidden;
						BuyNowbtn.UpdateLayout();
					}));
				}
			}
			catch (Exception ex)
			{
				BuyNowbtn.Visibility = Visibility.Hidden;
				BuyNowbtn.UpdateLayout();
			}
		}

		private async Task<SettingDataResponse?> GetSettingsData()
		{
			var _apiManager = new ApiManager();
			return await _apiManager.GetAsync<SettingDataResponse>("/api/get-settings");
		}

		/// <summary>
		/// Maps the stored code to a combo box position, and unlisted codes fall back to index 0.
		/// Changing SelectedIndex raises SelectionChanged, which saves the code again and merges
		/// its dictionary.
		/// </summary>
		public void selectlang()
		{
			try
			{

				string language = RegistryManager.GetString("Language", "US");

				switch (language)
				{
					case "US":
						combo1.SelectedIndex = 0;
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
						combo1.SelectedIndex = 0;
						break;
				}
			}
			catch
			{
			}
		}

		private void close_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
		{
			try
			{
				Close();
				// Scans all running processes for the name "cleaner". At the first match
				// GetProcessesByName kills every process with that name. A failed kill ends only
				// that inner loop, and the outer scan goes on.
				Process[] processes = Process.GetProcesses();
				for (int i = 0; i < processes.Length; i++)
				{
					if (!string.IsNullOrEmpty(processes[i].ProcessName))
					{
						var procName = processes[i].ProcessName.ToString();
						if (procName == "cleaner")
						{
							try
							{
								foreach (Process process in Process.GetProcessesByName(procName))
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
			catch
			{
			}
		}
		private void StackPanel_MouseMove_1(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}
		/// <summary>
		/// Hides this window while the setup form runs modally; ShowDialog blocks until the form
		/// closes.
		/// </summary>
		private void ActivateTrial_Click_1(object sender, RoutedEventArgs e)
		{
			try
			{
				Hide();
				var trailform = new Trailfrom();

				var fadeIn = new DoubleAnimation()
				{
					From = 0,
					To = 1,
					Duration = new Duration(TimeSpan.FromSeconds(0.3))
				};

				trailform.BeginAnimation(UIElement.OpacityProperty, fadeIn);

				trailform.ShowDialog();
				var condition = RegistryManager.GetString("Condition")!;

				// Until setup is done, a new Firstpopup is shown, which reads the language and
				// settings again; otherwise the main window takes over. Either way this window
				// closes.
				if (!App.SetupDone())
				{
					var optimize = new Firstpopup();
					optimize.Show();
					Close();
				}
				else
				{
					MainWindow mainWindow = new MainWindow();
					mainWindow.Show();
					Close();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Follows the same steps as ActivateTrial_Click_1, with the activation dialog in place of
		/// the setup form.
		/// </summary>
		private void ActivateNow_Click_1(object sender, RoutedEventArgs e)
		{
			try
			{
				Hide();
				var activation = new Activation();

				var fadeIn = new DoubleAnimation()
				{
					From = 0,
					To = 1,
					Duration = new Duration(TimeSpan.FromSeconds(0.3))
				};

				activation.BeginAnimation(UIElement.OpacityProperty, fadeIn);

				activation.ShowDialog();
				var condition = RegistryManager.GetString("Condition")!;

				if (!App.SetupDone())
				{
					var optimize = new Firstpopup();
					optimize.Show();
					Close();
				}
				else
				{
					MainWindow mainWindow = new MainWindow();
					mainWindow.Show();
					Close();
				}
			}
			catch
			{
			}
		}

		private void BuyNowbtn_Click_1(object sender, RoutedEventArgs e)
		{
			try
			{
				var baseUrl = "https://shop.example";

				// TrimEnd('/') keeps a single slash between the base and the path even when the
				// base ends with one.
				var url = baseUrl.TrimEnd('/') + "/pricing";
				// UseShellExecute lets the shell open the address in the default browser; failures
				// are ignored.
				Process.Start(new ProcessStartInfo
				{
					FileName = url,
					UseShellExecute = true
				});
			}
			catch
			{ }
		}

		private void Languagebtn_Click_1(object sender, RoutedEventArgs e)
		{
			Hide();
			var languageWindow = new Language();


			var fadeIn = new DoubleAnimation()
			{
				From = 0,
				To = 1,
				Duration = new Duration(TimeSpan.FromSeconds(0.3))
			};

			languageWindow.BeginAnimation(UIElement.OpacityProperty, fadeIn);

			languageWindow.ShowDialog();

			// Builds a fresh Firstpopup so that its Loaded handler applies the language the dialog
			// saved.
			var firstPopup = new Firstpopup();
			firstPopup.Show();
			Close();
		}

		private void Window_Loaded_1(object sender, RoutedEventArgs e)
		{
			selectlang();
			SetLanguageDictionary();
		}

		private void SetLanguageDictionary()
		{
			try
			{
				var language = RegistryManager.GetString("Language", "US");
				ResourceDictionary dict = new ResourceDictionary();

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

				// Dictionaries are added, never replaced; for a duplicate key the one added last
				// wins, so the newest language is shown.
				this.Resources.MergedDictionaries.Add(dict);
			}
			catch
			{
			}
		}
		private void combo1_SelectionChanged_1(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var selectedItem = combo1.SelectedItem as System.Windows.Controls.ComboBoxItem;
			// Each item is taken to be a ComboBoxItem whose Name is the code; an item named "FR"
			// saves "FR" and loads the fr-FR strings.
			var languageCode = selectedItem.Name;
			SaveLanguage(languageCode);

			try
			{

				ResourceDictionary dict = new ResourceDictionary();

				switch (languageCode)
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


				this.Resources.MergedDictionaries.Add(dict);

			}
			catch
			{ }

		}

		public void SaveLanguage(string name)
		{
			try
			{
				// Delete runs before Set, and failures are swallowed, so if Set fails after Delete
				// the setting stays deleted.
				RegistryManager.Delete("Language");
				RegistryManager.Set("Language", name);
			}
			catch
			{
			}
		}
	}
}
