/*
 * Holds registry subkey paths given without a hive, so the hive is chosen wherever a path is
 * opened.
 */
namespace cleaner.Constants
{
    public static class RegistryPaths
    {
        public const string Protection = "SOFTWARE\\WelveDor\\Protection";
        public const string Test = @"SOFTWARE\test123";
        public const string StartupRun = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// The StartupApproved keys are where Windows Explorer records whether each startup entry
        /// is enabled.
        /// </summary>
        public const string StartupApprovedRun = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\StartupApproved\Run";
        public const string StartupApprovedRun32 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\StartupApproved\Run32";
        public const string StartupApprovedStartupFolder = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\StartupApproved\StartupFolder";
    }
}
