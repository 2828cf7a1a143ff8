/*
 * Names the database back ends that the library's methods choose between.
 */
namespace MyDatabaseLibrary
{
    public enum DatabaseProvider
    {
        MicrosoftJet = 1,
        MicrosoftSQL,
        MySQL,
        Oracle,
    }
}
