/*
 * Wraps one deserialized JSON value and reads fields out of it by name. getPropertyValue scans the
 * wrapped object's public properties by exact name. getValue knows three column names, casts the
 * wrapped object to the list or object that column holds, and reads element n. Unknown names and
 * indexes at or past the end give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace migrate_common.model.JsonData
{
    public class JsonDataClass
    {

        private object jsonData = null;

        public bool isArray { get; set; }

        public JsonDataClass(object json)
        {
            this.jsonData = json;

        }

        public object getPropertyValue(string name)
        {
            if (jsonData == null)
                return null;

            foreach (var field in jsonData.GetType().GetProperties())
            {
                if (field.Name == name)
                {
                    return field.GetValue(jsonData, null);
                }
            }
            return null;
        }

        /// <summary>
        /// The cast must match parentName, or it throws: author_json needs a List&lt;Author&gt;,
        /// db_json a List&lt;DbCategory&gt;, and dissertation_json a Dissertation. For
        /// dissertation_json, subName picks the list through getMember and lastName picks the
        /// School property.
        /// </summary>
        public object getValue(int n, string parentName, string subName, int lastPos = -1, string lastName = "")
        {
            object v = null;
            switch(parentName)
            {
                case "author_json":
                    {
                        List<Author> array = (List<Author>)jsonData;
                        if (n < array.Count)
                        {
                            v = array[n].GetPropertyValue(subName);
                        }
                    }
                    break;
                case "db_json":
                    {
                        List<DbCategory> array = (List<DbCategory>)jsonData;
                        if (n < array.Count)
                        {
                            v = array[n].GetPropertyValue(subName);
                        }
                    }
                    break;
                case "dissertation_json":
                    {
                        var dissertation = (Dissertation)jsonData;
                        var schools = dissertation.getMember(subName);
                        if(schools != null)
                        {
                            // With the default lastPos of -1 the first test is Count >= -2 and
                            // passes; lastPos 3 needs at least two schools. n must then lie in
                            // 0..Count-1.
                            if (schools.Count >= (lastPos - 1) && n >= 0 && n < schools.Count)
                            {
                                var school = (School)schools[n];
                                v = school.GetPropertyValue(lastName);
                            }
                        }
                    }
                    break;
            }

            return v;
        }

    }
}
