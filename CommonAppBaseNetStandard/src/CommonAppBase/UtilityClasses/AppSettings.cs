using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;

namespace CommonAppBase.UtilityClasses
{
    public static class AppSettings
    {
        /// <summary>
        /// the ID of the logged in user
        /// </summary>
        public static int UserId => DependencyInjectorBase.CreateInstance<IAccountSettingsService<AccountSetting>>().Load().UserID;
    }
}
