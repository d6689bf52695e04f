/*
 * Turns one DataRow into a MapField per requested name, holding that column's value and null as
 * the second argument.
 */
using Guodao;
using migrate_common.model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace migrate_common.FieldTranslate
{
    public class Transform
    {
        public static List<MapField> create(DataRow dr, List<string> fields)
        {
            return fields.Map((f)=> new MapField(f, null, dr.GetColumnValue(f))).ToList();
        }
    }
}
