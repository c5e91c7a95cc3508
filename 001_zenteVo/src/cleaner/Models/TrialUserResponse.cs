/*
 * Binds the JSON reply for a guest user: guest_id, name, email, mobile, mac_address and
 * ip_address, plus plan_id, token_id, token, validity_days and the display flags. Here guest_id is
 * a plain int, unlike the nullable one in Plandetails, so a missing key reads as 0.
 */
using System.Text.Json.Serialization;

namespace cleaner.Models
{
    public class TrialUserResponse
    {
        [JsonPropertyName("message")]
        public string message { get; set; }

        [JsonPropertyName("guest_id")]
        public int guest_id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("email")]
        public string email { get; set; }

        [JsonPropertyName("mobile")]
        public string mobile { get; set; }

        [JsonPropertyName("mac_address")]
        public string mac_address { get; set; }

        [JsonPropertyName("ip_address")]
        public string ip_address { get; set; }

        [JsonPropertyName("validity_days")]
        public int validity_days { get; set; }

        /// <summary>
        /// Kept as a string, so no date parsing takes place while deserializing.
        /// </summary>
        [JsonPropertyName("expire_day")]
        public string expire_day { get; set; }

        [JsonPropertyName("plan_id")]
        public int plan_id { get; set; }

        [JsonPropertyName("token_id")]
        public int token_id { get; set; }

        [JsonPropertyName("token")]
        public string token { get; set; }

        [JsonPropertyName("show_upgrade")]
        public string show_upgrade { get; set; }

        [JsonPropertyName("show_buy_now")]
        public string show_buy_now { get; set; }
    }
}
