/*
 * Reads only the show_upgrade and show_buy_now keys of a reply, both kept as strings.
 */
using System.Text.Json.Serialization;

namespace cleaner.Models
{
    public class SettingDataResponse
    {
        [JsonPropertyName("show_upgrade")]
        public string show_upgrade { get; set; }

        [JsonPropertyName("show_buy_now")]
        public string show_buy_now { get; set; }

    }
}
