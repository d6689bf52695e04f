/*
 * One school entry inside dissertation_json; processDissertationJson copies the first three kept
 * entries into numbered MigrateWhole properties.
 */
namespace migrate_common.model.JsonData
{
    public class School : PropertyValue
    {
        public string school_name { get; set; }
        public string school_id { get; set; }
        public string department { get; set; }
        public string country_name { get; set; }
        public string country_code { get; set; }
        public string state_name { get; set; }
        public string state_code { get; set; }
    }
}
