// Stand-in for Acr.UserDialogs' progress/loading dialog (and the handle Alert returns): prints when it is shown or
// hidden and when its title or percentage changes. (A console has no Cancel button to tap, so onCancel is never called.)
namespace Acr.UserDialogs
{
    public class ConsoleProgressDialog : IProgressDialog
    {
        private readonly string _kind;
        private readonly string _cancelText;
        private string _title;
        private int _percentComplete;

        public ConsoleProgressDialog(string kind, string title, string cancelText, bool show)
        {
            _kind = kind;
            _title = title;
            _cancelText = cancelText;
            if (show)
            {
                Show();
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (IsShowing)
                {
                    ConsoleUserDialogs.Write(_kind, _title);
                }
            }
        }

        public int PercentComplete
        {
            get { return _percentComplete; }
            set
            {
                if (_percentComplete == value)
                {
                    return;
                }
                _percentComplete = value;
                if (IsShowing)
                {
                    ConsoleUserDialogs.Write(_kind, _title + " " + _percentComplete + "%");
                }
            }
        }

        public bool IsShowing { get; private set; }

        public void Show()
        {
            IsShowing = true;
            ConsoleUserDialogs.Write(_kind, _title + (_cancelText == null ? "" : " (" + _cancelText + ")"));
        }

        public void Hide()
        {
            if (IsShowing)
            {
                IsShowing = false;
                ConsoleUserDialogs.Write(_kind, "hidden: " + _title);
            }
        }

        public void Dispose()
        {
            Hide();
        }
    }
}
