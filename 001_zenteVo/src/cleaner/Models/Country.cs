/*
 * Pairs a numeric id with a display name for one country.
 */
namespace cleaner.Models
{
    public class Country
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
