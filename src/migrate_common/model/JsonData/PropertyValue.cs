/*
 * Base for the JSON entry types: GetPropertyValue finds a public property of the runtime type by
 * exact name, or returns null.
 */
namespace migrate_common.model.JsonData
{
    public class PropertyValue
    {
        public object GetPropertyValue(string name)
        {
            foreach (var field in this.GetType().GetProperties())
            {
                if (field.Name == name)
                {
                    return field.GetValue(this, null);
                }
            }

            return null;
        }
    }
}
