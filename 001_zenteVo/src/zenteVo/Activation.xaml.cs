using System;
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
    /// Licence key activation: the key is checked by the service only. Values are written only
    /// when the service answers with the activated token; a refusal or an unreachable service
    /// shows its message and writes nothing.
    /// </summary>
    public partial class Activation : Window
    {
        public Activation()
        {
            InitializeComponent();
            // An absent stored name or e-mail leaves its box empty. A successful activation below
            // writes both values back, so the next opening is prefilled with them.
            txtName.Text = RegistryManager.GetString("UserName", "");
            txtEmail.Text = RegistryManager.GetString("Useremail", "");
        }

        private async void Submit_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string key = txtKey.Text.Trim();
                string email = txtEmail.Text.Trim();
                // An empty key or an address that fails the check stops here, before the button is
                // disabled or anything is sent.
                if (key == "" || !ClassValidation.IsValidMailAddress1(email))
                {
                    lblMessage.Text = "Enter the licence key and a valid e-mail address.";
                    return;
                }

                // The phone number comes from the stored value, not from the form, and is empty
                // when none is stored.
                var details = new ActivationDetails
                {
                    name = txtName.Text.Trim(),
                    email = email,
                    phone = RegistryManager.GetString("Usermobil", ""),
                    token = key,
                    macAd = Trailfrom.MacAddress(),
                    ipAdd = Trailfrom.IpAddress(),
                    deviceAdd = Environment.MachineName,
                    windowsNm = RuntimeInformation.OSDescription
                };

                // The button stays disabled while the request is awaited, so a second click cannot
                // post a second activation meanwhile.
                Submit.IsEnabled = false;
                var api = new ApiManager();
                var response = await api.PostAsync<TokenActivationresponse>(ApiRoutes.ActivateToken, details);
                Submit.IsEnabled = true;
                // A missing response, or one without a token, counts as a refusal. It shows the
                // service's message, or the manager's last error when there is none, and nothing
                // is written.
                if (response == null || string.IsNullOrEmpty(response.token))
                {
                    lblMessage.Text = response?.message ?? api.LastError;
                    return;
                }

                RegistryManager.Set("User_id", response.user_id.ToString());
                RegistryManager.Set("Plan_id", response.plan_id.ToString());
                RegistryManager.Set("Plan_name", response.plan_name ?? "");
                RegistryManager.Set("Token_id", response.token_id.ToString());
                RegistryManager.Set("Token", response.token);
                RegistryManager.Set("Validity_days", response.validity_days.ToString());
                RegistryManager.Set("Expire", Trailfrom.ExpireDate(response.expire_day, response.validity_days));
                RegistryManager.Set("Browser_cleaner", response.browser_cleaner ?? "");
                RegistryManager.Set("Registry_cleaner", response.registry_cleaner ?? "");
                RegistryManager.Set("System_optimizer", response.system_optimizer ?? "");
                // show_upgrade and show_buy_now are written only when the service sends them;
                // otherwise the stored values stay as they were.
                if (response.show_upgrade != null)
                {
                    RegistryManager.Set("ShowUpgrade", response.show_upgrade);
                }
                if (response.show_buy_now != null)
                {
                    RegistryManager.Set("ShowBuyNow", response.show_buy_now);
                }
                RegistryManager.Set("UserName", details.name);
                RegistryManager.Set("Useremail", details.email);
                // Condition becomes ACTIVATED only after all the plan values above are stored.
                RegistryManager.Set("Condition", "ACTIVATED");
                Close();
            }
            catch (Exception ex)
            {
                // An exception from the request skips the re-enable after the await, so the button
                // is enabled again here.
                Submit.IsEnabled = true;
                lblMessage.Text = ex.Message;
            }
        }

        private void Cancel_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
