/*
 * Holds one location reading (coordinates, accuracy, timestamp) together with a tracking status,
 * and turns that status into a localized message for display. HasPermanentError groups three
 * failure statuses into one flag. HumanReadableStatus maps each status to a resource string, and
 * only the Tracked text includes the accuracy value.
 */
using System;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.PortableLocalized;

namespace CommonAppBaseNetStandard.PlatformServices
{
	public class GeoPosition
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Accuracy { get; set; }
        public TimeEntryPositionTrackingStatus Status { get; set; }
		public DateTime TimeStamp { get; set; }

		/// <summary>
		/// True only for GPSDisabled, GPSNotAvailable and GPSTimedOut; Calculating, Tracked and
		/// every other status give false.
		/// </summary>
		public bool HasPermanentError 
            => Status == TimeEntryPositionTrackingStatus.GPSDisabled || Status == TimeEntryPositionTrackingStatus.GPSNotAvailable || Status == TimeEntryPositionTrackingStatus.GPSTimedOut;
		/// <summary>
		/// The (int) cast truncates toward zero, so an Accuracy of 12.9 is formatted as 12; any
		/// status not listed here, including an undefined enum value, falls through to the generic
		/// error text.
		/// </summary>
		public string HumanReadableStatus
		    => Status switch
		    {
		        TimeEntryPositionTrackingStatus.Tracked => string.Format(PortableResources.Ermittelt___0_m_Genauigkeit_, (int)Accuracy),
		        TimeEntryPositionTrackingStatus.TrackedAndTampered => PortableResources.Position_Ermittelt__Zeitpunkt_nachtraeglich_verändert,
		        TimeEntryPositionTrackingStatus.Calculating => PortableResources.Position_wird_ermittelt___,
		        TimeEntryPositionTrackingStatus.GPSDisabled => PortableResources.GPS_auf_dem_Geraet_deaktiviert_,
		        TimeEntryPositionTrackingStatus.GPSNotAvailable => PortableResources.Kein_GPS_Tracking_auf_dem_Geraet_verfügbar_,
		        TimeEntryPositionTrackingStatus.GPSTimedOut => PortableResources.Positionsbestimmung_fehlgeschlagen__timeout__,
		        TimeEntryPositionTrackingStatus.TimeEntryWasNotCreatedWithGPSEnabledClient =>
		            PortableResources.Zeiteintrag_mit_nicht_GPS_Faehiger_Software_erstellt,
		        TimeEntryPositionTrackingStatus.GPSTrackingCancelledByUser => PortableResources
		            .Positionsbestimmung_vorzeitig_abgebrochen,
		        _ => PortableResources.Unerwarteter_Fehler,
		    };

        public GeoPosition(){}
	}
}
