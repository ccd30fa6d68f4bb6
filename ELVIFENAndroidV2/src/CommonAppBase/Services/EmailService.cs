/*
 * Builds an email with an optional attachment and hands it to an injected email task, reporting
 * whether the device could send email at all.
 */
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;
using Plugin.Messaging;

namespace CommonAppBase.Services
{
    public class EmailService : IEmailService
    {
        /// <summary>
        /// Injected rather than taken from CrossMessaging, so a substitute task can be supplied.
        /// </summary>
        private readonly IEmailTask _emailTask;

        public EmailService(IEmailTask emailTask)
        {
            _emailTask = emailTask;
        }

        public bool SendEmail(string recipient, string subject, string body, string attachmentPath, string attachmentFileType)
        {
            var task = _emailTask;
            if (task.CanSendEmail)
            {
                var builder = new EmailMessageBuilder();
                builder.To(recipient)
                    .Subject(subject)
                    .Body(body);
                // The attachment is added only when attachmentPath is not IsNothing, so one method
                // serves mail both with and without a file.
                if (!attachmentPath.IsNothing())
                {
                    builder.WithAttachment(attachmentPath, attachmentFileType);
                }
                var email = builder.Build();
                task.SendEmail(email);
                // True means the message was passed to the email task, not that it was delivered.
                // False means CanSendEmail was false and nothing was built.
                return true;
            }

            return false;
        }
    }
}
