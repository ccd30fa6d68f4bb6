/*
 * Provides the shared OData access used by each per-table proxy: a subclass supplies a collection
 * name and a mapping from the local data object to an API entity, and this base issues the
 * requests. Filtered queries go to the named collection with a filter built from a LINQ predicate.
 * Writes first map the entity and then insert, update or delete it by ID. Paged loads return a
 * skip token with each page; the caller passes it back to fetch the next page and stops when it is
 * null. Payloads are logged at trace level through the injected logger.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.Synchronization;
using Newtonsoft.Json;
using Simple.OData.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.ApiProxies
{
   public abstract class ApiCollectionProxyBase<TDataEntityType, TApiEntityType> : IApiCollectionProxy<TDataEntityType>
      where TDataEntityType : class, IDataObject
      where TApiEntityType : IApiCollectionEntity
   {
      private readonly IODataClient _client;
      private readonly ILogger _logger;
      /// <summary>
      /// This is the page size the server is expected to use. Skip-token logic compares page
      /// lengths against it, so if the server returns smaller full pages, paging stops after the
      /// first page.
      /// </summary>
      private readonly int _maxPageSize;

      /// <summary>
      /// This collection name is used only by the filtered queries; the write and single-entity
      /// calls do not use it.
      /// </summary>
      protected abstract string TableName { get; }

      /// <summary>
      /// Builds the request body for insert, update and delete, so only the properties it copies
      /// reach the service.
      /// </summary>
      protected abstract TApiEntityType MapToApiCompatibleEntity(TDataEntityType entity);

      public ApiCollectionProxyBase(ILMTODataClient client, ILogger logger, int maxPageSize = 1000)
      {
         _client = client;
         _logger = logger;
         _maxPageSize = maxPageSize;
      }

      /// <summary>
      /// Fetches one page of filtered entities starting at skipToken. It returns them together with
      /// the token for the next page, or null when this was the last page.
      /// </summary>
      public async Task<Tuple<IEnumerable<TDataEntityType>, int?>> LoadAllAsync(Expression<Func<TDataEntityType, bool>> filterPredicate, CancellationToken cancellationToken,
                                                                                int skipToken = 0)
      {
         var entities = await _client.For(TableName)
                                     .Filter(new ODataExpression(filterPredicate))
                                     .Skip(skipToken)
                                     .FindEntriesAsync(cancellationToken);

         // The untyped result rows are turned into TDataEntityType by serializing them to JSON and
         // reading them back, so fields are matched by property name.
         var loadedEntities = JsonConvert.DeserializeObject<List<TDataEntityType>>(JsonConvert.SerializeObject(entities));

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.LoadAllAsync: {entities.ToJson()}");

         // With a page size of 1000 and skipToken 0: 1000 rows give next token 1000; 400 rows give
         // null; 1200 rows give 1200, because Math.Max skips past everything received.
         int? resultSkipToken = loadedEntities.Count < _maxPageSize ? (int?)null : skipToken + Math.Max(_maxPageSize, entities.Count());

         return new Tuple<IEnumerable<TDataEntityType>, int?>(loadedEntities, resultSkipToken);
      }

      /// <summary>
      /// Uses the same paging as LoadAllAsync but requests only the ID column and converts each ID
      /// with Convert.ToInt32.
      /// </summary>
      public async Task<Tuple<IEnumerable<int>, int?>> LoadIdsAsync(Expression<Func<TDataEntityType, bool>> filterPredicate,
                                                                    CancellationToken cancellationToken,
                                                                    int skipToken)
      {
         List<int> ids = (await _client.For(TableName)
                                       .Filter(new ODataExpression(filterPredicate))
                                       .Skip(skipToken)
                                       .Select("ID")
                                       .FindEntriesAsync(cancellationToken)).Select(r => Convert.ToInt32(r["ID"]))
                                                                            .ToList();

         // Paging continues only on a page of exactly _maxPageSize IDs: skipToken 2000 with 1000
         // IDs gives 3000, while 999 or 1001 IDs end paging with null.
         int? resultSkipToken = ids.Count != _maxPageSize ? null : (int?)skipToken + _maxPageSize;

         return new Tuple<IEnumerable<int>, int?>(ids, resultSkipToken);
      }

      /// <summary>
      /// Maps the entity, inserts it, and returns the entity the client reads back from the insert.
      /// </summary>
      public async Task<TDataEntityType> AddAsync(TDataEntityType entity, CancellationToken cancellationToken)
      {
         TApiEntityType apiCompatibleEntity = MapToApiCompatibleEntity(entity);

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.AddAsync: {apiCompatibleEntity.ToJson()}");

         // This targets the collection through the typed overload with no name, not through
         // TableName.
         return await _client.For<TDataEntityType>(null)
                             .Set(apiCompatibleEntity)
                             .InsertEntryAsync(cancellationToken);
      }

      public async Task<TDataEntityType> UpdateAsync(TDataEntityType entity, CancellationToken cancellationToken)
      {
         TApiEntityType apiCompatibleEntity = MapToApiCompatibleEntity(entity);

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.UpdateAsync: {apiCompatibleEntity.ToJson()}");

         // The key comes from the data object's ID, while the body comes from the mapped entity.
         return await _client.For<TDataEntityType>(null)
                             .Key(entity.ID)
                             .Set(apiCompatibleEntity)
                             .UpdateEntryAsync(cancellationToken);
      }

      /// <summary>
      /// Deletes by the entity's ID. The mapped entity is still built, logged and passed to Set.
      /// </summary>
      public async Task DeleteAsync(TDataEntityType entity, CancellationToken cancellationToken)
      {
         TApiEntityType apiCompatibleEntity = MapToApiCompatibleEntity(entity);

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.DeleteAsync: {apiCompatibleEntity.ToJson()}");

         await _client.For<TDataEntityType>(null)
                      .Key(entity.ID)
                      .Set(apiCompatibleEntity)
                      .DeleteEntryAsync(cancellationToken);
      }

      /// <summary>
      /// Reads one entity by key straight into TDataEntityType, without the JSON round trip that
      /// the filtered queries use.
      /// </summary>
      public async Task<TDataEntityType> LoadAsync(int id, CancellationToken cancellationToken)
      {
         TDataEntityType entity = await _client.For<TDataEntityType>(null)
                                               .Key(id)
                                               .FindEntryAsync(cancellationToken);

         _logger.Trace(() => $"AccountSettingApiCollectionProxy.LoadAsync: {entity.ToJson()}");

         return entity;
      }

      /// <summary>
      /// Returns the server-side count of rows matching the predicate without loading them.
      /// </summary>
      public async Task<int> Count(Expression<Func<TDataEntityType, bool>> filterPredicate, CancellationToken cancellationToken)
      {
         return await _client.For(TableName)
                             .Filter(new ODataExpression(filterPredicate))
                             .Count()
                             .FindScalarAsync<int>(cancellationToken);
      }

      /// <summary>
      /// Returns the entry at zero-based position nthEntity after sorting matches descending by
      /// orderColumns, or null when there is none. For example, nthEntity 0 gives the highest entry
      /// and 1 the second highest.
      /// </summary>
      public async Task<TDataEntityType> LoadNthEntityOrderByDescending(int nthEntity,
                                                                        Expression<Func<TDataEntityType, bool>> filterPredicate,
                                                                        string[] orderColumns,
                                                                        CancellationToken cancellationToken)
      {
         var entities = await _client.For(TableName)
                                     .Filter(new ODataExpression(filterPredicate))
                                     .OrderByDescending(orderColumns)
                                     .Skip(nthEntity)
                                     .Top(1)
                                     .FindEntriesAsync(cancellationToken);

         // An empty result means fewer than nthEntity + 1 rows matched, and it yields null rather
         // than a deserialized empty list.
         if (entities.Any())
         {
            var loadedEntities = JsonConvert.DeserializeObject<List<TDataEntityType>>(JsonConvert.SerializeObject(entities));

            _logger.Trace(() => $"AccountSettingApiCollectionProxy.LoadNthEntityOrderByDescending: {entities.ToJson()}");

            return loadedEntities.FirstOrDefault();
         }
         else
            return null;
      }
   }
}
