/*
 * Sends a resume file to an external parsing API and stores the returned JSON as a new candidate
 * record in SQL Server tables. ResumeAnalyMain reads the file and detects its encoding.
 * AnalyMesoor then posts the bytes through CallMesoor. SaveMesoorResult deserializes the JSON and
 * checks for an existing matching resume; if there is none, it inserts the main ZPResumeInfo row,
 * then the child rows through SaveAttach, and finally the raw JSON into ZPResumeInfo_3. One THRDAL
 * instance is shared across these inserts, and its LastException is checked after each stage, so a
 * failure stops the later stages and is copied to this object and logged through LogError. Callers
 * read the outcome from the returned bool together with SameResume, SameResumeID, NewResumeID and
 * LastException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using TelleLia.Resume;
using MyHRDAL;
using TelleLia.Pub;

namespace TelleLia.Resume
{
    /// <summary>
    /// 美数简历解析
    /// </summary>
    public class MesoorResumeAnaly
    {
        /// <summary>
        /// Set by SaveMesoorResult. It is true when a matching resume already exists: that resume's
        /// ID goes to SameResumeID and nothing is inserted. It is false once a new main row has
        /// been inserted, whose ID goes to NewResumeID. It is left unchanged when the service reply
        /// is empty or the main insert fails.
        /// </summary>
        public bool SameResume;
        public int SameResumeID;
        /// <summary>
        /// Identity of the inserted ZPResumeInfo row, taken from SCOPE_IDENTITY(). It is set before
        /// the child inserts, so it holds the new ID even when a later stage fails and the method
        /// returns false.
        /// </summary>
        public int NewResumeID;

        /// <summary>
        /// 简历编码
        /// </summary>
        public string EncodingType = string.Empty;

        /// <summary>
        /// 最后一次异常消息
        /// </summary>
        public Exception LastException { get; set; }

        /// <summary>
        /// 解析操作主方法
        /// </summary>
        public bool ResumeAnalyMain(string filePath, string upUser, string subject)
        {
            //简历原始InputStream
            byte[] buffer;
            // FileMode.Open requires the file to exist. A buffer is sized from the file length,
            // and those bytes are both probed for their encoding and uploaded.
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
            }

            //尝试读取简历编码
            Encoding enc = BuYuResumeAnaly.GetEncoding(buffer);
            // EncodingName is the display name, such as "Unicode (UTF-8)" for UTF-8. Any name
            // containing UTF-8 is shortened to "UTF8", and all other names are kept as returned.
            EncodingType = enc.EncodingName;
            if (EncodingType.ToUpper().Contains("UTF-8"))
            {
                EncodingType = "UTF8";
            }

            // The detected encoding is only recorded in EncodingType; the raw bytes, not decoded
            // text, are what get uploaded and parsed.
            return AnalyMesoor(subject, filePath, buffer,  upUser);
        }

        /// <summary>
        /// 美数简历解析方法
        /// </summary>
        private bool AnalyMesoor(string subject, string filePath, byte[] buffer, string upUser)
        {
            //取出简历文件的名字
            string fileName = Path.GetFileName(filePath);
            //调用美数接口
            string mesoorResult = CallMesoor(fileName, buffer);
            // The service's reply string, which may be empty, goes straight to SaveMesoorResult,
            // whose bool becomes the result of the whole parse.
            return SaveMesoorResult(subject, upUser, mesoorResult);
        }

        /// <summary>
        /// 调用美数接口
        /// </summary>
        private string CallMesoor(string fileName, byte[] fileContent)
        {
            ZPParas para = ZPParas.Get();
            // ZPParas supplies the endpoints: EnableMesoorCloudApi picks the cloud URL, otherwise
            // the local one. The same flag decides below whether an Authorization bearer header is
            // added.
            string url = para.EnableMesoorCloudApi ? para.MesoorCloudApiUrl : para.MesoorLocalApiUrl;


            Dictionary<string, string> headerDic = new Dictionary<string, string>();
            if (para.EnableMesoorCloudApi)
            {
                //使用云端接口需要提供token
                headerDic.Add("Authorization", "Bearer " + para.MesoorCloudApiToken);
            }

            // The form carries no text fields. The resume bytes go as the single multipart file
            // part named "file", and the response body is returned as a string.
            NameValueCollection valueColletion = new NameValueCollection();
            Dictionary<string, byte[]> fileDic = new Dictionary<string, byte[]>();
            fileDic.Add("file", fileContent);
            
            return HttpHelper.PostMultipartFormData(url, headerDic, valueColletion, fileDic);
        }

        /// <summary>
        /// 保存美数解析结果
        /// </summary>
        private bool SaveMesoorResult(string subject, string upUser, string mesoorResult)
        {
            string jsonString = mesoorResult;
            // A null or empty reply is treated as a failed parse: false is returned without
            // touching SameResume, NewResumeID or LastException, and nothing is logged.
            if (string.IsNullOrEmpty(jsonString))
            {
                return false;
            }

            // The reply is mapped onto MesoorResume. The code below reads basic, expectation and
            // the child collections directly, so it relies on these being present in the JSON.
            MesoorResume resume = JsonConvert.DeserializeObject(jsonString, typeof(MesoorResume)) as MesoorResume;
            MesoorResumeBasic basic = resume.basic;

            // The four duplicate-check keys are turned into empty strings when missing, so the
            // check is never given null values.
            string email = basic.email ?? string.Empty;
            string name = basic.name ?? string.Empty;
            string gender = basic.gender ?? string.Empty;
            // Keeps only the date part of the ISO timestamp, e.g. "1990-05-01T00:00:00" becomes
            // "1990-05-01". A value with no 'T' is kept whole, and a missing birthday or iso gives
            // an empty string.
            string birthday = basic.birthday == null ? string.Empty : basic.birthday.iso == null ? string.Empty : basic.birthday.iso.Split('T')[0];
            // A result above zero is taken as the ID of an existing resume matching email, name,
            // gender and birthday for this subject. In that case the method reports success
            // without inserting anything.
            int sameResumeId = RecAnaly.AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(email, name, gender, birthday, subject);
            if (sameResumeId > 0)
            {
                SameResume = true;
                SameResumeID = sameResumeId;
                return true;
            }

            // Inserts the main row and, in the same batch, selects SCOPE_IDENTITY(), so
            // ExecuteScalar returns the new identity. OpDate and RKDate come from the database
            // server's getdate(), while the child rows later use the caller-side DateTime.Now.
            THRCommand command = new THRCommand("Insert Into ZPResumeInfo(" +
                    "A0177,A0121,A0111,IDAddress,A0101,A0102,A0103,A0104,A0105,A0109,A0124,F2,A0122,A0112,A0202,A0204,A0205,A0206,A0118," +
                    "ZPResumeInfo10,CITIZENSHIP,A0203,ZPResumeInfo5,SOURCE,A01109,A01110,Subject,OpName,OpDate,RKName,RKDate,NL,A0207," +
                    "ZPResumeInfo12,Weight,Height,PersonalWebsite,QQ,Tags,Course,WeChat,ZipCode,SelfEval) Values(" +
                    "@A0177,@A0121,@A0111,@IDAddress,@A0101,@A0102,@A0103,@A0104,@A0105,@A0109,@A0124,@F2,@A0122,@A0112,@A0202,@A0204,@A0205,@A0206,@A0118," +
                    "@ZPResumeInfo10,@CITIZENSHIP,@A0203,@ZPResumeInfo5,@SOURCE,@A01109,@A01110,@Subject,@OpName,getdate(),@RKName,getdate(),@NL,@A0207," +
                    "@ZPResumeInfo12,@Weight,@Height,@PersonalWebsite,@QQ,@Tags,@Course,@WeChat,@ZipCode,@SelfEval); Select SCOPE_IDENTITY();");
            // Each value is added as VarChar(2000) through SetParameterValue, so nulls from the
            // JSON become SQL NULL here. The child tables differ: there, missing values are stored
            // as empty strings.
            SetParameterValue(command, "@A0177", basic.chinese_id);
            SetParameterValue(command, "@A0121", basic.ethic);
            SetParameterValue(command, "@A0111", basic.hukou);
            SetParameterValue(command, "@IDAddress", basic.address);
            SetParameterValue(command, "@A0101", basic.name);
            // gender and birthday use the normalized locals, so if either is missing it is stored
            // as an empty string rather than NULL. name and email go in raw and may be NULL.
            SetParameterValue(command, "@A0102", gender);
            SetParameterValue(command, "@A0103", birthday);
            // Nullable numbers are turned into text only when present, so a missing work_year
            // stays NULL instead of becoming an empty string.
            SetParameterValue(command, "@A0104", basic.work_year.HasValue ? basic.work_year.ToString() : null);
            SetParameterValue(command, "@A0105", basic.marital);
            // A0109, F2 and SOURCE are always written as NULL by this insert.
            SetParameterValue(command, "@A0109", null);
            SetParameterValue(command, "@A0124", basic.degree);
            SetParameterValue(command, "@F2", null);
            SetParameterValue(command, "@A0122", basic.email);
            SetParameterValue(command, "@A0112", basic.location);
            // The location, position, industry and work-type lists are concatenated with no
            // separator, e.g. ["A","B"] becomes "AB". Tags below are the only list joined with
            // commas.
            SetParameterValue(command, "@A0202", string.Join("", resume.expectation.locations));
            SetParameterValue(command, "@A0204", string.Join("", resume.expectation.positions));
            // The expected salary is stored as "low-high". For example, gte 8000 with lte 12000
            // gives "8000-12000", gte alone gives "8000-", and a missing salary still stores "-".
            string salaryL = string.Empty, salaryH = string.Empty;
            if (resume.expectation.salary != null)
            {
                if (resume.expectation.salary.lte.HasValue)
                {
                    salaryH = resume.expectation.salary.lte.ToString();
                }
                if (resume.expectation.salary.gte.HasValue)
                {
                    salaryL = resume.expectation.salary.gte.ToString();
                }
            }
            SetParameterValue(command, "@A0205", salaryL + "-" + salaryH);
            SetParameterValue(command, "@A0206", basic.status);
            SetParameterValue(command, "@A0118", basic.phone);
            // Unlike birthday, graduate_date.iso is stored as returned, time part included, and is
            // NULL when absent.
            SetParameterValue(command, "@ZPResumeInfo10", basic.graduate_date == null ? null : basic.graduate_date.iso);
            SetParameterValue(command, "@CITIZENSHIP", basic.nationality);
            SetParameterValue(command, "@A0203", string.Join("", resume.expectation.industries));
            SetParameterValue(command, "@ZPResumeInfo5", basic.political);
            SetParameterValue(command, "@SOURCE", null);
            SetParameterValue(command, "@A01109", basic.school);
            SetParameterValue(command, "@A01110", basic.major);
            SetParameterValue(command, "@Subject", subject);
            // upUser is written as both OpName and RKName.
            SetParameterValue(command, "@OpName", upUser);
            SetParameterValue(command, "@RKName", upUser);
            SetParameterValue(command, "@NL", basic.age.HasValue ? basic.age.ToString() : null);
            SetParameterValue(command, "@A0207", string.Join("", resume.expectation.work_types));
            SetParameterValue(command, "@ZPResumeInfo12", basic.ancestrl_home);
            SetParameterValue(command, "@Weight", basic.weight);
            SetParameterValue(command, "@Height", basic.height);
            SetParameterValue(command, "@PersonalWebsite", basic.personal_website);
            SetParameterValue(command, "@QQ", basic.qq);
            SetParameterValue(command, "@Tags", string.Join(",", basic.tags));
            SetParameterValue(command, "@Course", basic.course);
            SetParameterValue(command, "@WeChat", basic.wechat);
            SetParameterValue(command, "@ZipCode", basic.zipcode);
            SetParameterValue(command, "@SelfEval", basic.self_eval);

            // A fresh THRDAL is created here and kept for every later insert in this method, so
            // each check of access.LastException reflects the stages run so far.
            THRDAL access = new THRDAL();
            // The code detects failure by checking access.LastException, which must be done before
            // ret is used.
            object ret = access.ExecuteScalar(command);
            //是否出错
            if (access.LastException != null)
            {
                LastException = access.LastException;
                // The failure is copied to LastException and written to ZPMesoorLog with subject
                // in the FileName column. No ID fields are changed on this path.
                LogError(subject, access.LastException.Message);
                return false;
            }

            SameResume = false;
            // SCOPE_IDENTITY() comes back as a decimal, so it is converted to int through its
            // string form.
            NewResumeID = Convert.ToInt32(ret.ToString());
            //保存附属数据
            DateTime dtNow = DateTime.Now;
            // One timestamp is taken for all child rows, so they share the same OPDate. The same
            // access object is passed in, so a failure inside SaveAttach is visible here through
            // LastException.
            SaveAttach(access, resume, NewResumeID, upUser, dtNow);
            // A failure here leaves the main row, and any child rows already written, in place.
            // NewResumeID still holds the new ID while false is returned.
            if (access.LastException != null)
            {
                LastException = access.LastException;
                LogError(subject, access.LastException.Message);
                return false;
            }

            //保存简历原始json
            THRCommand command3 = new THRCommand("Insert Into ZPResumeInfo_3(ResumeID,Content) Values(@ResumeID,@Content)");
            // The full service reply is saved as Text against the new ID. This happens only after
            // all child sections have passed their checks; it is skipped when any earlier stage
            // failed.
            command3.Parameters.Add("@ResumeID", SqlDbType.Int).Value = NewResumeID;
            command3.Parameters.Add("@Content", SqlDbType.Text).Value = mesoorResult;
            access.ExecuteNonQuery(command3);

            if (access.LastException != null)
            {
                LastException = access.LastException;
                LogError(subject, access.LastException.Message);
                return false;
            }
            // True here means a new resume and all its related rows were written. True is also
            // returned earlier for a duplicate, so callers tell the two apart with SameResume.
            return true;
        }

        /// <summary>
        /// 保存附属数据
        /// </summary>
        private void SaveAttach(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            //保存教育经历
            SaveAttachEducation(access, resume, resumeId, opName, opDate);
            // Sections run in a fixed order: education, work, project, intern, certificate,
            // language, skill. The shared access.LastException is checked after each one, so the
            // first failed section stops the rest. The caller re-checks it to report the error.
            if (access.LastException != null)
            {
                return;
            }

            //保存工作经历
            SaveAttachWork(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }

            //保存项目经历
            SaveAttachProject(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }

            //保存实习经历
            SaveAttachIntern(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }

            //保存证书
            SaveAttachCertificate(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }

            //保存语言
            SaveAttachLanguage(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }

            //保存技能
            SaveAttachSkill(access, resume, resumeId, opName, opDate);
            if (access.LastException != null)
            {
                return;
            }
        }

        /// <summary>
        /// 保存教育经历
        /// </summary>
        private void SaveAttachEducation(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            // An empty list writes nothing. The list itself is read without a null check, so it
            // must be present.
            if (resume.educations.Count == 0)
            {
                return;
            }

            string commandTextFormat = "Insert Into {0}(ZPResumeInfo_ID,OPName,OPDate,StartDate,EndDate,School,Academy,Degree,Majors,[Location],SchoolTags,Gpa) " +
                      "Values(@ZPResumeInfo_ID,@OPName,@OPDate,@StartDate,@EndDate,@School,@Academy,@Degree,@Majors,@Location,@SchoolTags,@Gpa)";
            // One command is built with typed parameters and reused for every item. Only the
            // values change per loop pass, and each item becomes one ExecuteNonQuery call.
            THRCommand command = new THRCommand();
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int);
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30);
            command.Parameters.Add("@OPDate", SqlDbType.DateTime);
            command.Parameters.Add("@StartDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@EndDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@School", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Academy", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Degree", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Majors", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Location", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@SchoolTags", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Gpa", SqlDbType.VarChar, 1000);
            // The table name is placed into the insert template through string.Format; here it is
            // MesoorEducation.
            command.CommandText = string.Format(commandTextFormat, "MesoorEducation");
            foreach (MesoorResumeEducation item in resume.educations)
            {
                command.Parameters["@ZPResumeInfo_ID"].Value = resumeId;
                command.Parameters["@OPName"].Value = opName;
                command.Parameters["@OPDate"].Value = opDate;
                // Only a null date_range is guarded. When date_range is present, start and end are
                // expected to be non-null, and their iso values are cut at 'T' as for the
                // birthday.
                command.Parameters["@StartDate"].Value = item.date_range == null ? string.Empty : item.date_range.start.iso == null ? string.Empty : item.date_range.start.iso.Split('T')[0];
                command.Parameters["@EndDate"].Value = item.date_range == null ? string.Empty : item.date_range.end.iso == null ? string.Empty : item.date_range.end.iso.Split('T')[0];
                command.Parameters["@School"].Value = item.school ?? string.Empty;
                command.Parameters["@Academy"].Value = item.academy ?? string.Empty;
                command.Parameters["@Degree"].Value = item.degree ?? string.Empty;
                // majors may be null, which becomes an empty string, whereas school_tags is joined
                // without a null check. Both lists are concatenated with no separator.
                command.Parameters["@Majors"].Value = item.majors == null ? string.Empty : string.Join("", item.majors);
                command.Parameters["@Location"].Value = item.location ?? string.Empty;
                command.Parameters["@SchoolTags"].Value = string.Join("", item.school_tags);
                command.Parameters["@Gpa"].Value = item.gpa ?? string.Empty;
                // Each item's insert is not checked inside the loop, so the remaining items are
                // still attempted. SaveAttach looks at the shared LastException only after the
                // loop ends.
                access.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 保存工作经历
        /// </summary>
        private void SaveAttachWork(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.works.Count == 0)
            {
                return;
            }

            string commandTextFormat = "Insert Into {0}(ZPResumeInfo_ID,OPName,OPDate,StartDate,EndDate,Company,CompanyType,CompanySizeRange,Department,Position,Industries,SalaryRange,SubordinateSize,[Location],[Description]) " +
                      "Values(@ZPResumeInfo_ID,@OPName,@OPDate,@StartDate,@EndDate,@Company,@CompanyType,@CompanySizeRange,@Department,@Position,@Industries,@SalaryRange,@SubordinateSize,@Location,@Description)";
            // Same reusable-command pattern as education, writing one MesoorWork row per work
            // entry.
            THRCommand command = new THRCommand();
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int);
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30);
            command.Parameters.Add("@OPDate", SqlDbType.DateTime);
            command.Parameters.Add("@StartDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@EndDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Company", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@CompanyType", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@CompanySizeRange", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Department", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Position", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Industries", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@SalaryRange", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@SubordinateSize", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Location", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Description", SqlDbType.VarChar, 1000);            
            command.CommandText = string.Format(commandTextFormat, "MesoorWork");
            foreach (MesoorResumeWork item in resume.works)
            {
                command.Parameters["@ZPResumeInfo_ID"].Value = resumeId;
                command.Parameters["@OPName"].Value = opName;
                command.Parameters["@OPDate"].Value = opDate;
                command.Parameters["@StartDate"].Value = item.date_range == null ? string.Empty : item.date_range.start.iso == null ? string.Empty : item.date_range.start.iso.Split('T')[0];
                command.Parameters["@EndDate"].Value = item.date_range == null ? string.Empty : item.date_range.end.iso == null ? string.Empty : item.date_range.end.iso.Split('T')[0];
                command.Parameters["@Company"].Value = item.company ?? string.Empty;
                command.Parameters["@CompanyType"].Value = item.company_type ?? string.Empty;

                // Company size and salary use the same "low-high" text as the expected salary. For
                // example, gte 50 with lte 200 gives "50-200", and a missing range gives "-".
                string sizeRangeL = string.Empty, sizeRangeH = string.Empty;
                if (item.company_size != null)
                {
                    if (item.company_size.lte.HasValue)
                    {
                        sizeRangeH = item.company_size.lte.ToString();
                    }
                    if (item.company_size.gte.HasValue)
                    {
                        sizeRangeL = item.company_size.gte.ToString();
                    }
                }
                command.Parameters["@CompanySizeRange"].Value = sizeRangeL + "-" + sizeRangeH;

                command.Parameters["@Department"].Value = item.department ?? string.Empty;
                command.Parameters["@Position"].Value = item.position ?? string.Empty;
                // industries is joined with no separator and without a null check.
                command.Parameters["@Industries"].Value = string.Join("", item.industries);

                // The locals are reset before the salary, so company size values cannot carry over
                // into SalaryRange.
                sizeRangeL = string.Empty;
                sizeRangeH = string.Empty;
                if (item.salary != null)
                {
                    if (item.salary.lte.HasValue)
                    {
                        sizeRangeH = item.salary.lte.ToString();
                    }
                    if (item.salary.gte.HasValue)
                    {
                        sizeRangeL = item.salary.gte.ToString();
                    }
                }
                command.Parameters["@SalaryRange"].Value = sizeRangeL + "-" + sizeRangeH;

                // subordinate_size becomes its number as text, or an empty string when absent.
                command.Parameters["@SubordinateSize"].Value = item.subordinate_size.HasValue ? item.subordinate_size.ToString() : string.Empty;
                command.Parameters["@Location"].Value = item.location ?? string.Empty;
                command.Parameters["@Description"].Value = item.description ?? string.Empty;
                access.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 保存项目经历
        /// </summary>
        private void SaveAttachProject(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.projects.Count == 0)
            {
                return;
            }

            string commandTextFormat = "Insert Into {0}(ZPResumeInfo_ID,OPName,OPDate,StartDate,EndDate,Company,[Name],Position,[Location],[Description]) " +
                      "Values(@ZPResumeInfo_ID,@OPName,@OPDate,@StartDate,@EndDate,@Company,@Name,@Position,@Location,@Description)";
            THRCommand command = new THRCommand();
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int);
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30);
            command.Parameters.Add("@OPDate", SqlDbType.DateTime);
            command.Parameters.Add("@StartDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@EndDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Company", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Name", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Position", SqlDbType.VarChar, 1000);            
            command.Parameters.Add("@Location", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Description", SqlDbType.VarChar, 1000);            
            // Project rows reuse one command like the other sections. Company, name, position,
            // location and description are stored with empty strings for missing values.
            command.CommandText = string.Format(commandTextFormat, "MesoorProject");
            foreach (MesoorResumeProject item in resume.projects)
            {
                command.Parameters["@ZPResumeInfo_ID"].Value = resumeId;
                command.Parameters["@OPName"].Value = opName;
                command.Parameters["@OPDate"].Value = opDate;
                command.Parameters["@StartDate"].Value = item.date_range == null ? string.Empty : item.date_range.start.iso == null ? string.Empty : item.date_range.start.iso.Split('T')[0];
                command.Parameters["@EndDate"].Value = item.date_range == null ? string.Empty : item.date_range.end.iso == null ? string.Empty : item.date_range.end.iso.Split('T')[0];
                command.Parameters["@Company"].Value = item.company ?? string.Empty;
                command.Parameters["@Name"].Value = item.name ?? string.Empty;
                command.Parameters["@Position"].Value = item.position ?? string.Empty;
                command.Parameters["@Location"].Value = item.location ?? string.Empty;
                command.Parameters["@Description"].Value = item.description ?? string.Empty;
                access.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 保存实习经历
        /// </summary>
        private void SaveAttachIntern(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.interns.Count == 0)
            {
                return;
            }

            string commandTextFormat = "Insert Into {0}(ZPResumeInfo_ID,OPName,OPDate,StartDate,EndDate,Company,CompanyType,CompanySizeRange,Department,Position,Industries,SalaryRange,SubordinateSize,[Location],[Description]) " +
                      "Values(@ZPResumeInfo_ID,@OPName,@OPDate,@StartDate,@EndDate,@Company,@CompanyType,@CompanySizeRange,@Department,@Position,@Industries,@SalaryRange,@SubordinateSize,@Location,@Description)";
            THRCommand command = new THRCommand();
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int);
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30);
            command.Parameters.Add("@OPDate", SqlDbType.DateTime);
            command.Parameters.Add("@StartDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@EndDate", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Company", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@CompanyType", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@CompanySizeRange", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Department", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Position", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Industries", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@SalaryRange", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@SubordinateSize", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Location", SqlDbType.VarChar, 1000);
            command.Parameters.Add("@Description", SqlDbType.VarChar, 1000);            
            command.CommandText = string.Format(commandTextFormat, "MesoorIntern");
            // Interns are deserialized as MesoorResumeWork. They are written with the same columns
            // and range formatting as work entries, but into MesoorIntern.
            foreach (MesoorResumeWork item in resume.interns)
            {
                command.Parameters["@ZPResumeInfo_ID"].Value = resumeId;
                command.Parameters["@OPName"].Value = opName;
                command.Parameters["@OPDate"].Value = opDate;
                command.Parameters["@StartDate"].Value = item.date_range == null ? string.Empty : item.date_range.start.iso == null ? string.Empty : item.date_range.start.iso.Split('T')[0];
                command.Parameters["@EndDate"].Value = item.date_range == null ? string.Empty : item.date_range.end.iso == null ? string.Empty : item.date_range.end.iso.Split('T')[0];
                command.Parameters["@Company"].Value = item.company ?? string.Empty;
                command.Parameters["@CompanyType"].Value = item.company_type ?? string.Empty;

                string sizeRangeL = string.Empty, sizeRangeH = string.Empty;
                if (item.company_size != null)
                {
                    if (item.company_size.lte.HasValue)
                    {
                        sizeRangeH = item.company_size.lte.ToString();
                    }
                    if (item.company_size.gte.HasValue)
                    {
                        sizeRangeL = item.company_size.gte.ToString();
                    }
                }
                command.Parameters["@CompanySizeRange"].Value = sizeRangeL + "-" + sizeRangeH;

                command.Parameters["@Department"].Value = item.department ?? string.Empty;
                command.Parameters["@Position"].Value = item.position ?? string.Empty;
                command.Parameters["@Industries"].Value = string.Join("", item.industries);

                sizeRangeL = string.Empty;
                sizeRangeH = string.Empty;
                if (item.salary != null)
                {
                    if (item.salary.lte.HasValue)
                    {
                        sizeRangeH = item.salary.lte.ToString();
                    }
                    if (item.salary.gte.HasValue)
                    {
                        sizeRangeL = item.salary.gte.ToString();
                    }
                }
                command.Parameters["@SalaryRange"].Value = sizeRangeL + "-" + sizeRangeH;

                command.Parameters["@SubordinateSize"].Value = item.subordinate_size.HasValue ? item.subordinate_size.ToString() : string.Empty;
                command.Parameters["@Location"].Value = item.location ?? string.Empty;
                command.Parameters["@Description"].Value = item.description ?? string.Empty;
                access.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 保存证书
        /// </summary>
        private void SaveAttachCertificate(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.certificates.Count == 0)
            {
                return;
            }

            // All certificate names are folded into one comma-separated string and saved as a
            // single row, e.g. names "A" and "B" give "A,B". A comma is added only once the
            // builder already has text, so an empty first name means no comma before the next one.
            StringBuilder name = new StringBuilder(200);

            foreach (MesoorResumeCertificate item in resume.certificates)
            {
                if (name.Length > 0)
                {
                    name.Append(",");
                }
                name.Append(item.name);
            }

            string commandText = "Insert Into MesoorCertificate(ZPResumeInfo_ID,OPName,OPDate,[Name]) Values(@ZPResumeInfo_ID,@OPName,@OPDate,@Name)";
            THRCommand command = new THRCommand(commandText);
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int).Value = resumeId;
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30).Value = opName;
            command.Parameters.Add("@OPDate", SqlDbType.DateTime).Value = opDate;
            command.Parameters.Add("@Name", SqlDbType.VarChar, 1000).Value = name.ToString();
            access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// 保存语言
        /// </summary>
        private void SaveAttachLanguage(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.languages.Count == 0)
            {
                return;
            }

            StringBuilder name = new StringBuilder(200);

            // Languages are stored the same way as certificates: one MesoorLanguage row holding
            // all names joined by commas.
            foreach (MesoorResumeLanguage item in resume.languages)
            {
                if (name.Length > 0)
                {
                    name.Append(",");
                }
                name.Append(item.name);
            }

            string commandText = "Insert Into MesoorLanguage(ZPResumeInfo_ID,OPName,OPDate,[Name]) Values(@ZPResumeInfo_ID,@OPName,@OPDate,@Name)";
            THRCommand command = new THRCommand(commandText);
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int).Value = resumeId;
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30).Value = opName;
            command.Parameters.Add("@OPDate", SqlDbType.DateTime).Value = opDate;
            command.Parameters.Add("@Name", SqlDbType.VarChar, 1000).Value = name.ToString();
            access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// 保存技能
        /// </summary>
        private void SaveAttachSkill(THRDAL access, MesoorResume resume, int resumeId, string opName, DateTime opDate)
        {
            if (resume.skills.Count == 0)
            {
                return;
            }

            StringBuilder name = new StringBuilder(200);

            // Skills follow the same pattern, producing a single MesoorSkill row with the
            // comma-joined names.
            foreach (MesoorResumeSkill item in resume.skills)
            {
                if (name.Length > 0)
                {
                    name.Append(",");
                }
                name.Append(item.name);
            }

            string commandText = "Insert Into MesoorSkill(ZPResumeInfo_ID,OPName,OPDate,[Name]) Values(@ZPResumeInfo_ID,@OPName,@OPDate,@Name)";
            THRCommand command = new THRCommand(commandText);
            command.Parameters.Add("@ZPResumeInfo_ID", SqlDbType.Int).Value = resumeId;
            command.Parameters.Add("@OPName", SqlDbType.VarChar, 30).Value = opName;
            command.Parameters.Add("@OPDate", SqlDbType.DateTime).Value = opDate;
            command.Parameters.Add("@Name", SqlDbType.VarChar, 1000).Value = name.ToString();
            access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// 设置参数值
        /// </summary>
        private static void SetParameterValue(THRCommand command, string parameterName, string parameterValue)
        {
            // Each call adds a new VarChar(2000) parameter, so each name is set only once per
            // command. A null value is stored as DBNull.Value, so the column receives SQL NULL.
            command.Parameters.Add(parameterName, SqlDbType.VarChar, 2000);
            if (parameterValue == null)
            {
                command.Parameters[parameterName].Value = DBNull.Value;
            }
            else
            {
                command.Parameters[parameterName].Value = parameterValue;
            }
        }

        /// <summary>
        /// 记录错误信息
        /// </summary>
        public void LogError(string fileName,string message)
        {
            // Writes to ZPMesoorLog through its own THRDAL, separate from the access object that
            // failed, with AddTime from the server's getdate(). Whether this insert itself
            // succeeds is not checked.
            THRCommand command = new THRCommand("Insert Into ZPMesoorLog(FileName,Message,AddTime)Values(@FileName,@Message,getdate())");
            // Unlike the resume inserts, these parameters are NVarChar, sized 500 and 4000.
            command.Parameters.Add("@FileName", SqlDbType.NVarChar, 500).Value = fileName;
            command.Parameters.Add("@Message", SqlDbType.NVarChar, 4000).Value = message;

            THRDAL dal = new THRDAL();
            dal.ExecuteNonQuery(command);
        }
    }
}
