/*
 * Wraps one list entry whose only value is bound to the JSON key "url".
 */
using System.Text.Json.Serialization;

namespace cleaner.Models
{
    public class BlockedUrlItem
    {
        [JsonPropertyName("url")]
        public string url { get; set; }
    }
}
