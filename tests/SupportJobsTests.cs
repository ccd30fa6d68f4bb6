/*
 * Covers the feedback and support page, reached after login from the administration view model on
 * the tab at index 2. Mails the app writes are read back as .eml files from the outbox folder
 * under the harness data path. The database upload is received by a local HttpListener that the
 * app is pointed at through an environment variable. The forced full resync is checked through the
 * account settings, a locally deleted task and the request logged in the output.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.ViewModels;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
    /// <summary>The feedback and support e-mail, uploading the database to support and the forced full re-sync, on the feedback and support page.</summary>
    public class SupportJobsTests
    {
        /// <summary>
        /// The cast requires the tab at index 2 to be bound to the administration view model; any
        /// other tab order throws.
        /// </summary>
        private static async System.Threading.Tasks.Task<FeedbackAndSupportPageViewModel> OpenSupportPageAsync(AppHarness app)
        {
            var tabs = (TabbedPage)await app.LogInAsync();
            ((AdmininistrationPageViewModel)tabs.Children[2].BindingContext).SupportCommand.Execute(null);
            return (FeedbackAndSupportPageViewModel)(await app.WaitForPageAsync<FeedbackAndSupportPage>()).BindingContext;
        }

        /// <summary>
        /// Returns an empty array while the folder does not exist, so pollers can call it before
        /// the first mail is written. Each element is the full text of one mail.
        /// </summary>
        private static string[] Outbox(AppHarness app)
        {
            var folder = Path.Combine(app.DataPath, "outbox");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).ToArray() : new string[0];
        }

        [Fact]
        public async Task Feedback_writes_an_email_to_support_with_the_apps_user_agent_as_subject()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var support = await OpenSupportPageAsync(app);
                // VersionInfo must start with the user agent, which the mail then reuses as its
                // subject.
                Assert.StartsWith(AppHarness.Get<IClientSpecificParameters>().UserAgent, support.VersionInfo);

                support.SendFeedbackCommand.Execute(null);

                var mail = Outbox(app).Single();
                Assert.Contains("To: " + PortableResources.SupportEmailAddress, mail);
                Assert.Contains("Subject: " + AppHarness.Get<IClientSpecificParameters>().UserAgent, mail);
            }
        }

        [Fact]
        public async Task Reporting_sync_errors_mails_the_log_with_the_entities_that_failed_to_upload()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var support = await OpenSupportPageAsync(app);
                var clients = AppHarness.Get<IEntityService<Client>>();
                // Client 11 gets a sync error written without validation, so the report has
                // exactly one failing entity to list.
                var client = clients.Load(11);
                client.LastSyncError = "Code #7 refused";
                await clients.UpdateAsyncWithoutValidation(client);

                support.ReportSyncErrorsCommand.Execute(null);

                await Poll.Until(() => Outbox(app).Any(), "the e-mail in the outbox");
                var mail = Outbox(app).Single();
                // The mail must carry log.txt as an attachment, and the log file must contain the
                // heading for unsynchronised clients together with the error text.
                Assert.Contains("name=log.txt", mail);
                var log = File.ReadAllText(Path.Combine(app.DataPath, "log.txt"));
                Assert.Contains(PortableResources.Unsynchronized_Clients, log);
                Assert.Contains("Code #7 refused", log);
            }
        }

        [Fact]
        public async Task Declining_the_database_upload_asks_for_a_description_by_email_instead()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var support = await OpenSupportPageAsync(app);

                // "No" is answered in advance. Declining must lead to the describe-the-problem
                // message and a mail, with the support page still on top of the navigation stack.
                app.Answer(PortableResources.No);
                support.UploadDBCommand.Execute(null);

                await Poll.ForOutput(app, PortableResources.In_the_next_step__please_describe_the_technical_problem_you_are_experiencing_as_detailed_as_possible_);
                await Poll.Until(() => Outbox(app).Any(), "the e-mail in the outbox");
                Assert.IsType<FeedbackAndSupportPage>(AppHarness.Get<INavigation>().NavigationStack.Last());
            }
        }

        [Fact]
        public async Task Uploading_the_database_sends_it_to_the_support_server_and_shows_its_answer()
        {
            // An HttpListener on a free local port stands in for the support server. The
            // environment variable set next points the app at it and is cleared in finally, so
            // later tests use the default.
            using (var supportServer = new HttpListener())
            {
                var port = AppHarness.FreePort();
                supportServer.Prefixes.Add("http://127.0.0.1:" + port + "/");
                supportServer.Start();
                Environment.SetEnvironmentVariable("EVROTRO_WEB_URL", "http://127.0.0.1:" + port);
                try
                {
                    await using (var app = await AppHarness.StartAsync())
                    {
                        var support = await OpenSupportPageAsync(app);
                        // Receiving starts before the upload command runs, and the request is
                        // awaited only after the upload page has appeared.
                        var receiving = supportServer.GetContextAsync();

                        app.Answer(PortableResources.Yes);
                        // The record of shown pages is emptied, so whatever it holds afterwards
                        // was shown by the upload.
                        app.PagesShown.Clear();
                        support.UploadDBCommand.Execute(null);

                        var page = await app.WaitForPageAsync<SynchronizationPage>();
                        Assert.IsType<DBUploadPageViewModel>(page.BindingContext);
                        var request = await receiving;
                        Assert.Equal("POST", request.Request.HttpMethod);
                        // The request path ends with user ID 2, and the body must contain the
                        // SQLite file header text.
                        Assert.Equal("/DebugData/Upload/2", request.Request.Url.AbsolutePath);
                        Assert.Equal("DB Upload", request.Request.Headers["X-Description"]);
                        using (var body = new StreamReader(request.Request.InputStream))
                        {
                            Assert.Contains("SQLite format 3", await body.ReadToEndAsync());
                        }
                        // The response body is the text the app must show as an alert. Closing the
                        // response completes the request.
                        var answer = Encoding.UTF8.GetBytes("Received, ticket 4711");
                        await request.Response.OutputStream.WriteAsync(answer, 0, answer.Length);
                        request.Response.Close();

                        await Poll.ForOutput(app, "[Alert] Received, ticket 4711");
                        // No modal page may remain, so the upload page has been dismissed.
                        Assert.False(AppHarness.Get<INavigation>().ModalStack.Any());
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("EVROTRO_WEB_URL", null);
                }
            }
        }

        [Fact]
        public async Task The_fourth_tap_forces_a_full_resynchronisation_that_restores_lost_local_data()
        {
            await using (var app = await AppHarness.StartAsync())
            {
                var support = await OpenSupportPageAsync(app);
                var tasks = AppHarness.Get<IEntityService<CommonAppBaseNetStandard.DataObjects.Task>>();
                // Task 22 is removed locally, so a resync that restores it can be observed.
                tasks.Delete(22, true);
                var lastSync = AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().LastSynchronizationTimeOnServer;

                // Three taps must start nothing. After a short pause the server sync time is
                // unchanged and the task is still missing.
                for (var tap = 0; tap < 3; tap++)
                {
                    support.ForceFullSyncCommand.Execute(null);
                }
                await Task.Delay(500);
                Assert.Equal(lastSync, AppHarness.Get<IAccountSettingsService<AccountSetting>>().Load().LastSynchronizationTimeOnServer);
                Assert.False(tasks.Exists(22));

                // The fourth tap starts the full resync. The task must return, and the output must
                // show the changes digest requested from the fixed early time and not from the
                // last synchronisation.
                support.ForceFullSyncCommand.Execute(null);

                await Poll.Until(() => tasks.Exists(22), "the task downloaded again");
                Assert.Contains("GetChangesDigest?LastSynchronizationTime=2009-01-01", app.Output);
            }
        }
    }
}
