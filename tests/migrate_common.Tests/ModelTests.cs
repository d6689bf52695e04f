/*
 * Covers reading a field-map file, taking values out of parsed JSON with Field, appending to the
 * error log file, and saving and restoring a window position under a key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using migrate_common.common;
using migrate_common.model;
using Xunit;

namespace migrate_common.Tests
{
    public class ModelTests
    {
        [Fact]
        public void readMapSkipsCommentsAndWarnsOfABadLength()
        {
            var file = Path.GetTempFileName();
            // Of these six lines, the two comments and single, which has no tab, are expected to
            // be dropped. A third tab-separated part, when present, is the maximum length.
            File.WriteAllLines(file, new[] { "# comment", "// comment", "title\tsrc_title", "code\tsrc_code\t10", "bad\tsrc_bad\tten", "single" });
            using (var answer = new DialogAnswer(DialogResult.OK))
            {
                // The non-numeric length ten opens one dialog, answered OK. That line is still
                // kept, with the limit int.MaxValue, just like a line that gives no length.
                var map = MapedField.ReadMap(file);
                Assert.Equal(1, answer.count);
                Assert.Equal(new[] { "title\tsrc_title", "code\tsrc_code", "bad\tsrc_bad" }, map.ConvertAll(m => m.ToString()));
                Assert.Equal(int.MaxValue, map[0].max_length);
                Assert.Equal(10, map[1].max_length);
                Assert.Equal(int.MaxValue, map[2].max_length);
            }
        }

        [Fact]
        public void fieldGivesAJsonValueByPositionJoinedOrOfASchool()
        {
            var authors = new Field("author_json", FieldTranslateTests.authorJson);
            var dissertation = new Field("dissertation_json", FieldTranslateTests.dissertationJson);
            var publish = new Field("publish_json", FieldTranslateTests.publishJson);
            authors.parse();
            dissertation.parse();
            publish.parse();
            // Each Field gets the JsonObject parsed above. Index 2 counts from 0 over every
            // element, empty author included, so it lands on Han Mei; index 9 is past the four
            // elements and gives null.
            Assert.Equal("Han Mei", new Field("author", "author_json", 2) { JsonObject = authors.JsonObject }.getValue());
            Assert.Null(new Field("author", "author_json", 9) { JsonObject = authors.JsonObject }.getValue());
            // With combination every organ is joined, keeping X and the repeated PKU.
            Assert.Equal("PKU; X; PKU; THU", new Field("organ", "author_json", 0, combination: true) { JsonObject = authors.JsonObject }.getValue());
            // Index 1 in the nested school array gives S2, and the combined form gives both
            // schools.
            Assert.Equal("S2", new Field("school_name", "dissertation_json", 1, "school", 0, "school_name") { JsonObject = dissertation.JsonObject }.getValue());
            Assert.Equal("S1; S2", new Field("school", "dissertation_json", 0, "school", 0, "school_name", true) { JsonObject = dissertation.JsonObject }.getValue());
            // -1 reads a property of a JSON object rather than an array element, and the year is
            // expected as the number 2020, not text. A Field with no parsed JsonObject gives null.
            Assert.Equal(2020, new Field("year", "publish_json", -1) { JsonObject = publish.JsonObject }.getValue());
            Assert.Null(new Field("year", "publish_json", -1).getValue());
        }

        [Fact]
        public void fileErrorLogAppendsADatedLine()
        {
            FileErrorLog.WriteLine("disk full at step 3");
            // The file sits in the base directory. Its last line starts with the day as yyyy-MM-dd
            // and ends with a tab and the message.
            var lines = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\runtime-err.txt");
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), lines[lines.Length - 1].Substring(0, 10));
            Assert.EndsWith("\tdisk full at step 3", lines[lines.Length - 1]);
        }

        [Fact]
        public void savedPositionAndSizeComeBack()
        {
            UI.SavePosSize(new PoseSize { pos = new Point(10, 20), size = new Size(300, 200) }, "migrate_common.Tests");
            var ps = UI.GetPosSize("migrate_common.Tests");
            Assert.Equal(new Point(10, 20), ps.pos);
            Assert.Equal(new Size(300, 200), ps.size);
            // A key that was never saved gives null rather than a default position.
            Assert.Null(UI.GetPosSize("migrate_common.Tests.none"));
        }
    }
}
