using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Cara;
using migrate_common;
using migrate_common.FieldTranslate;

namespace example
{
    /// <summary>
    /// What a migration program does with migrate_common: read the field map, start a transfer log,
    /// translate each row of the source table, end the log.
    /// </summary>
    class Program
    {
        static void Main()
        {
            var fieldMap = MapedField.ReadMap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fieldmap.txt"));
            var conn = new MariaDbConnection(ConfigurationManager.ConnectionStrings["sample"].ConnectionString);
            var log = Log.createTransferLog(conn, conn, "sample", "literature", "sample", "vogue", "example", null, fieldMap);
            Console.WriteLine("log id: " + log.logRecord.id + " " + log.message);
            foreach (var row in conn.GetDataList("select * from literature order by id"))
            {
                Console.WriteLine("row " + row["id"]);
                foreach (var field in Translate.translate(row, fieldMap, new Dictionary<string, string>()))
                {
                    Console.WriteLine("    " + field.dest + " = " + field.val);
                }
            }
            Log.endLog(log, conn, "vogue");
        }
    }
}
