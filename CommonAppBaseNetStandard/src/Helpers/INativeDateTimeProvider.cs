/*
 * Supplies the current time together with a diagnostic text from the provider.
 */
using System;

namespace CommonAppBaseNetStandard.Helpers
{
    public interface INativeDateTimeProvider
    {
        DateTime Now { get; }
        String DiagnosticInfo { get; }
    }
}
