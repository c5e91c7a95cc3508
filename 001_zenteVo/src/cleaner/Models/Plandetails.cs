/*
 * Carries token_id, plan_id and the macAd, ipAdd, deviceAdd and windowsNm values. guest_id and
 * user_id are nullable, so either can be left unset.
 */
namespace cleaner.Models
{
    public class Plandetails
    {
        public int token_id { get; set; }
        public int plan_id { get; set; }
        public int? guest_id { get; set; }
        public int? user_id { get; set; }
        public string macAd { get; set; }
        public string ipAdd { get; set; }
        public string deviceAdd { get; set; }
        public string windowsNm { get; set; }
    }
}
