/*
 * Reads a property of o by exact-case name through reflection, returning null when none matches; o
 * must be set first.
 */
using System.Reflection;

namespace migrate_common.model.JsonData
{
    public class JsonDataValue
    {
        public object o { get; set; }

        public object GetPropertyValue(string name)
        {
            foreach (var field in o.GetType().GetProperties())
            {
                if (field.Name == name)
                {
                    return field.GetValue(o, null);
                }
            }
            return null;
        }
    }
}
