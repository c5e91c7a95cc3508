/*
 * Holds a message and a status string, either of which may be null.
 */
namespace cleaner.Models
{
    public class ApiError
    {
        public string? message { get; set; }
        public string? status { get; set; }
    }
}
