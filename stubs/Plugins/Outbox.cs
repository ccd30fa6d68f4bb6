// Part of the Plugin.Messaging and Plugin.ShareFile stand-ins: the outbox folder into which they put what a phone
// would hand to its mail or share app. It is the "outbox" folder under the data folder (the PCLStorage stand-in's
// LocalStorage).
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
                var folder = Path.Combine(PCLStorage.FileSystem.Current.LocalStorage.Path, "outbox");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
