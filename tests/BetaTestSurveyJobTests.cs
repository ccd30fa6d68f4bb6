/*
 * Checks the beta-test survey prompt across restarts on the same data folder, editing the stored
 * settings between starts and queuing dialog answers first. The survey address comes from a
 * process-wide environment variable, which the finally block removes so it doesn't reach later
 * tests.
 */
using System;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.PortableLocalized;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>The beta-test survey prompt (BetaTestSurveyService, at each start of the app).</summary>
    public class BetaTestSurveyJobTests
    {
        private static IAccountSettingsService<AccountSetting> Settings => AppHarness.Get<IAccountSettingsService<AccountSetting>>();

        [Fact]
        public async Task A_user_who_chose_maybe_later_is_asked_again_at_a_start_on_another_day_and_taking_the_survey_opens_it()
        {
            Environment.SetEnvironmentVariable("EVROTRO_SURVEY_URL", "https://survey.example/evrotro");
            try
            {
                await using (var app = await AppHarness.StartAsync())
                {
                    await app.LogInAsync();
                    Assert.Equal(1, Settings.Load().NumAppStartsOnDifferentDates); // the first start counts
                    Settings.Update(s => { s.NumAppStartsOnDifferentDates = 3; s.TimeEntriesCreated = 5; }); // started on two more days, five entries
                    app.Answer(PortableResources.Maybe_Later);

                    // RestartAsync relaunches on the same data folder, so this start reads the
                    // edited counters; it is expected to ask once and take the queued Maybe Later.
                    await app.RestartAsync();
                    await Poll.Until(() => Settings.Load().TotalTimesAskedForBetaTestSurveyParticipation == 1, "the survey declined once");

                    Settings.Update(s => s.LastTimeAskedForBetaTestSurveyParticipation = s.LastTimeAskedForBetaTestSurveyParticipation.AddDays(-1)); // the next day
                    app.Answer(PortableResources.Take_Survey);
                    await app.RestartAsync();

                    await Poll.ForOutput(app, "[open uri] https://survey.example/evrotro");
                    Assert.True(Settings.Load().BetaTestSurveyFilledOut);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVROTRO_SURVEY_URL", null);
            }
        }
    }
}
