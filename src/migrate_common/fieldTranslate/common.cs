/*
 * Shared helpers for field translation: collecting regex tokens, reading DataRow columns by name
 * regardless of case, checking whether a value is empty, and adding a prefix to database names.
 */
using Guodao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace migrate_common.FieldTranslate
{
    public class common
    {
        /// <summary>
        /// Returns the distinct trimmed match texts, or an empty list when nothing matches. Order
        /// is not guaranteed because the values pass through a HashSet.
        /// </summary>
        public static List<string> regKeys(string str, Regex reg) {
            var matchs = reg.Matches(str);
            if (matchs != null && matchs.Count > 0) {
                HashSet<string> fieldChars = new HashSet<string>(); 
                foreach(Match m in matchs){ 
                    fieldChars.Add(m.Value.Trim()); 
                }
                return fieldChars.ToList();
            } else return new List<string>();
        }

        public static string getDataRowValue(DataRow dr, string key) {
            foreach (DataColumn c in dr.Table.Columns) {
                // Compares names in lower case and uses the first match. A DBNull value becomes
                // "". Null means no column has that name.
                if (c.ColumnName.ToLower() == key.ToLower())
                {
                    var o = dr[c.ColumnName];
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// null、DBNull和空串都算空
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsNotEmpty(object o)
        {
            // For example, null, DBNull.Value and "" all return false, while "0" returns true.
            return o != null && o != DBNull.Value && o.ToString() != "";
        }

        /// <summary>
        /// 给数据库名称字段加上前缀。
        /// </summary>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public static string addPrefixToDbNameField(string dbname)
        {
            // Null gives "". An empty string splits into one empty segment and returns "HC".
            if (dbname == null)
            {
                return "";
            }
            // Segments are not trimmed, so "a; b" yields "HCA; HC B", because the leading space
            // makes the HC check fail.
            var dbs = dbname.Split(new char[] { ';' }).ToList();
            var mappedDbs = dbs.Map(s =>
            {
                s = s.ToUpper();
                if (!s.StartsWith("HC"))
                {
                    return "HC" + s;
                }
                else
                {
                    return s;
                }
            });

            // "a;hcB" becomes "HCA; HCB": each segment is upper-cased and prefixed if needed, then
            // joined with a semicolon and a space.
            return mappedDbs.Join("; ");
        }
    }
}
