/*
 * One field mapping from a source column to a destination column, with an optional value and a
 * maximum length that defaults to int.MaxValue, which means no limit. ToString prints dest, then a
 * tab, then source, the same order ReadMap expects in the map file.
 */
namespace migrate_common.model
{
    public class MapField
    {
        public string source { get; set; }
        public string dest { get; set; }
        public int max_length { get; set; }
        public object val { get; set; }

        public MapField()
        {
            max_length = int.MaxValue;
        }

        public MapField(string source, string dest, object val)
        {
            this.source = source;
            this.dest = dest;
            this.val = val;
            max_length = int.MaxValue;
        }

        public override string ToString()
        {
            return this.dest + "\t" + this.source;
        }
    }
}
