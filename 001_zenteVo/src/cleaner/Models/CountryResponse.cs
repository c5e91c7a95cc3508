/*
 * Wraps a list of Country objects under the countries property.
 */
using System.Collections.Generic;

namespace cleaner.Models
{
    public class CountryResponse
    {
        public List<Country> countries { get; set; }
    }
}
