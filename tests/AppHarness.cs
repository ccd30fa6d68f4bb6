using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.ViewModels;
using EvroTroServer;
using StandardApp.Android.V2.Droid;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvroTro.Tests
{
    /// <summary>
    /// Starts the app as stubs/AndroidHost does (MainActivity: OnCreate, OnStart, OnResume) on an empty data folder in
    /// a temp directory, against the server stand-in on a free port of 127.0.0.1. Records the pages shown; the
    /// dialogs read their answers from <see cref="Answer"/>.
    /// </summary>
    public sealed class AppHarness : IAsyncDisposable
    {
        public ServerHost Server { get; private set; }
        /// <summary>
        /// A new folder per harness, so each test starts with no local data.
        /// </summary>
        public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "EvroTroTests-" + Guid.NewGuid().ToString("N"));
        public List<Page> PagesShown { get; } = new List<Page>();
        public MainActivity Activity { get; private set; }
        private readonly StringWriter _output = new StringWriter();
        private TextWriter _consoleBefore;

        /// <summary>What the app wrote to the console (dialogs, toasts) since it started.</summary>
        public string Output
        {
            // The app may write from timer or synchronisation threads while a test reads; Tee
            // takes the same lock.
            get { lock (_output) return _output.ToString(); }
        }

        public static async Task<AppHarness> StartAsync(Action<AppHarness> beforeStart = null)
        {
            var harness = new AppHarness();
            // Port 0 lets the server choose a free port; BaseUrl carries the chosen one.
            harness.Server = await ServerHost.StartAsync(0);
            Directory.CreateDirectory(harness.DataPath);
            // These variables are process-wide and read when the app starts, so they must be set
            // before Launch. Parallel tests would overwrite them.
            Environment.SetEnvironmentVariable("EVROTRO_DATA_PATH", harness.DataPath);
            Environment.SetEnvironmentVariable("EVROTRO_API_URL", harness.Server.BaseUrl);
            // Subscribed before Launch, so the first page shown is recorded too.
            Page.AnyPageAppeared += harness.OnPageAppeared;
            // An empty input, so a dialog opened before a test answers is cancelled.
            harness.Answer();
            harness._consoleBefore = Console.Out;
            Console.SetOut(new Tee(harness._output, harness._consoleBefore));
            // Runs after the environment and console are set up, but before the app starts.
            beforeStart?.Invoke(harness);
            harness.Launch();
            return harness;
        }

        private void Launch()
        {
            Activity = new MainActivity();
            // Same order as Android's lifecycle. A null state means a fresh start, not a restored
            // one.
            Activity.PerformCreate(null);
            Activity.PerformStart();
            Activity.PerformResume();
        }

        /// <summary>Closes the app and starts it again on the same data folder and server, as a user reopening it.</summary>
        public async Task RestartAsync()
        {
            await CloseAsync();
            // Only pages of the new start are recorded, so waits cannot return a page of the
            // closed one.
            PagesShown.Clear();
            Launch();
        }

        // Android ends the process of a closed app; here its pages are taken away (they disappear, so their timers and
        // automatic synchronisations stop) and a running synchronisation is let finish, so that nothing of it reaches
        // the container of the next start.
        private async Task CloseAsync()
        {
            Activity.PerformPause();
            Activity.PerformStop();
            Application.Current.MainPage = null;
            // Gives up after about 30 s: 301 waits of 100 ms.
            for (var waited = 0; Get<IDomainSyncManager>().Busy; waited++)
            {
                if (waited > 300)
                    throw new TimeoutException("the synchronisation did not finish");
                await Task.Delay(100);
            }
            await Task.Delay(1100);
        }

        /// <summary>Logs in on the login page as a user would (login, password, button) and waits for the page that follows the first synchronisation.</summary>
        public async Task<TabbedPage> LogInAsync(string login = "anna@musterbau.example", string password = "anna-pass")
        {
            // The current page must be the login page; otherwise this cast throws.
            var viewModel = (LoginPageViewModel)CurrentPage.BindingContext;
            viewModel.Login = login;
            viewModel.Password = password;
            viewModel.OnLoginButtonClickedCommand.Execute(null);
            return await WaitForPageAsync<TabbedPage>();
        }

        public async Task<T> WaitForPageAsync<T>(int seconds = 30) where T : Page
        {
            // seconds × 10 polls of 100 ms; the default of 30 gives 300 polls.
            for (var waited = 0; waited < seconds * 10; waited++)
            {
                // PagesShown only grows, so a page already closed still matches. FindLast returns
                // the newest; callers clear the list when they need a page shown after some step.
                var page = PagesShown.FindLast(p => p is T);
                if (page != null)
                {
                    return (T)page;
                }
                await Task.Delay(100);
            }
            throw new TimeoutException("no " + typeof(T).Name + " shown; pages: " + string.Join(", ", PagesShown.ConvertAll(p => p.GetType().Name)));
        }

        /// <summary>A free port on 127.0.0.1, for a test's own small web server (support's).</summary>
        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static T Get<T>() where T : class => DependencyInjectorBase.CreateInstance<T>();

        /// <summary>
        /// Throws while no page has appeared yet.
        /// </summary>
        public Page CurrentPage => PagesShown[PagesShown.Count - 1];

        /// <summary>The lines the next dialogs read, one answer a line; none left = cancel.</summary>
        public void Answer(params string[] lines) => Console.SetIn(new StringReader(string.Join("\n", lines)));

        private void OnPageAppeared(object sender, EventArgs e) => PagesShown.Add((Page)sender);

        // writes what the app prints into Output and on to the console (or a capture) that was there before
        private sealed class Tee : TextWriter
        {
            private readonly StringWriter _output;
            private readonly TextWriter _next;

            public Tee(StringWriter output, TextWriter next)
            {
                _output = output;
                _next = next;
            }

            public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;

            public override void Write(char value)
            {
                // The same lock as Output. The write to the next writer stays outside it.
                lock (_output) _output.Write(value);
                _next.Write(value);
            }

            /// <summary>
            /// TextWriter sends the other Write and WriteLine overloads to these two.
            /// </summary>
            public override void Write(string value)
            {
                lock (_output) _output.Write(value);
                _next.Write(value);
            }
        }

        public async ValueTask DisposeAsync()
        {
            // The event is static and would keep this harness alive and recording into later
            // tests.
            Page.AnyPageAppeared -= OnPageAppeared;
            await CloseAsync();
            // Restored only after closing, so output written while the app closes is still
            // captured.
            Console.SetOut(_consoleBefore);
            await Server.DisposeAsync();
        }
    }
}
