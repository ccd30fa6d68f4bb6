/*
 * Generic contract for storing and reading one account settings object. It can save the object,
 * load it, load a separate cloned copy, change it through a callback that receives the settings,
 * and clear a cache.
 */
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.Repositories.Base;
using Newtonsoft.Json;
using System;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    public interface IAccountSettingsService<TAccountSettings>
    {
        void Save(TAccountSettings setting);
        TAccountSettings Load();
        TAccountSettings LoadAsClonedObject();
        void Update(Action<TAccountSettings> action);
        void ClearCache();
    }
}
