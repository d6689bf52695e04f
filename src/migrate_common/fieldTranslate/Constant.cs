/*
 * Replaces #NAME# tokens with built-in values: today's date, the current time, or an empty string.
 * A token with no matching entry stays in the text and is added to ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace migrate_common.FieldTranslate
{
    public class Constant
    {
        /// <summary>
        /// Expression-bodied, so each access builds a new dictionary with fresh times. Keys match
        /// case exactly, so "#today#" is found by the regex but reported as unknown.
        /// </summary>
        public static Dictionary<string, string> dictValues => new Dictionary<string, string>(){
            {"#TODAY#", DateTime.Now.ToString("yyyy-MM-dd")},
            {"#NOW#", DateTime.Now.ToString()},
            {"#EMPTY#", ""},
        };
        public static string process(string fieldString, List<string> ErrorMessage) {
            Regex rx = new Regex(@"\#[a-z0-9_\-]+\#", RegexOptions.IgnoreCase);
            string f = fieldString;
            List<string> fieldChars = common.regKeys(fieldString, rx);
            foreach (string fieldChar in fieldChars)
            {
                if (dictValues.ContainsKey(fieldChar))
                {
                    f = f.Replace(fieldChar, dictValues[fieldChar]);
                }
                else
                {
                    ErrorMessage.Add(fieldChar);
                }
            }
            return f;
        }
    }
}
