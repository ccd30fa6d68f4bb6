/*
 * Base view model for entity list pages, plus a small client grouping type. Each subclass supplies
 * an IEntityListBuilder that turns the current search string and selected entity into grouped rows
 * and the row to preselect. RefreshList runs that builder and pushes the loading flag and results
 * to the UI thread. OnPageAppearing drops the builder cache, clears the search and rebuilds in the
 * background. Setting SearchString while the view is visible and deleting an entity also rebuild
 * the list. Subclasses supply the empty-list texts, whether adding is allowed, the add action and
 * how a selected ID becomes SelectedEntity.
 */
using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.EntityServices.Base;
using CommonAppBaseNetStandard.PlatformServices;
using CommonAppBaseNetStandard.SyncManagers;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;
using CommonAppBaseNetStandard.Extensions;
using System.Collections.Generic;
using CommonAppBaseNetStandard.PortableLocalized;
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
    /// <summary>
    /// A list of client rows copied from clients, keeping the letter passed in alongside them.
    /// </summary>
    public class ClientGroup : List<ClientListItem>
    {
        public ClientGroup(IEnumerable<ClientListItem> clients, string firstLetter) : base(clients)
        {
            FirstClientLetter = firstLetter;
        }

        public string FirstClientLetter { get; set; }
    }

    public class ClientListItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }
    

    /// <summary>
    /// TListGroupType is the element of ListItems, TListRowType is the preselected row, and
    /// TEntityType is the entity handled by the entity service.
    /// </summary>
    public abstract class AbstractEntityListPageViewModel<TListGroupType, TListRowType, TEntityType> : RefreshableListPageViewModelBase where TEntityType : IDataObject
    {
        private readonly IBackgroundThreadService _backgroundThreadService;
        private readonly IEntityListBuilder<TListGroupType, TListRowType, TEntityType> _entityListBuilder;
        protected readonly IEntityService<TEntityType> _entityService;
        protected bool ForAdministration;
        /// <summary>
        /// Starts as true, so EmptyListLabelVisible and ListViewIsVisible are both false until the
        /// first RefreshList finishes.
        /// </summary>
        private bool _loadingData = true;
        private string _searchString;
        protected TEntityType SelectedEntity;
        public ExtendedObservableCollection<TListGroupType> ListItems { get; set; } = new ExtendedObservableCollection<TListGroupType>();
        /// <summary>
        /// Expression-bodied, so every read of AddCommand or ToggleSearchCommand builds a new
        /// Command.
        /// </summary>
        public Command AddCommand => new Command(AddEntity);

        public Command ToggleSearchCommand => new Command(ToggleSearch);

        public string SearchFieldPlaceholderText => PortableResources.Suche___;

        public string EmptyListLabelText
        {
            get
            {
                string retVal;
                // With nothing listed and no search, the text depends on AddEntityVisible: either
                // a prompt to add or a note to contact the admin. Otherwise the search string
                // fills NoItemsFoundFormatString.
                if (!ListItems.Any() && SearchString.IsNothing())
                {
                    retVal = AddEntityVisible
                                       ? AddAnEntityString
                                       : NoEntitiesAssignedContactYourAdminString;
                }
                else
                {
                    retVal = string.Format(NoItemsFoundFormatString, SearchString);
                }
                return retVal;
            }
        }
        
        public TListRowType SelectedItem { get; set; }


        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Values for which IsNothing is true are stored as null, so the builder and
                // EmptyListLabelText see one empty state. The setter raises no change notification
                // itself. While the view is hidden, it only stores the value.
                _searchString = value.IsNothing() ? null : value;
                if (ViewIsVisible)
                    RefreshList();
            }
        }

        public bool SearchVisible { get; private set; }
        /// <summary>
        /// The label shows only after loading ends and only while the view is visible, so it does
        /// not flash during the first load.
        /// </summary>
        public bool EmptyListLabelVisible => !ListItems.Any() && !LoadingData && ViewIsVisible;

        public bool LoadingData
        {
            get { return _loadingData; }
            set
            {
                // Guard stops repeated all-property notifications when the value does not change.
                if (value == _loadingData)
                    return;
                _loadingData = value;

                // A null property name tells bindings that every property changed, so the derived
                // visibility properties refresh too.
                OnPropertyChanged(null);
            }
        }

        public bool ListViewIsVisible => !LoadingData && !EmptyListLabelVisible;

        protected AbstractEntityListPageViewModel(IMyUserDialogs userDialogs, IEntityService<TEntityType> entityService, IClientSpecificParameters clientSpecificParameters, INavigation navigation, ITimeTrackingPageFactory pageFactory, IAccountSettingsService<AccountSetting> accountSettingsService, INotificationsService notificationsService, IDomainSyncManager domainSyncManager, IInternetStatusService internetStatusService, IBackgroundThreadService backgroundThreadService, IEntityListBuilder<TListGroupType, TListRowType, TEntityType> entityListBuilder, EntityIDUpdatePublisher entityIDUpdatePublisher) : base(userDialogs, clientSpecificParameters, navigation, pageFactory, notificationsService, domainSyncManager, accountSettingsService, internetStatusService, entityIDUpdatePublisher)
        {
            _entityService = entityService;
            _entityListBuilder = entityListBuilder;
            _backgroundThreadService = backgroundThreadService;
        }

        public void ToggleSearch()
        {
            SearchVisible = !SearchVisible;
            // SearchVisible has a private setter with no notification, so it is raised here.
            OnPropertyChanged("SearchVisible");
        }

        public override void OnPageAppearing(bool previousPageHasBeenPopped)
        {
            // The cache is dropped first so the rebuild below reads fresh data rather than the
            // list from the last visit.
            _entityListBuilder.DiscardCache();
            // If the view is already visible, this assignment also runs RefreshList on the calling
            // thread. The notification is raised by hand because the setter does not raise it.
            SearchString = null;
            OnPropertyChanged("SearchString");

            // The build runs off the UI thread; RefreshList sends its own UI updates back through
            // RunOnUIThread.
            _backgroundThreadService.RunInBackground(() =>
            {
                RefreshList();

            });
            base.OnPageAppearing(previousPageHasBeenPopped);
        }

        public abstract void SetSelectedEntity(int selectedEntityId);

        public virtual void Init(int selectedEntityId, bool forAdministration)
        {
            // The subclass resolves the selected entity before the administration flag is stored,
            // so SetSelectedEntity cannot read the new flag.
            SetSelectedEntity(selectedEntityId);
            ForAdministration = forAdministration;
        }

        public abstract bool AddEntityVisible { get; }

        protected abstract string NoItemsFoundFormatString { get; }
        protected abstract string NoEntitiesAssignedContactYourAdminString { get; }
        protected abstract string AddAnEntityString { get; }


        public abstract void AddEntity();

        public async void Delete(int id)
        {
            try
            {
                // Only FluentValidation's ValidationException is caught and shown as an alert;
                // other exceptions are not handled here.
                _entityService.Delete(id, false);
                UserDialogs.ShowSuccess(PortableResources.The_client_has_been_successfully_deleted_);
                // The cache is discarded before rebuilding so the deleted entity does not come
                // back from cached rows.
                ClearItemCache();
                RefreshList();
            }
            catch (FluentValidation.ValidationException ex)
            {
                UserDialogs.Alert(ex.Message);
            }
        }

        /// <summary>
        /// The builder runs on whatever thread calls this; only the property updates are dispatched
        /// to the UI thread.
        /// </summary>
        protected override async void RefreshList()
        {
            _backgroundThreadService.RunOnUIThread(() =>
            {
                LoadingData = true;

            });
            var result = _entityListBuilder.BuildListItems(SearchString, SelectedEntity);
            _backgroundThreadService.RunOnUIThread(() =>
            {
                // ListItems and SelectedItem are replaced before LoadingData turns false, so the
                // all-property notification it raises already sees the new rows.
                ListItems.ReplaceRange(result.Item1);
                SelectedItem = result.Item2;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(EmptyListLabelText));
                LoadingData = false;
                OnPropertyChanged(nameof(EmptyListLabelVisible));
                OnPropertyChanged(nameof(ListViewIsVisible));
            });

        }

        protected override void ClearItemCache()
        {
            _entityListBuilder.DiscardCache();
        }

        /// <summary>
        /// BuildListItems returns the grouped rows as Item1 and the row to select as Item2.
        /// DiscardCache forces the next build to start over.
        /// </summary>
        protected interface IEntityListBuilder<TListRow, TSelectedItemType, T5>
        {
            Tuple<List<TListRow>, TSelectedItemType> BuildListItems(string searchString, T5 selectedEntity);
            void DiscardCache();
        }

    }
}
