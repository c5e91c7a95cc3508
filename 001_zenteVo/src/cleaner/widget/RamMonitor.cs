/*
 * Reports memory use as a percentage. It reads total visible memory once through WMI in kilobytes,
 * dividing by 1024 to get MB. The available-MB performance counter is sampled afresh on every
 * NextValue call, so GetRamText and GetAvailableMemoryMB each take a new sample.
 */
using System;
using System.Management;
using System.Diagnostics;

namespace cleaner.widget
{
    public class RamMonitor : IDisposable
    {
        private readonly PerformanceCounter availableMemoryCounter;

        private readonly double totalMemoryMB;

        public RamMonitor()
        {
            totalMemoryMB = GetTotalMemoryMB();

            availableMemoryCounter =
                new PerformanceCounter(
                    "Memory",
                    "Available MBytes"
                );
        }

        private double GetTotalMemoryMB()
        {
            using var searcher =
                new ManagementObjectSearcher(
                    "SELECT TotalVisibleMemorySize FROM Win32_OperatingSystem"
                );

            // Returns on the first row the query yields; if there are no rows, the total is 0.
            foreach (ManagementObject item in searcher.Get())
            {
                return Convert.ToDouble(
                    item["TotalVisibleMemorySize"]) / 1024;
            }

            return 0;
        }

        public double GetRamPercentage()
        {
            var availableMB =
                availableMemoryCounter.NextValue();

            // Used share of the total. Example: total 16384 MB with 4096 MB available gives (16384
            // − 4096) / 16384 × 100 = 75, shown as "75%".
            return
                ((totalMemoryMB - availableMB) /
                 totalMemoryMB) * 100;
        }

        public string GetRamText()
        {
            return $"{GetRamPercentage():0}%";
        }

        public double GetAvailableMemoryMB()
        {
            return availableMemoryCounter.NextValue();
        }

        public void Dispose()
        {
            availableMemoryCounter?.Dispose();
        }
    }
}
