// Stand-in for the Plugin.ShareFile package: CrossShareFile.Current.ShareLocalFile as 002's FileSharingService calls
// it. Instead of the phone's share sheet, the file is copied into the outbox folder and its path printed.
using System;
using System.IO;

namespace Plugin.ShareFile
{
    public static class CrossShareFile
    {
        public static ShareFileImplementation Current { get; } = new ShareFileImplementation();
    }

    public class ShareFileImplementation
    {
        public void ShareLocalFile(string localFilePath, string title = null)
        {
            var target = Path.Combine(Outbox.Folder, Path.GetFileName(localFilePath));
            File.Copy(localFilePath, target, true);
            Console.Out.WriteLine("[Share] " + title + " -> " + target);
        }
    }
}
