/*
 * Loads the account settings row from the OData entity set "AccountSettings" with the injected
 * client, writes the raw entries to the trace log, then converts them to an AccountSetting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.APIEntities;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using Newtonsoft.Json;
using Simple.OData.Client;

namespace CommonAppBaseNetStandard.ApiProxies
{
   /// <summary>
   /// the account settings of the API key's user (entity set AccountSettings, one row)
   /// </summary>
   public class AccountSettingApiCollectionProxy : IAccountSettingApiCollectionProxy<AccountSetting>
   {
      private readonly IODataClient _client;
      private readonly ILogger _logger;

      public AccountSettingApiCollectionProxy(ILMTODataClient client, ILogger logger)
      {
         _client = client;
         _logger = logger;
      }

      public async Task<AccountSetting> LoadAsync(CancellationToken cancellationToken)
      {
         var entities = await _client.For("AccountSettings")
                                     .FindEntriesAsync(cancellationToken);

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.LoadAsync: {entities.ToJson()}");

         // Serializing the untyped OData entries and deserializing them as a list maps their
         // values onto AccountSetting by property name; FirstOrDefault returns null when the set
         // comes back empty.
         return JsonConvert.DeserializeObject<List<AccountSetting>>(JsonConvert.SerializeObject(entities)).FirstOrDefault();
      }
   }
}
