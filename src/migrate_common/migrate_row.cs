/*
 * Copies a DataRow into typed string properties for the shared document columns. The constructor
 * matches column names to property names ignoring case, skips id and empty values, and assigns the
 * rest by reflection. getValue then reads a property back by its exact, case-sensitive name.
 * Columns without a matching property are ignored, and properties without a matching column stay
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Guodao;

namespace migrate_common.model
{
    using common = migrate_common.FieldTranslate.common;

    public class MigrateRow
    {
        public int id { get; set; }
        public string gui { get; set; }
        public string doc_type { get; set; }
        public string title { get; set; }
        public string title_cn { get; set; }
        public string author_json { get; set; }
        public string subject { get; set; }
        public string machine_subject { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public string lang { get; set; }
        public string db_json { get; set; }
        public string publish_json { get; set; }
        public string series_json { get; set; }
        public string source_json { get; set; }
        public string evaluation_json { get; set; }
        public string fulltext_json { get; set; }
        public string dissertation_json { get; set; }
        public string process_json { get; set; }
        public string elog_json { get; set; }

        public MigrateRow(DataRow r)
        {
            //获取交集字段，取得dataRow和model这两者相交的数据字段（只有这些字段是所关注的字段）

            HashSet<string> fieldSets = new HashSet<string>();
            // The row must belong to a table, since the column names are taken from r.Table.
            foreach (DataColumn col in r.Table.Columns)
            {
                fieldSets.Add(col.ColumnName.ToLower());
            }
            System.Reflection.PropertyInfo[] ps = this.GetType().GetProperties();
            List<string> modelProperties = ps.Map(p => p.Name.ToLower()).ToUniqStringList(true);
            var intersectFields = fieldSets.Intersect(modelProperties).ToList();
            // id is never copied, so it stays 0 after construction.
            intersectFields.Remove("id");
            intersectFields.ForEach(f =>
            {
                var val = r[f];
                // Values that common.IsNotEmpty rejects leave the property null.
                if (common.IsNotEmpty(val))
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (ps[i].Name.ToLower() == f.ToLower())
                        {
                            // SetValue needs a value assignable to string, so a column of another
                            // type whose name matches one of these properties throws an
                            // ArgumentException.
                            ps[i].SetValue(this, val, null);
                            break;
                        }
                    }
                }
            });
        }


        /// <summary>
        /// 获取相应的数据，减少大量的模式匹配
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public object getValue(string fieldName)
        {
            System.Reflection.PropertyInfo[] ps = this.GetType().GetProperties();
            foreach (var p in ps)
            {
                // Unlike the constructor, this match is case-sensitive, so getValue("Title")
                // returns null.
                if (p.Name == fieldName)
                {
                    return p.GetValue(this, null);
                }
            }
            return null;
        }
    }
}
