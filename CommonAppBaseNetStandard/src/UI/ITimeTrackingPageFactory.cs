/*
 * Declares one factory method per page of the time-tracking app. View models call it to build the
 * next page and pass that page to INavigation, as DBDownloadPageViewModel does with
 * CreatePageAfterExplicitSynchronization when it replaces the stack. Callbacks given to the add,
 * list and edit-comment methods carry the user's choice back to the calling page. On Android a
 * single ConcreteStandardAppPageFactory singleton serves both this interface and
 * IStandardAppPageFactory.
 */
using System;
using System.Collections.Generic;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Model;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.UI
{
    /// <summary>
    /// Creates the pages of the time-tracking app, each with its view model.
    /// </summary>
    public interface ITimeTrackingPageFactory
    {
        Page CreatePageAfterExplicitSynchronization(bool firstSynchronization);
        Page CreateAddProjectPage(bool popTwiceOnSave, Action<int> newProjectIdAction);
        Page CreateEditProjectPage(int projectID);
        Page CreateAddTaskPage(bool popTwiceOnSave, Action<int> newTaskIdAction);
        Page CreateEditTaskPage(int taskID);
        Page CreateSynchronizationErrorsPage();
        Page CreateAddClientPage(bool popTwiceOnSave, Action<int> onClientSelectedAction);
        Page CreateEditClientPage(int clientID);
        Page CreateSettingsPage();
        Page CreateEditCustomFieldPage(ICustomFieldEntity customFieldEntity, ClientSideCustomFieldDescription description, Action notifyParentOfChanges);
        /// <summary>
        /// EditCommentPageViewModel.Init takes the same pair: it shows currentComment and, on save,
        /// hands the edited text to setCommentAction before popping.
        /// </summary>
        Page CreateEditCommentPage(string currentComment, Action<string> setCommentAction);
        Page CreateProjectListPage(int currentProjectID, Action<int> newProjectIdAction, bool forAdministration, IList<int> forUsers);
        Page CreateTaskListPage(int currentTaskID, Action<int> newTaskIdAction, bool forAdministration, int? forProjectID = null);
        Page CreateClientListPage(int currentClientID, Action<int> newClientIdAction, bool forAdministration = false);
        Page CreateUserListPage(List<int> currentUserIDs, Action<List<IUser>> onConfirmAction, bool forAdministration);
        Page CreateLoginPage(bool autoSkipToSynchronization, bool justCheckCredentials = false);
        Page CreateSynchronizationPage(string login, string password, string subdomain, bool justCheckCredentials = false);
        /// <summary>
        /// AddTimeEntryPageViewModel.Init takes the same arguments. It calls the action with the
        /// day of the first saved entry and with whether any saved entry belongs to a user other
        /// than the account's user.
        /// </summary>
        Page CreateAddTimeEntryPage(DateTime referenceDate, Action<DateTime, bool> onTimeEntryCreatedAction);
        /// <summary>
        /// EditTimeEntryPageViewModel.Init takes the concrete TimeEntry, not ITimeEntry.
        /// </summary>
        Page CreateEditTimeEntryPage(ITimeEntry toEdit);
        Page CreateTimeEntryDetailsPage(int timeEntryID, Guid clientSideID, bool offerCloneAsStopWatch = true);
        Page CreateSupportPage();
        Page CreateInserBreakPage(int timeEntryID);
        /// <summary>
        /// DBUploadPageViewModel.Init takes the same string and uploads it together with the
        /// database.
        /// </summary>
        Page CreateDBUploadPage(string problemDescription);
        /// <summary>
        /// DBDownloadPageViewModel.Init takes the same ID; that ID names both the server file and
        /// the local temporary copy.
        /// </summary>
        Page CreateDBDownloadPage(string fileID);
    }
}
