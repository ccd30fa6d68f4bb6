/*
 * Reports free disk space in megabytes and warns when system resources run low.
 */
using System;

namespace CommonAppBaseNetStandard.PlatformServices
{
    public interface ISystemResourcesAssertionService
    {
        Int64 DiskSpaceFreeMB { get; }    

        void WarnOnLowSystemResouces();        
    }
}
