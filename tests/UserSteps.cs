using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Pages;
using CommonAppBaseNetStandard.ViewModels;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;

namespace EvroTro.Tests
{
    /// <summary>Steps a user takes on the main tabbed page, shared by the job tests.</summary>
    public static class UserSteps
    {
        /// <summary>Selects the time-entries tab and returns its view model.</summary>
        public static TimeEntriesPageViewModel TimeEntriesTab(Page tabs)
        {
            var tabbedPage = (TabbedPage)tabs;
            // Setting CurrentPage selects the tab as a tap would. The time-entries tab is assumed
            // to be the second child.
            tabbedPage.CurrentPage = tabbedPage.Children[1];
            return (TimeEntriesPageViewModel)tabbedPage.Children[1].BindingContext;
        }

        /// <summary>Selects the administration tab and returns its view model.</summary>
        public static AdmininistrationPageViewModel AdministrationTab(Page tabs)
        {
            var tabbedPage = (TabbedPage)tabs;
            tabbedPage.CurrentPage = tabbedPage.Children[2];
            return (AdmininistrationPageViewModel)tabbedPage.Children[2].BindingContext;
        }

        /// <summary>Logs in as anna with a wrong password and waits for the refusal and the login page that follows.</summary>
        public static async System.Threading.Tasks.Task MistypePasswordAsync(AppHarness app, string password = "anna-pas")
        {
            // The cast throws unless the login page is showing.
            var viewModel = (LoginPageViewModel)app.CurrentPage.BindingContext;
            viewModel.Login = "anna@musterbau.example";
            viewModel.Password = password;
            viewModel.OnLoginButtonClickedCommand.Execute(null);
            await Poll.ForOutput(app, CommonAppBaseNetStandard.Localized.Profile.Ungültiger_Benutzername_oder_Passwort);
            // After the refusal the app returns to the login page. Callers continue only once it
            // is shown.
            await Poll.Until(() => app.CurrentPage is LoginPage);
        }

        /// <summary>Logs in and returns the view model of the administration tab.</summary>
        public static async Task<AdmininistrationPageViewModel> OpenAdministrationAsync(AppHarness app, string login = "anna@musterbau.example", string password = "anna-pass")
        {
            var tabs = await app.LogInAsync(login, password);
            // Unlike AdministrationTab, the tab is not selected.
            return (AdmininistrationPageViewModel)tabs.Children[2].BindingContext;
        }

        /// <summary>Shows the entry's day on the time-entries tab (swiping back day by day, all users' entries where the filter is offered) and taps the entry.</summary>
        public static async Task<TimeEntryDetailsViewModel> OpenDetailsAsync(AppHarness app, Page tabs, int timeEntryID)
        {
            var list = TimeEntriesTab(tabs);
            var day = AppHarness.Get<IRepository<TimeEntry>>().Load(timeEntryID).StartTime.Date;
            // Toggling is skipped where no filter is offered or it is already off, since toggling
            // would switch the filter on.
            if (list.FilterGridVisible && list.TimeEntriesAreFiltered)
                list.ToggleFilterCommand.Execute(null);
            // Right swipes only move back. An entry dated after the shown day is never reached,
            // and the poll below times out.
            while (list.Date > day)
                list.RightSwipeCommand.Execute(null);
            TimeEntryViewModel item = null;
            // The item is captured inside the predicate. SingleOrDefault throws if the ID shows up
            // twice.
            await Poll.Until(() => (item = list.ListItems.OfType<TimeEntryViewModel>().SingleOrDefault(t => t.TimeEntry.ID == timeEntryID)) != null, "entry " + timeEntryID + " in the list");
            // Only pages shown after the tap count, so a details page opened earlier cannot
            // satisfy the wait.
            var shown = app.PagesShown.Count;
            await list.EditTimeEntry(item);
            await Poll.Until(() => app.PagesShown.Skip(shown).OfType<TimeEntryDetailsPage>().Any(), "the details page");
            return (TimeEntryDetailsViewModel)app.PagesShown.Skip(shown).OfType<TimeEntryDetailsPage>().Last().BindingContext;
        }

        /// <summary>
        /// Taps plus on the time-entries tab and saves a start/end entry on the given day with the project and task
        /// picked last time (project 30 / task 20 of the seed).
        /// </summary>
        public static async System.Threading.Tasks.Task AddTimeEntryAsync(AppHarness app, Page tabs, DateTime day, int fromHour, int toHour)
        {
            // The add page preselects the last project and task, so only type, day and times are
            // set below.
            AppHarness.Get<IAccountSettingsService<AccountSetting>>().Update(s => { s.LastProjectID = 30; s.LastTaskID = 20; });
            var shown = app.PagesShown.Count;
            TimeEntriesTab(tabs).AddCommand.Execute(null);
            var page = await app.WaitForPageAsync<AddOrEditTimeEntryPage>();
            // WaitForPageAsync may return an add page shown earlier. This makes sure a new one
            // opened.
            Xunit.Assert.True(app.PagesShown.IndexOf(page) >= shown, "the add page was not shown");
            var viewModel = (AddTimeEntryPageViewModel)page.BindingContext;
            viewModel.SelectedTimeEntryTypeIndex = 0; // "von - bis"
            viewModel.StartDate = day;
            viewModel.StartTime = TimeSpan.FromHours(fromHour);
            viewModel.EndTime = TimeSpan.FromHours(toHour);
            // The save result is not awaited. Callers poll for the outcome.
            viewModel.SaveCommand.Execute(null);
        }
    }
}
