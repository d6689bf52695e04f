/*
 * Target for process_json, copied property by property into MigrateWhole. The cb, zr and zj
 * prefixes each carry a user, time, status and comment. A missing time stays at DateTime.MinValue.
 */
using System;

namespace migrate_common.model.JsonData
{
    public class Process
    {
        public string cb_user { get; set; }
        public DateTime cb_time { get; set; }
        public int cb_status { get; set; }
        public string cb_comment { get; set; }
        public int dl_status { get; set; }
        public string zr_user { get; set; }
        public DateTime zr_time { get; set; }
        public int zr_status { get; set; }
        public string zr_comment { get; set; }
        public string zj_user { get; set; }
        public DateTime zj_time { get; set; }
        public int zj_status { get; set; }
        public string zj_comment { get; set; }
        public string from_tool { get; set; }
        public string group_code { get; set; }
    }
}
