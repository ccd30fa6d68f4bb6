/*
 * Drives a page that cuts a break into an existing time entry. Init loads the entry and proposes
 * break times. It takes them from the last break stored in account settings, or falls back to a
 * default placed inside the entry. The TimeSpan properties change only the time of day of
 * StartDateTime and EndDateTime and keep their date. Save inserts the break, stores the chosen
 * times as the next defaults and returns to the root page. Init must run before
 * TimeEntryDescription is read, since that property dereferences TimeEntry.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;

namespace CommonAppBaseNetStandard.ViewModels
{
	public class InsertBreakViewModel : PageViewModel
	{
		private readonly ITimeEntriesEntityService _timeEntriesService;

		public InsertBreakViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IAccountSettingsService<AccountSetting> accountSettingsService,
			IInternetStatusService internetStatusService, ITimeEntriesEntityService timeEntriesService,
			EntityIDUpdatePublisher entityIDUpdatePublisher)
			: base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
			_timeEntriesService = timeEntriesService;
		}

		public override string PageTitle
		{
			get { return Time.Pause_einfügen; }
		}

		public string TimePickerFormat
		{
			get { return PortableResources.TimePickerFormat; }
		}

		public ICommand SaveCommand
		{
			get { return new Command(Save); }
		}

		public ICommand SetEndToNowButtonClickedCommand
		{
			get
			{
				return new Command(SetEndToNow);
			}
		}

		public string TimeEntryDescription
		{
			get
			{
				return string.Format(PortableResources.Current_time_entry___0__to__1_, TimeEntry.StartTime.TimeOfDay.ToShortString(), TimeEntry.VirtualEndTime.TimeOfDay.ToShortString(), TimeEntry.StartTime.ToCalendarDateString());
			}
		}

		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }

		public bool EndTimeToNowIsVisible
		{
			get
			{
				// The button is hidden when EndDateTime and the current time render to the same
				// short string, meaning the end already shows as now.
				return EndDateTime.ToShortString() != DateTimeProvider.Now.ToShortString();
			}
		}

		public TimeSpan StartTime
		{
			get
			{
				return StartDateTime.TimeOfDay;
			}
			set
			{
				// Rebuilds the value from the existing date plus the picked hours and minutes, so
				// seconds are dropped. Example: the current day with picker value 12:30:45 gives
				// 12:30 on that same day.
				StartDateTime = StartDateTime.Date.AddHours(value.Hours).AddMinutes(value.Minutes);
				OnPropertyChanged(nameof(StartTimeString));
			}
		}

		public TimeSpan EndTime
		{
			get
			{
				return EndDateTime.TimeOfDay;
			}
			set
			{
				// Same rebuild as StartTime. EndTimeToNowIsVisible is raised as well because it
				// depends on EndDateTime.
				EndDateTime = EndDateTime.Date.AddHours(value.Hours).AddMinutes(value.Minutes);
				OnPropertyChanged(nameof(EndTimeString));
				OnPropertyChanged(nameof(EndTimeToNowIsVisible));
			}
		}

		public string StartTimeString { get { return StartTime.ToShortString(); } }
		public string EndTimeString { get { return EndTime.ToShortString(); } }

		public string UsersString { get; set; }
		public string UsersAreVisible { get; set; }

		public bool IncludeSimilarTimeEntries { get; set; }

		public TimeEntry TimeEntry { get; set; }

		public void Init(int timeEntryID)
		{
			TimeEntry = _timeEntriesService.Load(timeEntryID, false);
			// Combines the date of the entry's start with the hour and minute of the last break
			// saved in account settings.
			StartDateTime = TimeEntry.StartTime.Date.AddHours(_accountSettingsService.Load().LastBreakStartTime.Hour).AddMinutes(_accountSettingsService.Load().LastBreakStartTime.Minute);
			EndDateTime = TimeEntry.StartTime.Date.AddHours(_accountSettingsService.Load().LastBreakEndTime.Hour).AddMinutes(_accountSettingsService.Load().LastBreakEndTime.Minute);

			// The stored default is kept only if it lies strictly inside the entry: start after
			// the entry start, end after start, start before the virtual end, and end not past it.
			if (EndDateTime <= StartDateTime || StartDateTime <= TimeEntry.StartTime || EndDateTime <= TimeEntry.StartTime || StartDateTime >= TimeEntry.VirtualEndTime || EndDateTime > TimeEntry.VirtualEndTime)
			{
				// An entry shorter than two hours becomes one whole break. A longer entry gets a
				// one-hour break centred in it. Example: 08:00 with 8 h gives 4 − 0.5 = 3.5 and 4
				// + 0.5 = 4.5, so the break runs from 11:30 to 12:30.
				if (TimeEntry.Duration < new TimeSpan(2, 0, 0))
				{
					StartDateTime = TimeEntry.StartTime;
					EndDateTime = TimeEntry.VirtualEndTime;
				}
				else
				{
					StartDateTime = TimeEntry.StartTime.AddHours(TimeEntry.Duration.TotalHours / 2 - 0.5);
					EndDateTime = TimeEntry.StartTime.AddHours(TimeEntry.Duration.TotalHours / 2 + 0.5);
				}
				OnPropertyChanged(nameof(EndTimeToNowIsVisible));
			}
		}

		public async void Save()
		{
			await DoWithTransactionAndValidationErrorHandling(async () =>
			{
				// Order matters: the break is inserted first, then the defaults are saved, then
				// the page pops. If InsertBreak throws, the later steps do not run.
				await _timeEntriesService.InsertBreak(TimeEntry, StartDateTime, EndDateTime);
			    _accountSettingsService.Update(p =>
			    {
			        p.LastBreakStartTime = StartDateTime;
			        p.LastBreakEndTime = EndDateTime;
			    });
				await Navigation.PopToRootAsync();
			}, null, null);
		}

        public async void SetEndToNow()
        {
            // The EndTime setter keeps EndDateTime's date and takes only the current hour and
            // minute.
            EndTime = DateTimeProvider.Now.TimeOfDay;
        }
	}
}
