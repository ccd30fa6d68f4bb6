/*
 * Backs the details page of a single time entry, deciding which action buttons are shown and
 * running those actions. Visibility combines account settings, the OS kind, sync errors and the
 * service's writeability check, whose result is cached for the life of the view model. Every
 * action is guarded against double taps. Delete, edit and insert break reload the entry and
 * re-check writeability through the service before acting, and most actions leave the page when
 * they finish. Init must run before the properties are read, since they all use TimeEntry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.ViewModels
{
    public class TimeEntryDetailsViewModel : EditTimeEntryPageViewModel
    {
        private readonly IBookingDeadlineService _bookingDeadlineService;

        public TimeEntryDetailsViewModel(IMyUserDialogs userDialogs, ITimeEntriesEntityService timeEntriesService,
            IEntityService<User> usersService, IEntityService<Task> tasksService, IEntityService<Project> projectsService,
            IAccountSettingsService<AccountSetting> accountSettingsService, INfcService nfcService,
            IClientSpecificParameters clientSpecificParameters, IGPSService gpsService, ILogger logger,
            IEntityService<Client> clientsService, INavigation navigation, ITimeTrackingPageFactory pageFactory,
            ClientSideCustomFieldDescriptionsContainer customFieldDescriptions, INotificationsService notificationsService,
            IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService,
            IBackgroundThreadService backgroundThreadService, IBookingDeadlineService bookingDeadlineService,
            EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs, timeEntriesService, usersService, tasksService, projectsService,
            accountSettingsService, nfcService, clientSpecificParameters, gpsService, logger, clientsService, navigation, pageFactory, customFieldDescriptions, 
            notificationsService, domainSyncManager, internetStatusService, backgroundThreadService, entityIDUpdatePublisher)
        {
            _bookingDeadlineService = bookingDeadlineService;
        }

        public override string PageTitle => PortableResources.Time_Entry_Details;
        /// <summary>
        /// Settings are loaded on each read, so a changed setting shows on the next binding
        /// refresh.
        /// </summary>
        public override bool BillableIsVisible => AccountSettingsService.Load().BillabilityIsVisible;

        public string BillableValueString
        {
            get
            {
                if (!TimeEntry.Billable) return Localized.General.Nein;
                return Localized.General.Ja;
            }
        }

        /// <summary>
        /// Copying is offered only when the linked-resources check returns no message and the
        /// caller allowed cloning as a stopwatch.
        /// </summary>
        public bool CopyButtonVisible => TimeEntriesService.AreLinkedResourcesActive(TimeEntry).IsNothing() && OfferCloneAsStopWatch;
        public bool InsertBreakIsVisible => TimeEntryIsWriteable && TimeEntry.AllowsInsertingBreaks && OfferCloneAsStopWatch;

        /// <summary>
        /// Editing is hidden on Windows and whenever the account forbids retroactive changes, even
        /// for writeable entries.
        /// </summary>
        public bool EditButtonVisible => ClientSpecificParameters.OSKind != OsKinds.Windows && TimeEntryIsWriteable &&
                                         AccountSettingsService.Load()
                                             .CanChangeTimeEntriesRetroactively;

        public bool DeleteButtonIsVisible => TimeEntryIsWriteable;
        /// <summary>
        /// IsTimeEntryWriteable returns an explanation string; an empty result means the entry is
        /// writeable, and non-empty text is shown to the user.
        /// </summary>
        public string TimeEntryNotWriteableExplanation => TimeEntriesService.IsTimeEntryWriteable(TimeEntry);
        /// <summary>
        /// The explanation is shown only when there is no sync error, so a sync error message takes
        /// precedence over it.
        /// </summary>
        public bool TimeEntryNotWriteableExplanationIsVisible => TimeEntry.LastSyncError.IsNothing() && !TimeEntriesService.IsTimeEntryWriteable(TimeEntry).IsNothing();

        /// <summary>
        /// Discarding needs a server copy to fall back to, so entries that exist only on the client
        /// never get this button.
        /// </summary>
        public bool DiscardChangesButtonVisible => TimeEntry.ExistsOnServer && !TimeEntry.LastSyncError.IsNothing();

        /// <summary>
        /// Computed once and cached. After ReloadTimeEntry it may be stale, which is why each
        /// action checks again through DoIfTimeEntryIsWriteable.
        /// </summary>
        private bool TimeEntryIsWriteable
        {
            get
            {
                if (!_timeEntryIsWriteable.HasValue)
                    _timeEntryIsWriteable = TimeEntriesService.IsTimeEntryWriteable(TimeEntry).IsNothing();
                return _timeEntryIsWriteable.Value;
            }
        }

        /// <summary>
        /// An entry that exists on the server gets its error inserted into a "changes could not be
        /// uploaded" format string. A new entry gets a prefix concatenated with the error. With no
        /// error, the empty value itself is returned, which makes AnySynchronizationError false.
        /// </summary>
        public string SynchronizationError
        {
            get
            {
                if (!TimeEntry.LastSyncError.IsNothing())
                {
                    if (TimeEntry.ExistsOnServer)
                        return string.Format(PortableResources.Your_changes_to_this_time_entry_could_not_be_uploaded__,
                            TimeEntry.LastSyncError);
                    return PortableResources.This_time_entry_could_not_be_uploaded__ + TimeEntry.LastSyncError;
                }

                return TimeEntry.LastSyncError;
            }
        }

        public bool StopWatchRunning => TimeEntry.Type == TimeEntryType.StopWatch;

        public bool AnySynchronizationError => !SynchronizationError.IsNothing();

        /// <summary>
        /// Each read builds a new Command around the handler.
        /// </summary>
        public Command<object> StopCommand => new Command<object>(StopTimer);
        public Command<object> EditCommand => new Command<object>(ViewEditPage);
        public Command<object> CopyCommand => new Command<object>(CopyAsTimer);
        public Command<object> DeleteCommand => new Command<object>(Delete);
        public Command<object> InsertBreakCommand => new Command<object>(InsertBreak);
        public Command<object> DiscardChangesCommand => new Command<object>(DiscardChanges);

        private bool? _timeEntryIsWriteable;

        /// <summary>
        /// Loads the entry by server ID and client-side ID through the concrete
        /// TimeEntriesEntityService; the cast throws if the injected service is another
        /// implementation.
        /// </summary>
        public void Init(int timeEntryID, Guid clientSideID, bool offerCloneAsStopWatch)
        {
            OfferCloneAsStopWatch = offerCloneAsStopWatch;
            TimeEntry timeEntry = null;
            timeEntry = ((TimeEntriesEntityService)TimeEntriesService).Load(timeEntryID, clientSideID);
            Init(timeEntry);
        }

        public bool OfferCloneAsStopWatch { get; private set; }

        /// <summary>
        /// The entry is reloaded so the writeability check sees current data. The service shows the
        /// confirmation and pops the page through the callback.
        /// </summary>
        private async void Delete(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                ReloadTimeEntry();
                await TimeEntriesService.DoIfTimeEntryIsWriteable(TimeEntry, async () =>
                {
                    await DoWithTransactionAndValidationErrorHandling(async () =>
                    {
                        await TimeEntriesService.DeleteWithConfirmation(new List<int> {TimeEntry.ID}, async () =>
                        {
                            await Navigation.PopAsync(true);
                        });
                    });
                });
            });
        }

        private async void CopyAsTimer(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                await DoWithTransactionAndValidationErrorHandling(async () =>
                {
                    // Creates a running timer from this entry, identified by both IDs, then leaves
                    // the page.
                    await TimeEntriesService.CopyAsTimerAsync(TimeEntry.ID, TimeEntry.ClientSideID);
                    await Navigation.PopAsync(true);
                });
            });
        }

        private async void ViewEditPage(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                ReloadTimeEntry();
                await TimeEntriesService.DoIfTimeEntryIsWriteable(TimeEntry, async () =>
                {
                    // The entry is reloaded again so the edit page receives the freshest object.
                    await Navigation.PushAsync(PageFactory.CreateEditTimeEntryPage(ReloadTimeEntry()));
                });
            });
        }

        /// <summary>
        /// Reloads using the current IDs, assigns the result to TimeEntry and returns it, so
        /// callers can chain on the fresh object.
        /// </summary>
        private TimeEntry ReloadTimeEntry() => TimeEntry = TimeEntriesService.Load(TimeEntry.ID, TimeEntry.ClientSideID);

        private async void InsertBreak(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                ReloadTimeEntry();
                await TimeEntriesService.DoIfTimeEntryIsWriteable(TimeEntry, async () =>
                {
                    await Navigation.PushAsync(PageFactory.CreateInserBreakPage(ReloadTimeEntry().ID));
                });
            });
        }

        private async void DiscardChanges(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                if (!await UserDialogs.ConfirmAsync(PortableResources
                    .You_are_about_to_discard_the_changes_that_you_made_to_this_time_entry_in_this_app_since_it_was_successfully_synchronized_with_the_EvroTro_server_)) return;

                // The sync error fields are cleared and the entry is flagged both to discard its
                // client-side changes and as changed since the last synchronization. It is then
                // saved and the page closed.
                TimeEntry.LastSyncErrorTime = null;
                TimeEntry.DiscardClientSideChanges = true; 
                TimeEntry.LastSyncErrorTime = null;
                TimeEntry.LastSyncError = null;
                TimeEntry.ChangedSinceLastSynchronization = true; 
                await TimeEntriesService.UpdateAsync(TimeEntry);
                await Navigation.PopAsync();
            });
        }

        /// <summary>
        /// When more than one stopwatch is running, the user chooses: the first button halts all of
        /// them, the second only the one for this entry's user. The second delegate pops the page.
        /// </summary>
        private async void StopTimer(object sender)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                await DoWithTransactionAndValidationErrorHandling(async () =>
                {
                    ReloadTimeEntry();
                    var stopWatches = await TimeEntriesService.StopWatchService.GetRunningStopWatches();
                    // With a single running stopwatch, or none, no dialog is shown and the
                    // stopwatch is halted by this entry's user ID.
                    if (stopWatches.Count > 1)
                    {
                        if (await UserDialogs.ConfirmAsync(PortableResources
                            .Would_you_like_to_halt_just_this_timer_or_all_currently_stopwatch_timers_in_this_app_,
                            null,
                            PortableResources.Stop_all_timers, PortableResources.Stop_just_this_timer))
                        {
                            await TimeEntriesService.StopWatchService.HaltStopWatchesAsync(stopWatches, false);
                        }
                        else
                        {
                            await TimeEntriesService.StopWatchService.HaltStopWatchAsync(TimeEntry.UserID);
                        }

                    }
                    else
                    {
                        await TimeEntriesService.StopWatchService.HaltStopWatchAsync(TimeEntry.UserID);
                    }
                }, async () =>
                {
                    await Navigation.PopAsync(true);
                });
            });
        }
    }
}
