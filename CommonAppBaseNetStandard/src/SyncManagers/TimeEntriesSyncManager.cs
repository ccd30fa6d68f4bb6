/*
 * Synchronizes time entries between the local store and the server on top of the soft-deletable
 * sync base class. On a first or forced sync it asks the server for the 1000th most recent entry
 * to size a download window in days, capped at 88, and stores that size in account settings; later
 * syncs reuse the stored size and fetch only entries changed since the last sync. Before an upload
 * it checks that the entry's project, client and task exist on the server. Before a local save it
 * fetches any missing project, client, task or user from the server. When a local save fails it
 * flags full re-syncs of the missing collections.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Synchronization;
using Simple.OData.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;

namespace CommonAppBaseNetStandard.SyncManagers
{
	public class TimeEntriesSyncManager : SoftDeletableEntitySyncManagerBase<TimeEntry>
	{
		/// <summary>
		/// Parameterless marker exceptions with no message; the code below only creates them to
		/// hand to TrackError and never throws them.
		/// </summary>
		public class ProjectIsImissingOnClientSideException : Exception { public ProjectIsImissingOnClientSideException() {} }
		public class DepartmentIsImissingOnClientSideException : Exception { public DepartmentIsImissingOnClientSideException() {} }
		public class TaskIsImissingOnClientSideException : Exception { public TaskIsImissingOnClientSideException() {} }
		public class UserIsImissingOnClientSideException : Exception { public UserIsImissingOnClientSideException() {} }
		public class DuplicateClientSideIDException : Exception { public DuplicateClientSideIDException() {} }

		/// <summary>
		/// Upper bounds for a from-scratch download: the window never reaches back more than 88
		/// days, and the count passed on is 1000.
		/// </summary>
		public const int MaxDaysOfTimeEntriesToDownload = 88;
        public const int MaxTimeEntriesToDownload = 1000;

		private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
		private readonly IAnalyticsService _analyticsService;
		private readonly IApiCollectionProxy<Project> _projectsProxy;
		private readonly IEntityService<Project> _projectsService;
		private readonly IEntityService<Client> _clientsService;
		private readonly IApiCollectionProxy<DataObjects.Task> _tasksProxy;
		private readonly IApiCollectionProxy<Client> _clientsProxy;
		private readonly IEntityService<DataObjects.Task> _tasksService;
		private readonly IApiCollectionProxy<User> _usersProxy;
		private readonly IEntityService<User> _usersService;

		public TimeEntriesSyncManager(	IApiCollectionProxy<TimeEntry> proxy, 
										ISoftDeleteableEntityService<TimeEntry> entityService, 
										IWebRequestExceptionParser exceptionParser,
										IAccountSettingsService<AccountSetting> accountSettingsService,
		                                ILogger logger,
		                                IAnalyticsService analyticsService,
		                                IEntityService<Project> projectsService,
		                                IEntityService<DataObjects.Task> tasksService,
		                                IEntityService<User> usersService,
		                                IApiCollectionProxy<Project> projectsProxy,
		                                IApiCollectionProxy<DataObjects.Task> tasksProxy,
		                                IApiCollectionProxy<User> usersProxy,
		                                IApiCollectionProxy<Client> clientsProxy,
		                                IEntityService<Client> clientsService) : base(proxy, entityService, exceptionParser, logger, accountSettingsService)
		{
			_accountSettingsService = accountSettingsService;
			_analyticsService = analyticsService;
			_projectsService = projectsService;
			_tasksService = tasksService;
			_usersService = usersService;
			_projectsProxy = projectsProxy;
			_tasksProxy = tasksProxy;
			_usersProxy = usersProxy;
			_clientsProxy = clientsProxy;
			_clientsService = clientsService;
        }

		/// <summary>
		/// Only an HTTP Conflict whose response body names LMTDuplicateResourceError counts as
		/// handled: the local entry is deleted and true returned. Every other error returns false.
		/// </summary>
		protected override async Task<bool> HandleEntityUploadConflict(WebRequestException webRequestException, TimeEntry entity)
        {
            if (webRequestException.Message == "Conflict") // means that an entity with this ClientSideID already exists on server side, but was not yet loaded on client side
            {
                if (webRequestException.Response.Contains("LMTDuplicateResourceError"))
		        {
					EntityService.Delete(entity.ID, true);
			        return true;
		        }
            }
	        return false;
        }

		/// <summary>
		/// Returns the download filter and the number of entities to download. History size 0 means
		/// a from-scratch download sized by probing the server; any other size means an incremental
		/// download limited by lastSyncTime.
		/// </summary>
		protected override async Task<Tuple<Expression<Func<TimeEntry, bool>>, int>> CreateDownloadFilterPredicate(int numEntitiesToDownload, DateTime lastSyncTime, CancellationToken cancellationToken)
		{
			var accountSetting = _accountSettingsService.LoadAsClonedObject();

			// Resetting lastSyncTime and the history size on the cloned settings sends this call
			// into the from-scratch branch below. The flag itself is not cleared here.
			if (accountSetting.ForceMoreComprehensiveTimeEntryReSyncOnNextSync)
			{
				lastSyncTime = new DateTime(2000, 1, 1);
				accountSetting.TimeEntryHistorySizeDays = 0;
				// Wiping the local store would lose edits not yet uploaded, so DeleteAll runs only
				// when no entry is changed or has a negative ID.
				var unsavedEntity = EntityService.LoadFirstOrDefault(t => t.ChangedSinceLastSynchronization || t.ID < 0);
				if (unsavedEntity == null)
				{
					EntityService.DeleteAll();
				}
			}

			if (accountSetting.TimeEntryHistorySizeDays == 0)
			{
				_logger.Debug(() => "CreateDownloadFilterPredicate: accountSettingTimeEntryHistorySizeDays is 0, starting to get a new time period from scratch.");
				// Starts at the 88-day cap. This value is kept when fewer than 1000 matching
				// entries exist in that period.
				var daysBack = MaxDaysOfTimeEntriesToDownload;
				var minDate = DateTimeProvider.Today.AddDays(-daysBack);
				Expression<Func<TimeEntry, bool>> expression = t => t.EndTime > minDate;
				if (!accountSetting.TeamTimeEntriesShouldBeDownloaded)
				{
					expression = t => t.UserID == accountSetting.UserID && t.EndTime > minDate;
				}
				// Probes for the 1000th entry by descending EndTime. If it exists, the window
				// shrinks to the whole days after that entry's date. For example, an entry ending
				// 30 days ago gives Date.AddDays(1) as 29 days ago, so daysBack = Min(88, 29) =
				// 29.
				var nthEntity = await Proxy.LoadNthEntityOrderByDescending(MaxTimeEntriesToDownload, expression, new[] { "EndTime" }, cancellationToken);
				if (nthEntity != null)
				{
					_logger.Trace(() => $"nth entity has endtime of {nthEntity.EndTime.Value}");
					daysBack = Math.Min(MaxDaysOfTimeEntriesToDownload, (int) (DateTimeProvider.Today - nthEntity.EndTime.Value.Date.AddDays(1)).TotalDays);
					_accountSettingsService.Update(s => s.TimeEntryHistorySizeDays = daysBack);
				}
				// Reloads settings to read the user override, which takes precedence over the
				// computed daysBack. This write replaces the value stored just above.
				_accountSettingsService.Update(s => s.TimeEntryHistorySizeDays = _accountSettingsService.Load().OverriddenTimeEntryHistoryDays ?? daysBack); // TimeEntryHistorySizeDays could have been overridden by user
				accountSetting = _accountSettingsService.Load();
				// Measured from Now rather than Today, so the cutoff keeps the current time of
				// day. The caller's count is replaced by the 1000 limit.
				var minEndTime = DateTimeProvider.Now.AddDays(-accountSetting.TimeEntryHistorySizeDays);
				var filter = CreateDownloadFilter(accountSetting, minEndTime);
				numEntitiesToDownload = MaxTimeEntriesToDownload;
				return new Tuple<Expression<Func<TimeEntry, bool>>, int>(filter, numEntitiesToDownload);
			}
			else
			{
				// Incremental sync: only entries changed at or after lastSyncTime whose EndTime
				// lies within the stored history window. The caller's count is passed through
				// unchanged.
				_logger.Debug(() => $"This is an incremental synchronization, using previously set history size of {accountSetting.TimeEntryHistorySizeDays}");
				var minDate = DateTimeProvider.Today.AddDays(-accountSetting.TimeEntryHistorySizeDays);
				if (accountSetting.TeamTimeEntriesShouldBeDownloaded)
				{
					return new Tuple<Expression<Func<TimeEntry, bool>>, int>(
						t => t.LastChangeTime >= lastSyncTime && t.EndTime >= minDate, 
						numEntitiesToDownload);
				}
				return new Tuple<Expression<Func<TimeEntry, bool>>, int>(
					t => t.LastChangeTime >= lastSyncTime && t.EndTime >= minDate && t.UserID == accountSetting.UserID, 
					numEntitiesToDownload);
			}
		}

		/// <summary>
		/// With team download enabled every user's entries match; otherwise only the account
		/// user's. The comparison here is &gt;=, while the probe above uses &gt;.
		/// </summary>
		private static Expression<Func<TimeEntry, bool>> CreateDownloadFilter(AccountSetting accountSetting1, DateTime minEndTime1)
		{
			return accountSetting1.TeamTimeEntriesShouldBeDownloaded
				                           ? t => t.EndTime >= minEndTime1
				                           : (Expression<Func<TimeEntry, bool>>) (t => t.UserID == accountSetting1.UserID && t.EndTime >= minEndTime1);
		}

		/// <summary>
		/// Reloads the entry, then checks project, the project's client when it has one, and task,
		/// in that order. It stops at the first one not on the server, records that reference's
		/// LastSyncError as the upload error, and returns false. The user is not checked here.
		/// </summary>
		protected override async Task<bool> AssertReferencedEntitiesSeemToExistOnServer(TimeEntry entity)
		{
			//assert that all required references like project, customer, etc. exist on server side to prevent referentials integrity constraint exceptions while saving this entity.
			entity = EntityService.Load(entity.ID, true);
			if (!entity.Project.ExistsOnServer)
			{
				await NoteUploadException(entity, string.Format(PortableResources.Project_could_not_be_uploaded____0_, entity.Project.LastSyncError));
				return false;
			}
			if (entity.Project.Client != null && !entity.Project.Client.ExistsOnServer)
			{
				await NoteUploadException(entity, string.Format(PortableResources.Client_could_not_be_uploaded___0_, entity.Project.Client.LastSyncError));
				return false;
			}
			if (!entity.Task.ExistsOnServer)
			{
				await NoteUploadException(entity, string.Format(PortableResources.Task_could_not_be_uploaded___0_, entity.Task.LastSyncError));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks project, task and user independently, so several full re-sync flags and analytics
		/// reports can result from one failed save. Each report carries the missing ID and the time
		/// entry ID.
		/// </summary>
		protected override void AnalyzeAndReportCauseForFailingToSaveEntityOnClientSide(TimeEntry entity)
		{
			if (!_projectsService.Exists(entity.ProjectID))
				{
					_accountSettingsService.Update(s => s.ForceFullProjectsReSyncOnNextSync = true);
					_analyticsService.TrackError(new ProjectIsImissingOnClientSideException(), new Dictionary<string, string> { { "TimeEntry.ProjectID", entity.ProjectID.ToString() }, { "TimeEntryID", entity.ID.ToString() }, { "FullResyncScheduled", "true" } });
				}
				if (!_tasksService.Exists(entity.TaskID))
				{
					_accountSettingsService.Update(s => s.ForceFullTasksReSyncOnNextSync = true);
					_analyticsService.TrackError(new TaskIsImissingOnClientSideException(), new Dictionary<string, string> { { "TimeEntry.TaskID", entity.TaskID.ToString() }, { "TimeEntryID", entity.ID.ToString() }, { "FullResyncScheduled", "true" } });
				}
				if (!_usersService.Exists(entity.UserID))
				{
					_accountSettingsService.Update(s => s.ForceFullUsersReSyncOnNextSync = true);
					_analyticsService.TrackError(new UserIsImissingOnClientSideException(), new Dictionary<string, string> { { "TimeEntry.UserID", entity.UserID.ToString() }, { "TimeEntryID", entity.ID.ToString() }, { "FullResyncScheduled", "true" } });
				}
		}

		/// <summary>
		/// Pulls each missing reference from the server and adds it locally without validation. A
		/// project's client is fetched and stored before the project itself, so the project's
		/// ClientID already resolves when the project is added.
		/// </summary>
		protected override async System.Threading.Tasks.Task CheckAndFixPrerequisitesForSavingEntityAsync(TimeEntry entity, CancellationToken cancellationToken)
		{
			if (!_projectsService.Exists(entity.ProjectID))
			{
				var entityFromServerSide = await _projectsProxy.LoadAsync(entity.ProjectID, cancellationToken);
				if (entityFromServerSide.ClientID.HasValue)
				{
					if (!_clientsService.Exists(entityFromServerSide.ClientID.Value))
					{
						var client = await _clientsProxy.LoadAsync(entityFromServerSide.ClientID.Value, cancellationToken);
						_clientsService.AddWithoutValidation(client);
					}
				}
				_projectsService.AddWithoutValidation(entityFromServerSide);
			}
			if (!_tasksService.Exists(entity.TaskID))
			{
				var entityFromServerSide = await _tasksProxy.LoadAsync(entity.TaskID, cancellationToken);
				_tasksService.AddWithoutValidation(entityFromServerSide);
			}
			if (!_usersService.Exists(entity.UserID))
			{
				var entityFromServerSide = await _usersProxy.LoadAsync(entity.UserID, cancellationToken);
				_usersService.AddWithoutValidation(entityFromServerSide);
			}
		}

		/// <summary>
		/// A shared ClientSideID is the only conflict handled: the local entry gets a fresh Guid so
		/// the two no longer collide. Any other pairing throws.
		/// </summary>
		protected override void ResolveConflictByUsingRandomDataForClientSideEntity(TimeEntry entityChangedOnServerSide, TimeEntry conflictingClientSideEntity)
		{
			if (entityChangedOnServerSide.ClientSideID == conflictingClientSideEntity.ClientSideID)
			{
				conflictingClientSideEntity.ClientSideID = Guid.NewGuid();
			}
			else
			{
				throw new Exception("could not find any conflict between server and client side user in ResolveConflictByUsingRandomDataForTimeEntrySideEntity.");
			}
		}
	}
}
