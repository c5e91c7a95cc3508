/*
 * Binds the JSON reply to a token activation: message, plan name, three feature flags and two
 * button flags as strings, plus numeric user_id, validity_days, plan_id and token_id and the token
 * itself. Each key is named explicitly, so property renames leave the mapping intact.
 */
using System.Text.Json.Serialization;

namespace cleaner.Models
{
    public class TokenActivationresponse
    {
        [JsonPropertyName("message")]
        public string message { get; set; }

        [JsonPropertyName("plan_name")]
        public string plan_name { get; set; }

        [JsonPropertyName("browser_cleaner")]
        public string browser_cleaner { get; set; }

        [JsonPropertyName("registry_cleaner")]
        public string registry_cleaner { get; set; }
        [JsonPropertyName("system_optimizer")]
        public string system_optimizer { get; set; }

        /// <summary>
        /// A missing numeric key leaves its int at 0. By default, a number sent as a quoted string
        /// makes deserialization fail.
        /// </summary>
        [JsonPropertyName("user_id")]
        public int user_id { get; set; }

        [JsonPropertyName("validity_days")]
        public int validity_days { get; set; }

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
