using System;
using System.IO;
using CommonAppBaseNetStandard.UI;
using SharedLibrary.Android;

namespace StandardApp.Android.V2.Droid
{
	public class StandardAppParameters : AndroidAppSpecificParametersBase, IClientSpecificParameters
	{
		public StandardAppParameters()
		{
			// CreateDirectory does nothing when the folder already exists, so building these
			// parameters more than once is harmless.
			Directory.CreateDirectory(DataPath);
		}

		public override string AppKind
		{
			get { return "Standard"; }
		}

		public override OsKinds OSKind
		{
			get { return OsKinds.Android; }
		}

		public string ApiUrl
		{
			// EVROTRO_API_URL wins when set. Otherwise the address is built from
			// base.WebServerUrl, not from the WebServerUrl below, so EVROTRO_WEB_URL never changes
			// it.
			get { return Environment.GetEnvironmentVariable("EVROTRO_API_URL") ?? base.WebServerUrl + "/V1/Api.svc/"; }
		}

		public new string WebServerUrl
		{
			// Declared new, not override: code holding this object as the base type reads the base
			// address and ignores EVROTRO_WEB_URL.
			get { return Environment.GetEnvironmentVariable("EVROTRO_WEB_URL") ?? base.WebServerUrl; }
		}

		public string DataPath
		{
			get { return PCLStorage.FileSystem.Current.LocalStorage.Path; }
		}

		public bool IsMultiUserApp
		{
			get { return false; }
		}

		// The address of a running beta test survey; unset, no survey is running.
		public string BetaTestSurveyUrl
		{
			get { return Environment.GetEnvironmentVariable("EVROTRO_SURVEY_URL"); }
		}

		public bool TimeEntriesAreDownloaded
		{
			get { return true; }
		}

		// The standard app's own stop-watch paths (copy as stop watch, the add page's stop-watch type, stop from the list or
		// the details) call GetRunningStopWatches/HaltStopWatchesAsync, which only the offline stop watch has.
		public bool OnlySupportOfflineStopWatch
		{
			get { return true; }
		}

		public bool DownloadUserTerminalPINs
		{
			get { return false; }
		}

		// The app announces itself to the server as a certified client (X-CertifiedEvroTroClient: TRUE).
		public bool CertifiedEvroTroClient
		{
			get { return true; }
		}

		// One user per device: a new stop watch halts the running one.
		public bool AsynchronousStopwatchesAllowed
		{
			get { return false; }
		}
	}
}
