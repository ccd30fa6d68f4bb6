/*
 * Synchronizes tasks, identified by Description rather than by name, on the deactivatable-entity
 * sync base. On a duplicate-description conflict, the local task takes over the server task's ID.
 * For a forbidden upload of a task that already exists on the server, local edits are discarded
 * and the user is alerted. Other conflicts are resolved by giving the local task a random
 * description, and downloads use a change-time window that widens when a full task resync is
 * requested. Unlike the project manager, it copies no related fields and checks no prerequisites
 * before saving.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.UI;
using Simple.OData.Client;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.SyncManagers
{
    public class TasksSyncManager : DeactivatableEntitySyncManagerBase<Task>
    {
        private readonly IEntityService<TimeEntry> _timeEntriesService;
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IBackgroundThreadService _backgroundThreadService;
        private readonly IMyUserDialogs _userDialogs;

        /// <summary>
        /// The base receives entityService, timeEntryEntityService and projectEntityService, while
        /// timeEntriesService is kept separately in a field.
        /// </summary>
        public TasksSyncManager(IApiCollectionProxy<Task> proxy, IEntityService<Task> entityService, IWebRequestExceptionParser exceptionParser, ILogger logger,
            IEntityService<TimeEntry> timeEntriesService,
            IEntityService<TimeEntry> timeEntryEntityService,
            IEntityService<Project> projectEntityService, IAccountSettingsService<AccountSetting> accountSettingsService,
            IAnalyticsService analyticsService, IBackgroundThreadService backgroundThreadService,
            IMyUserDialogs userDialogs) :
            base(proxy, entityService, exceptionParser, logger, timeEntryEntityService, projectEntityService, accountSettingsService)

        {
            _timeEntriesService = timeEntriesService;
            _accountSettingsService = accountSettingsService;
            _analyticsService = analyticsService;
            _backgroundThreadService = backgroundThreadService;
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// Returns true when the conflict has been handled here and false otherwise; any exception
        /// raised while handling it is tracked, logged and turned into false.
        /// </summary>
        protected override async Task<bool> HandleEntityUploadConflict(WebRequestException webRequestException,
            Task entity)
        {
            try
            {
                // Requires both the "Conflict" message and the duplicate-resource marker in the
                // response body.
                if (webRequestException.Message == "Conflict" && webRequestException.Response.Contains("ELVIFENDuplicateResourceError")) //duplicate task with an identicial name
                {
                    // The server description is trimmed but the local one is not, so a local
                    // description with surrounding spaces finds no match and the method returns
                    // false. Only the ID is adopted, and no other field is copied.
                    var loadServerSideTaskByName = await Proxy.LoadAllAsync(c => c.Description.Trim() == entity.Description, CancellationToken.None);
                    var entityFromServerSide = loadServerSideTaskByName.Item1.FirstOrDefault();
                    if (entityFromServerSide != null)
                    {
                        await EntityService.UpdateEntityIDAsync(entity, entityFromServerSide.ID);
                        MarkAsSynched(entity);
                        return true;
                    }
                }
                else if (webRequestException.Message == "Forbidden" && entity.ExistsOnServer)
                {
                    try
                    {
                        DiscardClientSideChanges(CancellationToken.None, entity);
                        _backgroundThreadService.RunOnUIThread(() =>
                            _userDialogs.AlertAsync(
                                string.Format(
                                    PortableResources.Die_Änderungen_an_der_Tätigkeit__0__wurden_Rückgängig_gemacht__da_diese_nicht_auf_den_EvroTro_server_übertragen_werden_konnten___1____Bitte_nehmen_Sie_die_Änderungen_an_dieser_Tätigkeit_direkt_über_die_EvroTro_Webseite_vor_,
                                    entity.Description, webRequestException.GetInnermostException().Message)));
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                _analyticsService.TrackError(exception);
                _logger.Error("ReplaceConflictingClientSideEntityWithDataFromServerSide failed for task " + entity.Description + " " + exception.Message);
            }

            return false;
        }

        /// <summary>
        /// Renames the client-side task only when both descriptions match ignoring case, for
        /// example "Design" and "design"; the local task becomes "uniquedescription" plus 10 random
        /// characters. Any other pair throws, and a null Description throws NullReferenceException.
        /// </summary>
        protected override void ResolveConflictByUsingRandomDataForClientSideEntity(Task entityChangedOnServerSide, Task conflictingClientSideEntity)
        {
            if (entityChangedOnServerSide.Description.ToLower() == conflictingClientSideEntity.Description.ToLower())
            {
                conflictingClientSideEntity.Description = "uniquedescription" + Randomizer.GetRandomString(10);
                return;
            }

            throw new Exception("could not find any conflict between server and task side user in ResolveConflictByUsingRandomDataForClientSideEntity.");
        }

        /// <summary>
        /// Keeps tasks changed since lastSyncTime, or all tasks when the full-resync flag is set,
        /// provided they are active or changed within the window: 90 days normally and 1100 days
        /// when forced. For example, an inactive task changed 200 days ago is excluded in both
        /// modes, while one changed 60 days ago is included. The count is returned unchanged.
        /// </summary>
        protected override async Task<Tuple<System.Linq.Expressions.Expression<Func<Task, bool>>, int>> CreateDownloadFilterPredicate(int numServerSideChangedEntities, DateTime lastSyncTime, CancellationToken cancellationToken)
        {
            var forceFullTasksReSyncOnNextSync =
                _accountSettingsService.Load().ForceFullTasksReSyncOnNextSync;
            var nDaysAgo =
                DateTimeProvider.Today.AddDays(forceFullTasksReSyncOnNextSync ? -1100 : -90);//in case we are in desperate search mode, we search the last 3 years. Otherwise we search back for 3 months in order to avoid missing a nearly finished time entry created on a different device.
            return new Tuple<System.Linq.Expressions.Expression<Func<Task, bool>>, int>(
                p => (p.LastChangeTime >= lastSyncTime || forceFullTasksReSyncOnNextSync) &&
                     (p.Active || p.LastChangeTime > nDaysAgo), numServerSideChangedEntities);
        }
    }
}
