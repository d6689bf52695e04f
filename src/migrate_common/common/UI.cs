/*
 * Saves a window's position and size as JSON and reads it back. The file lives at
 * ApplicationData/programName/position.txt, and both methods build that path the same way so they
 * agree on where it is. Saving ignores every error. Loading returns null on any failure, such as a
 * file that doesn't exist yet or unreadable JSON, so callers must handle null.
 */
using Guodao;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;

namespace migrate_common.common
{
    public class UI
    {
        private static string sp = Path.DirectorySeparatorChar.ToString();
        public static void SavePosSize(PoseSize ps, string programName)
        {
            try
            {
                string jsonString = JsonConvert.SerializeObject(ps);
                var folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string UIFile = folder + sp + programName + sp + "position.txt";
                // Creates the per-program folder so the first save can succeed.
                Guodao.IO.File.CreateFileDirectory(UIFile);
                File.WriteAllText(UIFile, jsonString);
            }
            catch { }
        }
        public static PoseSize GetPosSize(string programName)
        {
            try
            {
                var folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string UIFile = folder + sp + programName + sp + "position.txt";
                var jsonString = File.ReadAllText(UIFile);
                return JsonConvert.DeserializeObject<PoseSize>(jsonString);
            }
            catch
            {
                // Null here also covers the normal first run, when nothing has been saved yet.
                return null;
            }
        }
    }
    public class PoseSize
    {
        // 窗体位置
        public Point pos { get; set; }
        // 窗体大小
        public Size size { get; set; }
    }
}
