using SimpleInjector;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// holds the app's container; the app's DependencyInjector fills it
    /// </summary>
    public abstract class DependencyInjectorBase
    {
        protected static Container Container { get; set; }

        protected static DependencyInjectorBase Instance { get; set; }

        public static T CreateInstance<T>() where T : class
        {
            // Container must be set before the first call, or this throws NullReferenceException.
            return Container.GetInstance<T>();
        }
    }
}
