// Stand-in for the SQLiteNetExtensions package's relationship attributes (namespace SQLiteNetExtensions.Attributes):
// [ForeignKey(typeof(X))] on the column that holds the ID of an X (LMTDB reads its Type argument to declare the
// SQL foreign key), and [ManyToOne] on the navigation property that GetWithChildren/GetAllWithChildren fill from it.
using System;
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        public Type ForeignType { get; }
    }

    // A navigation property is not a column, so sqlite-net must ignore it. foreignKey names the [ForeignKey]
    // property that holds the referenced ID; without it, the one whose ForeignKey type is the navigation property's type.
    [AttributeUsage(AttributeTargets.Property)]
    public class ManyToOneAttribute : IgnoreAttribute
    {
        public ManyToOneAttribute(string foreignKey = null)
        {
            ForeignKey = foreignKey;
        }

        public string ForeignKey { get; }
    }
}
