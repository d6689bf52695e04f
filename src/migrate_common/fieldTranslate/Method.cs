/*
 * Returns the text unchanged and runs as the last stage of the row pipeline.
 */
using migrate_common.model;
using System.Collections.Generic;

namespace migrate_common.FieldTranslate
{
    /// <summary>
    /// 函数 暂时原样返回
    /// </summary>
    public class Method
    {
        public static string process(string fieldString, MigrateWhole whole, List<string> ErrorMessage)
        {
            return fieldString;
        }
    }
}
