/*
 * Checks the db helpers and Translate.translate against tables that Rows.table rebuilds in the
 * test database at the start of each test. Every test therefore begins from a known run of ids,
 * each with a gui of g followed by the id.
 */
using System.Collections.Generic;
using System.Linq;
using migrate_common.FieldTranslate;
using migrate_common.model;
using Xunit;

namespace migrate_common.Tests
{
    public class DbTests
    {
        [Fact]
        public void figuresOfATable()
        {
            // Ids 3 to 252 make 250 rows, so the count differs from the largest id. MinId is
            // expected to accept the name with its schema in front, and a missing table or a null
            // connection is expected to give -1 or an empty list rather than throw.
            var conn = Rows.table("facts", 3, 252);
            Assert.Equal(252, db.MaxId(conn, "facts"));
            Assert.Equal(3, db.MinId(conn, "migrate_test.facts"));
            Assert.Equal(250, db.TotalCount(conn, "facts"));
            Assert.Equal(-1, db.TotalCount(conn, "nosuch"));
            Assert.Equal(-1, db.MaxId(null, "facts"));
            Assert.Empty(db.Tables(null));
        }

        [Fact]
        public void tablesFieldNamesAndGui()
        {
            var conn = Rows.table("facts", 1, 3);
            Assert.Contains("facts", db.Tables(conn, "migrate_test"));
            // Rows.table also creates the stored generated column title_length, and it is expected
            // to be left out of the field names.
            Assert.Equal(new[] { "id", "gui", "title", "author_json", "db_json" }, db.getFieldNames(conn, "facts"));
            Assert.True(db.existGui(conn, "facts", "g2"));
            Assert.False(db.existGui(conn, "facts", "g9"));
        }

        [Fact]
        public void getIdsSplitsTheIdsInOrderUpToTheLimit()
        {
            var conn = Rows.table("facts", 3, 252);
            var log = new Log();
            // A limit of 0 takes every id. The 250 ids come back as chunks of 100, 100 and 50
            // strings, in id order, and the log records the first and last id.
            var chunks = db.getIds(conn, "facts", log, 0);
            Assert.Equal(new[] { 100, 100, 50 }, chunks.Select(c => c.Count));
            Assert.Equal(Enumerable.Range(3, 250).Select(i => i.ToString()), chunks.SelectMany(c => c));
            Assert.Equal(3, log.logRecord.minId);
            Assert.Equal(252, log.logRecord.maxId);
            // A limit of 120 stops the ids at 3 + 119 = 122, so the chunks are 100 and 20, and the
            // same log's maxId drops to 122.
            chunks = db.getIds(conn, "facts", log, 120);
            Assert.Equal(new[] { 100, 20 }, chunks.Select(c => c.Count));
            Assert.Equal(122, log.logRecord.maxId);
        }

        [Fact]
        public void translateARowReadFromTheDatabase()
        {
            var conn = Rows.table("facts", 1, 2);
            conn.Update("update facts set title = 'Foo', author_json = '" + FieldTranslateTests.authorJson + "', db_json = '" + FieldTranslateTests.dbJson + "' where id = 2");
            var map = new List<MapField> { new MapField("authors", "authors", null), new MapField("db_names", "dbs", null), new MapField("[gui]: [title]", "label", null) };
            var rows = conn.GetDataList("select * from facts order by id");
            // Row 1 has NULL title and JSON columns, so the JSON fields come out empty. The
            // unfilled [title] placeholder stays as written, while [gui] is still replaced.
            var empty = Translate.translate(rows[0], map, new Dictionary<string, string>());
            Assert.Equal(new[] { "", "", "g1: [title]" }, empty.Select(m => m.val));
            var full = Translate.translate(rows[1], map, new Dictionary<string, string>());
            // Row 2 drops the author whose name is empty, and joins the rest with a semicolon and
            // a space.
            Assert.Equal(new[] { "Li Lei; Han Mei; Wang Wu", "HCA; HCB", "g2: Foo" }, full.Select(m => m.val));
        }
    }
}
