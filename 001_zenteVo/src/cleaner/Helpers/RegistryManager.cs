using System;
using cleaner.Constants;
using Microsoft.Win32;

namespace cleaner.Helpers
{
    /// <summary>
    /// The app's settings store: named values under HKCU\SOFTWARE\WelveDor\Protection, the key that
    /// other windows also read and write directly.
    /// </summary>
    public static class RegistryManager
    {
        /// <summary>
        /// CreateSubKey creates the key when missing. A string is stored as a string value and an
        /// int as a DWORD.
        /// </summary>
        public static void Set(string name, object value)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPaths.Protection);
            key.SetValue(name, value);
        }

        /// <summary>
        /// Returns null when either the key or the value is missing.
        /// </summary>
        public static object? Get(string name)
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(RegistryPaths.Protection);
            return key?.GetValue(name);
        }

        public static string? GetString(string name, string? defaultValue = null)
        {
            // A DWORD 1 reads as "1", so comparisons with "1" match either stored type.
            return Get(name)?.ToString() ?? defaultValue;
        }

        public static bool Exists(string name)
        {
            return Get(name) != null;
        }

        public static void Delete(string name)
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(RegistryPaths.Protection, true);
            // Passing false means a missing value is not an error.
            key?.DeleteValue(name, false);
        }
    }
}
