/*
 * Wraps device geolocation. It covers a cached last position, an accuracy setting, availability
 * flags, one-shot position updates, and continuous listening that raises PositionChanged. It can
 * also read a cached position limited by age.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public interface IGPSService
    {
        GeoPosition LastCachedPosition { get; set; }       

        double DesiredAccuracy { get; set; }

        bool IsListening { get; }

        bool SupportsHeading { get; }

        bool IsGeolocationAvailable { get; }
        
        bool IsGeolocationEnabled { get; }       

        /// <summary>
        /// Every parameter is optional: the timeout defaults to -1, the token to null and heading
        /// to off.
        /// </summary>
        Task<GeoPosition> UpdatePositionAsync(int timeoutMilliseconds = -1, CancellationToken? token = null, bool includeHeading = false);
        
        Task<bool> StartListeningAsync(int minTime, double minDistance, bool includeHeading = false);

        Task<bool> StopListeningAsync();

        event EventHandler<GeoPosition> PositionChanged;

        /// <summary>
        /// Reports whether a given handler is attached to PositionChanged.
        /// </summary>
        bool IsEventHandlerRegistered(EventHandler<GeoPosition> prospectiveHandler);

        Task<GeoPosition> GetCachedPositionWithMaxAge(TimeSpan maxAge);
    }
}
