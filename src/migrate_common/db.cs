/*
 * Static SQL helpers used around a transfer, written in MySQL syntax (backtick quoting, show
 * tables, desc, limit) and run through InterfaceConnection. Table names pass through QuoteName
 * before being placed in the SQL. MaxId, MinId and TotalCount return -1 for a null connection, and
 * TotalCount also returns -1 for any failed query. getIds turns a table's ids into ordered batches
 * and writes their range into the transfer log.
 */
using System;
using System.Collections.Generic;
using Cara;
using System.Data;
using System.Linq;
using Guodao;

namespace migrate_common
{
    public class db
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static int MaxId(InterfaceConnection conn, string table)
        {
            int maxId = -1;
            if (conn != null)
            {
                var strSql = "select max(id) from " + QuoteName(table);
                var maxIdObj = conn.GetScalar(strSql);
                if (maxIdObj != null)
                {
                    // max(id) on an empty table gives a DB null whose text is empty, so TryParse
                    // fails and resets maxId to 0. The -1 is kept only for a null connection or a
                    // null scalar.
                    int.TryParse(maxIdObj.ToString(), out maxId);
                }
            }
            return maxId;
        }

        /// <summary>
        /// 获取最小ID
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static int MinId(InterfaceConnection conn, string table)
        {
            int minId = -1;
            if (conn != null)
            {
                var strSql = "select min(id) from " + QuoteName(table);
                var obj = conn.GetScalar(strSql);
                if (obj != null)
                {
                    // As in MaxId, an empty table gives 0, not -1.
                    int.TryParse(obj.ToString(), out minId);
                }
            }
            return minId;
        }

        /// <summary>
        /// 获取总量
        /// </summary>
        /// <param name="table"></param>
        public static int TotalCount(InterfaceConnection conn, string table)
        {

            try
            {
                var strSql = string.Format("select count(*) from {0}", QuoteName(table));
                var countObj = conn.GetScalar(strSql);
                if (countObj != null)
                {
                    // A null connection, a failed query or a count that cannot be parsed all end
                    // in the catch and return -1.
                    return int.Parse(countObj.ToString());
                }
            }
            catch (Exception)
            {

            }
            return -1;
        }

        public static List<string> Tables(InterfaceConnection conn, string table = "")
        {
            if (conn == null) { return new List<string>(); }
            if (table.IsNotEmpty())
            {
                // The argument is used as a database name: the use statement switches the
                // connection's current database, which stays in effect for later queries on that
                // connection.
                conn.Update("use " + QuoteName(table));
            }
            var strSql = "show tables";
            return conn.GetDataList(strSql).Map(row =>
             {
                 return row[0].ToString();
             }).ToList();
        }

        /// <summary>
        /// 获取ID表，分段
        /// </summary>
        /// <param name="connFrom"></param>
        /// <param name="fromTable"></param>
        /// <returns></returns>
        public static List<List<string>> getIds(InterfaceConnection connFrom, string fromTable, Log log, int limitCount)
        {
            var fromIdSql = string.Format("select id from {0} order by id asc ", QuoteName(fromTable));
            // A positive limitCount keeps only the lowest ids; zero or less loads them all.
            if (limitCount > 0)
            {
                fromIdSql += " limit " + limitCount;
            }
            List<DataRow> dataList = connFrom.GetDataList(fromIdSql);
            if (log != null && dataList.Count > 0)
            {
                // Rows come in ascending order, so the first and last rows give the range. An id
                // that is not an integer throws here.
                int min = int.Parse(dataList[0][0].ToString());
                int max = int.Parse(dataList[dataList.Count - 1][0].ToString());
                log.logRecord.minId = min;
                log.logRecord.maxId = max;
            }
            var idList = new List<List<string>>();
            int totalRows = dataList.Count;
            int subCount = 100;
            // Batch size: up to 10000 rows use batches of 100. Up to 10,000,000 rows use the total
            // divided by 100 and rounded up, which makes about 100 batches; for example, 25000
            // rows give 100 batches of 250. Above that, batches hold 1000 ids. No rows give an
            // empty list.
            if (totalRows > 10000000)
            {
                subCount = 1000;

            }
            else if (totalRows > 10000)
            {
                subCount = (totalRows + 99) / 100;
            }
            int i = 0;
            List<string> subList = new List<string>();
            dataList.ForEach((row) =>
            {
                // A full batch is stored only when the next row arrives, so the last batch has to
                // be added after the loop.
                if (i >= subCount)
                {
                    idList.Add(subList);
                    subList = new List<string>();
                    i = 0;
                }
                subList.Add(row["id"].ToString());
                i++;
            });
            if (subList.Count > 0)
            {
                idList.Add(subList);
            }
            return idList;
        }


        /// <summary>
        /// 获取字段名
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static List<string> getFieldNames(InterfaceConnection conn, string tableName)
        {
            var fieldSql = "desc " + QuoteName(tableName);
            var list = conn.GetDataList(fieldSql);
            // Stored generated columns are left out because MySQL does not accept inserted values
            // for them. Names come from the first column of desc, lowercased.
            return list.Filter(r => r["extra"].ToString() != "STORED GENERATED").Map((r) => r[0].ToString().ToLower()).ToList();
        }

        public static bool existGui(InterfaceConnection conn, string table, string gui)
        {
            // The gui value is passed to GetScalar separately for the ?gui placeholder instead of
            // being concatenated into the SQL; a null or non-numeric count means not found.
            string checkSql = string.Format("select count(*) from {0} where gui=?gui", QuoteName(table));
            var idObj = conn.GetScalar(checkSql, gui);
            if (idObj != null)
            {
                int num = 0;
                if (int.TryParse(idObj.ToString(), out num))
                {
                    return num > 0;
                }
            }
            return false;
        }

        /// <summary>
        /// 表名、库名加反引号
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string QuoteName(string name)
        {
            if (string.IsNullOrEmpty(name)) { return name; }
            // Each dot-separated part is trimmed, stripped of outer backticks, has inner backticks
            // doubled and is wrapped again, so db.tab gives `db`.`tab`. Null or empty names come
            // back unchanged.
            return string.Join(".", name.Split('.').Select(part => "`" + part.Trim().Trim('`').Replace("`", "``") + "`"));
        }
    }
}
