/*
 * Exercises the review prompt end to end. Time entries are added through UserSteps, account
 * settings are read back through the Settings property, and the prompt's dialogs are answered in
 * advance with app.Answer. The conditions for the prompt are set by rewriting
 * FirstDateAppWasStarted and TimeEntriesCreated in the stored settings, or by swapping the static
 * DateTimeProvider.NativeDateTimeProvider during start and login. Results are read from output
 * markers, the reminder date, the administration tab's review button and, in the feedback case,
 * the mail file in the outbox.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.PortableLocalized;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
    /// <summary>The store-review prompt (UserReviewService, reached from TimeEntriesEntityService and the administration tab).</summary>
    public class ReviewPromptJobTests
    {
        /// <summary>
        /// Loads the settings again on every access, so polling lambdas see values written after
        /// the test started.
        /// </summary>
        private static AccountSetting Settings => AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load();

        /// <summary>
        /// Clock that reports the current time minus 15 days. While it is installed, dates the app
        /// records count as 15 days old, which is more than the two weeks these tests work with.
        /// </summary>
        private class ClockFifteenDaysBack : INativeDateTimeProvider
        {
            public DateTime Now => DateTime.Now.AddDays(-15);
            public string DiagnosticInfo => "15 days back";
        }

        [Fact]
        public async Task Two_weeks_after_the_first_start_the_third_time_entry_asks_for_a_review_and_ask_me_later_reminds_in_nine_days()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                await UserSteps.MistypePasswordAsync(app); // the failed first synchronisation starts the settings afresh
                var tabs = await app.LogInAsync();
                // Three entries are made while the first start is recent. Each one is awaited
                // until it is counted and renumbered before the next one begins.
                for (var created = 1; created <= 3; created++)
                {
                    await UserSteps.AddTimeEntryAsync(app, tabs, DateTime.Today, 4 + created, 5 + created);
                    // before plus is tapped again, the upload that follows the save renumbers the entry
                    await Poll.Until(() => Settings.TimeEntriesCreated == created && Settings.LastCreatedTimeEntryIDs.First() > 0);
                }
                // Absence cannot be polled for, so a fixed pause gives a prompt the chance to
                // appear before the output is checked.
                await Task.Delay(500);
                Assert.DoesNotContain(PortableResources.Gefällt_Ihnen_diese_App_, app.Output); // not in the first 14 days

                // two weeks later the user starts the app again: the first start keeps its date
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.FirstDateAppWasStarted = s.FirstDateAppWasStarted.AddDays(-14));
                // The restart makes the app run with the shifted first-start date. The answers are
                // given after the restart so they meet the prompt raised by the next entry.
                await app.RestartAsync();
                tabs = await app.WaitForPageAsync<Xamarin.Forms.TabbedPage>();
                app.Answer("1", PortableResources.Ask_Me_Later); // likes the app: yes; review: ask me later

                await UserSteps.AddTimeEntryAsync(app, tabs, DateTime.Today, 8, 9);

                // The opinion marker is awaited first. The asserts then expect both questions, a
                // reminder at today plus nine days and the liking stored in the settings.
                await Poll.ForOutput(app, "Opinion=LikesApp_ReviewsLater");
                Assert.Contains(PortableResources.Gefällt_Ihnen_diese_App_, app.Output);
                Assert.Contains(PortableResources.Would_you_like_to_submit_an_App_review_, app.Output);
                Assert.Equal(DateTime.Today.AddDays(9), Settings.NextRemindUserOfReviewDate);
                Assert.True(Settings.UserEnteredThatTheyLikeTheApp);

                // the administration tab still offers the review; tapping it asks the store
                var admin = UserSteps.AdministrationTab(tabs);
                // After "ask me later" the button stays visible, and executing its command must
                // write the in-app review request to the output.
                Assert.True(admin.OfferAppReviewButtonIsVisible);
                admin.AppReviewCommand.Execute(null);
                Assert.Contains("[StoreReview] in-app review requested", app.Output);
            }
        }

        [Fact]
        public async Task A_user_who_dislikes_the_app_is_offered_the_feedback_mail_and_reminded_in_two_years()
        {
            // the device's clock at the first start and login lies 15 days back
            var systemClock = DateTimeProvider.NativeDateTimeProvider;
            await using (var app = await AppHarness.StartAsync(_ => DateTimeProvider.NativeDateTimeProvider = new ClockFifteenDaysBack()))
            {
                Page tabs;
                try
                {
                    await UserSteps.MistypePasswordAsync(app);
                    tabs = await app.LogInAsync();
                }
                finally
                {
                    DateTimeProvider.NativeDateTimeProvider = systemClock;
                }
                // Two entries are already counted, so the entry added next is the third.
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.TimeEntriesCreated = 2);
                app.Answer("2", PortableResources.Ja); // likes the app: no; send a suggestion: yes

                await UserSteps.AddTimeEntryAsync(app, tabs, DateTime.Today, 8, 9);

                await Poll.ForOutput(app, "Opinion=HatesApp_SendsFeedback");
                // Disliking the app sets the reminder two years ahead and leaves one mail in the
                // outbox addressed to support. The review button is then hidden.
                Assert.Equal(DateTime.Today.AddYears(2), Settings.NextRemindUserOfReviewDate);
                var mail = File.ReadAllText(Directory.GetFiles(Path.Combine(app.DataPath, "outbox"), "*.eml").Single());
                Assert.Contains(PortableResources.SupportEmailAddress, mail);
                Assert.False(UserSteps.AdministrationTab(tabs).OfferAppReviewButtonIsVisible);
            }
        }

        [Fact]
        public async Task An_account_with_an_expiry_date_is_never_asked_for_a_review()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // The expiry date is set on the server's user 2 before login, so the first
                // synchronisation brings it into the app.
                app.Server.Store.Users.First(u => u.ID == 2).Settings.AccountExpirationDate = DateTime.Today.AddDays(20);
                var tabs = await app.LogInAsync();
                // The count and the first-start age match the conditions used in the other tests,
                // so the expiry date is the only difference.
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => { s.TimeEntriesCreated = 2; s.FirstDateAppWasStarted = DateTime.Today.AddDays(-14); });

                await UserSteps.AddTimeEntryAsync(app, tabs, DateTime.Today, 8, 9);

                // The TimeEntryCreated marker confirms the entry was handled. The pause then gives
                // a prompt time to appear before its absence is asserted.
                await Poll.ForOutput(app, "TimeEntryCreated");
                await Task.Delay(500);
                Assert.DoesNotContain(PortableResources.Gefällt_Ihnen_diese_App_, app.Output);
                Assert.False(UserSteps.AdministrationTab(tabs).OfferAppReviewButtonIsVisible);
            }
        }
    }
}
