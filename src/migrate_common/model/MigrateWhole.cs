/*
 * Flattens one migration record into plain properties. Raw column values come in by property name.
 * split then parses each JSON text column with Json.NET into the properties grouped under it: it
 * keeps the first few list entries in numbered slots and joins names into "; " lists. getValue,
 * setValue, getFieldNames and existProperty all work by reflection over the public properties, so
 * a new property is reachable by name with no other change. The *_json strings must be set before
 * split. Each parser catches its own exceptions, and a skipped or failed parse leaves its
 * properties as they were.
 */
using migrate_common.model.JsonData;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Guodao;

namespace migrate_common.model
{
    public class MigrateWhole
    {
        public int id { get; set; }
        //文献五元组
        public string gui { get; set; }
        public string doc_type { get; set; }
        public string title { get; set; }
        public string title_cn { get; set; }
        /// <summary>
        /// A JSON array of author objects. processAuthorJson reads it into authors, organs and the
        /// author, email, organ, organ_name and organ_id groups below.
        /// </summary>
        public string author_json { get; set; }
        public string subject { get; set; }
        public string machine_subject { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public string lang { get; set; }
        /// <summary>
        /// A JSON array of db_name/category pairs, read by processDbJson into db_names and up to
        /// six numbered db_name and category slots.
        /// </summary>
        public string db_json { get; set; }
        public string publish_json { get; set; }
        public string series_json { get; set; }
        public string source_json { get; set; }
        public string evaluation_json { get; set; }
        public string fulltext_json { get; set; }
        /// <summary>
        /// A JSON object whose school member is an array; processDissertationJson fills the degree
        /// fields and up to three school slots from it.
        /// </summary>
        public string dissertation_json { get; set; }
        public string process_json { get; set; }
        public string elog_json { get; set; }

        //------------------------------------------------
        //文献扩展属性
        public string authors { get; set; }
        /// <summary>
        /// Like authors above, organs, db_names and school_names join names from every kept entry
        /// with "; ". The numbered properties keep only the first entries by position.
        /// </summary>
        public string organs { get; set; }
        public string db_names { get; set; }
        public string school_names { get; set; }
        //作者
        public string author { get; set; }
        public string email { get; set; }
        public string organ { get; set; }
        public string organ_name { get; set; }
        public string organ_id { get; set; }
        //专辑
        public string db_name { get; set; }
        public string category { get; set; }
        //学位信息
        public string school_name { get; set; }
        public string school_id { get; set; }
        public string department { get; set; }
        public string country_name { get; set; }
        public string country_code { get; set; }
        public string state_name { get; set; }
        public string state_code { get; set; }
        /// <summary>
        /// After processAuthorJson, author1 equals author, and slots with no matching kept entry
        /// hold the empty string rather than null.
        /// </summary>
        public string author1 { get; set; } public string author2 { get; set; } public string author3 { get; set; } 
        public string email1 { get; set; }  public string email2 { get; set; } public string email3 { get; set; }
        public string organ1 { get; set; } public string organ2 { get; set; } public string organ3 { get; set; }
        public string organ_name1 { get; set; } public string organ_name2 { get; set; } public string organ_name3 { get; set; }
        public string organ_id1 { get; set; } public string organ_id2 { get; set; } public string organ_id3 { get; set; }
        /// <summary>
        /// Six database slots; db_nameN and categoryN always come from the same kept db_json entry.
        /// </summary>
        public string db_name1 { get; set; } public string db_name2 { get; set; } public string db_name3 { get; set; }
        public string db_name4 { get; set; } public string db_name5 { get; set; } public string db_name6 { get; set; }
        public string category1 { get; set; } public string category2 { get; set; } public string category3 { get; set; }
        public string category4 { get; set; } public string category5 { get; set; } public string category6 { get; set; }
        /// <summary>
        /// Three school slots; every school property with suffix N comes from the same kept school
        /// entry, so they stay aligned.
        /// </summary>
        public string school_name1 { get; set; } public string school_name2 { get; set; } public string school_name3 { get; set; }
        public string school_id1 { get; set; } public string school_id2 { get; set; } public string school_id3 { get; set; }
        public string department1 { get; set; } public string department2 { get; set; } public string department3 { get; set; }
        public string country_name1 { get; set; } public string country_name2 { get; set; } public string country_name3 { get; set; }
        public string country_code1 { get; set; } public string country_code2 { get; set; } public string country_code3 { get; set; }
        public string state_name1 { get; set; } public string state_name2 { get; set; } public string state_name3 { get; set; }
        public string state_code1 { get; set; } public string state_code2 { get; set; } public string state_code3 { get; set; }

        //出版信息
        public string publisher_name { get; set; }
        public string publisher_id { get; set; }
        public string publish_time { get; set; }
        /// <summary>
        /// Parsed publish_json supplies year and month as ints; a missing value becomes 0, not
        /// null.
        /// </summary>
        public int year { get; set; }
        public int month { get; set; }
        public string identifier { get; set; }

        //会议信息
        public string series_name { get; set; }
        public string series_id { get; set; }
        public string special_no { get; set; }
        public string vol { get; set; }
        public string issue { get; set; }
        public string sponsor { get; set; }
        public string meeting_name { get; set; }
        public string meeting_id { get; set; }

        //Source
        public string source { get; set; }
        public string source_md5 { get; set; }
        public string ref_page { get; set; }
        public string ref_domain { get; set; }
        public string organization { get; set; }
        public string file_name { get; set; }
        public string file_type { get; set; }
        public string file_md5 { get; set; }
        public string page { get; set; }
        public string local_path { get; set; }
        public string remote_path { get; set; }
        public string urlforpublish { get; set; }
        public string file_origin_name { get; set; }
        //学位论文信息
        public string xk_cn { get; set; }
        public string xk_en { get; set; }
        public string degree { get; set; }
        public string tutor { get; set; }
        public string major { get; set; }

        //Evaluation
        public int encrypted { get; set; }
        public int mirror_quality { get; set; }
        public int need_repair { get; set; }
        public int is_img { get; set; }
        public int pages { get; set; }
        public int words { get; set; }
        /// <summary>
        /// Filled by processSourceJson from source_json, not by processEvaluationJson.
        /// </summary>
        public int file_size { get; set; }

        //Fulltext
        public string reference { get; set; }
        public string full_content { get; set; }
        public string short_full_content { get; set; }
        public string half_full_content { get; set; }

        //Process
        public string cb_user { get; set; }
        /// <summary>
        /// A time absent from process_json is copied over as DateTime.MinValue, since the Process
        /// property can't be null.
        /// </summary>
        public DateTime cb_time { get; set; }
        public int cb_status { get; set; }
        public string cb_comment { get; set; }
        public int dl_status { get; set; }
        public string zr_user { get; set; }
        public DateTime zr_time { get; set; }
        public int zr_status { get; set; }
        public string zr_comment { get; set; }
        public string zj_user { get; set; }
        public DateTime zj_time { get; set; }
        public int zj_status { get; set; }
        public string zj_comment { get; set; }
        public string from_tool { get; set; }
        public string group_code { get; set; }

        /// <summary>
        /// A public field, not a property, so getFieldNames, getValue and setValue never see it.
        /// getValue overwrites it with the last unknown name, and nothing here clears it.
        /// </summary>
        public string not_found_field = "";

        public MigrateWhole() { }

        /// <summary>
        /// Copies every public property of raw into this object: each name is read through
        /// raw.getValue and written by setValue, which matches case-insensitively. Raw properties
        /// with no counterpart here are skipped without error. The JSON columns stay unparsed until
        /// split runs.
        /// </summary>
        public MigrateWhole(MigrateRow raw)
        {
            raw.GetType().GetProperties().ForEach((p) => {
                var v = raw.getValue(p.Name);
                setValue(p.Name, v);
            });
        }

        /// <summary>
        /// Requires the *_json strings to be set first. Each step writes its own distinct
        /// properties and catches its own exceptions, so step order doesn't change the result and
        /// one bad column doesn't stop the others. Calling split again overwrites only the groups
        /// whose JSON parses.
        /// </summary>
        public void split()
        {
            processAuthorJson();    //取author相关字段
            processDbJson();        //取专辑相关字段 
            processPublishJson();   //取出版信息相关字段
            processSeriesJson();    //会议论文
            processDissertationJson();  //学位论文
            
            processEvaluationJson();
            processFulltextJson();
            processProcessJson();
            processSourceJson();

            processElogJson();
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively over the public properties, unlike
        /// setValue; value types come back boxed. An unknown name returns null, the same result as
        /// a property holding null, and is recorded in not_found_field.
        /// </summary>
        public object getValue(string fieldName)
        {
            foreach (var f in this.GetType().GetProperties())
            {
                if(f.Name == fieldName)
                {
                    return f.GetValue(this, null);
                }
            }

            not_found_field = fieldName;
            return null;
        }

        /// <summary>
        /// Matches case-insensitively with no break, so every property whose lowercased name equals
        /// the lowercased field is set; for example, "Author1" reaches author1. Unknown names are
        /// ignored. PropertyInfo.SetValue does no conversion, so a value of the wrong type, such as
        /// a string for year, throws ArgumentException.
        /// </summary>
        public void setValue(string field, object value)
        {
            foreach (var f in this.GetType().GetProperties())
            {
                if (f.Name.ToLower() == field.ToLower())
                {
                    f.SetValue(this, value, null);
                }
            }
        }

        /// <summary>
        /// Returns the lower-cased names of every public property, in reflection order;
        /// not_found_field is a field and is not listed.
        /// </summary>
        public List<string> getFieldNames()
        {
            var list = new List<string>();
            var properties = GetType().GetProperties();

            for (int i = 0; i < properties.Count(); i++)
            {
                list.Add(properties[i].Name.ToLower());
            }

            return list;
        }

        /// <summary>
        /// Rebuilds the name list on each call and compares lower-cased, so "DB_NAME3" and
        /// "db_name3" both return true.
        /// </summary>
        public bool existProperty(string name)
        {
            var fieldList = getFieldNames();
            return fieldList.Contains(name.ToLower());
        }

        //处理字段: source_json

        private void processSourceJson()
        {
            // There is no IsEmpty guard here, so a null or empty source_json is handled only by
            // the catch, and all source properties keep their previous values.
            try
            {
                var obj = JsonConvert.DeserializeObject<Source>(source_json);
                source = obj.source;
                source_md5 = obj.source_md5;
                ref_page = obj.ref_page;
                ref_domain = obj.ref_domain;
                organization = obj.organization;
                file_name = obj.file_name;
                file_type = obj.file_type;
                file_size = obj.file_size;
                file_md5 = obj.file_md5;
                page = obj.page;
                local_path = obj.local_path;
                remote_path = obj.remote_path;
                urlforpublish = obj.urlforpublish;
                file_origin_name = obj.file_origin_name;
            }
            catch (Exception) { }
        }

        //处理字段: elog_json
        private void processElogJson()
        {

        }

        //处理字段: process_json
        private void processProcessJson()
        {
            // Returning before parsing means an empty column leaves the cb, zr and zj properties
            // as they were instead of resetting them; the other parsers with this guard behave the
            // same way.
            if (process_json.IsEmpty())
                return;

            // Deserialization finishes before any assignment, so malformed JSON changes nothing. A
            // JSON null gives a null obj, and the first read throws into the same catch.
            try
            {
                var obj = JsonConvert.DeserializeObject<Process>(process_json);
                cb_user = obj.cb_user;
                cb_time = obj.cb_time;
                cb_status = obj.cb_status;
                cb_comment = obj.cb_comment;
                dl_status = obj.dl_status;
                zr_user = obj.zr_user;
                zr_time = obj.zr_time;
                zr_status = obj.zr_status;
                zr_comment = obj.zr_comment;
                zj_user = obj.zj_user;
                zj_time = obj.zj_time;
                zj_status = obj.zj_status;
                zj_comment = obj.zj_comment;
                from_tool = obj.from_tool;
                group_code = obj.group_code;
            }
            catch (Exception) { }
        }


        //处理字段: fulltext_json
        private void processFulltextJson()
        {
            if (fulltext_json.IsEmpty())
                return;

            try
            {
                var obj = JsonConvert.DeserializeObject<Fulltext>(fulltext_json);
                reference = obj.reference;
                full_content = obj.full_content;
                short_full_content = obj.short_full_content;
                half_full_content = obj.half_full_content;
            }
            catch (Exception) { }
        }

        //处理字段：evaluation_json
        private void processEvaluationJson()
        {
            if (evaluation_json.IsEmpty())
                return;

            try
            {
                var obj = JsonConvert.DeserializeObject<Evaluation>(evaluation_json);
                // Keys missing from evaluation_json deserialize to 0 and overwrite any earlier
                // value.
                encrypted = obj.encrypted;
                mirror_quality = obj.mirror_quality;
                need_repair = obj.need_repair;
                is_img = obj.is_img;
                pages = obj.pages;
                words = obj.words;
            }
            catch (Exception) { }
        }

        private void processDissertationJson()
        {
            if (dissertation_json.IsEmpty())
                return;

            try
            {
                var obj = JsonConvert.DeserializeObject<Dissertation>(dissertation_json);
                xk_cn = obj.xk_cn;
                xk_en = obj.xk_en;
                degree = obj.degree;
                tutor = obj.tutor;
                major = obj.major;


                // If school comes back null, the degree fields above are already set and only the
                // school properties stay untouched.
                var schools = obj.school;
                if (schools != null)
                {
                    // Entries failing IsNotEmpty on school_name are dropped before indexing. With
                    // schools named X, empty and Y, slot 1 gets X, slot 2 gets Y and slot 3 gets
                    // the empty string.
                    schools = schools.Filter((s) => s.school_name.IsNotEmpty()).ToList();

                    // school_names joins the kept names after ToUniqStringList, e.g. "X; Y".
                    school_names = string.Join("; ", schools.Map((s) => s.school_name).ToUniqStringList());
                    // The unsuffixed and suffix-1 properties share one value. With no kept
                    // schools, every slot, school_name included, becomes the empty string.
                    school_name = schools.Count > 0 ? schools[0].school_name : ""; school_name1 = school_name;
                    school_name2 = schools.Count > 1 ? schools[1].school_name : "";
                    school_name3 = schools.Count > 2 ? schools[2].school_name : "";
                    school_id1 = schools.Count > 0 ? schools[0].school_id : ""; school_id = school_id1;
                    school_id2 = schools.Count > 1 ? schools[1].school_id : "";
                    school_id3 = schools.Count > 2 ? schools[2].school_id : "";
                    department = schools.Count > 0 ? schools[0].department : ""; department1 = department;
                    department2 = schools.Count > 1 ? schools[1].department : "";
                    department3 = schools.Count > 2 ? schools[2].department : "";
                    country_name = schools.Count > 0 ? schools[0].country_name : ""; country_name1 = country_name;
                    country_name2 = schools.Count > 1 ? schools[1].country_name : "";
                    country_name3 = schools.Count > 2 ? schools[2].country_name : "";
                    country_code = schools.Count > 0 ? schools[0].country_code : ""; country_code1 = country_code;
                    country_code2 = schools.Count > 1 ? schools[1].country_code : "";
                    country_code3 = schools.Count > 2 ? schools[2].country_code : "";
                    state_name = schools.Count > 0 ? schools[0].state_name : ""; state_name1 = state_name;
                    state_name2 = schools.Count > 1 ? schools[1].state_name : "";
                    state_name3 = schools.Count > 2 ? schools[2].state_name : "";
                    state_code = schools.Count > 0 ? schools[0].state_code : ""; state_code1 = state_code;
                    state_code2 = schools.Count > 1 ? schools[1].state_code : "";
                    state_code3 = schools.Count > 2 ? schools[2].state_code : "";
                }
            }
            catch (Exception) { }
        }

        //会议
        private void processSeriesJson()
        {
            if (series_json.IsEmpty())
                return;
            try
            {
                // Every Series member is a string, so missing keys copy as null.
                var obj = JsonConvert.DeserializeObject<Series>(series_json);
                series_name = obj.series_name;
                series_id = obj.series_id;
                special_no = obj.special_no;
                vol = obj.vol;
                issue = obj.issue;
                sponsor = obj.sponsor;
                meeting_name = obj.meeting_name;
                meeting_id = obj.meeting_id;
            }
            catch (Exception) { }
        }

        //出版信息
        private void processPublishJson()
        {
            if (publish_json.IsEmpty())
                return;

            try
            {
                var obj = JsonConvert.DeserializeObject<Publish>(publish_json);

                publisher_name = obj.publisher_name;
                publisher_id = obj.publisher_id;
                // publish_time stays a string; it is copied as written and not parsed into a date
                // here.
                publish_time = obj.publish_time;
                year = obj.year;
                month = obj.month;
                identifier = obj.identifier;
            }
            catch (Exception) { }
        }

        //处理字段: db_json
        private void processDbJson()
        {
            if (db_json.IsEmpty())
                return;

            try
            {
                // Kept entries are those whose db_name passes IsNotEmpty; a category on a dropped
                // entry is lost with it.
                var array = JsonConvert.DeserializeObject<List<DbCategory>>(db_json);
                array = array.Filter((s) => s.db_name.IsNotEmpty()).ToList();

                // db_names is joined from the plain list with no ToUniqStringList step, so a name
                // repeated across entries appears repeatedly.
                db_names = String.Join("; ", array.Map((s) => s.db_name).ToList());
                // With three entries where the second has an empty db_name, db_name1 takes the
                // first, db_name2 takes the third, and db_name3 to db_name6 are empty strings.
                db_name = array.Count > 0 ? array[0].db_name : ""; db_name1 = db_name;
                db_name2 = array.Count > 1 ? array[1].db_name : "";
                db_name3 = array.Count > 2 ? array[2].db_name : "";
                db_name4 = array.Count > 3 ? array[3].db_name : "";
                db_name5 = array.Count > 4 ? array[4].db_name : "";
                db_name6 = array.Count > 5 ? array[5].db_name : "";
                category = array.Count > 0 ? array[0].category : ""; category1 = category;
                category2 = array.Count > 1 ? array[1].category : "";
                category3 = array.Count > 2 ? array[2].category : "";
                category4 = array.Count > 3 ? array[3].category : "";
                category5 = array.Count > 4 ? array[4].category : "";
                category6 = array.Count > 5 ? array[5].category : "";
            }
            catch (Exception) { }
        }

        //处理字段: author_json
        private void processAuthorJson()
        {
            if (author_json.IsEmpty())
                return;

            try
            {
                // Authors whose author name fails IsNotEmpty are dropped first, so every index
                // below, including those for email and organ, counts only kept authors.
                var array = JsonConvert.DeserializeObject<List<Author>>(author_json);
                array = array.Filter((p) => p.author.IsNotEmpty()).ToList();    //过滤空作者
                
                //作者字段
                authors = String.Join("; ", array.Map((a) => a.author).ToUniqStringList());
                // authors joins every kept name after ToUniqStringList, while author and author1
                // to author3 hold the first three by position.
                author = array.Count > 0 ? array[0].author : "";
                author1 = author;
                author2 = array.Count > 1 ? array[1].author : "";
                author3 = array.Count > 2 ? array[2].author : "";

                //邮件地址
                email = array.Count > 0 ? array[0].email : "";
                // email and email1 both read array[0] directly, so they always match after
                // parsing.
                email1 = array.Count > 0 ? array[0].email : "";
                email2 = array.Count > 1 ? array[1].email : "";
                email3 = array.Count > 2 ? array[2].email : "";

                //机构相关字段
                organs = String.Join("; ", array.Filter((a) => a.organ.IsNotEmpty()).Map((a) => a.organ).ToUniqStringList());
                // organs filters again on organ, but the numbered organ slots index kept authors.
                // With A (organ empty) and B (organ X), organs is "X" while organ1 is empty and
                // organ2 is X.
                organ = array.Count > 0 ? array[0].organ : "";
                organ1 = organ;
                organ2 = array.Count > 1 ? array[1].organ : "";
                organ3 = array.Count > 2 ? array[2].organ : "";

                //机构名称
                organ_name = array.Count > 0 ? array[0].organ_name : "";
                // organ_name and organ_id follow the same author positions as organ, so slot N of
                // each describes the Nth kept author.
                organ_name1 = organ_name;
                organ_name2 = array.Count > 1 ? array[1].organ_name : "";
                organ_name3 = array.Count > 2 ? array[2].organ_name : "";

                //机构编号
                organ_id = array.Count > 0 ? array[0].organ_id : "";
                organ_id1 = organ_id;
                organ_id2 = array.Count > 1 ? array[1].organ_id : "";
                organ_id3 = array.Count > 2 ? array[2].organ_id : "";
            }
            catch (Exception) { }
        }

    }
}
