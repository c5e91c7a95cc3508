/*
 * Holds compile-time constants for the app's web site and API: a base URL, page and API paths that
 * each start with a slash, polling intervals in seconds, a version string and an executable type
 * string.
 */
namespace cleaner.Constants
{
    /// <summary>
    /// All members are const, so each assembly that uses them gets the values copied in at compile
    /// time.
    /// </summary>
    public static class ApiRoutes
    {
        // Base URL
        public const string BaseUrl = "https://app.example";

        // Endpoints
        public const string AboutUs = "/about";
        public const string Pricing = "/pricing";
        public const string HelpAndSupport = "/contact";
        public const string Privacy = "/privacy-policy";
        public const string Reviews = "/reviews";
        public const string License = "/license-agreement";
        public const string Uninstall = "/how-to-uninstall";

        // Interval In Seconds
        public const int UpdateCheckInterval = 30;
        public const int NotificationCheckInterval = 5;

        // Software Version
        public const string CurrentSoftwareVersion = "1.4.0";

        // Set Exe Type
        public const string ExeType = "Microsoft";

        // Endpoint routes
        public const string GetPlanDetails = "/api/get-plan-details";
        /// <summary>
        /// Has the same route string as StoreTrialUser below, so both names point to one endpoint.
        /// </summary>
        public const string SaveTrialUser = "/api/store-trial-user";
        public const string GetCountries = "/api/get-countries";
        public const string ActivateToken = "/api/user-token-activate";
        public const string StoreTrialUser = "/api/store-trial-user";
        public const string GetSettingsPath = "/api/get-settings";
        public const string GetVersionUpdates = "/api/get-system-update";
        public const string GetPush = "/api/get-push-notification";
        public const string ReadPush = "/api/read-push-notification";
        /// <summary>
        /// The three Alt constants repeat the exact strings of GetVersionUpdates, GetPush and
        /// ReadPush.
        /// </summary>
        public const string GetVersionUpdatesAlt = "/api/get-system-update";
        public const string GetPushAlt = "/api/get-push-notification";
        public const string ReadPushAlt = "/api/read-push-notification";
    }
}
