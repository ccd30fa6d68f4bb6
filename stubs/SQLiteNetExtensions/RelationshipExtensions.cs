// Stand-in for the SQLiteNetExtensions package's extension methods (namespace SQLiteNetExtensions.Extensions) as
// 001's AbstractSqLiteRepository calls them, over sqlite-net: GetWithChildren, GetAllWithChildren and
// DeleteAll(IEnumerable). "Children" are the [ManyToOne] navigation properties, loaded by the ID in their
// [ForeignKey] property; recursive loads the children's children too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    public static class RelationshipExtensions
    {
        public static T GetWithChildren<T>(this SQLiteConnection conn, object pk, bool recursive = false) where T : new()
        {
            var element = conn.Get<T>(pk);
            GetChildren(conn, element, recursive, new Dictionary<Tuple<Type, object>, object>());
            return element;
        }

        public static List<T> GetAllWithChildren<T>(this SQLiteConnection conn, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            var query = conn.Table<T>();
            if (filter != null)
            {
                query = query.Where(filter);
            }
            var elements = query.ToList();
            var loaded = new Dictionary<Tuple<Type, object>, object>();
            foreach (var element in elements)
            {
                GetChildren(conn, element, recursive, loaded);
            }
            return elements;
        }

        // Deletes each object from its table. recursive would cascade to children marked for cascade deletion; no
        // relationship here is, so it deletes only the objects given.
        public static void DeleteAll(this SQLiteConnection conn, IEnumerable objects, bool recursive = false)
        {
            foreach (var element in objects.Cast<object>().ToList())
            {
                conn.Delete(element);
            }
        }

        // Fills the [ManyToOne] properties of element. loaded holds the rows read so far by (type, ID), so that one
        // row is read once and a cycle of references ends.
        private static void GetChildren(SQLiteConnection conn, object element, bool recursive, Dictionary<Tuple<Type, object>, object> loaded)
        {
            var properties = element.GetType().GetRuntimeProperties().ToList();
            foreach (var navigation in properties)
            {
                var manyToOne = navigation.GetCustomAttribute<ManyToOneAttribute>();
                if (manyToOne == null)
                {
                    continue;
                }
                var foreignKey = properties.First(p => manyToOne.ForeignKey != null
                    ? p.Name == manyToOne.ForeignKey
                    : p.GetCustomAttribute<ForeignKeyAttribute>()?.ForeignType == navigation.PropertyType);
                var id = foreignKey.GetValue(element);
                object child = null;
                if (id != null)
                {
                    var key = Tuple.Create(navigation.PropertyType, id);
                    if (!loaded.TryGetValue(key, out child))
                    {
                        child = conn.Find(id, conn.GetMapping(navigation.PropertyType));
                        loaded[key] = child;
                        if (child != null && recursive)
                        {
                            GetChildren(conn, child, true, loaded);
                        }
                    }
                }
                navigation.SetValue(element, child);
            }
        }
    }
}
