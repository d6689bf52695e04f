/*
 * Holds one author entry from author_json; the inherited GetPropertyValue reads these properties
 * by name.
 */
namespace migrate_common.model.JsonData
{
    public class Author : PropertyValue
    {
        public string author { get; set; }
        public string email { get; set; }
        public string organ { get; set; }
        public string organ_name { get; set; }
        public string organ_id { get; set; }
    }
}
