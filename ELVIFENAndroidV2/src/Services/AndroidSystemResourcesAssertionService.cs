/*
 * Reports free disk space, in megabytes, for the drive that holds the app's personal folder. The
 * base class uses this together with the user dialogs and analytics it receives.
 */
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.UI;
using System.IO;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.LegacyDataImport;

namespace SharedLibrary.Android.Services
{
    public class AndroidSystemResourcesAssertionService : SystemResourcesAssertionServiceBase
    {
        public AndroidSystemResourcesAssertionService(IMyUserDialogs userDialogs, IAnalyticsService analyticsService)
            : base(userDialogs, analyticsService)
        {
        }

        public override long DiskSpaceFreeMB
        {
            get
            {
                var root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // Several logical drives can prefix the folder, so the longest match is the most
                // specific mount. For example, with "/" and "/data" both matching
                // "/data/user/0/app/files", "/data" is chosen. First throws if no drive matches.
                var driveName = System.Environment.GetLogicalDrives().Where(d => root.StartsWith(d)).OrderByDescending(d => d.Length).First();
                var driveInfo = new DriveInfo(driveName);
                // Integer division truncates. For example, 1,600,000,000 available bytes divided
                // by 1,048,576 gives 1525.
                var free = driveInfo.AvailableFreeSpace / (1024 * 1024);
                return free;
            }
        }
    }

}
