/*
 * Fills each MapField's val from one source row. Each source string goes through a fixed series of
 * stages if it contains a marker character; otherwise it is treated as a bare field name.
 * translate first splits the row into a MigrateWhole and resolves fields through it. cloud2Vogue
 * reads the DataRow directly and cuts each value to max_length. Both collect unresolved tokens
 * across all fields and show one Yes/No dialog; No returns null.
 */
using Guodao;
using migrate_common.model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace migrate_common.FieldTranslate
{
    /// <summary>
    /// 翻译替换类。根据转换表替换成常量值
    /// </summary>
    public class Translate
    {
        /// <summary>
        /// Static, so once the user answers Yes, later calls in the same process return results
        /// without asking again, even with new errors.
        /// </summary>
        private static bool hasConfirm = false;
        /// <summary>
        /// 根据一行数据和fieldMap，返回新的一行填满数据的fieldMap
        /// </summary>
        /// <param name="dr">源行数据</param>
        /// <param name="fieldMap"></param>
        public static List<MapField> translate(DataRow dr, List<MapField> fieldMap, Dictionary<string, string> dict)
        {
            var whole = translateSourceData(dr);        //将源行分割成多个子行

            //对fieldMap的每一个字段进行处理，看是否是变量常量
            List<string> ErrorMessage = new List<string>();
            // Each MapField gets its val set to the translated text and is returned in the result
            // list.
            var result = fieldMap.Map(f => 
            {
                /*
                 * 替换#..#的常量
                 * 替换[...]的字段
                 * 替换#...#[...]的混合
                 */
                string dest = f.source;

                // Order matters: constants first, then quotes are removed, then presets, then
                // fields. So "\"[a]\"" becomes "[a]" and is then replaced by a's value.
                if (dest.Contains("#") || dest.Contains("$") || dest.Contains("[") || dest.Contains("\"") || dest.Contains("@")) // 如果dest值是变量,这里直接判断只包含#尚不严谨
                {
                    dest = Constant.process(dest, ErrorMessage);
                    dest = FixValue.process(dest);
                    dest = Presets.process(dest, dict, ErrorMessage);
                    dest = FieldReplace.process(dest, whole, ErrorMessage);
                    dest = Method.process(dest, whole, ErrorMessage);
                }
                else
                {
                    // With no marker character, the whole source text is one field name.
                    dest = Default.process(dest, whole, ErrorMessage);
                }

                f.val = dest;
                return f;
            }).ToList();

            // Errors from every field are shown together once. Callers must handle a null return.
            if (ErrorMessage.Count > 0 && !hasConfirm) 
            {                //if confirm reuse the rule , donot confirm twice
                DialogResult answer = MessageBox.Show( "有不对应的字段："+ErrorMessage.Join(", ")+", 是否要继续？" , "出错了",MessageBoxButtons.YesNo);
                if (answer == DialogResult.No) return null;
                else hasConfirm = true;
            }
            return result;
        }

        public static List<MapField> cloud2Vogue(DataRow dr, List<MapField> fieldMap, Dictionary<string, string> dict)
        {
            List<MapField> result = new List<MapField>();

            List<string> ErrorMessage = new List<string>();

            foreach (MapField f in fieldMap)
            {
                string source = f.source;
                // The same stages as translate, except the Method stage, with fields read straight
                // from the DataRow.
                if (source.Contains("#") || source.Contains("$") || source.Contains("[") || source.Contains("\"") || source.Contains("@")) // 如果dest值是变量,这里直接判断只包含#尚不严谨
                {
                    source = Constant.process(source, ErrorMessage);
                    source = FixValue.process(source);
                    source = Presets.process(source, dict, ErrorMessage);
                    source = FieldReplace.process2(source, dr, ErrorMessage); // 这里使用的是直接量查询，为了代码的兼容性，统一使用DataRow类型的通用参数，以后如果有sqlldr的模式，分离模块
                }
                else
                {
                    source = Default.process2(source, dr, ErrorMessage);
                }

                // For example, max_length 5 turns "abcdefg" into "abcde"; shorter values are left
                // unchanged.
                if (source != null && source.Length > f.max_length)
                {
                    source = source.Substring(0, f.max_length);
                }
                f.val = source;
                result.Add(f);
            }

            if (ErrorMessage.Count > 0 && !hasConfirm)
            {                //if confirm reuse the rule , donot confirm twice
                DialogResult answer = MessageBox.Show("有不对应的字段：" + ErrorMessage.Join(", ") + ", 是否要继续？", "出错了", MessageBoxButtons.YesNo);
                if (answer == DialogResult.No) return null;
                else hasConfirm = true;
            }
            return result;
        }
        /// <summary>
        /// Wraps the row as a MigrateRow inside a MigrateWhole and calls split before any field
        /// lookups.
        /// </summary>
        private static MigrateWhole translateSourceData(DataRow r)
        {
            var row = new MigrateRow(r);
            var whole = new MigrateWhole(row);
            whole.split();
            return whole;
        }
    }
}
