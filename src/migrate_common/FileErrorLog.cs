/*
 * Appends an error line, prefixed with the current timestamp, to runtime-err.txt in the
 * application's base directory, opening the file in append mode on each call. If writing fails,
 * the error is shown in a message box instead of being rethrown.
 */
using System;
using System.IO;

namespace migrate_common
{
    public class FileErrorLog
    {
        /// <summary>
        /// funtion 文件写入错误信息
        /// </summary>
        /// <param name="err"></param>
        public static void WriteLine(string err)
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "\\runtime-err.txt";
                StreamWriter sw = new StreamWriter(path, true);
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + err);
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("写入错误日志时出错：" + ex.Message);
            }
        }
    }
}
