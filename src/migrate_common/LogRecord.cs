/*
 * Defines the JSON shape of a migration log and a converter that stores its start and finish times
 * as millisecond epoch numbers. When writing, the converter takes the time as seconds since
 * 1970-01-01, subtracts eight hours and multiplies by 1000. When reading, it truncates the
 * milliseconds to whole seconds and adds them to 1970-01-01 without any shift.
 */
using Newtonsoft.Json;
using System;

namespace migrate_common.model
{
    public class LogRecord
    {
        public int id { get; set; }
        public string userId { get; set; }
        public string nickname { get; set; }
        public string action { get; set; }
        public string fromConnectionName { get; set; }
        public string fromTable { get; set; }
        public string selectWhere { get; set; }
        public int selectCount { get; set; }
        public string toConnectionName { get; set; }
        public string toTable { get; set; }        
        public int toExistMaxId { get; set; }
        public int toExistCount { get; set; }
        public int maxId { get; set; }
        public int minId { get; set; }
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime startTime { get; set; }
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime finishTime { get; set; }
        public string code { get; set; }
        public int finishCount { get; set; }
        public int finishMaxId { get; set; }
        public int finishExistCount { get; set; }
        public string fieldMap { get; set; }
        public string result { get; set; }
    }
}

namespace migrate_common
{
    public class UnixDateTimeConverter : Newtonsoft.Json.Converters.DateTimeConverterBase
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only integer tokens are accepted; a string date or a null throws.
            if (reader.TokenType != JsonToken.Integer)
            {
                throw new Exception(String.Format("日期格式错误,got {0}.", reader.TokenType));
            }
            // Milliseconds are cut to whole seconds, so 1500 gives 1 second.
            long ticks = (long)reader.Value;
            ticks = ticks / 1000;
            DateTime date = new DateTime(1970, 1, 1);
            date = date.AddSeconds(ticks);

            return date;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            long ticks;
            if (value is DateTime)
            {
                var epoch = new DateTime(1970, 1, 1);
                var ts = ((DateTime)value) - epoch;
                // Dates before 1970, including an unset DateTime, are written as 0.
                if (ts.TotalSeconds < 0)
                {
                    ticks = 0L;
                }
                else
                {
                    ticks = (long)ts.TotalSeconds;
                    // For example, 1970-01-02 00:00:00 is 86400 seconds; minus 28800 gives 57600,
                    // which is written as 57600000.
                    ticks = ticks - 8 * 3600;//都往前减少八个小时
                }
            }
            else
            {
                // Any value other than a DateTime is rejected with an exception.
                throw new Exception("时间格式错误.2");
            }
            writer.WriteValue(ticks * 1000);
        }
    }
}
