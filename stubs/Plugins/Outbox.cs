// Part of the Plugin.Messaging and Plugin.ShareFile stand-ins: the outbox folder into which they put what a phone
// would hand to its mail or share app. It is the "outbox" folder under the data folder (EVROTRO_DATA_PATH, else
// .evrotro in the user's home).
using System;
using System.IO;

namespace Plugin
{
    internal static class Outbox
    {
        public static string Folder
        {
            get
            {
                var dataPath = Environment.GetEnvironmentVariable("EVROTRO_DATA_PATH");
                if (string.IsNullOrEmpty(dataPath))
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".evrotro");
                }
                var folder = Path.Combine(dataPath, "outbox");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
