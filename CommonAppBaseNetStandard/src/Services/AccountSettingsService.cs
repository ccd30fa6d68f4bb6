using System;
using System.Linq;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using Newtonsoft.Json;

namespace CommonAppBaseNetStandard.Services
{
    /// <summary>
    /// The account settings: one object, kept in memory and stored as JSON in the single row
    /// of the AccountSettingsTableRow table. Load() always returns the same cached object.
    /// </summary>
    public class AccountSettingsService : IAccountSettingsService<AccountSetting>
    {
        private readonly IRepository<AccountSettingsTableRow> _repository;
        private readonly object _lock = new object();
        private AccountSetting _cachedSetting;
        private AccountSettingsTableRow _row;

        public AccountSettingsService(IRepository<AccountSettingsTableRow> repository)
        {
            _repository = repository;
        }

        public AccountSetting Load()
        {
            lock (_lock)
            {
                if (_cachedSetting == null)
                {
                    _row = _repository.LoadAll().FirstOrDefault();
                    // With no row, or a row without a settings string, a fresh object starting
                    // today is cached. It is not stored until Save runs.
                    _cachedSetting = _row?.SettingsString == null
                        ? new AccountSetting { FirstDateAppWasStarted = Helpers.DateTimeProvider.Today } // settings that start afresh
                        : JsonConvert.DeserializeObject<AccountSetting>(_row.SettingsString);
                }
                return _cachedSetting;
            }
        }

        public AccountSetting LoadAsClonedObject()
        {
            // The JSON round trip gives a separate copy that callers can change without touching
            // the cached object.
            return JsonConvert.DeserializeObject<AccountSetting>(JsonConvert.SerializeObject(Load()));
        }

        public void Save(AccountSetting setting)
        {
            AccountSettingsTableRow row;
            lock (_lock)
            {
                // Save can run before Load. The existing row is then fetched and reused, and a new
                // row is created only if none exists.
                if (_row == null)
                    _row = _repository.LoadAll().FirstOrDefault() ?? new AccountSettingsTableRow { CreationTime = Helpers.DateTimeProvider.Now };
                _row.SettingsString = JsonConvert.SerializeObject(setting);
                _row.LastChangeTime = Helpers.DateTimeProvider.Now;
                // The saved object becomes the cache, so later Load calls return this same
                // instance.
                _cachedSetting = setting;
                row = _row;
            }
            // writes belong into a transaction (the repository reports those outside one); waiting for one happens
            // outside the lock, since a synchronisation holding the transaction reads the settings meanwhile
            if (_repository.TransactionIsRunning)
                _repository.AddOrUpdate(row);
            else
                _repository.RunInTransaction(async () => _repository.AddOrUpdate(row)).GetAwaiter().GetResult();
        }

        public void Update(Action<AccountSetting> action)
        {
            AccountSetting setting;
            lock (_lock)
            {
                // Loading and changing happen under one lock, so two Update calls cannot
                // interleave their changes. Save then takes the lock again.
                setting = Load();
                action(setting);
            }
            Save(setting);
        }

        public void ClearCache()
        {
            lock (_lock)
            {
                // The next Load reads the row from the repository again.
                _cachedSetting = null;
                _row = null;
            }
        }
    }
}
