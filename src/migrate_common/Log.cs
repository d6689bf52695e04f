/*
 * Records a migration run on the migration server through a LogRecord. createTransferLog fills the
 * record with source and target statistics from db, the user, the field map and the start time,
 * then posts it with save, which stores the id the server returns. endLog later fills in the
 * finishing statistics and posts the same record again with update, so it needs the Log returned
 * by createTransferLog. Neither save nor update throws: on failure each returns false and keeps
 * the exception text in message.
 */
using Cara;
using Guodao;
using Guodao.Net;
using migrate_common.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace migrate_common
{
    public class Log
    {
        public LogRecord logRecord = new LogRecord();
        /// <summary>
        /// 迁移服务器地址，取自App.config的appSettings（migrationServer），没有则用默认地址
        /// </summary>
        public static string serverUrl = System.Configuration.ConfigurationManager.AppSettings["migrationServer"] ?? "http://203.0.113.10:8909/";
        public string baseUrl = serverUrl;
        public string message = "";

        public bool save()
        {
            try
            {
                var settings = new JsonSerializerSettings();
                // Null properties are left out of the posted JSON; the two date fields are written
                // by their own converter attribute.
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;
                var logRecordText = JsonConvert.SerializeObject(logRecord, settings);
                var result = RESTful.PostJson(baseUrl + "log/add", logRecordText);
                int intId = 0;
                // A numeric reply becomes the record id that later updates carry. Any other reply
                // leaves the id as it was and still counts as success.
                if (int.TryParse(result, out intId))
                {
                    logRecord.id = intId;
                }
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return false;
        }

        public bool update()
        {
            try
            {
                var settings = new JsonSerializerSettings();
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;
                var logRecordText = JsonConvert.SerializeObject(logRecord, settings);
                // The server's reply is ignored; only an exception marks failure.
                RESTful.PostJson(baseUrl + "log/update", logRecordText);
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return false;
        }


        /// <summary>
        /// 创建日志，主要获取开始时间，生成日志id
        /// </summary>
        /// <param name="fromConn"></param>
        /// <param name="toConn"></param>
        /// <param name="fromConnection"></param>
        /// <param name="fromTable"></param>
        /// <param name="toConnection"></param>
        /// <param name="toTable"></param>
        /// <param name="code"></param>
        /// <param name="user"></param>
        /// <param name="fieldMap"></param>
        /// <returns></returns>
        public static Log createTransferLog(InterfaceConnection fromConn, InterfaceConnection toConn, string fromConnection, string fromTable, string toConnection, string toTable, string code, GDUser user, List<MapField> fieldMap)
        {
            var log = new Log();
            log.logRecord.action = MigrateAction.Transfer.ToString();
            log.logRecord.userId = user?.userId;
            log.logRecord.nickname = user?.nickname;
            log.logRecord.fromConnectionName = fromConnection;
            log.logRecord.fromTable = fromTable;
            // These helpers can return -1 for a null connection or a failed count, or 0 for the id
            // bounds of an empty table, so the record may hold those values instead of real
            // figures.
            log.logRecord.minId = db.MinId(fromConn, fromTable);
            log.logRecord.maxId = db.MaxId(fromConn, fromTable);
            log.logRecord.toExistCount = db.TotalCount(toConn, toTable);
            log.logRecord.selectCount = db.TotalCount(fromConn, fromTable);
            log.logRecord.toConnectionName = toConnection;
            log.logRecord.toTable = toTable;
            // With an empty target table name, toExistMaxId stays 0.
            if (toTable != "")
            {
                log.logRecord.toExistMaxId = db.MaxId(toConn, toTable);
            }
            log.logRecord.startTime = DateTime.Now;
            log.logRecord.code = code;
            if (fieldMap != null && fieldMap.Count > 0)
            {
                log.logRecord.fieldMap = fieldMap.Join("\r\n");
            }
            // The result of save is not checked. A failed post still returns the log, with id 0
            // and the error text in message.
            log.save();
            return log;
        }


        /// <summary>
        /// 收尾工作
        /// </summary>
        /// <param name="log"></param>
        /// <param name="toConn"></param>
        /// <param name="toTable"></param>
        public static void endLog(Log log, InterfaceConnection toConn, string toTable)
        {
            // finishCount and result are not set here and keep whatever the caller assigned.
            log.logRecord.finishMaxId = db.MaxId(toConn, toTable);
            log.logRecord.finishExistCount = db.TotalCount(toConn, toTable);
            log.logRecord.finishTime = DateTime.Now;
            log.update();
        }
    }

}
