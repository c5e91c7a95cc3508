/*
 * Measures network throughput on one adapter by comparing cumulative IPv4 byte counters between
 * calls. The constructor picks the busiest active adapter and records its counters and the time as
 * a baseline. Each GetNetworkSpeed call divides the byte growth by the elapsed seconds, stores the
 * new counters as the next baseline and returns the faster direction as text. The figure is
 * therefore an average over the gap between consecutive calls, and the first call covers the span
 * since construction.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace cleaner.widget
{
    public class InternetSpeedMonitor : IDisposable
    {
        private NetworkInterface _networkInterface;

        private long _previousReceivedBytes;
        private long _previousSentBytes;

        private DateTime _previousTime;

        private double _downloadSpeed;
        private double _uploadSpeed;

        public InternetSpeedMonitor()
        {
            // Among adapters that are up and are neither loopback nor tunnel, this keeps the one
            // with the most bytes moved so far. An adapter whose statistics throw scores 0 and
            // sorts last instead of aborting. If none qualifies, the field stays null and every
            // call returns "0 KB/s". The choice is made once and never revisited.
            _networkInterface =
                NetworkInterface.GetAllNetworkInterfaces()
                    .Where(adapter =>
                        adapter.OperationalStatus == OperationalStatus.Up &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                    )
                    .OrderByDescending(adapter =>
                    {
                        try
                        {
                            var stats = adapter.GetIPv4Statistics();

                            return
                                stats.BytesReceived +
                                stats.BytesSent;
                        }
                        catch
                        {
                            return 0L;
                        }
                    })
                    .FirstOrDefault();

            if (_networkInterface != null)
            {
                var stats = _networkInterface.GetIPv4Statistics();

                _previousReceivedBytes = stats.BytesReceived;
                _previousSentBytes = stats.BytesSent;

                _previousTime = DateTime.Now;
            }
        }

        public string GetNetworkSpeed()
        {
            if (_networkInterface == null)
                return "0 KB/s";

            try
            {
                var stats = _networkInterface.GetIPv4Statistics();

                var currentTime = DateTime.Now;

                double elapsedSeconds =
                    (currentTime - _previousTime).TotalSeconds;

                // This guards against division by zero when two calls land on the same clock tick,
                // or when the clock goes back. The baseline is left untouched, so the next call
                // spans the combined interval.
                if (elapsedSeconds <= 0)
                    return "0 KB/s";

                long receivedDifference =
                    stats.BytesReceived -
                    _previousReceivedBytes;

                long sentDifference =
                    stats.BytesSent -
                    _previousSentBytes;

                // Negative differences, as after a counter reset, are clamped to 0. Example:
                // 2,097,152 bytes over 2 seconds gives 1,048,576 B/s, shown as "1.00 MB/s".
                _downloadSpeed =
                    Math.Max(0,
                    receivedDifference / elapsedSeconds);

                _uploadSpeed =
                    Math.Max(0,
                    sentDifference / elapsedSeconds);

                // The baseline moves only after a successful read; an exception leaves the old
                // baseline in place.
                _previousReceivedBytes =
                    stats.BytesReceived;

                _previousSentBytes =
                    stats.BytesSent;

                _previousTime =
                    currentTime;

                // Ties go to download, so an idle link shows "↓ 0 B/s".
                if (_downloadSpeed >= _uploadSpeed)
                    return "↓ " + FormatSpeed(_downloadSpeed);

                return "↑ " + FormatSpeed(_uploadSpeed);
            }
            catch
            {
                return "0 KB/s";
            }
        }

        /// <summary>
        /// Returns the value from the last successful call, or 0 before any call.
        /// </summary>
        public double DownloadBytesPerSecond => _downloadSpeed;

        public double UploadBytesPerSecond => _uploadSpeed;

        /// <summary>
        /// Uses 1024-based steps. Under 1024, whole bytes are shown; under 1 MiB, whole KB (1700
        /// bytes → 1.66 → "2 KB/s"); under 1 GiB, MB to two decimals; above that, GB.
        /// </summary>
        private static string FormatSpeed(double bytes)
        {
            if (bytes < 1024)
                return $"{bytes:0} B/s";

            if (bytes < 1024 * 1024)
                return $"{bytes / 1024.0:0} KB/s";

            if (bytes < 1024 * 1024 * 1024)
                return $"{bytes / 1048576.0:0.00} MB/s";

            return $"{bytes / 1073741824.0:0.00} GB/s";
        }

        /// <summary>
        /// Holds no unmanaged resources, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
