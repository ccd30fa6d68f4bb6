/*
 * Imports the previous app version's preferences into the account settings, at most once.
 * ImportData checks the imported flag and the file, then runs the platform subclass's
 * parameterless ImportPreferences. That method can pass an XmlReader over the file to the
 * protected overload. On success ImportData sets the flag and deletes the file. Failures are
 * logged and tracked, and while the flag stays unset the next call tries again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.UI;

namespace CommonAppBaseNetStandard.LegacyDataImport
{
    /// <summary>
    /// Takes over the preferences (login data and settings) the previous version of the app left in its data folder,
    /// once: afterwards the file is deleted and the account settings say the legacy data has been imported.
    /// The platform reads (and decrypts) the file; this class maps its entries onto the account settings.
    /// </summary>
    public abstract class AbstractLegacyDataImportService : ILegacyDataImportService
    {
        private readonly IAccountSettingsService<AccountSetting> _accountSettingsService;
        private readonly ILogger _logger;
        private readonly IAnalyticsService _analyticsService;

        protected AbstractLegacyDataImportService(IClientSpecificParameters clientSpecificParameters,
                                                  IRepository<DataObjects.Task> tasksRepository,
                                                  IRepository<Project> projectsRepository,
                                                  IRepository<Client> clientsRepository,
                                                  IRepository<TimeEntry> timeEntriesRepository,
                                                  IAccountSettingsService<AccountSetting> accountSettingsService,
                                                  ILogger logger,
                                                  IRepository<User> usersRepository,
                                                  IAnalyticsService analyticsService)
        {
            _accountSettingsService = accountSettingsService;
            _logger = logger;
            _analyticsService = analyticsService;
        }

        protected abstract void DeleteXmlFile(string xmlFileName);

        protected abstract string LegacyDataPath { get; }

        protected abstract bool FileExists(string fileName);

        protected abstract string ReadFile(string path);

        protected abstract void ImportPreferences();

        protected string PreferencesXmlFileName => Path.Combine(LegacyDataPath, "preferences.xml");

        public bool ImportData()
        {
            // Returns false without doing anything when the import already ran or no file exists,
            // so calling this at every start costs little.
            if (_accountSettingsService.Load().LegacyDataHasBeenImported || !FileExists(PreferencesXmlFileName))
                return false;

            try
            {
                ImportPreferences();
                // The flag is saved before the file is deleted. If deleting throws, the flag still
                // blocks a second import, though the catch returns false.
                _accountSettingsService.Update(s => s.LegacyDataHasBeenImported = true);
                DeleteXmlFile(PreferencesXmlFileName);
                return true;
            }
            catch (Exception e)
            {
                // Any exception from reading, mapping or saving lands here.
                _logger.Error(() => "Legacy data import failed: " + e);
                _analyticsService.TrackError(e);
                return false;
            }
        }

        /// <summary>
        /// reads entries like &lt;string name="UserEmail"&gt;a@b.de&lt;/string&gt; or &lt;boolean name="X" value="true" /&gt;
        /// and sets the account setting of that name
        /// </summary>
        protected void ImportPreferences(XmlReader reader)
        {
            var setting = _accountSettingsService.Load();
            // This moves onto the first node. Each pass of the loop then advances by Read or by
            // ReadElementContentAsString, and both leave the reader past the entry.
            reader.Read();
            while (!reader.EOF)
            {
                // Only elements carrying a name attribute count as entries; every other node is
                // stepped over.
                var name = reader.NodeType == XmlNodeType.Element ? reader.GetAttribute("name") : null;
                if (name == null)
                {
                    reader.Read();
                    continue;
                }

                var value = reader.GetAttribute("value");
                // A value attribute wins; otherwise the element's text is read, which also
                // consumes its end tag. An empty element without value gives null and is skipped
                // below.
                if (value == null && !reader.IsEmptyElement)
                    value = reader.ReadElementContentAsString();
                else
                    reader.Read();

                // Names are matched case-sensitively against AccountSetting properties; unknown or
                // read-only names are ignored.
                var property = typeof(AccountSetting).GetRuntimeProperty(name);
                if (property == null || !property.CanWrite || value == null)
                    continue;

                // Nullable types are unwrapped first because Convert.ChangeType cannot target
                // Nullable<T>. Example: value="3" on an int? property converts to int 3.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Other property types are left unchanged. A value that fails to convert throws,
                // which ends the whole import.
                if (type == typeof(string) || type == typeof(bool) || type == typeof(int) || type == typeof(DateTime))
                    property.SetValue(setting, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            // Written once after the whole file; an exception earlier skips this write.
            _accountSettingsService.Save(setting);
        }
    }
}
