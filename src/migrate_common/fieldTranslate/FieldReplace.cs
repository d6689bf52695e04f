/*
 * Substitutes each [name] token with that field's value, so "[a]-[b]" with a=1 and b=2 gives
 * "1-2". Because Replace changes every occurrence, a repeated token is handled once. A token that
 * cannot be resolved stays in the text as written.
 */
using migrate_common.model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace migrate_common.FieldTranslate
{
    public class FieldReplace
    {
        private static Regex regField = new Regex(@"\[[a-z0-9_\-]+\]", RegexOptions.IgnoreCase);
        public static string process(string fieldString, MigrateWhole whole, List<string> ErrorMessage)
        {
            string f = fieldString;
            List<string> fieldChars =  common.regKeys(fieldString , regField);
            foreach (string fieldChar in fieldChars) {
                // The brackets are stripped before the lookup, so "[a]" looks up "a".
                var o = whole.getValue(fieldChar.Replace("[","").Replace("]",""));

                if (o!=null) 
                {
                    f = f.Replace(fieldChar, o.ToString());
                }
                else
                {
                    // As in Default, an error is recorded only when MigrateWhole has flagged the
                    // miss, and the flag is cleared afterward.
                    if (whole.not_found_field != "") 
                    {
                        ErrorMessage.Add(fieldChar);
                        whole.not_found_field = "";
                    }
                }
            }
            return f;
        }

        public static string process2(string fieldString, DataRow dr, List<string> ErrorMessage)
        {
            string f = fieldString;
            List<string> fieldChars = common.regKeys(fieldString, regField);
            foreach (string fieldChar in fieldChars)
            {
                // There is no catch here. A column that doesn't exist throws out of the method
                // instead of being added to ErrorMessage.
                f = f.Replace(fieldChar, dr[fieldChar.Replace("[", "").Replace("]", "")].ToString());
            }
            return f;
        }
    }
}
