/*
 * Wraps a user for a row in the user list, taking its visibility from the owning page and raising
 * a change notification whenever Selected is set.
 */
using CommonAppBaseNetStandard.DataObjects;

namespace CommonAppBaseNetStandard.ViewModels.EntityLists
{
    public class UserListItem : ViewModelBase
    {
        private readonly UserListPageViewModel _parent;
        private bool _selected;

        public UserListItem(UserListPageViewModel parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// The setter is empty, so visibility always follows the parent page.
        /// </summary>
        public override bool ViewIsVisible { get { return _parent.ViewIsVisible; } set {} }
        public User Item { get; set; }
        public string Name => Item.FullName;

        public bool Selected { get { return _selected; } set { _selected = value;
                OnPropertyChanged(nameof(Selected)); } }
    }
}
