/*
 * Database contract for dropping tables, recreating them, initializing the schema when needed, and
 * reporting the file path.
 */
namespace CommonAppBaseNetStandard.DataLayer
{
    public interface ILMTDB
    {                    
        void DropAndRecreateAllTables();

        void DropAllTables();

        void InitDBSchemaIfNecessary();

        string DataBasePath { get; }
    }
}
