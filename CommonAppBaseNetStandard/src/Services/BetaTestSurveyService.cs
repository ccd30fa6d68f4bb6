/*
 * Decides on each call whether to invite the user to a beta test survey, keeping its counters in
 * the stored account settings. Nothing happens unless a survey URL is configured. Until starts on
 * three different dates have been counted, a call on a new day only records that start. After
 * that, a user with valid login data, at least five created time entries, no survey filled out and
 * fewer than six refusals is asked at most once per day. Accepting marks the survey done and opens
 * the URL, while declining counts the refusal and records the day.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using System;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Services
{
    public class BetaTestSurveyService : IBetaTestSurveyService
    {
        public BetaTestSurveyService(
            IMyUserDialogs userDialogs,
            IClientSpecificParameters clientSpecificParameters,
            IEntityService<User> usersService,
            IAccountSettingsService<AccountSetting> accountSettingsService,
            IEntityService<TimeEntry> timeentriesService)
        {
            _userDialogs = userDialogs;
            _ClientSpecificParameters = clientSpecificParameters;
            _accountSettingsService = accountSettingsService;
            _timeentriesService = timeentriesService;
        }

        private IMyUserDialogs _userDialogs;
        private IClientSpecificParameters _ClientSpecificParameters;
        private IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly IEntityService<TimeEntry> _timeentriesService;
        /// <summary>
        /// As an async void method, it returns to its caller at the dialog's await, and the rest
        /// runs later.
        /// </summary>
        public async void PromptForParticipation()
        {
            if (!this._ClientSpecificParameters.BetaTestSurveyUrl.IsNothing())
            {
                var accountSetting = _accountSettingsService.Load();

                // The call that raises the count to 3 only records it. The prompt can come from
                // the next call, even on the same day, because the later check looks at the last
                // asked date, not the last start date.
                if (accountSetting.NumAppStartsOnDifferentDates < 3)
                {
                    if (accountSetting.LastDateAppWasStarted != DateTimeProvider.Today)
                    {
                        _accountSettingsService.Update(s =>
                        {
                            s.NumAppStartsOnDifferentDates++;
                            s.LastDateAppWasStarted = DateTimeProvider.Today;
                        });
                    }
                }
                else
                {
                    // Refusals are capped: after the sixth "Maybe Later" the total reaches 6, and
                    // the user is not asked again.
                    if (!this._ClientSpecificParameters.BetaTestSurveyUrl.IsNothing()
                        && accountSetting.LoginDataOK
                        && accountSetting.TimeEntriesCreated >= 5
                        && !accountSetting.BetaTestSurveyFilledOut
                        && accountSetting.TotalTimesAskedForBetaTestSurveyParticipation < 6)
                    {
                        // Only the date part is compared, so the user sees at most one prompt per
                        // calendar day as given by DateTimeProvider.Today.
                        if (accountSetting.LastTimeAskedForBetaTestSurveyParticipation.Date != DateTimeProvider.Today)
                        {
                            if (await _userDialogs.ConfirmAsync(PortableResources.Bitte_lassen_Sie_uns_wissen__ob_Sie_mit_dieser_neuen_Version_der_LogMyTime_App_zufrieden_sind__Wir_haben_hierzu_eine_kurze_Umfrage_erstellt__in_der_Sie_uns_Ihre_Meinung_mitteilen_können_,
                                                                okText: PortableResources.Take_Survey, cancelText: PortableResources.Maybe_Later))
                            {
                                // The survey is marked as filled out as soon as the user accepts,
                                // before the browser opens, so accepting ends all later prompts.
                                this._accountSettingsService.Update(s => s.BetaTestSurveyFilledOut = true);
                                Device.OpenUri(new Uri(this._ClientSpecificParameters.BetaTestSurveyUrl));

                            }
                            else
                            {
                                this._accountSettingsService.Update(s =>
                                {
                                    s.TotalTimesAskedForBetaTestSurveyParticipation++;
                                    s.LastTimeAskedForBetaTestSurveyParticipation = DateTimeProvider.Today;
                                });
                            }
                        }
                    }
                }
            }
        }
    }
}
