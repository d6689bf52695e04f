/*
 * One db_json entry: a database name with its category.
 */
namespace migrate_common.model.JsonData
{
    public class DbCategory : PropertyValue
    {
        public string db_name { get; set; }
        public string category { get; set; }
    }
}
