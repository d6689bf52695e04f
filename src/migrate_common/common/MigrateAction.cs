/*
 * Declares five named action values; no behavior is attached to them here.
 */
namespace migrate_common
{
    public enum MigrateAction
    {
        Transfer,
        CopyMirror,
        CreateFullTextTable,
        InitCloudParentTable,
        Login
    }
}
