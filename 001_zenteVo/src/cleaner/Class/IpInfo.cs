/*
 * Holds the fields of an IP lookup response for Newtonsoft.Json, with JsonProperty mapping the
 * lowercase JSON keys to these properties.
 */
using Newtonsoft.Json;

namespace cleaner.Class
{
    public class IpInfo
    {
        [JsonProperty("ip")]
        public string Ip { get; set;}

        [JsonProperty("hostname")]
        public string Hostname { get; set;}

        [JsonProperty("city")]
        public string City {get;set;}

        [JsonProperty("region")]
        public string Region { get; set;}

        [JsonProperty("country")]
        public string Country { get; set;}

        /// <summary>
        /// Every value stays a string, loc and postal included; a key absent from the JSON leaves
        /// its property null.
        /// </summary>
        [JsonProperty("loc")]
        public string Loc { get; set;}

        [JsonProperty("org")]
        public string Org { get; set;}

        [JsonProperty("postal")]
        public string Postal { get; set;}
    }
}
