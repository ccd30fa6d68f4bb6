using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Task = System.Threading.Tasks.Task;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Pages;
using StandardApp.Android.V2.Droid;
using StandardAppBase.NetStandard.Pages;
using Xamarin.Forms;
using Xunit;

namespace EvroTro.Tests
{
    /// <summary>
    /// The start as stubs/AndroidHost does it: MainActivity's OnCreate, OnStart and OnResume, on a data folder in a
    /// temp directory, offline (nothing to talk to).
    /// </summary>
    [Collection("data layer")]
    public sealed class AppStartTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EvroTroAppStart-" + Guid.NewGuid().ToString("N"));
        private readonly List<Page> _shownPages = new List<Page>();

        public AppStartTests()
        {
            Environment.SetEnvironmentVariable("EVROTRO_DATA_PATH", _dataPath);
            Plugin.Connectivity.CrossConnectivity.Offline = true;
            Page.AnyPageAppeared += OnPageAppeared;
        }

        public void Dispose()
        {
            Page.AnyPageAppeared -= OnPageAppeared;
            Plugin.Connectivity.CrossConnectivity.Offline = false;
            Environment.SetEnvironmentVariable("EVROTRO_DATA_PATH", null);
        }

        private void OnPageAppeared(object sender, EventArgs e)
        {
            _shownPages.Add((Page)sender);
        }

        private static void StartApp()
        {
            var activity = new MainActivity();
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
        }

        [Fact]
        public void FirstStartShowsTheLoginPage()
        {
            StartApp();

            Assert.Contains(_shownPages, p => p is LoginPage);
            Assert.True(File.Exists(Path.Combine(_dataPath, "LMTClientV2.sqlite")));
        }

        [Fact(Skip = "TimeEntriesPage removes two of its XAML toolbar items on Android; the XAML build step does not create them yet")]
        public async Task StartWithALoggedInUserShowsTheTabbedPageWithItsThreeTabs()
        {
            StartApp();
            var users = DependencyInjectorBase.CreateInstance<IRepository<User>>();
            await users.RunInTransaction(() => users.AddAsync(new User { ID = 1, Title = "Anna Muster", FirstName = "Anna", LastName = "Muster", Email = "anna@musterbau.example" }));
            DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>().Update(s =>
            {
                s.ApiKey = "1-anna0key0musterbau";
                s.UserID = 1;
                s.LastClientSideSynchronizationTime = DateTimeProvider.Now;
            });
            _shownPages.Clear();

            StartApp();

            var tabbedPage = Assert.IsType<TabbedPage>(Assert.IsType<NavigationPage>(Application.Current.MainPage).CurrentPage);
            Assert.Equal(new[] { typeof(StopWatchPage), typeof(TimeEntriesPage), typeof(AdministrationPage) },
                tabbedPage.Children.Select(c => c.GetType()));
            Assert.DoesNotContain(_shownPages, p => p is LoginPage);
        }
    }
}
