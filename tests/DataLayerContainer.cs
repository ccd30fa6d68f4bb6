using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Repositories;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Validation;
using SimpleInjector;

namespace EvroTro.Tests
{
    /// <summary>
    /// The data layer wired as DependencyInjector wires it (same registrations), on a SQLite file in a
    /// temp folder; the services the app head registers are replaced by the small fakes below.
    /// </summary>
    public sealed class DataLayerContainer : DependencyInjectorBase, IDisposable
    {
        public readonly Container C = new Container();
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "EvroTroDataTests-" + Guid.NewGuid().ToString("N"));

        public DataLayerContainer(Action<Container> registerMore = null)
        {
            Directory.CreateDirectory(DataPath);
            var parameters = new TestParameters { DataPath = DataPath };
            var assembly = typeof(ProjectValidator).GetTypeInfo().Assembly;

            C.Register<IClientSpecificParameters>(() => parameters, Lifestyle.Singleton);
            C.Register<LMTDB, LMTDB>(Lifestyle.Singleton);
            C.Register<ILMTDB>(() => C.GetInstance<LMTDB>());
            C.Register(typeof(IEntityValidator<>), new[] { assembly }, Lifestyle.Singleton);
            C.Register<EntityIDUpdatePublisher>(Lifestyle.Singleton);
            C.Register(typeof(IRepository<>), new[] { assembly }, Lifestyle.Singleton);
            C.Register(typeof(IEntityService<>), new[] { assembly });
            C.Register(typeof(ISoftDeleteableEntityService<>), new[] { assembly });
            C.Register<AccountSettingsService>(Lifestyle.Singleton);
            C.Register<IAccountSettingsService<AccountSetting>>(() => C.GetInstance<AccountSettingsService>(), Lifestyle.Singleton);
            C.Register<IBookingDeadlineService, BookingDeadlineService>(Lifestyle.Singleton);
            C.Register<IDependencyInjector, TestDependencyInjector>(Lifestyle.Singleton);
            C.Register(() => C.GetInstance<IAccountSettingsService<AccountSetting>>().Load().CustomFields);

            // what the app head registers
            C.RegisterInstance<ILogger>(new TestLogger());
            C.RegisterInstance<IAnalyticsService>(new TestAnalytics());
            C.RegisterInstance<IMyUserDialogs>(Dialogs);
            C.Register<IGPSService, DummyGPSService>(Lifestyle.Singleton);
            C.RegisterInstance<IUserReviewService>(new TestUserReviewService());
            registerMore?.Invoke(C);

            C.Options.EnableAutoVerification = false;
            C.Options.ResolveUnregisteredConcreteTypes = true;
            Container = C;
            Instance = this;

            C.GetInstance<LMTDB>().InitDBSchemaIfNecessary();
            new CommonAppBaseNetStandard.Model.HelpersFactory(C.GetInstance<IAccountSettingsService<AccountSetting>>());
        }

        public readonly TestDialogs Dialogs = new TestDialogs();

        public T Get<T>() where T : class => C.GetInstance<T>();

        public void Dispose()
        {
            C.GetInstance<LMTDB>().Close();
            C.Dispose();
            Directory.Delete(DataPath, true);
        }

        private class TestDependencyInjector : IDependencyInjector
        {
            public T CreateInstance<T>() where T : class => DependencyInjectorBase.CreateInstance<T>();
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

    public class TestUserReviewService : IUserReviewService
    {
        public bool IsSupported => false;
        public bool ShouldOfferAppReviewProactively => false;
        public bool ShouldOfferAppReviewInAdminArea => false;
        public string AppReviewButtonText => null;
        public void OnTimeEntryCreated() { }
        public void OnAppReviewButtonClicked() { }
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
