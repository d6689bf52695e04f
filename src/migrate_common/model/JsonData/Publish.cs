/*
 * Target for publish_json; year and month are ints, so absent values come back as 0 while strings
 * stay null.
 */
namespace migrate_common.model.JsonData
{
    public class Publish:PropertyValue
    {
        public string publisher_name { get; set; }
        public string publisher_id { get; set; }
        public string publish_time { get; set; }
        public int year { get; set; }
        public int month { get; set; }
        public string identifier { get; set; }
    }
}
