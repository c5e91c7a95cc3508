/*
 * JSON shapes for push notifications: each snake_case key maps to a nullable property, so any key
 * missing from the JSON leaves its property null. The toast window reads the title, both body
 * texts, the image and the button fields, and replaces null or blank values with its own defaults.
 * PushNotificationResponse wraps a list of these records together with success, status and message
 * fields.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace cleaner.Models
{
    public class PushNotificationData
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("title")]
        public string? Title { get; set; }

        [JsonPropertyName("push_body")]
        public string? PushBody { get; set; }

        [JsonPropertyName("in_app_body")]
        public string? InAppBody { get; set; }

        [JsonPropertyName("notification_image")]
        public string? NotificationImage { get; set; }

        [JsonPropertyName("primary_button_text")]
        public string? PrimaryButtonText { get; set; }

        /// <summary>
        /// When this is null, the toast substitutes a fixed fallback for both the primary button
        /// and body clicks.
        /// </summary>
        [JsonPropertyName("primary_button_url")]
        public string? PrimaryButtonUrl { get; set; }

        [JsonPropertyName("secondary_button_text")]
        public string? SecondaryButtonText { get; set; }

        /// <summary>
        /// When this is blank, the toast's secondary button only dismisses.
        /// </summary>
        [JsonPropertyName("secondary_button_url")]
        public string? SecondaryButtonUrl { get; set; }

        [JsonPropertyName("type")]
        public string? Type { get; set; }

        [JsonPropertyName("status")]
        public string? Status { get; set; }
    }

    public class PushNotificationResponse
    {
        [JsonPropertyName("success")]
        public bool Success { get; set; }

        [JsonPropertyName("status")]
        public string? Status { get; set; }

        [JsonPropertyName("message")]
        public string? Message { get; set; }

        /// <summary>
        /// This stays null when the response has no data key, so callers have to check it before
        /// iterating.
        /// </summary>
        [JsonPropertyName("data")]
        public List<PushNotificationData>? Data { get; set; }
    }
}
