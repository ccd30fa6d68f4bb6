/*
 * Async access to one server entity set: paged loading of entities or only their IDs, add, update,
 * delete, loading one by ID, counting, and fetching the entity at a given position in a descending
 * order. Every method takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace CommonAppBaseNetStandard.Synchronization
{
    /// <summary>
    /// access to one of the server's entity sets
    /// </summary>
    public interface IApiCollectionProxy<TDataEntityType>
    {
        /// <summary>
        /// Filters are expression trees rather than delegates, so an implementation can translate
        /// them into a server query.
        /// </summary>
        Task<Tuple<IEnumerable<TDataEntityType>, int?>> LoadAllAsync(Expression<Func<TDataEntityType, bool>> filterPredicate, CancellationToken cancellationToken, int skipToken = 0);
        Task<Tuple<IEnumerable<int>, int?>> LoadIdsAsync(Expression<Func<TDataEntityType, bool>> filterPredicate, CancellationToken cancellationToken, int skipToken);
        Task<TDataEntityType> AddAsync(TDataEntityType entity, CancellationToken cancellationToken);
        Task<TDataEntityType> UpdateAsync(TDataEntityType entity, CancellationToken cancellationToken);
        Task DeleteAsync(TDataEntityType entity, CancellationToken cancellationToken);
        Task<TDataEntityType> LoadAsync(int id, CancellationToken cancellationToken);
        Task<int> Count(Expression<Func<TDataEntityType, bool>> filterPredicate, CancellationToken cancellationToken);
        /// <summary>
        /// Picks the nthEntity-th match after sorting descending by the named columns.
        /// </summary>
        Task<TDataEntityType> LoadNthEntityOrderByDescending(int nthEntity, Expression<Func<TDataEntityType, bool>> filterPredicate, string[] orderColumns, CancellationToken cancellationToken);
    }
}
