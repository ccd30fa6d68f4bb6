/*
 * Init builds the SimpleInjector container and keeps it in the static Instance and Container
 * members of DependencyInjectorBase. The private constructor registers the database, repositories,
 * entity services, validators, API proxies, sync managers and other shared services, then runs the
 * caller's registration action so platform code can add its own entries before anything is
 * resolved. Afterwards it resolves the analytics service and the database to initialise the
 * schema, so both must be resolvable at that point. Init finally sets the Json.NET defaults, while
 * InitForUnitTesting injects a prepared container and instance without any registration.
 */
using System;
using System.Reflection;
using CommonAppBaseNetStandard.ApiProxies;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.EntityServices;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Model;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.Repositories;
using CommonAppBaseNetStandard.Services;
using CommonAppBaseNetStandard.Services.Notifications;
using CommonAppBaseNetStandard.SQLiteExtensions;
using CommonAppBaseNetStandard.Synchronization;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using CommonAppBaseNetStandard.Validation;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SimpleInjector;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.DependencyInjection
{
    public class DependencyInjector : DependencyInjectorBase
    {
		private DependencyInjector (IClientSpecificParameters parameters, Action<Container> registerActionFromDescendant)
        {
            Container = new Container ();
            Container.Register<IClientSpecificParameters> (() => parameters, Lifestyle.Singleton);

            Container.Register<LMTDB, LMTDB>(Lifestyle.Singleton);
            // The delegate returns the LMTDB singleton, so code asking for ILMTDB or LMTDB shares
            // one database object.
            Container.Register<ILMTDB>(() => Container.GetInstance<LMTDB>());

            Container.Register<IUserReviewService, UserReviewService> ();

            // Batch registration: each closed implementation of IEntityValidator<T> in the
            // assembly containing ProjectValidator is registered as a singleton.
            Container.Register(typeof(IEntityValidator<>), new[] { typeof(ProjectValidator).GetTypeInfo().Assembly }, Lifestyle.Singleton);

            Container.Register<EntityIDUpdatePublisher>(Lifestyle.Singleton);
            Container.Register(typeof(IRepository<>), new[] { typeof(ProjectsSqLiteRepository).GetTypeInfo().Assembly }, Lifestyle.Singleton);

            // Entity services found this way use the container's default transient lifestyle,
            // unlike the singleton repositories above.
            Container.Register(typeof(IEntityService<>), new[] { typeof(TimeEntriesEntityService).GetTypeInfo().Assembly });
            Container.Register(typeof(ISoftDeleteableEntityService<>), new[] { typeof(TimeEntriesEntityService).GetTypeInfo().Assembly });
            Container.Register(typeof(ITimeEntriesEntityService), typeof(TimeEntriesEntityService));
            Container.Register<AccountSettingsService>(Lifestyle.Singleton);
            // Resolving the interface yields the concrete singleton, so this interface and
            // AccountSettingsService refer to the same object; the data client and the custom
            // fields registration below also use it.
            Container.Register<IAccountSettingsService<AccountSetting>>(() => Container.GetInstance<AccountSettingsService>(), Lifestyle.Singleton);
            Container.Register<IBookingDeadlineService, BookingDeadlineService>(Lifestyle.Singleton);

            Container.Register<IWebRequestExceptionParser, Helpers.WebRequestExceptionParser> ();

            // Each resolution creates a new client from the API URL and user agent in the
            // parameters, using the shared account settings service and the container's ILogger.
            Container.Register<ILMTODataClient>(() => new LMTODataClient(parameters.ApiUrl, parameters.UserAgent, Container.GetInstance<AccountSettingsService>(), Container.GetInstance<ILogger>()));


            Container.Register<IAccountSettingApiCollectionProxy<APIEntities.AccountSetting>, AccountSettingApiCollectionProxy>();
            Container.Register(typeof(IApiCollectionProxy<>), new[] { typeof(ProjectApiCollectionProxy).GetTypeInfo().Assembly });
            Container.Register(typeof(IEntitySyncManager<>), new[] { typeof(ProjectsSyncManager).GetTypeInfo().Assembly }); 
            Container.Register<IAccountSettingsSyncManager, AccountSettingsSyncManager>();

            Container.Register<IDependencyInjector, DependencyInjectorInstance>(Lifestyle.Singleton);
            Container.Register<IDataDeletionService, DataDeletionService>();

            Container.Register<IInternetStatusService>(() => new InternetStatusService(), Lifestyle.Singleton);

            Container.Register<Xamarin.Forms.INavigation, NavigationWrapper> (Lifestyle.Singleton);

            Container.Register<INotificationsService, NotificationsService>(Lifestyle.Singleton);

            Container.Register<IEncryptionService>(() => new AESEncryptionService("ENCRYPTION_KEY_PLACEHOLDER"), Lifestyle.Singleton);

            Container.Register<IBetaTestSurveyService, BetaTestSurveyService>();

            // The service type is inferred from the CustomFields property type; each request loads
            // the account settings and returns their current custom field descriptions.
            Container.Register(() => Container.GetInstance<IAccountSettingsService<AccountSetting>>().Load().CustomFields);

            // This runs before any resolution, because SimpleInjector locks the container on its
            // first resolution and then rejects further registrations.
            registerActionFromDescendant (Container);

            Container.Options.EnableAutoVerification = false;
            // Concrete classes without an explicit registration can still be created by the
            // container on request.
            Container.Options.ResolveUnregisteredConcreteTypes = true;

            // Resolving here locks the container and forces the analytics service to be
            // constructed before the database step.
            Container.GetInstance<IAnalyticsService>();

            // Schema initialisation on the shared database runs before Init returns.
            Container.GetInstance<LMTDB>().InitDBSchemaIfNecessary();
            new HelpersFactory();

            Container.Options.EnableAutoVerification = false;
        }

        public static DependencyInjector Init (IClientSpecificParameters parameters, Action<Container> registerAction)
        {
            Instance = new DependencyInjector (parameters, registerAction);
            // Instance is set only after the constructor has finished; these defaults apply to
            // JsonConvert calls that pass no settings of their own, giving indented output with
            // reference loops skipped.
            JsonConvert.DefaultSettings = () =>
                new JsonSerializerSettings { Formatting = Formatting.Indented, ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

            return (DependencyInjector)Instance;
        }

        public static void InitForUnitTesting(DependencyInjectorBase di, Container container)
        {
            // Replaces the static container and instance directly, skipping every registration and
            // the schema step the constructor performs.
            Container = container;
            Instance = di;
        }
    }

    /// <summary>
    /// Registered as the IDependencyInjector singleton; it forwards each request to the static
    /// DependencyInjectorBase.CreateInstance.
    /// </summary>
    public class DependencyInjectorInstance : IDependencyInjector
    {
        public TRequestedType CreateInstance<TRequestedType>() where TRequestedType : class
        {
            return DependencyInjectorBase.CreateInstance<TRequestedType>();
        }
    }
}
