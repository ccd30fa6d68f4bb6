/*
 * Provides the support tools of a feedback page. It can open an email to the support address, mail
 * the application log after dumping entities whose last sync failed, offer a database upload page,
 * and force a full resync. Each command property builds a new Command every time it is read, bound
 * to one of the private handlers. On the reporting path DumpEntitiesWithSyncErrors runs before the
 * log file is read, so its debug output is written first. ForceFullSync acts only once its tap
 * counter has passed three.
 */
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using PCLStorage;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.SyncManagers;

namespace CommonAppBaseNetStandard.ViewModels
{
	public class FeedbackAndSupportPageViewModel : PageViewModel
	{
		private readonly IEmailService _emailService;
		private readonly IClientSpecificParameters _clientSpecificParameters;
		private readonly ILogger _logger;
		private readonly TimeEntriesEntityService _timeEntriesService;
		private readonly IEntityService<Client> _clientsService;
		private readonly IEntityService<Task> _tasksService;
		private readonly IEntityService<Project> _projectsService;
		/// <summary>
		/// Counts taps on the force-sync command. Nothing in this class resets it, so from the
		/// fourth tap on, every tap starts another resync.
		/// </summary>
		private int _forceFullSyncTaps;
		private readonly IEntityService<User> _usersService;

		/// <summary>
		/// Bound to the same handler as ReportSyncErrorsCommand, so this command mails the log file
		/// rather than opening an empty feedback email.
		/// </summary>
		public ICommand OnSendFeedbackButtonClickedCommand
		{
			get
			{
				return new Command(ReportSyncErrorsButtonClicked);
			}
		}

		/// <summary>
		/// Two IClientSpecificParameters arrive. The first goes to the base class, and
		/// clientSpecificParameters1 is the one stored here and used for UserAgent.
		/// </summary>
		public FeedbackAndSupportPageViewModel(IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, INotificationsService notificationsService, IAccountSettingsService<AccountSetting> accountSettingsService, IInternetStatusService internetStatusService, IDomainSyncManager domainSyncManager, IEmailService emailService,
			ILogger logger, TimeEntriesEntityService timeEntriesService, IClientSpecificParameters clientSpecificParameters1, IEntityService<Client> clientsService, IEntityService<Task> tasksService, IEntityService<Project> projectsService,
			EntityIDUpdatePublisher entityIDUpdatePublisher, IEntityService<User> usersService)
			: base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
		{
			_emailService = emailService;
			_logger = logger;
			_timeEntriesService = timeEntriesService;
			_clientSpecificParameters = clientSpecificParameters1;
			_clientsService = clientsService;
			_tasksService = tasksService;
			_projectsService = projectsService;
			_usersService = usersService;
		}

		public string VersionInfo
		{
			get
			{
				// Starts with the user agent. The diagnostic info and a line break are appended
				// only when IsNothing says it has content; otherwise the user agent alone is
				// returned.
				var stringBuilder = new StringBuilder(_clientSpecificParameters.UserAgent);
				var diagnosticInfo = DateTimeProvider.DiagnosticInfo; 
				if (!diagnosticInfo.IsNothing())
				{
					stringBuilder.AppendLine(diagnosticInfo);
				}

				return stringBuilder.ToString();
			}
		}

		public ICommand SendFeedbackCommand
		{
			get
			{
				return new Command(SendFeedback);
			}
		}

		public ICommand ReportSyncErrorsCommand
		{
			get
			{
				return new Command(ReportSyncErrorsButtonClicked);
			}
		}

		public ICommand UploadDBCommand
		{
			get
			{
				return new Command(UploadDBButtonClicked);
			}
		}

		private void SendFeedback()
		{
			// Sets only the recipient and the subject (the user agent). Body, attachment and MIME
			// type are null, so the user writes the message.
			_emailService.SendEmail(PortableResources.SupportEmailAddress, _clientSpecificParameters.UserAgent, null, null, null);
		}

		public ICommand ForceFullSyncCommand
		{
			get
			{
				return new Command(ForceFullSync);
			}
		}

		/// <summary>
		/// Taps one to three only increment the counter. From the fourth tap on, account settings
		/// are flagged to sync settings on the next full sync, and the last server sync time is
		/// moved back to a fixed early date. A loading overlay then stays up while the sync runs.
		/// </summary>
		private async void ForceFullSync()
		{
			_forceFullSyncTaps++;

			if (_forceFullSyncTaps > 3)
			{
			    _accountSettingsService.Update(s =>
			    {
			        s.ForceAccountSettingsSyncOnNextFullSync = true;
			        s.LastSynchronizationTimeOnServer = new DateTime(2009, 1, 1);
			    });

			    UserDialogs.ShowLoading(PortableResources.Synchronization_with_EvroTro_Servers);
				// The callback runs when the sync finishes. It hides the overlay and raises
				// SyncStatus so the page shows the new state.
				await OnSynchronizationRequestedViaPullToRefresh(() =>
				{
				    UserDialogs.HideLoading();
				    OnPropertyChanged(nameof(SyncStatus));
				}, false);
			}
		}

		private async void UploadDBButtonClicked()
		{
			// Confirming opens the DB upload page modally. Declining asks the user to describe the
			// problem and then opens the plain feedback email.
			if (
				await UserDialogs.ConfirmAsync(
					PortableResources
						.FeedbackAndSupportPageViewModel_UploadDBButtonClicked_You_should_only_use_this_button_if_you_were_explicitly_asked_to_do_so_by_EvroTro_support__,
					null, PortableResources.Yes, PortableResources.No))
			{
				var page = PageFactory.CreateDBUploadPage("DB Upload");
				await Navigation.PushModalAsync(page);
			}
			else
			{
				await
					UserDialogs.AlertAsync(
						PortableResources
							.In_the_next_step__please_describe_the_technical_problem_you_are_experiencing_as_detailed_as_possible_);
				SendFeedback();
			}
		}

		private async void ReportSyncErrorsButtonClicked()
		{
			string logContent = "";
			// Runs before the log file is read, so the debug entries it writes can be part of the
			// text read below.
			DumpEntitiesWithSyncErrors();
			// Reads the whole file named by _logger.LogFileName into the body. The same path is
			// then passed as the attachment, with a UTF-8 plain-text MIME type.
			logContent = await (await FileSystem.Current.GetFileFromPathAsync(_logger.LogFileName)).ReadAllTextAsync();
			_emailService.SendEmail(PortableResources.SupportEmailAddress, _clientSpecificParameters.UserAgent,
				PortableResources.I_am_experiencing_the_following_technical_issues_ + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine +
				PortableResources.This_is_the_content_of_my_application_log_file_ + Environment.NewLine + logContent, _logger.LogFileName, "text/plain; charset=UTF-8");
		}

		/// <summary>
		/// Handles clients, projects, tasks and time entries in turn. For each, it loads the
		/// records whose LastSyncError is not null and logs a heading plus a JSON dump at debug
		/// level. Nothing is logged for an empty list, and the lambdas leave the JSON building to
		/// the logger.
		/// </summary>
		private void DumpEntitiesWithSyncErrors()
		{
			var clientsWithSyncErrors = _clientsService.LoadAll(t => t.LastSyncError != null, true).ToList().ToList();
			if (clientsWithSyncErrors.Any())
			{
				_logger.Debug(() => PortableResources.Unsynchronized_Clients);
				_logger.Debug(() => ObjectExtensions.ToJson(clientsWithSyncErrors));
			}

			var projectsWithSyncErrors = _projectsService.LoadAll(t => t.LastSyncError != null, true).ToList().ToList();
			if (projectsWithSyncErrors.Any())
			{
				_logger.Debug(() => PortableResources.Unsynchronized_Projects);
				_logger.Debug(() => ObjectExtensions.ToJson(projectsWithSyncErrors));
			}

			var tasksWithSyncErrors = _tasksService.LoadAll(t => t.LastSyncError != null, true).ToList().ToList();
			if (tasksWithSyncErrors.Any())
			{
				_logger.Debug(() => PortableResources.Unsynchronized_Tasks);
				_logger.Debug(() => ObjectExtensions.ToJson(tasksWithSyncErrors));
			}

			var timeEntriesWithSyncErrors = _timeEntriesService.LoadAll(t => t.LastSyncError != null, true).ToList();
			if (timeEntriesWithSyncErrors.Any())
			{
				_logger.Debug(() => PortableResources.Unsynchronized_Time_Entries);
				_logger.Debug(() => ObjectExtensions.ToJson(timeEntriesWithSyncErrors));
			}
		}

		public override string PageTitle
		{
			get { return PortableResources.Feedback___Support; }
		}
	}
}
