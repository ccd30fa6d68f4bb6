/*
 * Entity service for soft-deleteable types. Its ShowHiddenEntites property is a separate member
 * from the inherited ShowHiddenEntities, so implementers provide both.
 */
using CommonAppBaseNetStandard.DataLayer;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface ISoftDeleteableEntityService<TDataObject> : IEntityService<TDataObject>
        where TDataObject : IDataObject
    {
        bool ShowHiddenEntites { get; set; }
    }
}
