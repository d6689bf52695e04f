/*
 * Target for source_json. file_size is an int, so a JSON number outside Int32 range makes
 * deserialization throw. processSourceJson swallows that exception, leaving every source field
 * unchanged.
 */
namespace migrate_common.model.JsonData
{
    public class Source
    {
        public string source { get; set; }
        public string source_md5 { get; set; }
        public string ref_page { get; set; }
        public string ref_domain { get; set; }
        public string organization { get; set; }
        public string file_name { get; set; }
        public int file_size { get; set; }
        public string page { get; set; }
        public string file_type { get; set; }
        public string local_path { get; set; }
        public string file_md5 { get; set; }
        public string remote_path { get; set; }
        public string urlforpublish { get; set; }
        public string file_origin_name { get; set; }
    }
}
