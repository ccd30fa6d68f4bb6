/*
 * Decides when to ask the user for an app store review and runs the prompt flow after a time entry
 * is created. Both eligibility properties load fresh account settings on every access, and
 * ShouldOfferAppReviewProactively builds on ShouldOfferAppReviewInAdminArea. OnTimeEntryCreated
 * first asks whether the user likes the app if no answer is stored yet. After a short background
 * pause it shows a follow-up sheet on the UI thread. It then stores the choice in the settings,
 * reports it to analytics, and either opens the store review, starts a feedback email, or moves
 * the next reminder date.
 */
using System;
using System.Threading;
using Plugin.StoreReview;
using Xamarin.Forms;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;

namespace CommonAppBaseNetStandard.PlatformServices
{
	public class UserReviewService : IUserReviewService
	{
		private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
		private readonly IMyUserDialogs _userDialogs;
		private readonly IEmailService _emailService;
		private readonly IClientSpecificParameters _clientSpecificParameters;
		private readonly INavigation _navigation;
		private readonly IBackgroundThreadService _backgroundThreadService;
		private readonly IAnalyticsService _analyticsService;

		public UserReviewService(IAccountSettingsService<AccountSetting> accountSettingsService, IMyUserDialogs userDialogs, IClientSpecificParameters clientSpecificParameters, IEmailService emailService, INavigation navigation, IBackgroundThreadService backgroundThreadService, IAnalyticsService analyticsService)
		{
			_accountSettingsService = accountSettingsService;
			_userDialogs = userDialogs;
			_clientSpecificParameters = clientSpecificParameters;
			_emailService = emailService;
			this._navigation = navigation;
			_backgroundThreadService = backgroundThreadService;
			_analyticsService = analyticsService;
		}

		public bool IsSupported => CrossStoreReview.IsSupported;

		/// <summary>
		/// Requires the admin-area conditions plus at least three created time entries, a
		/// single-user setup, no earlier acceptance, and a reminder date that is absent or not
		/// after today; a null reminder date becomes DateTime.MinValue, so that check passes.
		/// </summary>
		public bool ShouldOfferAppReviewProactively 
		{
			get
			{
				var accountSetting = _accountSettingsService.Load();

				return ShouldOfferAppReviewInAdminArea
				       && accountSetting.TimeEntriesCreated >= 3
				       && (!_clientSpecificParameters.IsMultiUserApp ||
				           accountSetting.MultiUserAppAuthenticationMethod ==
				           MultiUserAppAuthenticationMethods.SingleUserApp)
				       && accountSetting.UserHasAcceptedSubmittingReview == false
					   && (accountSetting.NextRemindUserOfReviewDate ?? DateTime.MinValue) <= DateTime.Today;
			}
		}

		/// <summary>
		/// Requires store review support, no account expiration date, a like answer that is true or
		/// still unanswered, and a first start at least 14 days ago: an app first started on the
		/// 1st qualifies from the 15th, because 15 minus 14 gives 1, and 1 &lt;= 1.
		/// </summary>
		public bool ShouldOfferAppReviewInAdminArea
		{
			get
			{
				AccountSetting accountSetting = _accountSettingsService.Load();

				return IsSupported
				       && accountSetting.AccountExpirationDate == null
				       && (accountSetting.UserEnteredThatTheyLikeTheApp ?? true)
				       && accountSetting.FirstDateAppWasStarted <= DateTime.Today.AddDays(-14);
			}
		}



		/// <summary>
		/// Only Android gets the Play Store text; every other OS kind gets the App Store text.
		/// </summary>
		public string AppReviewButtonText 
			=> _clientSpecificParameters.OSKind == OsKinds.Android ? PortableResources.Review_App_in_Play_Store : PortableResources.Review_App_in_App_Store;

		

		public async void OnTimeEntryCreated()
		{
			if (ShouldOfferAppReviewProactively)
			{
				AccountSetting accountSetting = _accountSettingsService.Load();
				// The like question is asked only while no answer is stored; a stored true or
				// false skips it.
				if (accountSetting.UserEnteredThatTheyLikeTheApp == null)
				{
					var userLikesOurApp = await _userDialogs.ConfirmAsync(PortableResources.Gefällt_Ihnen_diese_App_, PortableResources.Please_give_us_your_feedback, PortableResources.Ja, PortableResources.Nein);
					_accountSettingsService.Update(s => s.UserEnteredThatTheyLikeTheApp = userLikesOurApp);
				}

				// Waits 100 ms on a background thread, then hands the sheet back to the UI thread,
				// where page dialogs are shown.
				_backgroundThreadService.RunInBackground(() =>
				{
					Thread.Sleep(100);
					_backgroundThreadService.RunOnUIThread( async() =>
					{
						// Holds at most one Opinion entry; in the liking branch it stays empty if
						// the sheet closes without one of the three buttons.
						var userFeedbackResult = new System.Collections.Generic.Dictionary<string, string>();
						
						try
						{
							var currentPage = _navigation.GetCurrentPage();
							if (accountSetting.UserEnteredThatTheyLikeTheApp.Value)
							{
								var result = await currentPage.DisplayActionSheet(PortableResources.Would_you_like_to_submit_an_App_review_, null, null,
									PortableResources.Ja, PortableResources.Nein, PortableResources.Ask_Me_Later);

								// Accepting sets UserHasAcceptedSubmittingReview, which makes
								// ShouldOfferAppReviewProactively false from then on, and then
								// opens the review.
								if (result == PortableResources.Ja)
								{
									userFeedbackResult.Add("Opinion", "LikesApp_SendsReview");
									_accountSettingsService.Update(s => s.UserHasAcceptedSubmittingReview = true);
									OnAppReviewButtonClicked();
								}
								else if (result == PortableResources.Nein)
								{
									userFeedbackResult.Add("Opinion", "LikesApp_NoReview");
									// Declining moves the next proactive offer one year out.
									_accountSettingsService.Update(s => s.NextRemindUserOfReviewDate = DateTime.Today.AddYears(1));
								}
								else if (result == PortableResources.Ask_Me_Later)
								{
									userFeedbackResult.Add("Opinion", "LikesApp_ReviewsLater");
									// Chosen on the 1st, this sets the date to the 10th, and the
									// offer can return from that day on.
									_accountSettingsService.Update(s => s.NextRemindUserOfReviewDate = DateTime.Today.AddDays(9));
								}
							}
							else
							{
								var result = await currentPage.DisplayActionSheet(PortableResources.Would_you_like_to_send_us_your_suggestion_on_how_improve_it__Your_feedback_would_be_very_helpful_for_us_,
									null, null, PortableResources.Ja, PortableResources.Nein);

								if (result == PortableResources.Ja)
								{
									userFeedbackResult.Add("Opinion", "HatesApp_SendsFeedback");
									// Passes the support address, the feedback prefix joined by a
									// space to the client's user agent, and an empty string.
									_emailService.SendEmail(PortableResources.SupportEmailAddress, PortableResources.Feedback_on_ + " " + _clientSpecificParameters.UserAgent, "");
								}
								else
								{
									userFeedbackResult.Add("Opinion", "HatesApp_NoFeedback");
								}
								// Whether or not feedback is sent, the reminder date is set two
								// years ahead.
								_accountSettingsService.Update(s => s.NextRemindUserOfReviewDate = DateTime.Today.AddYears(2));
							}
							
						}
						finally 
						{
							// Runs even if showing the sheet throws, so the event may be sent with
							// an empty dictionary.
							_analyticsService.TrackEvent("UserOpinion", userFeedbackResult);
						}
					});
				});
			}
		}

		/// <summary>
		/// Android requests an in-app review, while other OS kinds open the store review page for
		/// the configured app ID.
		/// </summary>
		public void OnAppReviewButtonClicked()
		{
			if (_clientSpecificParameters.OSKind == OsKinds.Android)
			    CrossStoreReview.Current.RequestReview();
			else
				CrossStoreReview.Current.OpenStoreReviewPage(appId: _clientSpecificParameters.AppID);
		}
	}
}
