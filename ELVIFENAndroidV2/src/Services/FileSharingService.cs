/*
 * Shares a file by copying its text into the public Downloads folder under the same file name and
 * then offering that copy to the share plugin. Storage permission is requested first, and without
 * it the method returns without doing anything. The copy step and the sharing step must agree on
 * the folder and file name, because the share call receives only the copy's path.
 */
using CommonAppBaseNetStandard.PlatformServices;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Java.IO;
using System.Threading.Tasks;
using System.IO;
using Android;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.ShareFile;

namespace SharedLibrary.Android.Services
{
    public class FileSharingService : IFileSharingService
    {
        public async Task ShareFile(string filePath, string title)
        {
            //SAVING THE EMAIL ATTACHMENT FILE ON DEVICE AND SHARING USING ANDROID-S OPTION

            var status = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
            // Returns silently when the result has no storage entry or the permission was not
            // granted, so callers get no error.
            if (!status.TryGetValue(Permission.Storage, out var storageStatus) || storageStatus != PermissionStatus.Granted)
                return;

            // The whole source file is read as text into a one-element array, so binary content is
            // not preserved byte for byte.
            string[] data = { System.IO.File.ReadAllText(filePath) };
            WriteDataToFile(data, filePath);
            var extdir = global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDownloads);
            // Points at the same Downloads path that WriteDataToFile just wrote.
            var file = new Java.IO.File(extdir, System.IO.Path.GetFileName(filePath));
            var uri = global::Android.Net.Uri.FromFile(file);
            // ownerOnly is false, so the copy is readable by other apps, including the share
            // target.
            file.SetReadable(true, false);

            CrossShareFile.Current.ShareLocalFile(file.ToString(), title);
        }

        /// <summary>
        /// Workaround: copy the file contents into a new file in the root /Downloads
        /// directory as the massage dialog only 'shares' such files
        /// </summary>
        void WriteDataToFile(string[] data_in, string filePath)
        {
            // append is false, so an existing file of the same name in Downloads is overwritten.
            using (var writer = new StreamWriter(
               System.IO.Path.Combine(global::Android.OS.Environment.GetExternalStoragePublicDirectory
               (global::Android.OS.Environment.DirectoryDownloads).ToString(), System.IO.Path.GetFileName(filePath)), false))
            {
                foreach (var item in data_in)
                {
                    writer.Write(item);
                }
                writer.Close();
            }
        }
    }
}
