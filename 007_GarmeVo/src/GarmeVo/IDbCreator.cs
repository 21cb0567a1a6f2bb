/*
 * Contracts to check for or create a named database, or to create a database file from a path and
 * password. Each reports failure through an out exception.
 */
namespace GarmeVo
{
    public interface IDbCreator
    {
        bool DatabaseExists(string dbName, out Exception? exOut);
        bool CreateDatabase(string dbName, out Exception? exOut);
    }

    public interface IDbFileCreator
    {
        bool CreateDataBaseFile(string filePath, string pass, out Exception? exOut);
    }
}
