/*
 * Covers the language the app picks and the outputs of its logging, using harness apps. The
 * culture test saves the current, UI and default thread cultures and restores them in finally,
 * because CultureInfo settings outlive a single test. The other two tests log in and trigger work,
 * either a time entry or a forced sync that fails. They then read the harness's printed output,
 * the log file in the data folder and the crash-report attachments.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using Microsoft.AppCenter.Crashes;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>
    /// The app's language (set after each account-settings sync by AndroidLocalizationService) and its logging
    /// (NLog log file in the data folder, App Center analytics and crash reports through MSAppCenterAnalyticsService).
    /// </summary>
    public class LanguageAndLoggingJobsTests
    {
        [Fact]
        public async Task A_device_set_to_swiss_german_gets_the_app_in_swiss_standard_german()
        {
            var culture = CultureInfo.CurrentCulture;
            var uiCulture = CultureInfo.CurrentUICulture;
            var defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
            try
            {
                // With Swiss German as the device language and no locale set on the server, the
                // app is expected to choose de-CH as the default thread culture.
                CultureInfo.CurrentUICulture = new CultureInfo("gsw-CH"); // the device's language (Java.Util.Locale.Default)
                await using (var app = await AppHarness.StartAsync())
                {
                    app.Server.Store.Users.First(u => u.ID == 2).Settings.UserLocale = null; // no language chosen on the server

                    await app.LogInAsync();

                    // The null-conditional keeps a missing default culture as a failed comparison
                    // rather than an exception.
                    Assert.Equal("de-CH", CultureInfo.DefaultThreadCurrentCulture?.Name);
                }
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = defaultCulture;
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public async Task The_app_logs_into_its_data_folder_and_reports_events_and_crash_details_with_the_user()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();

                await UserSteps.AddTimeEntryAsync(app, tabs, DateTime.Today, 7, 8);

                await Poll.ForOutput(app, "[AppCenter Event] user 2: TimeEntryCreated {TimeEntryType=StartEnd, UserID=2");
                var log = File.ReadAllText(Path.Combine(app.DataPath, "log.txt"));
                Assert.Contains("Synchronization successful, no errors occurred.", log);
                // Crashes.GetErrorAttachments is the delegate the app assigned; called with an
                // empty report, it must return exactly one attachment: the log file, with the user
                // ID in its text.
                var attachment = Crashes.GetErrorAttachments(new ErrorReport()).Single();
                Assert.Equal("log.txt", attachment.FileName);
                Assert.Contains("\"UserID\": \"2\"", attachment.Text);
            }
        }

        [Fact]
        public async Task A_failed_synchronisation_reports_its_cause_but_not_the_failure_itself()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var tabs = await app.LogInAsync();
                // A mandatory upgrade on the server combined with a forced account-settings sync
                // makes the next full sync fail with the too-old exception.
                app.Server.Store.Users.First(u => u.ID == 2).Settings.MandatoryUpgrade = true;
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.ForceAccountSettingsSyncOnNextFullSync = true);

                UserSteps.AdministrationTab(tabs).ForceSyncCommand.Execute(null);

                await Poll.ForOutput(app, "-------- Synchronization failed");
                Assert.Contains("[AppCenter Error] user 2: System.Exception: This app is too old", app.Output);
                // Only the underlying cause reaches App Center, while the wrapping failure is
                // still written to the log file, as the next line checks.
                Assert.DoesNotContain("System.Exception: Synchronization failed", app.Output); // filtered by TrackError
                Assert.Contains("Synchronization failed", File.ReadAllText(Path.Combine(app.DataPath, "log.txt")));
            }
        }
    }
}
