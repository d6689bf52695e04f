/*
 * Sends table metadata to the migration server at Log.serverUrl. Comment.AddComment puts a table
 * comment as JSON, Status.ChangeStatus sets a status field through a GET request with the table,
 * field and value in the query string, and Status.GetStatus reads a status back. Each call catches
 * its own exceptions and reports them in a message box, so callers never see an exception, and
 * AddComment gives no sign of failure at all. Status.Change does nothing for any value.
 */
using Guodao;
using Guodao.Net;
using migrate_common.model;
using Newtonsoft.Json;

namespace migrate_common.TableInformation
{
  

    public class Comment
    {
        public static void AddComment(string tableName, string comment)
        {
           // The model holds only the table name and the comment text that are sent.
           var info= new migrate_common.model.TableInformation();
            
           info.comment = comment;
            info.tableName = tableName;
            var inputData = JsonConvert.SerializeObject(info);
            try
            {
                // A failure only shows a dialog; the caller cannot tell that the comment was not
                // stored.
                RESTful.PutJson(Log.serverUrl + "tableinformation/comment/add", inputData);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("标记备注失败：" + ex.Message);
            }
        }
    }

    public class Status
    {
        /// <summary>
        /// 当发生某些改变，可以考虑自动更改状态。 这是想要的效果，但目前设计上，都不自动更改状态。
        /// </summary>
        /// <param name="val"></param>
        public static void Change(StatusValue val, string tableName, string connName)
        {

            // Both handled values go straight to break and no other value is handled, so the call
            // has no effect.
            switch (val)
            {
                case StatusValue.FILL_FULLTEXT:
                    break;
                case StatusValue.HAS_FINAL_PUBLISHED:
                    break;
            }
        }

        /// <summary>
        /// 更改表的状态
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="statuField"></param>
        /// <param name="statusValue"></param>
        public static bool ChangeStatus(string tableName, string statuField, object statusValue)
        {

            try
            {
                RESTful.Get(Log.serverUrl + "tableinformation/update/status?table=" + tableName + "&event=" + statuField + "&val=" + statusValue);
                // After the request succeeds, this reminder dialog is shown on every call and
                // blocks until dismissed. It tells the user the table's data has not been cleared
                // yet and that exported data must be cleared before the next table export.
                System.Windows.Forms.MessageBox.Show(string.Format("表{0}内的数据还没有清除，等复制完镜像后清除已导出的数据后， 再进行下一个导表操作", tableName));
                return true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("标记备注失败：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 获取表的状态
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public static object GetStatus(string tableName, string field)
        {

            try
            {
                // Returns the server's raw reply; a failed request returns null after the error
                // dialog.
                return RESTful.Get(Log.serverUrl + "tableinformation/get/status?table=" + tableName + "&event=" + field);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("获取表状态时失败：" + ex.Message);
                return null;
            }
        }
    }
}
