// Stand-in for Simple.OData.Client's IODataClient, IBoundClient<T> and IUnboundClient<T>: the fluent calls the app makes.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Simple.OData.Client
{
    public interface IODataClient
    {
        IBoundClient<IDictionary<string, object>> For(string collectionName);
        IBoundClient<T> For<T>(string collectionName = null) where T : class;
        IUnboundClient<T> Unbound<T>() where T : class;
    }

    public interface IBoundClient<T> where T : class
    {
        IBoundClient<T> Filter(ODataExpression expression);
        IBoundClient<T> Filter(Expression<Func<T, bool>> expression);
        IBoundClient<T> Skip(long count);
        IBoundClient<T> Top(long count);
        IBoundClient<T> Select(params string[] columns);
        IBoundClient<T> OrderByDescending(params string[] columns);
        IBoundClient<T> Count();
        IBoundClient<T> Key(params object[] entryKey);
        IBoundClient<T> Set(object value);
        Task<IEnumerable<T>> FindEntriesAsync(CancellationToken cancellationToken);
        Task<T> FindEntryAsync(CancellationToken cancellationToken);
        Task<U> FindScalarAsync<U>(CancellationToken cancellationToken);
        Task<T> InsertEntryAsync(CancellationToken cancellationToken);
        Task<T> UpdateEntryAsync(CancellationToken cancellationToken);
        Task DeleteEntryAsync(CancellationToken cancellationToken);
    }

    public interface IUnboundClient<T> where T : class
    {
        IUnboundClient<T> Function(string functionName);
        IUnboundClient<T> Set(IDictionary<string, object> value);
        Task<T> ExecuteAsSingleAsync();
        Task<T> ExecuteAsSingleAsync(CancellationToken cancellationToken);
    }
}
