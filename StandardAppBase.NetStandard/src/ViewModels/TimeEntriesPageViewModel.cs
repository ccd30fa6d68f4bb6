/*
 * Presents one day's time entries as a bindable list and handles the user's actions on them: date
 * changes, filtering, timers, deletion, editing and adding. Nearly every change to Date, the
 * filter, a timer or an entry ends in RefreshTimeEntries. That method queries the entity service
 * for the day, rebuilds ListItems and raises change notifications for every derived property.
 * Account settings loaded through _accountSettingsService decide the filter state, the earliest
 * displayable day and the onboarding and hint flags. The view must call Init before the page
 * appears, because title publishing, scrolling and the calendar all invoke the delegates it
 * stores.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Helpers.Swiping;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.EntityServices.Base;
using Command = Xamarin.Forms.Command;
using Task = System.Threading.Tasks.Task;
using SimpleInjector;

namespace StandardAppBase.NetStandard.ViewModels
{
	/// <summary>
	/// View model behind the time-entry list page; it also receives swipe callbacks, and left and
	/// right swipes move the shown day.
	/// </summary>
	public class TimeEntriesPageViewModel : StandardAppPageViewModel, ITimeEntriesPageViewModel, ISwipeCallBack
	{
		/// <summary>
		/// Delegates supplied by the view through Init; they stay null until Init runs, so invoking
		/// them earlier throws.
		/// </summary>
		private Action _showCalendarAction;
        public ExtendedObservableCollection<ITimeEntryViewModel> ListItems { get; set; } = new ExtendedObservableCollection<ITimeEntryViewModel>();
		
		private readonly IBackgroundThreadService _backgroundThreadService;
        private readonly HintMessageService _hintmessageService;
        private readonly IBookingDeadlineService _bookingDeadlineService;
        private readonly TimeEntriesEntityService _timeEntriesService;
        private DateTime _date = DateTime.Today;
		/// <summary>
		/// Starts as DateTime.MinValue, so the first OnPageAppearing always sees it as earlier than
		/// today.
		/// </summary>
		private DateTime LastPageAppearingTime;
		private Action<object> _scrollItemIntoViewAction;
		/// <summary>
		/// Stays false until the first RefreshTimeEntries, so the blank-state message is not shown
		/// before any data has been loaded.
		/// </summary>
		private bool _firstRefreshCompleted;
        private Action<string> _tabBarTitleSetter;

        public TimeEntriesPageViewModel(IMyUserDialogs userDialogs,IEntityService<TimeEntry> timeEntriesService, 
                IClientSpecificParameters clientSpecificParameters, INavigation navigation, IStandardAppPageFactory pageFactory,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IBookingDeadlineService bookingDeadlineService,
            INotificationsService notificationsService,
            IInternetStatusService internetStatusService,
            IDomainSyncManager domainSyncManager, IBackgroundThreadService backgroundThreadService, 
            HintMessageService hintmessageService,
            EntityIDUpdatePublisher entityIDUpdatePublisher)
			: base(userDialogs,  clientSpecificParameters, navigation, pageFactory, notificationsService, accountSettingsService, internetStatusService, domainSyncManager, entityIDUpdatePublisher)
		{
			// The cast throws InvalidCastException if the injected service is any other
			// implementation; the concrete type is needed for StopWatchService, CopyAsTimerAsync
			// and GetTimeEntrySummaries.
			_timeEntriesService = (TimeEntriesEntityService) timeEntriesService;
		    _bookingDeadlineService = bookingDeadlineService;
		    _backgroundThreadService = backgroundThreadService;
		    _hintmessageService = hintmessageService;

		}

        /// <summary>
        /// Each getter builds a new Command instance on every read.
        /// </summary>
        public Command ShowCalendarCommand => new Command(ShowCalendar);
		public Command LeftSwipeCommand => new Command(() => onLeftSwipe(null));
		public Command RightSwipeCommand => new Command(()=>onRightSwipe(null));
		public Command AddCommand => new Command(AddTimeEntry);
		public Command ToggleFilterCommand => new Command(ToggleFilter);
	    private bool _isRefreshing;
		/// <summary>
		/// Sets IsRefreshing, runs a pull-to-refresh synchronization that refreshes the list when
		/// it finishes, then refreshes once more and clears the flag.
		/// </summary>
		public Xamarin.Forms.Command<object> RefreshCommand => new Xamarin.Forms.Command<object>(async o =>
		{
		    IsRefreshing = true;
		    await OnSynchronizationRequestedViaPullToRefresh(()=>RefreshTimeEntries(),false); 
		    RefreshTimeEntries();
		    IsRefreshing = false;
		});
		

		public bool IsRefreshing
		{
		    get { return _isRefreshing; }
		    set
		    {
		        // Raises PropertyChanged only on a real change, so repeated resets from
		        // RefreshTimeEntries cause no extra notifications.
		        if (_isRefreshing != value)
		        {
		            _isRefreshing = value;
		            OnPropertyChanged();
		        }
		    }
		}

        /// <summary>
        /// Combines the filter label with the day's total on a second line, and adds that line only
        /// when the list has items.
        /// </summary>
        public string TimeEntriesFilterText => (TimeEntriesAreFiltered ? PortableResources.Eigene_Zeiteintraege : PortableResources.Zeiteintraege_aller_Mitarbeiter) + (AnyTimeEntries ? Environment.NewLine + TimeEntriesDurationText : "");

        public bool TimeEntriesAreFiltered
		{
			get
			{
				var accountSetting = _accountSettingsService.Load();
				// If the team filter grid is hidden, this always reports true. Otherwise the
				// stored setting decides, because the grid flags are then known to be true.
				return !FilterGridVisible || accountSetting.TimeEntryListShowsOnlyMyTimeEntries && (accountSetting.TeamTimeEntryCreationEnabled || accountSetting.TeamTimeEntryReportsEnabled);
			}
			set
			{
				// Only persists the setting; ToggleFilter raises the dependent notifications and
				// refreshes the list.
				_accountSettingsService.Update(s => s.TimeEntryListShowsOnlyMyTimeEntries = value);
			}
		}

        public string FilterSettingIcon => TimeEntriesAreFiltered ? "ic_filter_remove_white_18dp.png" : "ic_filter_white_18dp.png";

        public override string PageTitle => Date.Year == DateTimeProvider.Today.Year ? string.Format(CultureInfoExtensions.CurrentFormatProvider, "{0:ddd}, {1:M}", Date, Date) : string.Format(CultureInfoExtensions.CurrentFormatProvider, "{0:ddd}, {1:d}", Date, Date); //default uses Option d, only for the current year "M" will be used

        public bool AnyTimeEntries => ListItems.Any();

        /// <summary>
        /// Minutes are summed as doubles and truncated to whole minutes, so entries of 90.7 and
        /// 30.5 minutes give 121 minutes, that is 2 h 1 min.
        /// </summary>
        public string TotalDuration => new TimeSpan(0, (int)ListItems.Sum(t => t.GetDuration(Date).TotalMinutes), 0).ToShortString();

        public DateTime Date
		{
			get { return _date; }
			set
			{
				// Refreshing and title publishing happen only when the value differs, so assigning
				// the same day again is a no-op.
				if(_date != value)
				{
					_date = value;
					OnPropertyChanged(nameof(Date));
					RefreshTimeEntries();
                    PublishPageTitleChange();
				}
			}
		}


		public DateTime DatePropertyForDatePicker
		{
			get
			{
				return Date;
			}
			set
			{
                // Counts one-day jumps from the picker until the counter reaches three. The alert
                // fires only on the call that raises it to exactly three, so it appears once.
                if (ClientSpecificParameters.OSKind == OsKinds.Android)
                {
                    //On Android, date pickers seem to have a bug: they return a day before the selected one, but then only once.
                    //When this workaround is removed, remove the corresponding resource from PortableResources
				    if (Math.Abs((Date - value).TotalHours) == 24 && _accountSettingsService.Load().OneDayDateChangesPerformed < 3)
				    {
				        _accountSettingsService.Update(p => p.OneDayDateChangesPerformed++);
				        if (_accountSettingsService.Load().OneDayDateChangesPerformed == 3)
				        {
				            UserDialogs.Alert(PortableResources.Sie_moechten_den_naechsten_oder_den_vorherigen_Tag_anzeigen__Wischen_Sie_einfach_mit_dem_Finger_nach_links_oder_rechts_ueber_die_Zeiteintragsliste_);
				        }
				    }
                }
				    
				Date = value;
			}
		}

	    /// <summary>
	    /// Throws if Init has not yet supplied the title setter.
	    /// </summary>
	    private void PublishPageTitleChange()
	    {
	        _tabBarTitleSetter(PageTitle);
	    }


		public string BlankStateMessageText
        {
        	get { 
        		// Days before the earliest cached day cannot be shown, so the message then names
        		// that earliest day instead of saying the list is empty.
        		var minimumCachedTimeEntryDate = _accountSettingsService.Load().EarliestDayWithCachedTimeEntries;
				if (minimumCachedTimeEntryDate > Date)
				    return string.Format(PortableResources
                        .This_app_cannot_display__create_or_edit_time_entries_for_this_day_since_it_is_too_far_in_the_past__The_earliest_day_currently_allowed_is__0_D_,
				        minimumCachedTimeEntryDate);
				return !FilterGridVisible || !TimeEntriesAreFiltered ?  PortableResources.There_are_no_time_entries_for_this_day_ : PortableResources.You_have_no_time_entries_for_this_day;
        	}
		}

		public bool BlankStateMessageVisible => !AnyTimeEntries && _firstRefreshCompleted;

		public bool FilterGridVisible => _accountSettingsService.Load().TeamTimeEntryCreationEnabled || _accountSettingsService.Load().TeamTimeEntryReportsEnabled;

		public bool TotalDurationVisible => AnyTimeEntries && !FilterGridVisible; //If the FilterGrid ist visible, the filter text info will be shown, so we do no longer need TotalDurationText

		/// <summary>
		/// True when the last client-side synchronization happened before today.
		/// </summary>
		public bool ShowSyncStatus  => _accountSettingsService.Load().LastClientSideSynchronizationTime < DateTimeProvider.Today;

        public string TimeEntriesDurationText => string.Format(PortableResources.____0___Hours_Total, TotalDuration);

        public async void StopTimer(TimeEntryViewModel sender)
        {
            await ProtectFromDoubleClickAsync(async ()=>
            { 
                await DoWithTransactionAndValidationErrorHandling(async () =>
                {
                    // With more than one running stopwatch the user chooses: confirming halts all
                    // of them, declining halts only the one matching this entry's UserID and
                    // Comment.
                    var stopWatches = await _timeEntriesService.StopWatchService.GetRunningStopWatches();
                    if (stopWatches.Count > 1)
                    {
                        if (await UserDialogs.ConfirmAsync(PortableResources.Would_you_like_to_halt_just_this_timer_or_all_currently_stopwatch_timers_in_this_app_, null, PortableResources.Stop_all_timers, PortableResources.Stop_just_this_timer))
                        {
                            await _timeEntriesService.StopWatchService.HaltStopWatchesAsync(stopWatches, false);
                        }
                        else
                        {
                            await _timeEntriesService.StopWatchService.HaltStopWatchAsync(sender.TimeEntry.UserID, sender.TimeEntry.Comment);
                        }
                    }
                    else
                    {
                        await _timeEntriesService.StopWatchService.HaltStopWatchAsync(sender.TimeEntry.UserID, sender.TimeEntry.Comment);
                    }
                    // Refreshes inside the transaction delegate so the list shows the halted
                    // timers.
                    RefreshTimeEntries();
                });
            });
        }

        public async void StartTimer(TimeEntryViewModel sender)
        {
            await ProtectFromDoubleClickAsync(() => DoWithTransactionAndValidationErrorHandling(async () =>
            {
                // Copies the entry as a new running timer and jumps to today, where running timers
                // are listed. The explicit refresh covers the case where Date was already today
                // and the setter did nothing.
                await _timeEntriesService.CopyAsTimerAsync(sender.TimeEntry.ID, sender.TimeEntry.ClientSideID);
                Date = DateTimeProvider.Today;
                RefreshTimeEntries();
            }, () =>
            {
                var te = _timeEntriesService.Load(sender.TimeEntry.ID);
                if (te.UserID!=_accountSettingsService.Load().UserID)
                {
                    UserDialogs.ShowSuccess(PortableResources.A_new_timer_with_the_same_data_has_been_started_for_your_user_account_);
                }
                else
                {
                   _hintmessageService.ShowHintMessageIfNotShownYet(HintMessageService.HintMessageType.TimeEntryClonedAsNewStopwatch);
                }
                return Task.FromResult<object>(null);
            }));
        }

        public async void DeleteTimeEntry(TimeEntryViewModel timeEntryViewModel)
        {
            await ProtectFromDoubleClickAsync(async () =>
            {
                // Loads by both ID and ClientSideID, so DoIfTimeEntryIsWriteable checks the stored
                // record rather than the list's summary.
                var timeEntry = _timeEntriesService.Load(timeEntryViewModel.TimeEntry.ID, timeEntryViewModel.TimeEntry.ClientSideID);
                await _timeEntriesService.DoIfTimeEntryIsWriteable(timeEntry, async () =>
                {
                    await DoWithTransactionAndValidationErrorHandling(
                        async () =>
                        {
                            // Reloads inside the transaction and passes that record's current ID
                            // to the deletion.
                            var toDelete = _timeEntriesService.Load(timeEntryViewModel.TimeEntry.ID, timeEntryViewModel.TimeEntry.ClientSideID).ID;
                            await _timeEntriesService.DeleteWithConfirmation(new[] {toDelete});
                            RefreshTimeEntries();
                        });
                    // Runs after the transaction wrapper, so a sync is requested once the delete
                    // step has finished.
                    PerformSilentSynchronization();
                });
            });
		}

		public override void OnPageAppearing(bool previousPageHasBeenPopped)
		{
			base.OnPageAppearing(previousPageHasBeenPopped);

			// Returning from a pushed page keeps the chosen day. Otherwise the day is reset only
			// when the page was last shown on an earlier day, so briefly leaving the page leaves
			// Date unchanged.
			if (!previousPageHasBeenPopped && LastPageAppearingTime < DateTimeProvider.Today) // Set Date to today only if we did come back only the next day, not just to shortly
			{
				Date = DateTimeProvider.Today;
			}
			PublishPageTitleChange();
			LastPageAppearingTime = DateTimeProvider.Now;
			StartAutoSynchronization(RefreshTimeEntries);
			if (previousPageHasBeenPopped)
			{
                PerformSilentSynchronization();
			}
			// Periodic callback: each running stopwatch entry is told a minute passed, and the
			// total texts are re-announced only if at least one was running.
			StartAutoRefreshingView(async () =>
			{
				var refreshed = false;
				foreach (var entry in ListItems.Where(e => e.StopWatchRunning))
				{
					refreshed = true;
					entry.OnMinutePassed();
				}
				if (refreshed)
				{
				    OnPropertyChanged(nameof(TimeEntriesDurationText));
				    OnPropertyChanged(nameof(TimeEntriesFilterText));
				}
			}, 1000);
			RefreshTimeEntries();
            DoOnboarding();
		}

        private void DoOnboarding()
        {
            // Shows the first-login hint once and clears the flag so later appearances skip it.
            if (_accountSettingsService.Load().OnboardingInProgress)
            {
                UserDialogs.Alert(PortableResources.You_are_now_logged_in__To_create_a_time_entry__tap_the_plus_button_in_the_right_upper_corner_of_the_screen_);
                _accountSettingsService.Update(s => s.OnboardingInProgress = false);
            }
        }

        public async Task EditTimeEntry(TimeEntryViewModel toEdit)
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
				// The details page receives both the server ID and the ClientSideID.
				await Navigation.PushAsync(PageFactory.CreateTimeEntryDetailsPage(toEdit.TimeEntry.ID, toEdit.TimeEntry.ClientSideID, true));
			});
		}

        public override async Task OnSynchronizationRequestedViaPullToRefresh(Action afterRefreshHandler, bool doNotWarnOnErrors)
        {
            // Wraps the caller's handler so the list is rebuilt after it runs.
            await base.OnSynchronizationRequestedViaPullToRefresh(() =>
            {
                afterRefreshHandler();
                RefreshTimeEntries();
            }, doNotWarnOnErrors);
        }

	    private void ToggleFilter()
        {
        	// The setter persists the inverted value; the notifications that follow update the
        	// label, icon and blank-state text before the list is reloaded.
        	TimeEntriesAreFiltered = !TimeEntriesAreFiltered;
			OnPropertyChanged(nameof(TimeEntriesAreFiltered));
			OnPropertyChanged(nameof(TimeEntriesFilterText));
			OnPropertyChanged(nameof(BlankStateMessageText));
			OnPropertyChanged(nameof(FilterSettingIcon));
			RefreshTimeEntries();
		}

		private async void AddTimeEntry()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
			    // The value is used as a number of days, not an entry count: the comparison
			    // subtracts it from today.
			    var minimumNumberOfLocalOnlyTimeEntriesBeforeEnforcingSync = 8;
                // Negative IDs mark entries that exist only locally. For example, one local-only
                // entry with the last sync ten days ago blocks adding until a forced sync
                // succeeds.
                if (_timeEntriesService.LoadAll(t => t.ID < 0).Any() && _accountSettingsService.Load().LastClientSideSynchronizationTime < DateTimeProvider.Today.AddDays(-minimumNumberOfLocalOnlyTimeEntriesBeforeEnforcingSync))
				{
					UserDialogs.Alert(string.Format(CommonAppBaseNetStandard.Localized.Admin.Diese_App_wurde_bereits_sehr_mehr_als__0__Tagen_nicht_mehr_mit_der_EvroTro_Webseite_synchronisiert__Bis_zu_einer_erfolgreichen_Synchronisation_kann_daher_kein_weiterer_Zeiteintrag_erstellt_werden_,minimumNumberOfLocalOnlyTimeEntriesBeforeEnforcingSync));
					ForceExplicitSync(() =>
					{
						// After the forced sync, the add page opens only if the last sync now lies
						// within the past eight days.
						if (_accountSettingsService.Load().LastClientSideSynchronizationTime > DateTimeProvider.Today.AddDays(-8))
						{
							ShowAddTimeEntryPage();
						}
					});
					return;
				}
				ShowAddTimeEntryPage();
			});
		}

		void ShowAddTimeEntryPage()
		{
			var p = CreateAddTimeEntryPage();
			Navigation.PushAsync(p);
		}

		private Page CreateAddTimeEntryPage()
		{
			// The page starts on the shown day. Its callback moves the list to the new entry's day
			// and turns the filter off when the entry covers other users, so that the new entry is
			// visible.
			return PageFactory.CreateAddTimeEntryPage(Date, async (newTimeEntryDate, includesOtherUsers) =>
			{
				if (Date != newTimeEntryDate)
					Date = newTimeEntryDate;
				if (includesOtherUsers) //if filter was active, switch it off to ensure the user sees the new time entry in the edited but unfiltered list of all time entries
				{
					if (TimeEntriesAreFiltered)
						ToggleFilter();
				}
			});
		}

		private async void ShowCalendar()
		{
			await ProtectFromDoubleClickAsync(async () =>
			{
				// Invokes the calendar delegate that Init stored.
				_showCalendarAction();
			});
		}


        private void RefreshTimeEntries()
        {
            var showOnlyMyTimeEntries = TimeEntriesAreFiltered;
            var accountSetting = _accountSettingsService.Load();
            // Days before the earliest cached day show no entries at all.
            if (accountSetting.EarliestDayWithCachedTimeEntries > Date)
            {
                ListItems.Clear();
            }
            else
            {
                // Date is a day start at midnight, so adding one day gives the exclusive upper
                // bound for StartTime.
                var morningOfTheNextDay = Date.AddDays(1);
                var userId = _accountSettingsService.Load().UserID;
                // Parameters in order: upper bound; whether open entries count; a lower bound on
                // EndTime; the exact start of zero-length entries; the show-everyone flag; and the
                // user ID for the own-entries case.
                var sql = @"where TimeEntry.StartTime<? 
                                and ((TimeEntry.EndTime is null and ?) or TimeEntry.EndTime>?  or (TimeEntry.StartTime=TimeEntry.EndTime  and TimeEntry.StartTime=?))
                                and (? or TimeEntry.UserID=?)";

                // Entries without an end time are listed only for today or earlier days, never for
                // future days.
                var isTodayOrEarlier = DateTimeProvider.Today >= Date;
                // Waits synchronously on the query, then sorts by start time and then by the
                // person's name for stable ordering.
                var serviceListItems = _timeEntriesService.GetTimeEntrySummaries(sql, morningOfTheNextDay, isTodayOrEarlier, Date.Date, Date.Date, !showOnlyMyTimeEntries, userId)
                    .GetAwaiter().GetResult().OrderBy(t => t.StartTime).ThenBy(t => t.LastName ).ThenBy(t => t.FirstName).ToList();
                ListItems.ReplaceRange(serviceListItems.Select(t => new TimeEntryViewModel(this, t, FilterGridVisible, Date, accountSetting, _bookingDeadlineService)));
            }

            if (!ListItems.Any())
            {
                // An empty result gets a placeholder carrying the blank-state text, and on iOS
                // fifteen extra empty placeholders are added after it.
                ListItems.Add(new BlankStateTimeEntryViewModel {GlobalErrorText = BlankStateMessageText, GlobalErrorTextVisible = true});
                if (DependencyInjectorBase.CreateInstance<IClientSpecificParameters>().OSKind == OsKinds.iOS)
                    for (var i = 0; i < 15; i++)
                    {
                        ListItems.Add(new BlankStateTimeEntryViewModel());
                    }
            }
            _firstRefreshCompleted = true;
            OnPropertyChanged(nameof(ListItems));
            OnPropertyChanged(nameof(BlankStateMessageVisible));
            OnPropertyChanged(nameof(FilterGridVisible));
            OnPropertyChanged(nameof(TotalDurationVisible));
            OnPropertyChanged(nameof(TotalDuration));
            OnPropertyChanged(nameof(TimeEntriesDurationText));
            OnPropertyChanged(nameof(TimeEntriesFilterText));
            OnPropertyChanged(nameof(AnyTimeEntries));
            OnPropertyChanged(nameof(PageTitle));
            OnPropertyChanged(nameof(ShowSyncStatus));
            OnPropertyChanged(nameof(SyncStatus));
            OnPropertyChanged(nameof(BlankStateMessageText));
            IsRefreshing = false;
            // While the highlight window is open, the first listed item whose ID is in the
            // highlight set is scrolled into view.
            if (accountSetting.HighlightTimeEntriesUntil > DateTimeProvider.Now)
            {
                var itemToHighlight = ListItems.FirstOrDefault(i => accountSetting.TimeEntryToHighlightIDs.Contains(i.ID));
                if (itemToHighlight!=null)
                    _scrollItemIntoViewAction(itemToHighlight);
            }
        }

		/// <summary>
		/// Must be called before the page appears; it stores the view callbacks used for scrolling,
		/// the tab title and the calendar.
		/// </summary>
		public void Init(Action<object> scrollItemIntoViewAction, Action showCalendarAction, Action<string> tabBarTitleSetter)
		{
			_scrollItemIntoViewAction = scrollItemIntoViewAction;
		    _tabBarTitleSetter = tabBarTitleSetter;
			_showCalendarAction = showCalendarAction;
		}

		public void onLeftSwipe(View view)
		{
			// A left swipe advances one day, a right swipe goes back one day, and each goes
			// through the Date setter to refresh.
			Date = Date.AddDays(1);
		}

		public void onRightSwipe(View view)
		{
			Date = Date.AddDays(-1);
		}

		/// <summary>
		/// The other swipe directions are accepted but have no effect.
		/// </summary>
		public void onTopSwipe(View view){}

		public void onBottomSwipe(View view){}

		public void onNothingSwiped(View view){}
	}
}
