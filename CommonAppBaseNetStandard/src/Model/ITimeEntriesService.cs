/*
 * Minimal contract that accepts one ITimeEntry to add.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Repositories.Base;

namespace CommonAppBaseNetStandard.Model
{
    public interface ITimeEntriesService
    {
        void Add(ITimeEntry timeEntry);                        
    }
}
