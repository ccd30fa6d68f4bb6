// Stand-in for the Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes packages as
// 001's MSAppCenterAnalyticsService calls them. There is no App Center service to send to: SetUserId, TrackEvent and
// TrackError print what they were given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        internal static string UserId { get; private set; }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }

        internal static void Print(string kind, string text, IDictionary<string, string> properties)
        {
            var props = properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            Console.Out.WriteLine("[AppCenter " + kind + "] user " + UserId + ": " + text + props);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Print("Event", name, properties);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        // App Center asks this callback for attachments when it sends the report of a crashed run; the stand-in sends
        // no crash reports, so it keeps the callback only.
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Print("Error", exception.GetType().FullName + ": " + exception.Message, properties);
        }
    }

    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    // The report of a crashed run that App Center hands to GetErrorAttachments.
    public class ErrorReport
    {
    }

    public class ErrorAttachmentLog
    {
        public string Text { get; private set; }
        public string FileName { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog { Text = text, FileName = fileName };
        }
    }
}
