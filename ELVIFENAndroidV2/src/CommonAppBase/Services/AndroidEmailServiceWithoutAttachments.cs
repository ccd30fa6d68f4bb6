/*
 * Sends a plain email with recipient, subject and body through the Plugin.Messaging email
 * messenger; attachments are not supported.
 */
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;
using Plugin.Messaging;

namespace CommonAppBase.Services
{
    public class AndroidEmailServiceWithoutAttachments : IEmailService
    {
        public AndroidEmailServiceWithoutAttachments()
        {
        }

        /// <summary>
        /// The attachment parameters exist only to satisfy IEmailService and are ignored. The
        /// method returns true once the message is handed to the messenger and false when the
        /// device cannot send email.
        /// </summary>
        public bool SendEmail(string recipient, string subject, string body, string attachmentPath, string attachmentFileType)
        {
            var task = CrossMessaging.Current.EmailMessenger;
            if (task.CanSendEmail)
            {
                var builder = new EmailMessageBuilder();
                builder.To(recipient)
                    .Subject(subject)
                    .Body(body);
                var email = builder.Build();
                task.SendEmail(email);
                return true;
            }

            return false;
        }
    }
}
