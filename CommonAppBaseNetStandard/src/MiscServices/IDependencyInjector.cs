/*
 * Creates an instance of a requested type; the class constraint limits it to reference types.
 */
namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IDependencyInjector
    {
        TRequestedType CreateInstance<TRequestedType>() where TRequestedType : class; 
    }
}
