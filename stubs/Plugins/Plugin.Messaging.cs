// Stand-in for the Plugin.Messaging package (Xam.Plugins.Messaging): CrossMessaging.Current.EmailMessenger and
// EmailMessageBuilder as 002's e-mail services call them. The messenger does what the phone's mail app would be
// handed: it writes the message, attachment included, as an .eml file into the outbox folder (System.Net.Mail's
// SmtpClient with a pickup directory) and prints the file's path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static Messaging Current { get; } = new Messaging();
    }

    public class Messaging
    {
        public IEmailTask EmailMessenger { get; } = new EmailMessenger();
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        void SendEmail(EmailMessage email);
    }

    public class EmailMessage
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<Tuple<string, string>> Attachments { get; } = new List<Tuple<string, string>>();
    }

    public class EmailMessageBuilder
    {
        private readonly EmailMessage _email = new EmailMessage();

        public EmailMessageBuilder To(string to)
        {
            _email.To = to;
            return this;
        }

        public EmailMessageBuilder Subject(string subject)
        {
            _email.Subject = subject;
            return this;
        }

        public EmailMessageBuilder Body(string body)
        {
            _email.Body = body;
            return this;
        }

        public EmailMessageBuilder WithAttachment(string filePath, string contentType)
        {
            _email.Attachments.Add(Tuple.Create(filePath, contentType));
            return this;
        }

        public EmailMessage Build()
        {
            return _email;
        }
    }

    public class EmailMessenger : IEmailTask
    {
        // The sender is the phone's mail account; the stand-in device has this local one.
        public const string SenderAddress = "user@localhost";

        public bool CanSendEmail => true;

        public void SendEmail(EmailMessage email)
        {
            var outbox = Outbox.Folder;
            var before = new HashSet<string>(Directory.GetFiles(outbox, "*.eml"));
            using (var message = new MailMessage(SenderAddress, email.To, email.Subject, email.Body))
            using (var smtp = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = outbox })
            {
                message.SubjectEncoding = Encoding.UTF8;
                message.BodyEncoding = Encoding.UTF8;
                foreach (var attachment in email.Attachments)
                {
                    message.Attachments.Add(new Attachment(attachment.Item1, attachment.Item2));
                }
                smtp.Send(message);
            }
            var written = Directory.GetFiles(outbox, "*.eml").FirstOrDefault(f => !before.Contains(f));
            Console.Out.WriteLine("[Email] to " + email.To + ": " + email.Subject + " -> " + written);
        }
    }
}
