// Stand-in for Acr.UserDialogs' static UserDialogs class: Init (on Android it takes the Activity; here any object,
// which is not used since dialogs go to the console) and Instance, the ConsoleUserDialogs Init creates.
namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }

        public static void Init(object activity)
        {
            Instance = new ConsoleUserDialogs();
        }
    }
}
