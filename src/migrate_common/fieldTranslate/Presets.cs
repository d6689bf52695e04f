/*
 * Replaces $NAME$ tokens with values from the caller's dictionary. Keys include the dollar signs,
 * and the dictionary's own comparer decides whether case matters. A token that is not found stays
 * in the text and is added to ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace migrate_common.FieldTranslate
{
    /// <summary>
    /// 常量替换
    /// </summary>
    public class Presets
    {
        public static string process(string fieldString, Dictionary<string, string> presetDict, List<string> ErrorMessage) {
            Regex rx = new Regex(@"\$[a-z0-9_\-]+\$", RegexOptions.IgnoreCase);
            string f = fieldString;
            List<string> fieldChars = common.regKeys(fieldString, rx);

            foreach (string fieldChar in fieldChars)
            {
                if (presetDict.ContainsKey(fieldChar))
                {
                    f = f.Replace(fieldChar, presetDict[fieldChar]);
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
