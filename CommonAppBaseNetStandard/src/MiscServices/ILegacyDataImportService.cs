/*
 * Single import operation that reports its outcome as a Boolean.
 */
using System;

namespace CommonAppBaseNetStandard.MiscServices
{
    public interface ILegacyDataImportService
    {
        Boolean ImportData();
    }
}
