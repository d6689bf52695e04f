/*
 * Holds one source field for migration: either a plain column value or a path into one of the JSON
 * columns. parse deserializes the raw value of a field named after a known JSON column into its
 * typed model and stores it in JsonObject. getValue reads from JsonObject whenever parentField is
 * set, and returns the raw value otherwise. So JsonObject must be filled, by parse or by direct
 * assignment, before getValue can return anything for a JSON-backed field. Combination fields join
 * one property across list elements; the other fields resolve a single property or an indexed
 * element through JsonDataClass.
 */
using migrate_common.model.JsonData;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Guodao;

namespace migrate_common.model
{
    using common = migrate_common.FieldTranslate.common;

    public class Field
    {
        public string name { set; get; }
        public object value { set; get; }

        public string parentField { set; get; }
        public int arrayPosition { set; get; }
        public string subFieldName { set; get; }
        public int lastPos { get; set; }
        public string lastFieldName { get; set; }

        public bool combination { set; get; }
        public Field(string name)
        {
            this.name = name;
        }

        public object JsonObject { get; set; }

        public Field(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// When a parent JSON field is given without a subFieldName, the field's own name is used
        /// as the property to read. For example, Field("title", "publish_json", -1) gets
        /// subFieldName title.
        /// </summary>
        public Field(string name, string parentField, int arrayPosition, string subFieldName = "", int lastPos = -1, string lastFieldName = "", bool combination = false)
        {
            this.name = name;
            this.parentField = parentField;
            this.arrayPosition = arrayPosition;
            if (parentField.IsNotEmpty() && subFieldName.IsEmpty())
            {
                this.subFieldName = name;
            }
            else
            {
                this.subFieldName = subFieldName;
            }
            this.lastPos = lastPos;
            this.lastFieldName = lastFieldName;
            this.combination = combination;
        }

        public object getValue()
        {
            object val = null;
            // With no parent JSON field this is a plain column, so the stored value is returned
            // untouched.
            if (parentField.IsEmpty())
            {
                return value;
            }
            // JSON that has not been parsed, or parsed to null, gives null rather than an
            // exception.
            if (JsonObject == null) { return null; }

            // Combination mode flattens a list: it collects one property from every element and
            // joins the values with "; ".
            if (combination)
            {
                switch (parentField)
                {
                    case "author_json":
                        List<Author> authors = (List<Author>)JsonObject;

                        // Elements whose property is empty are dropped before joining, so authors
                        // with the values A, empty and B give "A; B". An empty list gives an empty
                        // string.
                        val = string.Join("; ", authors.FindAll(a => common.IsNotEmpty(a.GetPropertyValue(subFieldName))).Map(b => b.GetPropertyValue(subFieldName)).ToList());
                        break;
                    case "db_json":
                        List<DbCategory> dbs = (List<DbCategory>)JsonObject;
                        val = string.Join("; ", dbs.FindAll(a => common.IsNotEmpty(a.GetPropertyValue(subFieldName))).Map(b => b.GetPropertyValue(subFieldName)).ToList());
                        break;
                    case "dissertation_json":
                        var diss = (Dissertation)JsonObject;
                        // For a dissertation the join runs over its school list and reads
                        // lastFieldName, not subFieldName, from each entry.
                        val = string.Join("; ", diss.school.FindAll(a => common.IsNotEmpty(a.GetPropertyValue(lastFieldName))).Map(b => b.GetPropertyValue(lastFieldName)).ToList());
                        break;
                    default:
                        break;
                }

            }
            else
            {
                // An arrayPosition of -1 means JsonObject is read as a single object, and
                // subFieldName is taken from it directly.
                if (arrayPosition == -1)
                {
                    var obj = new JsonDataClass(this.JsonObject);
                    if (obj != null)
                    {
                        val = obj.getPropertyValue(this.subFieldName);
                    }
                    // A lastPos of 0 or more goes one level deeper into the value just read,
                    // passing the full path settings to JsonDataClass.getValue.
                    if (lastPos > -1)
                    {
                        var child = new JsonDataClass(val);
                        val = child.getValue(this.arrayPosition, this.parentField, this.subFieldName, this.lastPos, this.lastFieldName);
                    }
                }
                else
                {
                    // Indexed access is left to JsonDataClass.getValue, which receives all the
                    // path settings.
                    var obj = new JsonDataClass(this.JsonObject);
                    val = obj.getValue(this.arrayPosition, this.parentField, this.subFieldName, this.lastPos, this.lastFieldName);
                }
            }
            return val;
        }

        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// 解析部分字段的json数据
        /// </summary>
        public void parse()
        {
            // Only the listed names are parsed; any other name leaves JsonObject as it was. A null
            // value sets JsonObject to null, and malformed JSON makes the Newtonsoft deserializer
            // throw out of parse.
            switch (this.name)
            {
                case "author_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<List<Author>>(this.value.ToString());
                    break;
                case "db_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<List<DbCategory>>(this.value.ToString());
                    break;
                case "publish_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Publish>(this.value.ToString());
                    break;
                case "series_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Series>(this.value.ToString());
                    break;
                case "source_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Source>(this.value.ToString());
                    break;
                case "dissertation_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Dissertation>(this.value.ToString());
                    break;
                case "evaluation_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Evaluation>(this.value.ToString());
                    break;
                case "fulltext_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Fulltext>(this.value.ToString());
                    break;
                case "process_json":
                    this.JsonObject = this.value == null ? null : JsonConvert.DeserializeObject<Process>(this.value.ToString());
                    break;
                default:
                    break;
            }
        }
    }
}
