/*
 * Backs a date-selection page: Init presets the date and stores a callback, and assigning
 * SelectedDate from the view stores the date, calls that callback and pops the modal page if one
 * is on the stack. MinDate comes from the earliest day with cached time entries in account
 * settings, and MaxDate is 30 days after today. InitDate changes the stored date without calling
 * the callback or navigating.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;

namespace StandardAppBase.NetStandard.ViewModels
{
	public class CalendarPageViewModel : StandardAppPageViewModel
	{
		/// <summary>
		/// Null until Init; the SelectedDate setter calls it without a check, so Init must come
		/// before any assignment of SelectedDate.
		/// </summary>
		private Action<DateTime> _onDateSelectedAction;
		private DateTime _selectedDate;

		public CalendarPageViewModel(IMyUserDialogs userDialogs,
		                                    IClientSpecificParameters clientSpecificParameters,
		                                    INavigation navigation,
		                                    IStandardAppPageFactory pageFactory,
		                                    INotificationsService notificationsService,
		                                    IAccountSettingsService<AccountSetting> accountSettingsService,
		                                    IInternetStatusService internetStatusService,
		                                    IDomainSyncManager domainSyncManager,
		                                    EntityIDUpdatePublisher entityIDUpdatePublisher) :
			base(userDialogs,
			               clientSpecificParameters,
			               navigation,
			               pageFactory,
			               notificationsService,
			               accountSettingsService,
			               internetStatusService,
			               domainSyncManager,
			               entityIDUpdatePublisher)
		{
		}

		public override string PageTitle
		{
			get
			{
				return PortableResources.Select_a_Date;
			}
		}

		public DateTime SelectedDate
		{
			get
			{
				return _selectedDate;
			}
			set
			{
				// The date is stored before the callback runs, so the callback can read
				// SelectedDate and get the new value.
				_selectedDate = value;
				_onDateSelectedAction(value);
				// The pop happens only when a modal page is on the stack, so showing this page
				// without a modal push does not pop anything; the pop is not awaited.
				if (Navigation.ModalStack.Count > 0)
				{
					Navigation.PopModalAsync();
				}
			}
		}

		public DateTime MinDate
		{
			get
			{
				return _accountSettingsService.Load().EarliestDayWithCachedTimeEntries;
			}
		}

		/// <summary>
		/// Counted from today, not from the selected date: if today is the 1st of a 31-day month,
		/// the last selectable day is the 31st.
		/// </summary>
		public DateTime MaxDate
		{
			get
			{
				return DateTimeProvider.Today.AddDays(30);
			}
		}

		public void Init(DateTime selectedDate, Action<DateTime> onDateSelectedAction)
		{
			_selectedDate = selectedDate;
			_onDateSelectedAction = onDateSelectedAction;
		}

		/// <summary>
		/// Sets only the backing field, so no callback fires and no page is popped.
		/// </summary>
		public void InitDate(DateTime date)
		{
			_selectedDate = date;
		}
	}
}
