/*
 * Runs the login flows against a harness app and its in-process server: onboarding answers, a
 * wrong password, an API key used as the login, refused credentials for a user who is already
 * logged in, the age limit for the last sync, a mandatory upgrade, the import of an older app's
 * encrypted preferences and taking over a database that support prepared. Tests act through the
 * login page's view model and its command, wait with Poll, and check the stored account settings
 * through the Settings property. The support test runs two harnesses in turn: the first writes a
 * database backup, a local HttpListener serves that backup, and an environment variable points the
 * second app's web URL at the listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
    /// <summary>The start and login (legacy import, support database download, onboarding) and the login's rules.</summary>
    public class LoginJobsTests
    {
        /// <summary>
        /// Calls Load on every access, so each assertion reads the settings as stored at that
        /// moment.
        /// </summary>
        private static AccountSetting Settings => AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load();

        [Fact]
        public async Task Onboarding_a_user_with_team_rights_who_answers_yes_turns_the_team_functions_on_and_gets_the_first_hint()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // The answer is queued before logging in, so the onboarding question about the
                // team functions gets a yes.
                app.Answer(PortableResources.Ja);

                await app.LogInAsync();

                Assert.True(Settings.TeamTimeEntryCreationEnabled);
                Assert.True(Settings.TeamTimeEntryReportsEnabled);
                await Poll.Until(() => !Settings.OnboardingInProgress);
                Assert.Contains(PortableResources.You_are_now_logged_in__To_create_a_time_entry__tap_the_plus_button_in_the_right_upper_corner_of_the_screen_, app.Output);
            }
        }

        [Fact]
        public async Task A_wrong_password_at_the_first_login_alerts_wipes_the_data_and_returns_to_the_login_page()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                await UserSteps.MistypePasswordAsync(app, "wrong");

                // An ApiKey back at null shows that the first login's data was wiped.
                Assert.Null(Settings.ApiKey);
            }
        }

        [Fact]
        public async Task An_api_key_as_login_logs_in_without_a_password()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                // The password field is filled only because the page requires something there.
                await app.LogInAsync(app.Server.Store.Users.Single(u => u.Email == "bernd@musterbau.example").ApiKey, "unused"); // the page asks for a password all the same

                Assert.Equal("bernd@musterbau.example", Settings.UserEmail);
            }
        }

        [Fact]
        public async Task A_refused_login_of_a_logged_in_user_marks_the_credentials_failed_and_the_next_start_asks_to_reenter_them()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                await app.LogInAsync();
                // A new login page, created with false, is pushed over the logged-in app so that
                // the user can log in again with changed credentials.
                await AppHarness.Get<INavigation>().PushAsync(AppHarness.Get<ITimeTrackingPageFactory>().CreateLoginPage(false));

                var viewModel = (LoginPageViewModel)app.CurrentPage.BindingContext;
                viewModel.Login = "anna@musterbau.example";
                viewModel.Password = "changed-on-the-website";
                viewModel.OnLoginButtonClickedCommand.Execute(null);

                await Poll.ForOutput(app, CommonAppBaseNetStandard.Localized.Profile.Ungültiger_Benutzername_oder_Passwort);
                Assert.True(Settings.LoginWithCurrentCredentialsHasFailed);
                // The failed flag is persisted, so after the restart the login page greets the
                // user with the request to reenter the credentials.
                await app.RestartAsync();
                Assert.Equal(PortableResources.Please_Reenter_credentials, ((LoginPageViewModel)app.CurrentPage.BindingContext).GreetingText);
            }
        }

        [Fact]
        public async Task The_app_asks_for_the_login_again_when_the_last_synchronisation_is_older_than_a_year()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                await app.LogInAsync();
                await app.RestartAsync();
                // Right after a successful sync, a restart goes straight to the tabbed page.
                Assert.IsType<TabbedPage>(await app.WaitForPageAsync<TabbedPage>());

                // One year and one day back is just beyond the limit that this test checks.
                AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => s.LastClientSideSynchronizationTime = DateTimeProvider.Now.AddYears(-1).AddDays(-1));
                await app.RestartAsync();

                Assert.IsType<LoginPage>(app.CurrentPage);
                Assert.Equal(PortableResources.Please_Sign_In_As_Admin, ((LoginPageViewModel)app.CurrentPage.BindingContext).GreetingText);
            }
        }

        [Fact]
        public async Task A_mandatory_upgrade_from_the_server_refuses_the_synchronisation()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                app.Server.Store.Users.Single(u => u.Email == "anna@musterbau.example").Settings.MandatoryUpgrade = true;
                var viewModel = (LoginPageViewModel)app.CurrentPage.BindingContext;
                viewModel.Login = "anna@musterbau.example";
                viewModel.Password = "anna-pass";
                viewModel.OnLoginButtonClickedCommand.Execute(null);

                await Poll.ForOutput(app, PortableResources.This_app_is_too_old_and_must_be_updated_in_order_to_be_able_to_synchronize_withe_the_EvroTro_server_);
                await Poll.Until(() => app.CurrentPage is LoginPage);
                // PagesShown records every page the app displayed; no tabbed page among them means
                // the login never completed.
                Assert.DoesNotContain(app.PagesShown, p => p is TabbedPage);
            }
        }

        [Fact]
        public async Task The_old_apps_preferences_are_imported_and_the_app_logs_in_with_them_by_itself()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                Assert.IsType<LoginPage>(app.CurrentPage); // no old app's folder on this machine: nothing imported
                // Set before ImportData runs, since the overridden LegacyDataPath reads this
                // static field.
                LegacyImportFromFolder.Folder = Path.Combine(app.DataPath, "legacy");
                Directory.CreateDirectory(LegacyImportFromFolder.Folder);
                var preferences = Path.Combine(LegacyImportFromFolder.Folder, "preferences.xml");
                File.WriteAllBytes(preferences, EncryptedAsTheOldAppDid(
                    "<map><string name=\"UserEmail\">anna@musterbau.example</string><string name=\"Password\">anna-pass</string></map>"));

                // True means the import found and read the preferences; the restart then logs in
                // with the imported email and password.
                Assert.True(AppHarness.Get<LegacyImportFromFolder>().ImportData());
                await app.RestartAsync();

                await app.WaitForPageAsync<TabbedPage>();
                // The import removes the preferences file once it has been taken over.
                Assert.False(File.Exists(preferences));
                Assert.Equal(app.Server.Store.Users.Single(u => u.Email == "anna@musterbau.example").ApiKey, Settings.ApiKey);
            }
        }

        [Fact]
        public async Task A_support_download_code_as_login_takes_over_the_database_support_prepared()
        {
            // A unique name in the temp folder keeps parallel or repeated runs from sharing the
            // backup.
            var prepared = Path.Combine(Path.GetTempPath(), "EvroTroSupport-" + Guid.NewGuid().ToString("N") + ".sqlite");
            await using (var user = await AppHarness.StartAsync())
            {
                await user.LogInAsync();
                // The backup is taken from a logged-in database, so it already holds the user's
                // API key and time entries.
                AppHarness.Get<CommonAppBaseNetStandard.SQLiteExtensions.LMTDB>().Backup(prepared);
            }

            using (var supportServer = new HttpListener())
            {
                var port = AppHarness.FreePort();
                supportServer.Prefixes.Add("http://127.0.0.1:" + port + "/");
                supportServer.Start();
                // Started before the app so that the single GetContextAsync is already waiting; it
                // is awaited only after the login, and any error in serving then surfaces there.
                var serving = ServeAsync(supportServer, "/DebugData/Download?fileCode=123-abcdefghij12", prepared);
                // Set before StartAsync so the second app reads it; finally clears it so later
                // tests use the default URL again.
                Environment.SetEnvironmentVariable("EVROTRO_WEB_URL", "http://127.0.0.1:" + port);
                try
                {
                    await using (var app = await AppHarness.StartAsync())
                    {
                        var viewModel = (LoginPageViewModel)app.CurrentPage.BindingContext;
                        viewModel.Login = "123-abcdefghij12";
                        viewModel.OnLoginButtonClickedCommand.Execute(null);

                        await app.WaitForPageAsync<TabbedPage>();
                        await serving;
                        Assert.True(Settings.ClientIsUsingDownloadedDatabase);
                        Assert.Equal(app.Server.Store.Users.Single(u => u.Email == "anna@musterbau.example").ApiKey, Settings.ApiKey);
                        // Time entry 40 comes from the prepared database, which shows the
                        // downloaded file replaced the local one.
                        Assert.Contains(AppHarness.Get<CommonAppBaseNetStandard.DataLayer.IRepository<TimeEntry>>().LoadAll(), t => t.ID == 40);
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("EVROTRO_WEB_URL", null);
                    File.Delete(prepared);
                }
            }
        }

        // Support's web server: answers the one download request with the prepared file.
        private static async Task ServeAsync(HttpListener server, string expectedPathAndQuery, string file)
        {
            // Handles exactly one request; a different path and query gets a 404 with an empty
            // body.
            var context = await server.GetContextAsync();
            var found = context.Request.Url.PathAndQuery == expectedPathAndQuery;
            context.Response.StatusCode = found ? 200 : 404;
            if (found)
            {
                var bytes = File.ReadAllBytes(file);
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            }
            // Closing the response sends it, so the app's download can complete.
            context.Response.Close();
        }

        // The old app wrote its preferences AES-encrypted; AndroidLegacyDataImportService's key and IV both end up all zero bytes.
        private static byte[] EncryptedAsTheOldAppDid(string xml)
        {
            // Aes.Create uses CBC with PKCS7 padding by default, and TransformFinalBlock encrypts
            // the whole input, padding included, in one call.
            using (var aes = Aes.Create())
            {
                aes.Key = new byte[32];
                aes.IV = new byte[16];
                using (var encryptor = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(xml);
                    return encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
            }
        }

        /// <summary>The app's legacy import, reading the old app's folder from a test folder instead of the device's.</summary>
        public class LegacyImportFromFolder : SharedLibrary.Android.Services.AndroidLegacyDataImportService
        {
            /// <summary>
            /// Static because the service is created by the container, which passes no path; tests
            /// must set it before ImportData.
            /// </summary>
            public static string Folder;

            public LegacyImportFromFolder(CommonAppBaseNetStandard.UI.IClientSpecificParameters parameters,
                CommonAppBaseNetStandard.DataLayer.IRepository<CommonAppBaseNetStandard.DataObjects.Task> tasks,
                CommonAppBaseNetStandard.DataLayer.IRepository<Project> projects, CommonAppBaseNetStandard.DataLayer.IRepository<Client> clients,
                CommonAppBaseNetStandard.DataLayer.IRepository<TimeEntry> timeEntries, IAccountSettingsService<AccountSetting> settings,
                CommonAppBaseNetStandard.MiscServices.ILogger logger, CommonAppBaseNetStandard.DataLayer.IRepository<User> users,
                CommonAppBaseNetStandard.MiscServices.IAnalyticsService analytics)
                : base(parameters, tasks, projects, clients, timeEntries, settings, logger, users, analytics)
            {
            }

            protected override string LegacyDataPath => Folder;
        }
    }
}
