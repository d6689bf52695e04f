/*
 * Target for fulltext_json; MigrateWhole copies these four strings into its own properties.
 */
namespace migrate_common.model.JsonData
{
    public class Fulltext
    {
        public string reference { get; set; }
        public string full_content { get; set; }
        public string short_full_content { get; set; }
        public string half_full_content { get; set; }
    }
}
