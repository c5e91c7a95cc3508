using System;
using System.Diagnostics;
using System.Threading;

namespace cleaner.widget
{
    /// <summary>
    /// Reads total processor load and returns an exponentially smoothed value.
    /// </summary>
    public class CpuMonitor : IDisposable
    {
        private readonly PerformanceCounter cpuCounter;
        private float lastValue = 0f;

        public CpuMonitor()
        {
            // Create performance counter for CPU usage (Processor category)
            cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");

            // Prime the counter (first reading is always 0)
            cpuCounter.NextValue();
            // Blocks the constructing thread for half a second so the next reading has an interval
            // to measure.
            Thread.Sleep(500); // allow stabilization
        }

        public float GetCpuUsage()
        {
            // Return a smoothed CPU value
            float current = cpuCounter.NextValue();

            // A zero previous value seeds the average with the current reading, so a true 0%
            // reading also reseeds.
            if (lastValue == 0f)
                lastValue = current;

            // Each reading carries a quarter weight; with previous 40 and current 80 the result is
            // 50.
            lastValue = (lastValue * 0.75f) + (current * 0.25f);
            return lastValue;
        }

        public void Dispose()
        {
            cpuCounter?.Dispose();
        }
    }
}
