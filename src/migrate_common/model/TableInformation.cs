/*
 * Holds a table's name and its comment as two settable strings.
 */
namespace migrate_common.model
{
    public class TableInformation
    {
        public string tableName { get; set; }
        public string comment { get; set; }
    }
}
