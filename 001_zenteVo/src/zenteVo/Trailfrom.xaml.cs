using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows;
using cleaner.API;
using cleaner.Class;
using cleaner.Constants;
using cleaner.Helpers;
using cleaner.Models;

namespace zenteVo
{
    /// <summary>
    /// Trial sign-up: sends the user's details and the machine's identifiers to the service and,
    /// only when the service answers with a token, stores the trial it grants.
    /// </summary>
    public partial class Trailfrom : Window
    {
        public Trailfrom()
        {
            InitializeComponent();
        }

        private async void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            var api = new ApiManager();
            var response = await api.GetAsync<CountryResponse>(ApiRoutes.GetCountries);
            // On failure the combo stays empty, so Submit cannot pass its check until the window
            // is reopened.
            if (response?.countries != null)
            {
                comboCountry.ItemsSource = response.countries;
            }
            else
            {
                lblMessage.Text = api.LastError;
            }
        }

        private async void Submit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string email = txtEmail.Text.Trim();
                var country = comboCountry.SelectedItem as Country;
                // The phone number is optional. The name, the e-mail address and a picked country
                // are required.
                if (string.IsNullOrWhiteSpace(txtName.Text) || !ClassValidation.IsValidMailAddress1(email) || country == null)
                {
                    lblMessage.Text = "Enter your name, a valid e-mail address and your country.";
                    return;
                }

                var details = new ActivationDetails
                {
                    name = txtName.Text.Trim(),
                    email = email,
                    phone = txtPhone.Text.Trim(),
                    country_id = country.id,
                    macAd = MacAddress(),
                    ipAdd = IpAddress(),
                    deviceAdd = Environment.MachineName,
                    windowsNm = RuntimeInformation.OSDescription
                };

                // Disabled during the await so a second click cannot send a second request. It is
                // enabled again on every path.
                Submit.IsEnabled = false;
                var api = new ApiManager();
                var response = await api.PostAsync<TrialUserResponse>(ApiRoutes.StoreTrialUser, details);
                Submit.IsEnabled = true;
                // A token alone marks success. Otherwise the service's message is shown, falling
                // back to the client's last error.
                if (response == null || string.IsNullOrEmpty(response.token))
                {
                    lblMessage.Text = response?.message ?? api.LastError;
                    return;
                }

                RegistryManager.Set("Guest_id", response.guest_id.ToString());
                RegistryManager.Set("Token", response.token);
                RegistryManager.Set("Token_id", response.token_id.ToString());
                RegistryManager.Set("Plan_id", response.plan_id.ToString());
                RegistryManager.Set("Validity_days", response.validity_days.ToString());
                RegistryManager.Set("Expire", ExpireDate(response.expire_day, response.validity_days));
                if (response.show_upgrade != null)
                {
                    RegistryManager.Set("ShowUpgrade", response.show_upgrade);
                }
                if (response.show_buy_now != null)
                {
                    RegistryManager.Set("ShowBuyNow", response.show_buy_now);
                }
                RegistryManager.Set("Mac", details.macAd);
                RegistryManager.Set("UserName", details.name);
                RegistryManager.Set("Useremail", details.email);
                RegistryManager.Set("Usermobil", details.phone);
                // Condition is written last, so if an earlier write throws, the machine is not
                // marked as on trial.
                RegistryManager.Set("Condition", "Trial");
                Close();
            }
            catch (Exception ex)
            {
                // Covers exceptions from the await as well, which would otherwise leave the button
                // disabled.
                Submit.IsEnabled = true;
                lblMessage.Text = ex.Message;
            }
        }

        private void Cancel_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The first working network adapter that is not the loopback one.
        /// </summary>
        private static NetworkInterface? Adapter()
        {
            // Tunnel adapters are skipped as well as the loopback one.
            return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                n.OperationalStatus == OperationalStatus.Up &&
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }

        internal static string MacAddress()
        {
            // PhysicalAddress gives bare hex digits with no separators. The result is empty
            // without an adapter.
            return Adapter()?.GetPhysicalAddress().ToString() ?? "";
        }

        internal static string IpAddress()
        {
            // Only an IPv4 address is taken. The result is empty when the adapter has none.
            var address = Adapter()?.GetIPProperties().UnicastAddresses
                .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            return address?.Address.ToString() ?? "";
        }

        /// <summary>
        /// The service's expiry day in the dd/MM/yyyy form the other windows parse (in the current
        /// culture, as they do); when the day cannot be read, the service's validity days from
        /// today.
        /// </summary>
        internal static string ExpireDate(string? expireDay, int validityDays)
        {
            // Both parses fail on null, so a missing day falls through to the validity fallback.
            if (DateTime.TryParseExact(expireDay, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day) ||
                DateTime.TryParse(expireDay, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            {
                return day.ToString("dd/MM/yyyy");
            }
            // Counted from the local date.
            return DateTime.Now.AddDays(validityDays).ToString("dd/MM/yyyy");
        }
    }
}
