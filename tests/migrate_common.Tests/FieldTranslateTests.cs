/*
 * Exercises the row translators and the column helpers on rows built in memory with Rows.make, so
 * no database is needed. Any call that may open a dialog is wrapped in a DialogAnswer, which
 * answers and counts the dialogs; a count of 0 shows that the call finished without asking. The
 * JSON constants are shared with DbTests and ModelTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using migrate_common.FieldTranslate;
using migrate_common.model;
using Xunit;

namespace migrate_common.Tests
{
    using common = migrate_common.FieldTranslate.common;

    public class FieldTranslateTests
    {
        /// <summary>
        /// The second author has an empty name and organ X, which lets the tests show which results
        /// drop that element and which keep it.
        /// </summary>
        public const string authorJson = "[{\"author\":\"Li Lei\",\"organ\":\"PKU\"},{\"author\":\"\",\"organ\":\"X\"},{\"author\":\"Han Mei\",\"organ\":\"PKU\"},{\"author\":\"Wang Wu\",\"organ\":\"THU\"}]";
        public const string dbJson = "[{\"db_name\":\"HCA\",\"category\":\"c1\"},{\"db_name\":\"HCB\",\"category\":\"c2\"}]";
        public const string dissertationJson = "{\"degree\":\"PhD\",\"school\":[{\"school_name\":\"S1\"},{\"school_name\":\"S2\"}]}";
        public const string publishJson = "{\"publisher_name\":\"P\",\"year\":2020}";

        private static Dictionary<string, string> values(List<MapField> result)
        {
            return result.ToDictionary(m => m.dest, m => (string)m.val);
        }

        [Fact]
        public void translateSplitsTheJsonColumnsAndFillsEachForm()
        {
            // The column is named Title with a capital, while the label template uses [title], so
            // the lookup is expected to ignore case.
            var row = Rows.make(new[] { "id", "Title", "author_json", "db_json", "dissertation_json", "publish_json" }, 1, "Foo", authorJson, dbJson, dissertationJson, publishJson);
            var map = new List<MapField>
            {
                new MapField("authors", "authors", null), new MapField("author2", "second", null), new MapField("organs", "organs", null),
                new MapField("db_names", "dbs", null), new MapField("school_name2", "school", null), new MapField("year", "year", null),
                new MapField("Title: [title] ([year])", "label", null), new MapField("#EMPTY#", "empty", null),
                new MapField("\"fixed text\"", "fixed", null), new MapField("$SITE$", "site", null),
            };
            // Answering No makes translate give null, as the next test shows, so the count of 0
            // below means none of these ten sources opened a dialog.
            using (var answer = new DialogAnswer(DialogResult.No))
            {
                var result = values(Translate.translate(row, map, new Dictionary<string, string> { { "$SITE$", "lib" } }));
                Assert.Equal(0, answer.count);
                Assert.Equal("Li Lei; Han Mei; Wang Wu", result["authors"]);
                Assert.Equal("Han Mei", result["second"]);
                // Organs come out as PKU; THU: X goes with the empty author and the second PKU is
                // merged. This is unlike Field with combination in ModelTests, which keeps all
                // four.
                Assert.Equal("PKU; THU", result["organs"]);
                Assert.Equal("HCA; HCB", result["dbs"]);
                // school_name2 gives S2, the second of only two schools, so the number here counts
                // from one.
                Assert.Equal("S2", result["school"]);
                // The JSON number 2020 is expected as the text 2020, since values casts each val
                // to string.
                Assert.Equal("2020", result["year"]);
                Assert.Equal("Title: Foo (2020)", result["label"]);
                // #EMPTY# gives an empty string, and a quoted source gives the text between the
                // quotes. $SITE$ is taken from the dictionary passed as the third argument.
                Assert.Equal("", result["empty"]);
                Assert.Equal("fixed text", result["fixed"]);
                Assert.Equal("lib", result["site"]);
                Thread.Sleep(1100);
                // #NOW# is expected to give DateTime.Now as text, which has one-second resolution.
                // The time is therefore read before and after the call, and either value is
                // accepted in case a second boundary falls in between.
                string before = DateTime.Now.ToString();
                string now = values(Translate.translate(row, new List<MapField> { new MapField("#NOW#", "now", null) }, new Dictionary<string, string>()))["now"];
                Assert.Contains(now, new[] { before, DateTime.Now.ToString() });
            }
        }

        [Fact]
        public void translateAsksForAnUnknownNameAndNoGivesNull()
        {
            var row = Rows.make(new[] { "id", "title" }, 1, "Foo");
            using (var answer = new DialogAnswer(DialogResult.No))
            {
                // An unknown source opens exactly one dialog. Answering No makes the whole result
                // null rather than a list without that field.
                Assert.Null(Translate.translate(row, new List<MapField> { new MapField("nosuch", "x", null) }, new Dictionary<string, string>()));
                Assert.Equal(1, answer.count);
            }
        }

        [Fact]
        public void cloud2VogueReadsTheColumnsAndCutsToMaxLength()
        {
            var row = Rows.make(new[] { "title", "code" }, "Foo bar", "C1");
            // max_length 3 cuts Foo bar to Foo, and the label template fills both bracketed
            // columns from the row.
            var map = new List<MapField> { new MapField("title", "short", null) { max_length = 3 }, new MapField("T: [title] / [code]", "label", null), new MapField("\"x\"", "fixed", null) };
            var result = values(Translate.cloud2Vogue(row, map, new Dictionary<string, string>()));
            Assert.Equal("Foo", result["short"]);
            Assert.Equal("T: Foo bar / C1", result["label"]);
            Assert.Equal("x", result["fixed"]);
            using (var answer = new DialogAnswer(DialogResult.No))
            {
                Assert.Null(Translate.cloud2Vogue(row, new List<MapField> { new MapField("nosuch", "x", null) }, new Dictionary<string, string>()));
                Assert.Equal(1, answer.count);
            }
        }

        [Fact]
        public void transformCopiesTheColumnsOfAnyCase()
        {
            var row = Rows.make(new[] { "Title", "Code" }, "Foo", "C1");
            // The result keeps the requested names as source, in the given order. A column the row
            // lacks gives a null val instead of being skipped.
            var result = Transform.create(row, new List<string> { "title", "missing" });
            Assert.Equal(new[] { "title", "missing" }, result.Select(m => m.source));
            Assert.Equal("Foo", result[0].val);
            Assert.Null(result[1].val);
            // CODE matches the column Code, and an absent column gives null rather than an error.
            Assert.Equal("C1", common.getDataRowValue(row, "CODE"));
            Assert.Null(common.getDataRowValue(row, "missing"));
        }

        [Fact]
        public void addPrefixToDbNameFieldPrefixesHcOnce()
        {
            // Each part of a;hcb is upper-cased and gets the HC prefix only when it lacks it, so
            // hcb becomes HCB, not HCHCB. The parts are joined with a semicolon and a space, and
            // null gives an empty string.
            Assert.Equal("HCA; HCB", common.addPrefixToDbNameField("a;hcb"));
            Assert.Equal("", common.addPrefixToDbNameField(null));
        }
    }
}
