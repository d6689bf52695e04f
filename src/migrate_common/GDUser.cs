/*
 * Plain data holder for a user's identity and response fields; in the code here only userId and
 * nickname are read, when a transfer log is created.
 */
namespace migrate_common.model
{
    public class GDUser
    {
        public string userId { get; set; }
        public string shortName { get; set; }
        public string nickname { get; set; }
        public string oid { get; set; }
        public int role { get; set; }
        public string roken { get; set; }
        public string icon { get; set; }
        public bool success { get; set; }
        public string message { get; set; }
    }

}
