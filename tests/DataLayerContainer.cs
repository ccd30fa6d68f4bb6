using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.DependencyInjection;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.UI;
using SimpleInjector;

namespace EvroTro.Tests
{
    /// <summary>
    /// The app's container as DependencyInjector.Init builds it, on a SQLite file in a temp folder; the services the
    /// app head registers are the small fakes below (and the GPS dummy the app uses).
    /// </summary>
    public sealed class DataLayerContainer : DependencyInjectorBase, IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "EvroTroDataTests-" + Guid.NewGuid().ToString("N"));
        public readonly TestDialogs Dialogs = new TestDialogs();

        public DataLayerContainer()
        {
            Directory.CreateDirectory(DataPath);
            DependencyInjector.Init(new TestParameters { DataPath = DataPath }, c =>
            {
                c.RegisterInstance<ILogger>(new TestLogger());
                c.RegisterInstance<IAnalyticsService>(new TestAnalytics());
                c.RegisterInstance<IMyUserDialogs>(Dialogs);
                c.RegisterInstance<IBackgroundThreadService>(new TestBackgroundThreadService());
                c.RegisterInstance<IEmailService>(new TestEmailService());
                c.Register<IGPSService, DummyGPSService>(Lifestyle.Singleton);
            });
        }

        public T Get<T>() where T : class => CreateInstance<T>();

        public void Dispose()
        {
            Get<LMTDB>().Close();
            Container.Dispose();
            Directory.Delete(DataPath, true);
        }
    }

    public class TestParameters : IClientSpecificParameters
    {
        public string AppKind => "Standard";
        public OsKinds OSKind => OsKinds.Android;
        public string AppID => "evrotro.tests";
        public string UserAgent => "EvroTro tests";
        public string DeviceType => "Phone";
        public DeviceOrientations Orientation => DeviceOrientations.Portrait;
        public string WebServerUrl => "http://127.0.0.1:1/";
        public string ApiUrl => "http://127.0.0.1:1/V1/Api.svc/";
        public string DataPath { get; set; }
        public bool IsMultiUserApp => false;
        public string BetaTestSurveyUrl => null;
        public bool DownloadUserTerminalPINs => false;
        public bool OnlySupportOfflineStopWatch => true;
        public bool AsynchronousStopwatchesAllowed => false;
        public bool CertifiedEvroTroClient => false;
        public bool TimeEntriesAreDownloaded => true;
    }

    public class TestLogger : LoggerBase
    {
        public TestLogger() : base(LogLevelTypes.Error) { }
        public override string LogFileName => null;
        public override void Error(string text) { }
        public override void Warn(string text) { }
        public override void Trace(string text) { }
        public override void Debug(string text) { }
    }

    public class TestAnalytics : IAnalyticsService
    {
        public void TrackEvent(string eventName, IDictionary<string, string> properties = null) { }
        public void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }

    public class TestBackgroundThreadService : IBackgroundThreadService
    {
        public void RunInBackground(Action theAction) => theAction();
        public void RunOnUIThread(Action theAction) => theAction();
    }

    public class TestEmailService : IEmailService
    {
        public bool SendEmail(string recipient, string subject, string body, string attachmentPath = null, string attachmentFileType = null) => false;
    }

    /// <summary>
    /// answers every confirmation with yes and records what was shown
    /// </summary>
    public class TestDialogs : IMyUserDialogs
    {
        public readonly List<string> Shown = new List<string>();
        public IDisposable Alert(string message, string title = null, string okText = null) { Shown.Add(message); return null; }
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) { Shown.Add(message); return Task.CompletedTask; }
        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons) => Task.FromResult(cancel);
        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null) { Shown.Add(message); return Task.FromResult(true); }
        public Task<MyPromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", CancellationToken? cancelToken = null) => Task.FromResult(new MyPromptResult());
        public IMyProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MyUserDialogsMaskType? maskType = null) => null;
        public void ShowLoadingWithCancelButton(string title = null, Action onCancel = null, string cancelText = null, MyUserDialogsMaskType? maskType = null) { }
        public void ShowLoading(string title = null, MyUserDialogsMaskType? maskType = null) { }
        public void HideLoading() { }
        public void ShowSuccess(string message, int? timeoutMillis = null) { Shown.Add(message); }
        public void ShowError(string message, int? timeoutMillis = null) { Shown.Add(message); }
        public void HideAllLoadingDialogs() { }
        public void Toast(string title, TimeSpan? dismissTimer = null) { Shown.Add(title); }
    }
}
