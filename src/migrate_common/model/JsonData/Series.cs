/*
 * Target for series_json; MigrateWhole copies each of these eight strings into a same-named
 * property of its own.
 */
namespace migrate_common.model.JsonData
{
    public class Series
    {
        public string series_name { get; set; }
        public string series_id { get; set; }
        public string special_no { get; set; }
        public string vol { get; set; }
        public string issue { get; set; }
        public string sponsor { get; set; }
        public string meeting_name { get; set; }
        public string meeting_id { get; set; }
    }
}
