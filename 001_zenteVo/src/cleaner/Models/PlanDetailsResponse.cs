/*
 * Binds a plan-details JSON reply, each property mapped by JsonPropertyName to a fixed key, so
 * renaming a property never changes what it reads. The feature and button flags (browser_cleaner,
 * show_upgrade and so on) and expire_day are strings, not booleans or dates. Only validity_days
 * and plan_id are numbers.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace cleaner.Models
{
    public class PlanDetailsResponse
    {
        [JsonPropertyName("message")]
        public string message { get; set; }


        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("plan_name")]
        public string plan_name { get; set; }
        [JsonPropertyName("app_base_url")]
        public string app_base_url { get; set; }

        [JsonPropertyName("browser_cleaner")]
        public string browser_cleaner { get; set; }
        [JsonPropertyName("registry_cleaner")]
        public string registry_cleaner { get; set; }
        [JsonPropertyName("validity_days")]
        public int validity_days { get; set; }

        [JsonPropertyName("plan_id")]
        public int plan_id { get; set; }

        [JsonPropertyName("expire_day")]
        public string expire_day { get; set; }
        [JsonPropertyName("system_optimizer")]
        public string system_optimizer { get; set; }

        [JsonPropertyName("show_upgrade")]
        public string show_upgrade { get; set; }

        [JsonPropertyName("show_buy_now")]
        public string show_buy_now { get; set; }


        /// <summary>
        /// Starts as an empty list, so a reply without blocked_url leaves it empty rather than
        /// null. An explicit JSON null still replaces it with null.
        /// </summary>
        [JsonPropertyName("blocked_url")]
        public List<BlockedUrlItem> Blocked_urls { get; set; } = new List<BlockedUrlItem>();
    }
}
