/*
 * Target for dissertation_json: degree details plus a school array, which Json.NET fills as a
 * public field.
 */
using System.Collections.Generic;
using System.Linq;
using Guodao;

namespace migrate_common.model.JsonData
{
    public class Dissertation
    {
        public string xk_cn { get; set; }
        public string xk_en { get; set; }
        public string degree { get; set; }
        public string tutor { get; set; }
        public string major { get; set; }

        //子节点 School 重复
        public List<School> school = new List<School>();

        /// <summary>
        /// school is a field, so property-scanning helpers miss it; getMember returns it as objects
        /// for "school" and null for any other name.
        /// </summary>
        public List<object> getMember(string name)
        {
            if(name == "school")
            {
                return school.Map((s) => (object)s).ToList();
            }

            return null;
        }
    }
}
