using System;
using System.Linq;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Enums;
using CommonAppBaseNetStandard.ViewModels.EntityLists;
using StandardAppBase.NetStandard.ViewModels;
using Xamarin.Forms;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace EvroTro.Tests
{
	public class StopWatchPageViewModelTests
	{
		[Fact]
		public async Task Starting_and_stopping_the_stop_watch_on_its_tab_records_a_from_to_time_entry()
		{
			await using (var app = await AppHarness.StartAsync())
			{
				var tabs = (TabbedPage)await app.LogInAsync();
				var stopWatchPage = tabs.Children.Single(p => p.BindingContext is StopWatchPageViewModel);
				tabs.CurrentPage = stopWatchPage;
				var viewModel = (StopWatchPageViewModel)stopWatchPage.BindingContext;
				var navigation = AppHarness.Get<INavigation>();

				viewModel.SelectProjectCommand.Execute(null);
				var projects = (ProjectListPageViewModel)(await WaitForTopPageAsync(navigation, p => p.BindingContext is ProjectListPageViewModel)).BindingContext;
				await WaitForAsync(() => projects.ListItems.Any(g => g.Any()));
				var project = projects.ListItems.First(g => g.Any()).First();
				await projects.ItemTapped(null, new ItemTappedEventArgs(null, project));

				viewModel.SelectTaskCommand.Execute(null);
				var tasks = (TaskListPageViewModel)(await WaitForTopPageAsync(navigation, p => p.BindingContext is TaskListPageViewModel)).BindingContext;
				await WaitForAsync(() => tasks.ListItems.Any(g => g.Any()));
				await tasks.ItemTapped(null, new ItemTappedEventArgs(null, tasks.ListItems.First(g => g.Any()).First()));
				await WaitForTopPageAsync(navigation, p => p is TabbedPage);

				viewModel.SaveCommand.Execute(null);
				await WaitForAsync(() => viewModel.StopWatchIsRunning);
				var timeEntries = AppHarness.Get<IEntityService<TimeEntry>>();
				var running = timeEntries.LoadAll(t => t.Type == TimeEntryType.StopWatch, false).Single();
				Assert.Equal(project.Item.ID, running.ProjectID);
				Assert.Null(running.EndTime);

				viewModel.SaveCommand.Execute(null);
				await WaitForAsync(() => !viewModel.StopWatchIsRunning);
				var stopped = timeEntries.LoadAll(t => t.ClientSideID == running.ClientSideID, false).Single();
				Assert.Equal(TimeEntryType.StartEnd, stopped.Type);
				Assert.NotNull(stopped.EndTime);
				Assert.False(timeEntries.LoadAll(t => t.Type == TimeEntryType.StopWatch, false).Any());
			}
		}

		private static async Task<Page> WaitForTopPageAsync(INavigation navigation, Func<Page, bool> condition)
		{
			await WaitForAsync(() => condition(navigation.NavigationStack.Last()));
			return navigation.NavigationStack.Last();
		}

		private static async Task WaitForAsync(Func<bool> condition)
		{
			for (var waited = 0; waited < 100 && !condition(); waited++)
				await Task.Delay(100);
		}
	}
}
