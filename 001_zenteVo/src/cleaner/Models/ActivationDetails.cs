/*
 * Holds a person's contact details, country_id, token and the macAd, ipAdd, deviceAdd and
 * windowsNm values. With no JsonPropertyName attributes, it serializes under these exact property
 * names.
 */
namespace cleaner.Models
{
    public class ActivationDetails
    {
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public int country_id { get; set; }
        public string macAd { get; set; }
        public string ipAdd { get; set; }
        public string deviceAdd { get; set; }
        public string windowsNm { get; set; }
        public string token { get; set; }
    }
}
