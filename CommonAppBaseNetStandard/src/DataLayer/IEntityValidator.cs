using FluentValidation;

namespace CommonAppBaseNetStandard.DataLayer
{
    /// <summary>
    /// the validator of an entity type, applied when entities are written
    /// </summary>
    public interface IEntityValidator<TDataObject> : IValidator<TDataObject>
    {
    }
}
