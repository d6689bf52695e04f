/*
 * Removes the double quotes around each quoted run, so "x\"abc\"y" becomes "xabcy". The text
 * between the quotes is kept and can still be changed by later stages.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace migrate_common.FieldTranslate
{
    public class FixValue
    {
        private static Regex regField = new Regex(@"\""[^\""]+\""", RegexOptions.IgnoreCase);
        public static string process(string fieldString)
        {
            string f = fieldString;
            List<string> fieldChars = common.regKeys(fieldString, regField);
            foreach (string fieldChar in fieldChars) 
            {
                // The regex excludes quotes inside a match, so Trim removes only the two enclosing
                // quotes.
                f = f.Replace(fieldChar, fieldChar.Trim(new char[] {'\"'}));
            }
            return f;
        }
    }
}
