/*
 * Implements the GPS service interface with no location source. The getter-only flags stay false,
 * and the listening calls report success at once. The position update throws
 * NotSupportedException, and PositionChanged is not raised anywhere in this class.
 */
using CommonAppBaseNetStandard.PlatformServices;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.Services
{
    public class DummyGPSService : IGPSService
    {
        public event EventHandler<GeoPosition> PositionChanged;

        public GeoPosition LastCachedPosition { get; set; }

        public double DesiredAccuracy { get; set; }

        public bool IsListening { get; }

        public bool SupportsHeading { get; }

        public bool AllowsBackgroundUpdates { get; set; }

        public bool PausesLocationUpdatesAutomatically { get; set; }

        public bool IsGeolocationAvailable { get; }

        public bool IsGeolocationEnabled { get; }

        public Task<GeoPosition> UpdatePositionAsync(int timeoutMilliseconds = -1, CancellationToken? token = null, bool includeHeading = false)
        {
            throw new NotSupportedException();
        }

        public async Task<bool> StartListeningAsync(int minTime, double minDistance, bool includeHeading = false)
        {
            return true;
        }

        public async Task<bool> StopListeningAsync()
        {
            return true;
        }

        /// <summary>
        /// Returns true for any handler, so callers treat every handler as already attached.
        /// </summary>
        public bool IsEventHandlerRegistered(EventHandler<GeoPosition> prospectiveHandler)
        {
            return true;
        }

        public Task<GeoPosition> GetCachedPositionWithMaxAge(TimeSpan maxAge)
        {
            return null;
        }
    }
}
