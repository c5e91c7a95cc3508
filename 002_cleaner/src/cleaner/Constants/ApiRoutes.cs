namespace cleaner.Constants
{

    /// <summary>
    /// Every path starts with "/", so it joins BaseUrl without an extra separator.
    /// </summary>
    public static class ApiRoutes
    {
        //Website base URL
        public const string BaseUrl = "https://speedapp.example";

        //About Us page
        public const string AboutUs = "/about";

        //Pricing page
        public const string Pricing = "/pricing";

        //Help and Support page
        public const string HelpAndSupport = "/contact";

        //Privacy Policy page
        public const string Privacy = "/privacy-policy";

        //Review page
        public const string Reviews = "/reviews";

        //End License Agreement page
        public const string License = "/license-agreement";

        //Uninstall instructions page
        public const string Uninstall = "/how-to-uninstall";

        //Update check interval (in hours)
        public const int UpdateCheckInterval = 30;

        //Notification check interval (in minutes)
        public const int NotificationCheckInterval = 5;

        //Current software version for update checks
        public const string CurrentSoftwareVersion = "1.4.0";
        public const string ExeType = "Microsoft";

        public const string GetPlanDetails = "/api/get-plan-details";
        /// <summary>
        /// SaveTrialUser and StoreTrialUser hold the same path, so changing one leaves the other on
        /// the old route.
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
        /// The Alt routes currently equal their primary counterparts, and each one must be edited
        /// separately.
        /// </summary>
        public const string GetVersionUpdatesAlt = "/api/get-system-update";
        public const string GetPushAlt = "/api/get-push-notification";
        public const string ReadPushAlt = "/api/read-push-notification";
    }



}
