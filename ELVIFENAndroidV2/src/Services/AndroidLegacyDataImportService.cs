/*
 * Supplies the Android file-system pieces that an abstract legacy-data importer needs: the fixed
 * location of the old data, file existence checks, reading, deletion, and decryption of a
 * preferences file. The base class receives the repositories and services unchanged.
 * ImportPreferences decrypts the file as a stream and passes an XML reader to the base class's
 * reader-based overload, which does the actual import.
 */
using CommonAppBaseNetStandard.BusinessLayer;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.LegacyDataImport;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.UI;
using System.Security.Cryptography;
using System.IO;
using System.Xml;

namespace SharedLibrary.Android.Services
{
    public class AndroidLegacyDataImportService : AbstractLegacyDataImportService
    {
        public AndroidLegacyDataImportService(IClientSpecificParameters clientSpecificParameters,
                                              IRepository<Task> tasksRepository,
                                              IRepository<Project> projectsRepository,
                                              IRepository<CommonAppBaseNetStandard.DataObjects.Client> clientsRepository,
                                              IRepository<TimeEntry> timeEntriesRepository,
                                              IAccountSettingsService<AccountSetting> accountSettingsService,
                                              ILogger loggingService,
                                              IRepository<User> usersRepository,
                                              IAnalyticsService analyticsService)
            : base(clientSpecificParameters, tasksRepository, projectsRepository, clientsRepository, timeEntriesRepository, accountSettingsService, loggingService, usersRepository, analyticsService)
        {
        }

        /// <summary>
        /// Cleanup is best effort. A null name or a missing file does nothing, and any exception
        /// during deletion is swallowed so it cannot interrupt the import.
        /// </summary>
        protected override void DeleteXmlFile(string xmlFileName)
        {
            try
            {
                if (xmlFileName != null)
                {
                    if (File.Exists(xmlFileName))
                    {
                        File.Delete(xmlFileName);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// An absolute path inside the app's private data directory, from which the base importer
        /// locates the old files.
        /// </summary>
        protected override string LegacyDataPath
        {
            get { return "/data/data/ELVIFEN.Zeiterfassung/files/EvroTro"; }
        }

        protected override bool FileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        protected override string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        protected override void ImportPreferences()
        {
            // definition *must* be the same as the one used during encryption in _ExportPreferences()
            var rijndael = Rijndael.Create();
            rijndael.Key = new byte[32]; // AES-256 key
            for (var i = 0; i < 32; i++)
            {
                rijndael.Key[i] = (byte)(i * 1397 % 256);
            }
            rijndael.IV = new byte[16]; // AES needs a 16-byte IV
            for (var i = 0; i < 16; i++)
            {
                rijndael.Key[i] = (byte)(i * 957 % 256);
            }
            // The decryptor is created from the algorithm's key and IV as they stand at this
            // point, so all key and IV setup must come before this call.
            var decryptor = rijndael.CreateDecryptor();

            // Fragment conformance lets the decrypted content contain several top-level elements
            // instead of a single root document. Whitespace and comments are skipped so the
            // importer sees only data nodes.
            var xmlSettings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                IgnoreWhitespace = true,
                IgnoreComments = true
            };
            
            // The streams are chained so that bytes are decrypted only as the XmlReader pulls
            // them. A wrong key or corrupt padding therefore surfaces as an exception during
            // reading, and all three streams are disposed in reverse order.
            using (var inputFileStreamToImport = File.OpenRead(PreferencesXmlFileName))
            using (var cryptoStreamToImport = new CryptoStream(inputFileStreamToImport,
                                                                decryptor, CryptoStreamMode.Read))
            using (var reader = XmlReader.Create(cryptoStreamToImport, xmlSettings))
            {
                // Hands the reader to the base class's XmlReader overload, which reads the
                // preference values from it.
                ImportPreferences(reader);
            }
        }
    }
}
