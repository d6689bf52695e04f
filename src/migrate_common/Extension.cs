/*
 * Adds DataRow helpers that read columns by name without throwing on absent ones. GetColumns
 * collects the names of the row's table columns, lowercased by default. GetColumnValue uses that
 * list to check that a column exists before indexing into the row.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace migrate_common
{
    public static class Extension
    {
        public static List<string> GetColumns(this System.Data.DataRow dr, bool toLower =true)
        {
            List<string> columns = new List<string>();
            if (dr.Table != null)
            {
                foreach (System.Data.DataColumn col in dr.Table.Columns)
                {
                    if (toLower)
                    {
                        columns.Add(col.ColumnName.ToLower());
                    }
                    else
                    {
                        columns.Add(col.ColumnName);
                    }
                }
            }
            return columns;
        }

        public static object GetColumnValue(this System.Data.DataRow dr, string fieldName)
        {
            List<string> columns = dr.GetColumns(true);
            // Both sides are lowercased, so the check ignores case, and the DataRow indexer also
            // finds columns regardless of case. A missing column gives null instead of an
            // exception, while a DBNull value is returned as it is.
            if (columns.Contains(fieldName.ToLower()))
            {
                return dr[fieldName];
            }
            return null;
        }
    }
}
