/*
 * Resolves a whole text as a single field name, either from a split source row or directly from a
 * DataRow column. A failed lookup yields an empty string and records the name in ErrorMessage.
 */
using migrate_common.model;
using System;
using System.Collections.Generic;
using System.Data;

namespace migrate_common.FieldTranslate
{
    public class Default
    {
        /// <summary>
        /// 整个文字块作为字段名取值，没有找到则返回空串.
        /// </summary>
        /// <param name="fieldString"></param>
        /// <returns></returns>
        public static string process(string fieldString, MigrateWhole whole, List<string> ErrorMessage)
        {
            // A null result means the name was not found; a found value is converted with
            // ToString.
            var val = whole.getValue(fieldString) ;

            if (val != null) return val.ToString() ;
            else
            {
                // Reports only when MigrateWhole has flagged a missing field, then clears the flag
                // so the next lookup starts fresh.
                if (whole.not_found_field != "") 
                {
                    ErrorMessage.Add(fieldString);
                    whole.not_found_field = "";
                }

                return "";
            }
                
        }

        public static string process2(string fieldString, DataRow dr, List<string> ErrorMessage)
        {
            try
            {
                // A missing column makes the indexer throw; the catch records the name and returns
                // "". A DBNull value becomes "".
                return dr[fieldString].ToString();
            }
            catch (Exception) 
            { 
                ErrorMessage.Add(fieldString); 
            }
            return "";
        }
    }
}
