/*
 * Target for evaluation_json; integer properties default to 0 when the JSON leaves them out.
 */
namespace migrate_common.model.JsonData
{
    public class Evaluation
    {
        public int encrypted { get; set; }
        public int mirror_quality { get; set; }
        public int need_repair { get; set; }
        public int is_img { get; set; }
        public int pages { get; set; }
        public int words { get; set; }
    }
}
