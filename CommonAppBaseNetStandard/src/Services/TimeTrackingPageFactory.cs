/*
 * Builds the app's pages. Each method gets a view model from DependencyInjectorBase, sets it up
 * with the caller's IDs and callbacks, and wraps it in the matching Xamarin.Forms page. Add and
 * edit pages share one view model type: add passes a null ID, while edit passes an existing ID,
 * popTwiceOnSave false and no callback. Login and synchronization view models are set up through
 * properties instead of Init, before the page is built. Only the page shown after an explicit
 * synchronization is left to subclasses.
 */
namespace CommonAppBaseNetStandard.Services
{
    using System;
    using System.Collections.Generic;
    using CommonAppBaseNetStandard.BusinessLayer;
    using CommonAppBaseNetStandard.DataObjects;
    using CommonAppBaseNetStandard.Helpers;
    using CommonAppBaseNetStandard.Model;
    using CommonAppBaseNetStandard.Pages;
    using CommonAppBaseNetStandard.Pages.CustomFields;
    using CommonAppBaseNetStandard.PlatformServices;
    using CommonAppBaseNetStandard.UI;
    using CommonAppBaseNetStandard.ViewModels;
    using CommonAppBaseNetStandard.ViewModels.CustomFields;

    using Xamarin.Forms;

    public abstract class TimeTrackingPageFactory : ITimeTrackingPageFactory
    {
        public abstract Xamarin.Forms.Page CreatePageAfterExplicitSynchronization(bool firstSynchronization);

        public Page CreateAddProjectPage(bool popTwiceOnSave, Action<int> newProjectIdAction)
        {
            // A null ID selects add mode; the pop flag and the new-ID callback are passed to the
            // view model unchanged.
            var addProjectPage = CreateModel<AddEditProjectPageViewModel>();
            addProjectPage.Init(null, popTwiceOnSave, newProjectIdAction);
            return new AddEditProjectPage(addProjectPage);
        }

        public Page CreateEditProjectPage(int projectID)
        {
            var editProjectPage = CreateModel<AddEditProjectPageViewModel>();
            // Edit mode: popTwiceOnSave is false and there is no callback, since no new ID is
            // produced.
            editProjectPage.Init(projectID, false, null);
            return new AddEditProjectPage(editProjectPage);
        }

        public Page CreateAddTaskPage(bool popTwiceOnSave, Action<int> newTaskIdAction)
        {
            var addTaskPage = CreateModel<AddEditTaskPageViewModel>();
            addTaskPage.Init(null, popTwiceOnSave, newTaskIdAction);
            return new AddEditTaskPage(addTaskPage);
        }

        public Page CreateEditTaskPage(int taskID)
        {
            var editTaskPage = CreateModel<AddEditTaskPageViewModel>();
            editTaskPage.Init(taskID, false, null);
            return new AddEditTaskPage(editTaskPage);
        }

        public Page CreateSynchronizationErrorsPage()
        {
            // Needs no Init, so the view model is wrapped as soon as it is created.
            return new SynchronizationErrorsPage(CreateModel<SynchronizationErrorsPageViewModel>());
        }

        public Page CreateAddClientPage(bool popTwiceOnSave, Action<int> onClientSelectedAction)
        {
            var addClientPage = CreateModel<AddEditClientPageViewModel>();
            addClientPage.Init(null, popTwiceOnSave, onClientSelectedAction);
            return new AddEditClientPage(addClientPage);
        }

        public Page CreateEditClientPage(int clientID)
        {
            var editClientPage = CreateModel<AddEditClientPageViewModel>();
            editClientPage.Init(clientID, false, null);
            return new AddEditClientPage(editClientPage);
        }

        public Page CreateSettingsPage()
        {
            return new SettingsPage(CreateModel<SettingsPageViewModel>());
        }

        public Page CreateEditCustomFieldPage(ICustomFieldEntity customFieldEntity, ClientSideCustomFieldDescription description, Action notifyParentOfChanges)
        {
            // description must not be null. Boolean and ComboBox fields get their own pages; any
            // other CustomFieldType value falls through to the text-based editor.
            switch (description.CustomFieldType)
            {
                case CustomFieldTypes.Boolean:
                    {
                        var editCustomFieldPage = CreateModel<EditBooleanBasedCustomFieldViewModel>();
                        editCustomFieldPage.Init(description, customFieldEntity, notifyParentOfChanges);
                        return new EditBooleanBasedCustomFieldPage(editCustomFieldPage);
                    }

                case CustomFieldTypes.ComboBox:
                    {
                        var editCustomFieldPage = CreateModel<EditComboBoxCustomFieldViewModel>();
                        editCustomFieldPage.Init(description, customFieldEntity, notifyParentOfChanges);
                        return new EditComboBoxCustomFieldPage(editCustomFieldPage);
                    }

                default:
                    {
                        var editCustomFieldPage = CreateModel<EditTextBasedCustomFieldViewModel>();
                        editCustomFieldPage.Init(description, customFieldEntity, notifyParentOfChanges);
                        return new EditTextBasedCustomFieldPage(editCustomFieldPage);
                    }
            }
        }

        public Page CreateEditCommentPage(string currentComment, Action<string> setCommentAction)
        {
            // The current comment goes in, and setCommentAction is how the edited text gets back
            // to the caller.
            var viewModel = CreateModel<EditCommentPageViewModel>();
            viewModel.Init(currentComment, setCommentAction);

            return new EditCommentPage(viewModel);
        }

        public Page CreateProjectListPage(int currentProjectID, Action<int> newProjectIdAction, bool forAdministration, IList<int> forUsers)
        {
            // The entity-list view models are fully qualified because their namespace is not
            // imported here.
            var projectListPage = CreateModel<ViewModels.EntityLists.ProjectListPageViewModel>();
            // forUsers is passed through unchanged; any filtering it causes happens in the view
            // model.
            projectListPage.Init(currentProjectID, newProjectIdAction, forAdministration, forUsers);

            return new ProjectListPage(projectListPage);
        }

        public Page CreateTaskListPage(int currentTaskID, Action<int> newTaskIdAction, bool forAdministration, int? forProjectID = null)
        {
            var taskListPage = CreateModel<ViewModels.EntityLists.TaskListPageViewModel>();
            // forProjectID defaults to null and is passed on unchanged.
            taskListPage.Init(currentTaskID, newTaskIdAction, forAdministration, forProjectID);

            return new TaskListPage(taskListPage);
        }

        public Page CreateClientListPage(int currentClientID, Action<int> newClientIdAction, bool forAdministration)
        {
            var clientListPage = CreateModel<ViewModels.EntityLists.ClientListPageViewModel>();
            clientListPage.Init(currentClientID, newClientIdAction, forAdministration);

            return new ClientListPage(clientListPage);
        }

        public Page CreateUserListPage(List<int> currentUserIDs, Action<List<IUser>> onConfirmAction, bool forAdministration)
        {
            var userListPage = CreateModel<ViewModels.EntityLists.UserListPageViewModel>();
            // The callback receives a List of IUser objects, while the current selection comes in
            // as user IDs.
            userListPage.Init(currentUserIDs, onConfirmAction, forAdministration);

            return new UserListPage(userListPage);
        }

        public Page CreateLoginPage(bool autoSkipToSynchronization, bool justCheckCredentials = false)
        {
            var loginPageViewModel = CreateModel<LoginPageViewModel>();
            // JustCheckCredentials defaults to false; both flags are set after creation, not
            // through Init.
            loginPageViewModel.JustCheckCredentials = justCheckCredentials;
            loginPageViewModel.AutoSkipToSynchronization = autoSkipToSynchronization;

            return new LoginPage(loginPageViewModel);
        }

        public Page CreateSynchronizationPage(string login, string password, string subdomain, bool justCheckCredentials = false)
        {
            // The login, password and subdomain are copied onto the view model as properties
            // before the page is built.
            var synchronizationPage = CreateModel<SynchronizationPageViewModel>();
            synchronizationPage.Login = login;
            synchronizationPage.Password = password;
            synchronizationPage.Subdomain = subdomain;
            synchronizationPage.JustCheckCredentials = justCheckCredentials;

            return new SynchronizationPage(synchronizationPage);
        }

        protected TViewModelType CreateModel<TViewModelType>()
            where TViewModelType : PageViewModel
        {
            // Every page in this class gets its view model from
            // DependencyInjectorBase.CreateInstance, so construction is decided there. The
            // constraint allows only PageViewModel types.
            return DependencyInjectorBase.CreateInstance<TViewModelType>();
        }

        public Page CreateAddTimeEntryPage(DateTime referenceDate, Action<DateTime, bool> onTimeEntryCreatedAction)
        {
            var viewModel = CreateModel<AddTimeEntryPageViewModel>();
            viewModel.Init(referenceDate, onTimeEntryCreatedAction);
            // Add and edit share AddOrEditTimeEntryPage but use different view model types.
            return new AddOrEditTimeEntryPage(viewModel);
        }

        public Page CreateEditTimeEntryPage(ITimeEntry toEdit)
        {
            var viewModel = CreateModel<EditTimeEntryPageViewModel>();
            // The cast throws InvalidCastException if toEdit is an ITimeEntry that is not a
            // TimeEntry.
            viewModel.Init((TimeEntry)toEdit);
            return new AddOrEditTimeEntryPage(viewModel);
        }

        public Page CreateTimeEntryDetailsPage(int timeEntryID, Guid clientSideID, bool offerCloneAsStopWatch = true)
        {
            var detailsPage = CreateModel<TimeEntryDetailsViewModel>();
            // offerCloneAsStopWatch is true unless the caller passes false.
            detailsPage.Init(timeEntryID, clientSideID, offerCloneAsStopWatch);

            return new TimeEntryDetailsPage(detailsPage);
        }

        public Page CreateSupportPage()
        {
            return new FeedbackAndSupportPage(CreateModel<FeedbackAndSupportPageViewModel>());
        }

        public Page CreateInserBreakPage(int timeEntryID)
        {
            var viewModel = CreateModel<InsertBreakViewModel>();
            viewModel.Init(timeEntryID);
            return new InsertBreakPage(viewModel);
        }

        public Page CreateDBUploadPage(string problemDescription)
        {
            var viewModel = CreateModel<DBUploadPageViewModel>();
            viewModel.Init(problemDescription);
            // SynchronizationPage is reused for the database upload and download views, hosting
            // their view models.
            return new SynchronizationPage(viewModel);
        }

        public Page CreateDBDownloadPage(string fileID)
        {
            var viewModel = CreateModel<DBDownloadPageViewModel>();
            viewModel.Init(fileID);
            return new SynchronizationPage(viewModel);
        }
    }
}
