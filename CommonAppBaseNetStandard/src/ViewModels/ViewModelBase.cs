using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Base of every view model: property change notification, visibility of the view and protection against double taps.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private bool _actionInProgress;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract bool ViewIsVisible { get; set; }

        /// <summary>
        /// When no name is passed, CallerMemberName supplies the name of the calling property.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs the action unless an action started through this method is still running (a second tap on a button is ignored).
        /// </summary>
        protected async Task ProtectFromDoubleClickAsync(Func<Task> action)
        {
            // A call made while the flag is set returns immediately without running its action.
            // The finally block clears the flag even when the action throws.
            if (_actionInProgress)
                return;

            _actionInProgress = true;
            try
            {
                await action();
            }
            finally
            {
                _actionInProgress = false;
            }
        }
    }
}
