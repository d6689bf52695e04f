/*
 * Needs the test database and a migration server answering the log and tableinformation calls,
 * such as the LogServer program, since log ids and statuses come back from the server.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using migrate_common.model;
using migrate_common.TableInformation;
using Xunit;

namespace migrate_common.Tests
{
    public class ServerTests
    {
        [Fact]
        public void transferLogTakesItsIdFromTheServerAndItsFiguresFromBothTables()
        {
            // The source holds ids 5 to 24, so 20 rows, and the destination holds ids 1 to 3. The
            // log takes its figures from both tables before any transfer.
            var from = Rows.table("log_from", 5, 24);
            var to = Rows.table("log_to", 1, 3);
            var map = new List<MapField> { new MapField("authors", "creator", null), new MapField("title", "title", null) };
            var log = Log.createTransferLog(from, to, "cloud", "log_from", "vogue", "log_to", "T1", new GDUser { userId = "u1" }, map);
            Assert.Equal("", log.message);
            Assert.True(log.logRecord.id > 0);
            Assert.Equal(5, log.logRecord.minId);
            Assert.Equal(24, log.logRecord.maxId);
            Assert.Equal(20, log.logRecord.selectCount);
            Assert.Equal(3, log.logRecord.toExistCount);
            Assert.Equal(3, log.logRecord.toExistMaxId);
            // The field map is logged one entry per line as destination, tab, source, with lines
            // joined by CRLF.
            Assert.Equal("creator\tauthors\r\ntitle\ttitle", log.logRecord.fieldMap);
            // A second log for the same tables, here with a null user, is expected to get a new
            // id.
            Assert.NotEqual(log.logRecord.id, Log.createTransferLog(from, to, "cloud", "log_from", "vogue", "log_to", "T1", null, map).logRecord.id);

            // After a row with id 9 is added, endLog is expected to read the destination again,
            // giving a largest id of 9 and 4 rows.
            to.Update("insert into log_to (id) values (9)");
            Log.endLog(log, to, "log_to");
            Assert.Equal(9, log.logRecord.finishMaxId);
            Assert.Equal(4, log.logRecord.finishExistCount);
            Assert.Equal("", log.message);
        }

        [Fact]
        public void saveWithoutAServerGivesFalseAndAMessage()
        {
            var log = new Log();
            // No server is expected to listen at this address, so save must report failure through
            // its result and message instead of throwing.
            log.baseUrl = "http://127.0.0.1:9/";
            Assert.False(log.save());
            Assert.NotEqual("", log.message);
        }

        [Fact]
        public void statusAndCommentReachTheServer()
        {
            using (var answer = new DialogAnswer(DialogResult.OK))
            {
                // ChangeStatus opens one dialog, answered OK, and the status comes back as the
                // text 1. AddComment opens no further dialog, so the count stays at 1.
                Assert.True(Status.ChangeStatus("log_from", "cleared", 1));
                Assert.Equal(1, answer.count);
                Assert.Equal("1", Status.GetStatus("log_from", "cleared"));
                Comment.AddComment("log_from", "checked");
                Assert.Equal(1, answer.count);
            }
        }
    }
}
