/*
 * Loads field mappings from a tab-separated text file, one mapping per line, as destination,
 * source and an optional maximum length. Lines that start with # or // after trimming are skipped,
 * and so are lines with fewer than two fields, such as blank ones.
 */
using System;
using System.Collections.Generic;
using migrate_common.model;
using System.IO;
using System.Windows.Forms;

namespace migrate_common
{
    public class MapedField
    {
        /// <summary>
        /// funtion 读取字段映射关系
        /// </summary>
        /// <param name="mapFile"></param>
        /// <returns></returns>
        public static List<MapField> ReadMap(string mapFile)
        {
            List<MapField> list = new List<MapField>();

            string[] lines = File.ReadAllLines(mapFile);
            foreach (string line in lines)
            {
                if (line.Trim().StartsWith("#") || line.Trim().StartsWith("//")) { continue; }
                string[] items = line.Split('\t');
                MapField map = new MapField();
                // For example, title, name and 200 separated by tabs give dest title, source name
                // and max_length 200. Fields are not trimmed, so stray spaces stay in the names.
                if (items.Length >= 2)
                {
                    map.dest = items[0];
                    map.source = items[1];

                    if (items.Length >= 3)
                    {
                        int max_length = 0;
                        if (int.TryParse(items[2], out max_length))
                        {
                            map.max_length = max_length;
                        }
                        else
                        {
                            // A non-numeric third field only shows a message; the mapping is still
                            // added with no length limit.
                            MessageBox.Show("转换文件fieldmap.txt中，此行有错误(第三段应该是数字): " + line);
                        }
                    }
                    list.Add(map);
                }
            }

            return list;
        }

    }
}
