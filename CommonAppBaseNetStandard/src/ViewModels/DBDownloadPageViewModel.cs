/*
 * Restores a database that support prepared on the server. When the page appears, it downloads the
 * file named by the ID from Init into the data folder, copies the rows of each of the app's tables
 * over from it, and deletes the download. On success it marks the account as using a downloaded
 * database and replaces the navigation stack with the page shown after an explicit
 * synchronization. On a failure in the download or the take-over, it pops back and shows the
 * exception message.
 */
using System;
using System.IO;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Shown in the synchronization page when support's download code is entered as login: downloads the database
    /// support prepared, takes over its contents and opens the main page on it.
    /// </summary>
    public class DBDownloadPageViewModel : PageViewModel
    {
        private readonly IBugReportingService _bugReportingService;
        private readonly LMTDB _db;
        /// <summary>
        /// Set by Init, which must run before the page appears; with .sqlite appended it also names
        /// the local copy.
        /// </summary>
        private string _fileID;

        public DBDownloadPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters,
            INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
            IInternetStatusService internetStatusService, EntityIDUpdatePublisher entityIDUpdatePublisher,
            IBugReportingService bugReportingService, LMTDB db)
            : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager,
                accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _bugReportingService = bugReportingService;
            _db = db;
        }

        public override bool ShowBackButton => false;
        public override string PageTitle => PortableResources.Synchronization_with_EvroTro_Servers;
        public float Progress { get; set; }
        public float SyncStepProgress { get; set; }
        public string ProgressText { get; set; }

        public void Init(string fileID)
        {
            _fileID = fileID;
        }

        public override async void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            base.OnPageAppearing(previousPageHasBeenPopped);

            // ProgressText is an auto-property that raises no change notification itself, so the
            // binding is told explicitly.
            ProgressText = PortableResources.This_step_could_take_a_few_minutes_;
            OnPropertyChanged(nameof(ProgressText));

            // For the ID abc, the copy lands at DataPath/abc.sqlite.
            var downloadedFile = Path.Combine(ClientSpecificParameters.DataPath, _fileID + ".sqlite");
            try
            {
                // Both the download and the take-over sit inside the try, so a failure in either
                // pops back with the error and skips the settings update.
                await _bugReportingService.Download(_fileID, downloadedFile);
                TakeOverDatabase(downloadedFile);
            }
            catch (Exception exc)
            {
                await Navigation.PopAsync();
                UserDialogs.ShowError(exc.Message);
                return;
            }
            finally
            {
                // Runs both after success and after the catch block's return; File.Delete does
                // nothing when the download never created the file.
                File.Delete(downloadedFile);
            }

            // Drops the cached settings before the update, so the flag is written onto freshly
            // loaded settings rather than onto ones held from before the take-over.
            _accountSettingsService.ClearCache();
            _accountSettingsService.Update(s => s.ClientIsUsingDownloadedDatabase = true);

            await Navigation.ReplaceStackWithPage(PageFactory.CreatePageAfterExplicitSynchronization(false));
        }

        /// <summary>
        /// Replaces the rows of every table of the app's database with those of the downloaded database.
        /// </summary>
        private void TakeOverDatabase(string downloadedFile)
        {
            // SQLite rejects ATTACH inside a transaction, so the downloaded file is attached
            // before the transaction starts, under the schema name downloaded used below.
            _db.Execute("ATTACH DATABASE ? AS downloaded", downloadedFile);
            try
            {
                // All deletes and inserts commit together; if any statement throws, the
                // transaction rolls back and the app's rows stay as they were.
                _db.RunInTransaction(() =>
                {
                    // Defers foreign-key checks until commit, so tables can be emptied and
                    // refilled in whatever order sqlite_master lists them.
                    _db.Execute("PRAGMA defer_foreign_keys = ON");
                    // Lists only the tables of main and skips SQLite's internal sqlite_ tables.
                    foreach (var table in _db.QueryScalars<string>("SELECT name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'"))
                    {
                        _db.Execute($"DELETE FROM main.\"{table}\"");
                        // SELECT * copies by column position, so each downloaded table needs the
                        // same columns, in the same order, as the app's table of that name.
                        _db.Execute($"INSERT INTO main.\"{table}\" SELECT * FROM downloaded.\"{table}\"");
                    }
                });
            }
            finally
            {
                // Detaching in finally frees the name downloaded even after a failure, so a later
                // attempt can attach it again; this also happens outside the transaction.
                _db.Execute("DETACH DATABASE downloaded");
            }
        }
    }
}
