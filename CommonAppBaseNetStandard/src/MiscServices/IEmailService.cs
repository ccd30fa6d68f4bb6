/*
 * Sends an email with an optional attachment path and file type and returns a bool result.
 */
using System;

namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IEmailService
    {        
        bool SendEmail(string recipient, string subject, String body, string attachmentPath = null, string attachmentFileType = null); 
    }
}
