/*
 * Sends a resume's raw bytes to a remote parsing service as base64 JSON, then stores the parsed
 * result in SQL Server tables through THRCommand and THRDAL. ResumeAnalyMain takes a file path,
 * and the two ResumeAnalyMain2 overloads take text or bytes already in memory. Each route calls
 * CallBuYu and passes the reply text to SaveBuYuResult. SaveBuYuResult checks the service's error
 * code and looks for an existing matching resume; if none is found it inserts the main
 * ZPResumeInfo row, then the per-section detail rows through SaveAttach, then the original text
 * into ZPResumeInfo_3. Results reach the caller through the bool return and the public SameResume,
 * SameResumeID, NewResumeID and LastException members, and failures are also written to ZPBuYuLog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Linq;
using MyHRDAL;
using TelleLia.Resume.RecAnaly;

namespace TelleLia.Resume
{
    /// <summary>
    /// Holds one pair of service credentials plus the outcome fields of the latest call. Those
    /// fields are not reset when a new call starts, so after a call only the members set on that
    /// call's own path describe it.
    /// </summary>
    public class BuYuResumeAnaly
    {
        /// <summary>
        /// True when the latest SaveBuYuResult found a stored resume matching this one instead of
        /// inserting. It is set to false only on the insert path, so a call that fails before
        /// either path leaves the earlier value in place.
        /// </summary>
        public bool SameResume;
        /// <summary>
        /// Assigned only on the duplicate path, from the ID returned by the matching check, which
        /// is always greater than zero when it is stored here.
        /// </summary>
        public int SameResumeID;
        /// <summary>
        /// Assigned from SCOPE_IDENTITY right after the main row insert and before the detail rows
        /// are written. It can therefore hold a fresh ID even when the same call later returns
        /// false because a detail or original-text insert failed.
        /// </summary>
        public int NewResumeID;
        /// <summary>
        /// Filled only by ResumeAnalyMain, from the detected encoding's EncodingName, with any name
        /// containing UTF-8 shortened to UTF8. The bytes sent to the service are never re-encoded
        /// with it; it only reports what was detected.
        /// </summary>
        public string EncodingType = string.Empty;//对方编码类型，暂时做成公开
        private string BuYuUserName = string.Empty;//布鱼账户
        private string BuYuPassword = string.Empty;//布鱼密码

        /// <summary>
        /// 布鱼简历解析服务地址
        /// </summary>
        public static string BuYuApiUrl { get; set; } = "https://www.cv-parser.com/buyu-api/parse";

        //GB2312 等代码页在 .NET 上要先注册代码页编码
        static BuYuResumeAnaly() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        /// <summary>
        /// Stores the account name and password that CallBuYu copies into the name and password
        /// fields of every request body. Neither value is checked here, so a wrong account shows up
        /// only later, as a non-1 error_code from the service handled in SaveBuYuResult.
        /// </summary>
        public BuYuResumeAnaly(string buYuUserName, string buYuPassword)
        {
            BuYuUserName = buYuUserName;
            BuYuPassword = buYuPassword;
        }

        /// <summary>
        /// Set when the service returns an error code other than 1 and when THRDAL reports a
        /// database failure. This class never clears it, so after a successful call it may still
        /// hold an exception from an earlier one.
        /// </summary>
        public Exception LastException { get; set; }

        /// <summary>
        /// File route: reads the whole file into memory, records the guessed encoding in
        /// EncodingType, and sends the unchanged bytes with the bare file name to the service.
        /// Returns false for an empty reply, a service error code or a database failure, and true
        /// both for a new insert and for a detected duplicate, which callers tell apart through
        /// SameResume.
        /// </summary>
        public bool ResumeAnalyMain(string filePath, string upUser, string subject)
        {
            byte[] buff;
            // FileMode.Open needs an existing file; a missing or locked file throws here, and that
            // exception leaves the method instead of landing in LastException.
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                // The buffer is sized to the full file length so the whole content goes to the
                // service in a single request.
                buff = new byte[fs.Length];
                fs.Read(buff, 0, buff.Length);
            }
            // Detection only feeds EncodingType; AnalyBuYu below receives the raw buffer, not
            // decoded text.
            Encoding en = GetEncoding(buff);
            EncodingType = en.EncodingName;
            // Example: Encoding.UTF8's EncodingName contains UTF-8, so EncodingType becomes UTF8;
            // the names of the other detected encodings are kept exactly as the framework gives
            // them.
            if (EncodingType.ToUpper().Contains("UTF-8")) { EncodingType = "UTF8"; }
            return AnalyBuYu(subject, filePath, buff, upUser);
        }

        /// <summary>
        /// Guesses a text encoding in a fixed order: the UTF-8 structural check or the EF BB BF
        /// byte order mark, then the UTF-16 little-endian mark FF FE, then the big-endian mark FE
        /// FF, and GB2312 for everything else. Because the UTF-8 test comes first, any input whose
        /// bytes form valid UTF-8 sequences is reported as UTF-8 even without a mark.
        /// </summary>
        public static Encoding GetEncoding(byte[] bytes)
        {
            // The UTF-8 test runs only for three or more bytes, so a one- or two-byte input never
            // reports UTF-8; for example the two ASCII bytes 0x41 0x42 fall through to GB2312.
            if (bytes.Length > 2)
            {
                // Plain ASCII passes CheckUTF8Bytes, so ASCII text is reported as UTF-8. A UTF-16
                // mark does not pass: 0xFF has eight leading 1 bits and 0xFE has seven, and both
                // counts are rejected, which is why those inputs reach the checks below.
                if (CheckUTF8Bytes(bytes) || (((bytes[0] == 0xEF) && (bytes[1] == 0xBB)) && (bytes[2] == 0xBF)))
                {
                    return Encoding.UTF8;
                }
            }
            // Little-endian UTF-16 byte order mark FF FE; only reached after the UTF-8 test has
            // already failed.
            if ((bytes.Length > 1) && ((bytes[0] == 0xFF) && (bytes[1] == 0xFE)))
            {
                return Encoding.Unicode;
            }
            // Big-endian UTF-16 byte order mark FE FF, checked after the little-endian mark; the
            // two cannot both match the same first two bytes.
            if ((bytes.Length > 1) && ((bytes[0] == 0xFE) && (bytes[1] == 0xFF)))
            {
                return Encoding.BigEndianUnicode;
            }
            // Fallback for all remaining input, including an empty array. Looking up GB2312 by
            // name depends on the code-page provider registered in the static constructor.
            return Encoding.GetEncoding("GB2312");
        }

        /// <summary>
        /// 验证byte数组是否为UTF-8, 主要用于对字符串进行字节编码后的验证.
        /// 主要判断逻辑为UTF-8的编码规则:
        /// 1.对于, 单字节字符, 第一位为0, 后7位为字符的unicode编码.
        /// 2.对于多字节字符, 第一个字节的开头N个bit设置为1, 第N+1个bit设置为0, 后面的字节的前两个bit一定设置为10.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool CheckUTF8Bytes(byte[] data)
        {
            // Number of bytes still expected for the current character, the current byte included;
            // 1 means the next byte must begin a new character.
            int charByteCounter = 1;
            byte curByte;
            for (var i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    // Bytes below 0x80 are complete single-byte characters and leave the counter
                    // at 1.
                    if (curByte >= 0x80)
                    {
                        // Counts the leading 1 bits after the first by shifting left; the compound
                        // assignment on a byte keeps only 8 bits each time. Example: 0xE4
                        // (11100100) becomes 0xC8, then 0x90, then 0x20, so the loop runs twice
                        // and the counter reaches 3 for a three-byte character.
                        while ((((curByte <<= 1) & 0x80) != 0))
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X  
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // Rejected cases: a byte of the form 10xxxxxx at a character start
                            // (0x80 shifts straight to 0x00 and the counter stays 1), and 0xFE or
                            // 0xFF, whose seven or eight leading 1 bits push the counter to 7 or
                            // 8.
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时前两位必须为10  
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    // Counts down one continuation byte; at 1 the character is complete. Example:
                    // after lead byte 0xE4 the bytes 0xB8 and 0xAD each pass the 10xxxxxx test and
                    // take the counter from 3 to 2 to 1.
                    charByteCounter--;
                }
            }
            // A counter above 1 after the loop means the data ended partway through a multi-byte
            // character, which returns false like bad bytes inside the data.
            if (charByteCounter > 1)
            {
                return false;
            }

            // Reached only when every byte matched the pattern and no character was left open at
            // the end; an empty array also ends here.
            return true;
        }

        /// <summary>
        /// Path route: strips the directory part so only the file name goes into file_name, then
        /// sends the bytes and stores the result in a single pass, with subject kept for the
        /// Subject column and the log.
        /// </summary>
        private bool AnalyBuYu(string subject, string filePath, byte[] buffer, string upUser)
        {
            string fileName = Path.GetFileName(filePath);
            // Blocks until the service answers; the reply text is handed on without looking at the
            // HTTP status.
            string buYuResult = CallBuYu(fileName, buffer);
            return SaveBuYuResult(subject, upUser, buYuResult);
        }

        /// <summary>
        /// Text route: subject serves both as the file name sent to the service and as the stored
        /// Subject, and the text goes out as UTF-8 bytes through the private string overload of
        /// AnalyBuYu.
        /// </summary>
        public bool ResumeAnalyMain2(string subject, string upUser, string content)
        {
            return AnalyBuYu(subject, upUser, content);
        }

        /// <summary>
        /// Byte route: the same steps as the path route, except that subject is used as file_name
        /// in the request as well as for the Subject column and the error log.
        /// </summary>
        public bool ResumeAnalyMain2(string subject, string upUser, byte[] content)
        {
            string fileName = subject;
            byte[] buffer = content;
            string buYuResult = CallBuYu(fileName, buffer);
            return SaveBuYuResult(subject, upUser, buYuResult);
        }

        /// <summary>
        /// Encoding.UTF8.GetBytes emits no byte order mark, so the service receives bare UTF-8 for
        /// string content.
        /// </summary>
        private bool AnalyBuYu(string subject, string upUser, string content)
        {
            string buYuResult = CallBuYu(subject, Encoding.UTF8.GetBytes(content));
            return SaveBuYuResult(subject, upUser, buYuResult);
        }

        /// <summary>
        /// Turns the service reply into stored rows. In order: reject an empty reply, map the JSON,
        /// stop on a non-1 error code, return early on a duplicate, insert the main row, write the
        /// detail sections, then store the original text. Each database stage is checked through
        /// THRDAL.LastException before the next one runs.
        /// </summary>
        private bool SaveBuYuResult(string subject, string upUser, string buYuResult)
        {
            string result = buYuResult;
            // A null or empty reply ends the call with false; on this path LastException is not
            // set and nothing is logged.
            if (string.IsNullOrEmpty(result)) return false;
            
            // Json.NET maps the reply onto BuYuResumeResult; error_code, data and original_text
            // are the members read below.
            var model = (BuYuResumeResult)JsonConvert.DeserializeObject(result, typeof(BuYuResumeResult));
            // Only error_code 1 counts as success. Any other value is turned into a message,
            // stored in LastException, logged against subject, and ends the call with false.
            if (model.error_code != 1)
            {
                // Messages for the service's numeric codes: 0 and 2 to 7 cover account checks,
                // expiry, quota, unpaid balance and the service's database, 201 covers text
                // extraction and 301 the parsing service itself.
                var err = new Dictionary<int, string>
                {
                    { 0,"账户验证未通过"},
                    { 1,"账户验证通过，正常返回解析结果 "},
                    { 2,"用户名不存在 "},
                    { 3,"密码错误"},
                    { 4,"包年账户已过期，请续费"},
                    { 5,"API 调用次数已超免费计划，请使用付费计划"},
                    { 6,"按次数调用账户已欠费，请续费"},
                    { 7,"数据库连接异常"},
                    { 201,"文本提取有误"},
                    { 301,"解析服务异常 "},
                };
                string error = err[model.error_code];
                // The same message text becomes the exception message and the ZPBuYuLog entry.
                LastException = new Exception(error);
                LogError(subject, error);
                return false;
            }

            var resume = model.data;
            // Sex is converted to its text label first because both the duplicate check and the
            // A0102 column use that text rather than the service's number.
            string sex = GetSex(resume.sex);
            // Looks for a stored resume matching on email, Chinese name, sex text, birthday and
            // subject; a positive result is the ID of that resume.
            int sameResumeId = RecAnaly.AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(resume.email, resume.name_chi, sex, resume.birthday, subject);
            // A duplicate counts as success: nothing is inserted, NewResumeID keeps whatever it
            // held before, and the caller has to read SameResumeID instead.
            if (sameResumeId > 0)
            {
                SameResume = true;
                SameResumeID = sameResumeId;
                return true;
            }

            //插入主表 ZPResumeInfo
            var cmd = new THRCommand(@"Insert Into ZPResumeInfo(A0177,A0121,A0111,IDAddress,A0101,A0102,A0103,A0104,A0105,A0109,A0124,F2,A0122,A0112,A0202,A0204,A0205,A0206,A0118,ZPResumeInfo10,CITIZENSHIP,A0203,ZPResumeInfo5,SOURCE,A01109,A01110,Subject,OpName,OpDate,RKName,RKDate,NL,YXGNPM,YXGJPM,WORK_BEGIN,F4,YPCOMPANY,YPZW,ZYJN,F1,PXJL) Values(@A0177,@A0121,@A0111,@IDAddress,@A0101,@A0102,@A0103,@A0104,@A0105,@A0109,@A0124,@F2,@A0122,@A0112,@A0202,@A0204,@A0205,@A0206,@A0118,@ZPResumeInfo10,@CITIZENSHIP,@A0203,@ZPResumeInfo5,@SOURCE,@A01109,@A01110,@Subject,@OpName,getdate(),@RKName,getdate(),@NL,@YXGNPM,@YXGJPM,@WORK_BEGIN,@F4,@YPCOMPANY,@YPZW,@ZYJN,@F1,@PXJL); Select SCOPE_IDENTITY();");
            // Each parameter below binds one parse-result member to one column of the insert
            // above, by name. OpName and RKName both take upUser, OpDate and RKDate come from
            // getdate() on the server, and the closing SELECT SCOPE_IDENTITY() returns the
            // identity created by this insert, which ExecuteScalar hands back.
            cmd.Parameters.AddWithValue("@A0177", resume.id_card);
            cmd.Parameters.AddWithValue("@A0121", resume.ethnicity_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0111", resume.household_registration_from_chi_cv);
            cmd.Parameters.AddWithValue("@IDAddress", resume.native_place_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0101", resume.name_chi);
            cmd.Parameters.AddWithValue("@A0102", sex);
            cmd.Parameters.AddWithValue("@A0103", resume.birthday);
            cmd.Parameters.AddWithValue("@A0104", resume.yrs_of_work_exp);
            // Numeric codes from the service are stored as text labels; GetMaritalStatus and
            // GetDegree return 未检测出 for any number they do not recognise.
            cmd.Parameters.AddWithValue("@A0105", GetMaritalStatus(resume.marital_status));
            // Current salary is stored as a min-max string, for example min 8000 and max 12000
            // become 8000-12000.
            cmd.Parameters.AddWithValue("@A0109", resume.current_salary_min.ToString() + "-" + resume.current_salary_max.ToString());
            cmd.Parameters.AddWithValue("@A0124", GetDegree(resume.degree));
            cmd.Parameters.AddWithValue("@F2", resume.chi_language_skills);
            cmd.Parameters.AddWithValue("@A0122", resume.email);
            cmd.Parameters.AddWithValue("@A0112", resume.location_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0202", resume.expected_location_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0204", resume.expected_job_function_from_chi_cv);
            // Expected salary uses the same min-max string format as A0109.
            cmd.Parameters.AddWithValue("@A0205", resume.expected_salary_min.ToString() + "-" + resume.expected_salary_max.ToString());
            cmd.Parameters.AddWithValue("@A0206", resume.current_situation_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0118", resume.mobile);
            cmd.Parameters.AddWithValue("@ZPResumeInfo10", resume.graduation_time);
            cmd.Parameters.AddWithValue("@CITIZENSHIP", resume.nationality_from_chi_cv);
            cmd.Parameters.AddWithValue("@A0203", resume.expected_job_industry_from_chi_cv);
            cmd.Parameters.AddWithValue("@ZPResumeInfo5", resume.political_status_from_chi_cv);
            // cv_source numbers 1 to 10 become fixed site names, and any other value becomes 其他.
            cmd.Parameters.AddWithValue("@SOURCE", GetSource(resume.cv_source));
            cmd.Parameters.AddWithValue("@A01109", resume.top_institution_from_chi_cv);
            cmd.Parameters.AddWithValue("@A01110", resume.top_education_field_from_chi_cv);
            // Subject is the caller's subject text, the same value used in the duplicate check and
            // as the log key.
            cmd.Parameters.AddWithValue("@Subject", subject);
            cmd.Parameters.AddWithValue("@OpName", upUser);
            cmd.Parameters.AddWithValue("@RKName", upUser);
            cmd.Parameters.AddWithValue("@NL", resume.age);
            cmd.Parameters.AddWithValue("@YXGNPM", resume.top_institution_ranking_cn_from_chi_cv);
            cmd.Parameters.AddWithValue("@YXGJPM", resume.top_institution_ranking_from_chi_cv);
            cmd.Parameters.AddWithValue("@WORK_BEGIN", resume.start_work_time);
            cmd.Parameters.AddWithValue("@F4", resume.company_from_chi_cv);
            cmd.Parameters.AddWithValue("@YPCOMPANY", resume.applied_company_from_chi_cv);
            cmd.Parameters.AddWithValue("@YPZW", resume.applied_job_title_from_chi_cv);
            cmd.Parameters.AddWithValue("@ZYJN", resume.chi_skills);
            cmd.Parameters.AddWithValue("@F1", resume.chi_university_work);
            cmd.Parameters.AddWithValue("@PXJL", resume.chi_training_experience);

            // One THRDAL instance is shared by the main insert, every detail insert and the
            // original-text insert, so its LastException reflects whichever of them failed;
            // LogError uses a separate instance of its own.
            var access = new THRDAL();
            object newResumeId = access.ExecuteScalar(cmd);
            // The data layer is read for failure through its LastException property instead of a
            // caught exception, so the check follows each stage and copies the exception onto this
            // object before logging.
            if (access.LastException != null)
            {
                LastException = access.LastException;
                LogError(subject, access.LastException.Message);
                return false;
            }

            // Marked as a non-duplicate before the detail rows are written, so a later failure in
            // this call still reports SameResume as false.
            SameResume = false;
            // SCOPE_IDENTITY produces a numeric value that comes back as a decimal; it is turned
            // into text and then parsed, so 1234 becomes the int 1234.
            NewResumeID = Convert.ToInt32(newResumeId.ToString());
            //插入明细表 教育经历、工作经历、实习经历、项目经历、培训经历、技能、当前工作地点、期望工作地点、标准化行业、标准化职业 相关表
            SaveAttach(access, resume, NewResumeID);
            if (access.LastException != null)
            {
                LastException = access.LastException;
                LogError(subject, access.LastException.Message);
                return false;
            }

            // The parser's original_text goes into its own table; it is typed as Text, so it is
            // not bound to a sized VarChar like the detail columns.
            var cmd3 = new THRCommand("Insert Into ZPResumeInfo_3(ResumeID,Content) Values(@ResumeID,@Content)");
            cmd3.Parameters.Add("@ResumeID", SqlDbType.Int).Value = NewResumeID;
            cmd3.Parameters.Add("@Content", SqlDbType.Text).Value = model.original_text;
            access.ExecuteNonQuery(cmd3);

            if (access.LastException != null)
            {
                LastException = access.LastException;
                LogError(subject, access.LastException.Message);
                return false;
            }
            // True here means the main row, every detail section and the original text were all
            // written without a data-layer error.
            return true;
        }

        /// <summary>
        /// Builds a JSON body with the account name, password, file name and base64 content, posts
        /// it to BuYuApiUrl, and blocks on .Result for both the response and its body. Base64 grows
        /// the payload by a third, so a 300,000-byte file becomes 400,000 characters. The body is
        /// returned whatever the HTTP status, and a network failure arrives as an
        /// AggregateException from .Result rather than through LastException.
        /// </summary>
        private string CallBuYu(string fileName, byte[] buffer)
        {
            string encodedContent = System.Convert.ToBase64String(buffer);
            var parameter = new { name = BuYuUserName,
                password = BuYuPassword, 
                file_name = fileName, 
                file_content = encodedContent };
            // The anonymous object's property names become the JSON keys name, password, file_name
            // and file_content; renaming them changes the request body.
            var all = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8,
                    "application/json");
            var hc = new HttpClient();
            var result = hc.PostAsync(BuYuApiUrl, all).Result;
            return result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Writes the detail sections in a fixed order: education, work, internship, project,
        /// training, skills, current address, expected address, standard industry and standard job
        /// function. Each section writes its Chinese-list rows and then its English-list rows into
        /// separate tables. All rows take resumeId as their link to the main row.
        /// </summary>
        private void SaveAttach(THRDAL access, BuYuResume resume, int resumeId)
        {
            SaveAttachEducationExperience(access, resume, resumeId);
            // Every check like this one skips the remaining sections once any insert in the
            // section just written has set LastException on the shared access object.
            if (access.LastException != null) return;

            SaveAttachWorkExperience(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachInternExperience(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachProjectExperience(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachTrainingExperience(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachSkillsDetail(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachCurrentAddressDetail(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachExpectedAddressDetail(access, resume, resumeId);
            if (access.LastException != null) return;

            SaveAttachStandardJobIndustryDetail(access, resume, resumeId);
            if (access.LastException != null) return;

            // The last section has no check after it; SaveBuYuResult reads LastException once
            // SaveAttach returns.
            SaveAttachStandardJobFunctionDetail(access, resume, resumeId);
        }

        /// <summary>
        /// Inserts one row per education entry into education_experience_chi, then into
        /// education_experience_eng. Both use one command whose table name is put into {0}, so the
        /// two tables must share this column list.
        /// </summary>
        private void SaveAttachEducationExperience(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,education_experience_start_time,education_experience_end_time,institution_name,institution_ranking,institution_ranking_cn,"
                + "institution_tag,education_level,education_field,education_description) Values(@ResumeId,@education_experience_start_time,@education_experience_end_time,@institution_name,@institution_ranking,@institution_ranking_cn,"
                + "@institution_tag,@education_level,@education_field,@education_description)";
            // Parameters are declared once with their type and size; only their values change per
            // row, so the same set serves every insert in both loops.
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@education_experience_start_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@education_experience_end_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@institution_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@institution_ranking", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@institution_ranking_cn", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@institution_tag", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@education_level", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@education_field", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@education_description", SqlDbType.VarChar, 1000);

            // string.Format only puts the table name into {0}; row values still travel as
            // parameters.
            cmd.CommandText = string.Format(strCommand, "education_experience_chi");
            foreach (Education_Experience_Chi model in resume.education_experience_chi)
            {
                // ResumeId links each row to the ZPResumeInfo row created just before.
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@education_experience_start_time"].Value = model.education_experience_start_time;
                cmd.Parameters["@education_experience_end_time"].Value = model.education_experience_end_time;
                cmd.Parameters["@institution_name"].Value = model.institution_name;
                cmd.Parameters["@institution_ranking"].Value = model.institution_ranking;
                cmd.Parameters["@institution_ranking_cn"].Value = model.institution_ranking_cn;
                cmd.Parameters["@institution_tag"].Value = model.institution_tag;
                cmd.Parameters["@education_level"].Value = model.education_level;
                cmd.Parameters["@education_field"].Value = model.education_field;
                cmd.Parameters["@education_description"].Value = model.education_description;
                // Each entry is executed as its own statement. LastException is not looked at
                // between rows, only by SaveAttach after this method returns.
                access.ExecuteNonQuery(cmd);
            }
            // The command is switched to the English table while keeping the parameter objects;
            // every parameter is reassigned below, so no value from the last Chinese row carries
            // into an English row.
            cmd.CommandText = string.Format(strCommand, "education_experience_eng");
            foreach (Education_Experience_Eng model in resume.education_experience_eng)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@education_experience_start_time"].Value = model.education_experience_start_time;
                cmd.Parameters["@education_experience_end_time"].Value = model.education_experience_end_time;
                cmd.Parameters["@institution_name"].Value = model.institution_name;
                cmd.Parameters["@institution_ranking"].Value = model.institution_ranking;
                cmd.Parameters["@institution_ranking_cn"].Value = model.institution_ranking_cn;
                cmd.Parameters["@institution_tag"].Value = model.institution_tag;
                cmd.Parameters["@education_level"].Value = model.education_level;
                cmd.Parameters["@education_field"].Value = model.education_field;
                cmd.Parameters["@education_description"].Value = model.education_description;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Same pattern as the education method, over work_experience_chi and work_experience_eng,
        /// with twenty columns besides ResumeId, covering dates, company details, reporting line,
        /// job title, salary range and leave reason.
        /// </summary>
        private void SaveAttachWorkExperience(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,work_experience_start_time,work_experience_end_time,company_name,company_intro,company_type,company_industry,company_industry_standard,"
                + "company_size_min,company_size_max,subordinate_num,report_to,job_function,job_title,job_title_standard,job_location,job_salary_min,job_salary_max,job_description,job_result,leave_reason) Values(@ResumeId,"
                + "@work_experience_start_time,@work_experience_end_time,@company_name,@company_intro,@company_type,@company_industry,@company_industry_standard,@company_size_min,@company_size_max,"
                + "@subordinate_num,@report_to,@job_function,@job_title,@job_title_standard,@job_location,@job_salary_min,@job_salary_max,@job_description,@job_result,@leave_reason)";

            // Every parameter after ResumeId is declared as VarChar(1000), the company size,
            // salary and subordinate count fields included, so all of them are bound as text.
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@work_experience_start_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@work_experience_end_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_intro", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_type", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_industry", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_industry_standard", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_size_min", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_size_max", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@subordinate_num", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@report_to", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_function", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_title", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_title_standard", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_location", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_salary_min", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_salary_max", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_description", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_result", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@leave_reason", SqlDbType.VarChar, 1000);

            // Chinese work entries first, then the English ones once CommandText switches to
            // work_experience_eng below.
            cmd.CommandText = string.Format(strCommand, "work_experience_chi");
            foreach (Work_Experience_Chi model in resume.work_experience_chi)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@work_experience_start_time"].Value = model.work_experience_start_time;
                cmd.Parameters["@work_experience_end_time"].Value = model.work_experience_end_time;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@company_intro"].Value = model.company_intro;
                cmd.Parameters["@company_type"].Value = model.company_type;
                cmd.Parameters["@company_industry"].Value = model.company_industry;
                cmd.Parameters["@company_industry_standard"].Value = model.company_industry_standard;
                cmd.Parameters["@company_size_min"].Value = model.company_size_min;
                cmd.Parameters["@company_size_max"].Value = model.company_size_max;
                cmd.Parameters["@subordinate_num"].Value = model.subordinate_num;
                cmd.Parameters["@report_to"].Value = model.report_to;
                cmd.Parameters["@job_function"].Value = model.job_function;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@job_title_standard"].Value = model.job_title_standard;
                cmd.Parameters["@job_location"].Value = model.job_location;
                cmd.Parameters["@job_salary_min"].Value = model.job_salary_min;
                cmd.Parameters["@job_salary_max"].Value = model.job_salary_max;
                cmd.Parameters["@job_description"].Value = model.job_description;
                cmd.Parameters["@job_result"].Value = model.job_result;
                cmd.Parameters["@leave_reason"].Value = model.leave_reason;
                access.ExecuteNonQuery(cmd);
            }

            // Switching the table keeps the parameter objects; each value is overwritten per
            // English entry.
            cmd.CommandText = string.Format(strCommand, "work_experience_eng");
            foreach (Work_Experience_Eng model in resume.work_experience_eng)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@work_experience_start_time"].Value = model.work_experience_start_time;
                cmd.Parameters["@work_experience_end_time"].Value = model.work_experience_end_time;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@company_intro"].Value = model.company_intro;
                cmd.Parameters["@company_type"].Value = model.company_type;
                cmd.Parameters["@company_industry"].Value = model.company_industry;
                cmd.Parameters["@company_industry_standard"].Value = model.company_industry_standard;
                cmd.Parameters["@company_size_min"].Value = model.company_size_min;
                cmd.Parameters["@company_size_max"].Value = model.company_size_max;
                cmd.Parameters["@subordinate_num"].Value = model.subordinate_num;
                cmd.Parameters["@report_to"].Value = model.report_to;
                cmd.Parameters["@job_function"].Value = model.job_function;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@job_title_standard"].Value = model.job_title_standard;
                cmd.Parameters["@job_location"].Value = model.job_location;
                cmd.Parameters["@job_salary_min"].Value = model.job_salary_min;
                cmd.Parameters["@job_salary_max"].Value = model.job_salary_max;
                cmd.Parameters["@job_description"].Value = model.job_description;
                cmd.Parameters["@job_result"].Value = model.job_result;
                cmd.Parameters["@leave_reason"].Value = model.leave_reason;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Mirrors SaveAttachWorkExperience column for column, except for the intern_experience
        /// start and end time columns and the intern_experience_chi and intern_experience_eng
        /// tables.
        /// </summary>
        private void SaveAttachInternExperience(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,intern_experience_start_time,intern_experience_end_time,company_name,company_intro,company_type,company_industry,company_industry_standard,"
                + "company_size_min,company_size_max,subordinate_num,report_to,job_function,job_title,job_title_standard,job_location,job_salary_min,job_salary_max,job_description,job_result,leave_reason) Values(@ResumeId,"
                + "@intern_experience_start_time,@intern_experience_end_time,@company_name,@company_intro,@company_type,@company_industry,@company_industry_standard,@company_size_min,@company_size_max,"
                + "@subordinate_num,@report_to,@job_function,@job_title,@job_title_standard,@job_location,@job_salary_min,@job_salary_max,@job_description,@job_result,@leave_reason)";

            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@intern_experience_start_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@intern_experience_end_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_intro", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_type", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_industry", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_industry_standard", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_size_min", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_size_max", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@subordinate_num", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@report_to", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_function", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_title", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_title_standard", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_location", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_salary_min", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_salary_max", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_description", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_result", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@leave_reason", SqlDbType.VarChar, 1000);

            // Chinese internship entries are written first, then the English ones after the table
            // switch below.
            cmd.CommandText = string.Format(strCommand, "intern_experience_chi");
            foreach (Intern_Experience_Chi model in resume.intern_experience_chi)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@intern_experience_start_time"].Value = model.intern_experience_start_time;
                cmd.Parameters["@intern_experience_end_time"].Value = model.intern_experience_end_time;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@company_intro"].Value = model.company_intro;
                cmd.Parameters["@company_type"].Value = model.company_type;
                cmd.Parameters["@company_industry"].Value = model.company_industry;
                cmd.Parameters["@company_industry_standard"].Value = model.company_industry_standard;
                cmd.Parameters["@company_size_min"].Value = model.company_size_min;
                cmd.Parameters["@company_size_max"].Value = model.company_size_max;
                cmd.Parameters["@subordinate_num"].Value = model.subordinate_num;
                cmd.Parameters["@report_to"].Value = model.report_to;
                cmd.Parameters["@job_function"].Value = model.job_function;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@job_title_standard"].Value = model.job_title_standard;
                cmd.Parameters["@job_location"].Value = model.job_location;
                cmd.Parameters["@job_salary_min"].Value = model.job_salary_min;
                cmd.Parameters["@job_salary_max"].Value = model.job_salary_max;
                cmd.Parameters["@job_description"].Value = model.job_description;
                cmd.Parameters["@job_result"].Value = model.job_result;
                cmd.Parameters["@leave_reason"].Value = model.leave_reason;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "intern_experience_eng");
            foreach (Intern_Experience_Eng model in resume.intern_experience_eng)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@intern_experience_start_time"].Value = model.intern_experience_start_time;
                cmd.Parameters["@intern_experience_end_time"].Value = model.intern_experience_end_time;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@company_intro"].Value = model.company_intro;
                cmd.Parameters["@company_type"].Value = model.company_type;
                cmd.Parameters["@company_industry"].Value = model.company_industry;
                cmd.Parameters["@company_industry_standard"].Value = model.company_industry_standard;
                cmd.Parameters["@company_size_min"].Value = model.company_size_min;
                cmd.Parameters["@company_size_max"].Value = model.company_size_max;
                cmd.Parameters["@subordinate_num"].Value = model.subordinate_num;
                cmd.Parameters["@report_to"].Value = model.report_to;
                cmd.Parameters["@job_function"].Value = model.job_function;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@job_title_standard"].Value = model.job_title_standard;
                cmd.Parameters["@job_location"].Value = model.job_location;
                cmd.Parameters["@job_salary_min"].Value = model.job_salary_min;
                cmd.Parameters["@job_salary_max"].Value = model.job_salary_max;
                cmd.Parameters["@job_description"].Value = model.job_description;
                cmd.Parameters["@job_result"].Value = model.job_result;
                cmd.Parameters["@leave_reason"].Value = model.leave_reason;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Writes project entries into project_experience_chi and then project_experience_eng, each
        /// row with eight columns besides ResumeId: the two times, project and company names, job
        /// title, description, duty and result.
        /// </summary>
        private void SaveAttachProjectExperience(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,project_experience_start_time,project_experience_end_time,project_name,company_name,"
                + "job_title,project_description,project_duty,project_result) Values(@ResumeId,@project_experience_start_time,@project_experience_end_time,@project_name,@company_name,"
                + "@job_title,@project_description,@project_duty,@project_result)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@project_experience_start_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@project_experience_end_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@project_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@job_title", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@project_description", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@project_duty", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@project_result", SqlDbType.VarChar, 1000);

            // Chinese project list first; the same command is retargeted to the English table
            // afterwards.
            cmd.CommandText = string.Format(strCommand, "project_experience_chi");
            foreach (Project_Experience_Chi model in resume.project_experience_chi)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@project_experience_start_time"].Value = model.project_experience_start_time;
                cmd.Parameters["@project_experience_end_time"].Value = model.project_experience_end_time;
                cmd.Parameters["@project_name"].Value = model.project_name;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@project_description"].Value = model.project_description;
                cmd.Parameters["@project_duty"].Value = model.project_duty;
                cmd.Parameters["@project_result"].Value = model.project_result;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "project_experience_eng");
            foreach (Project_Experience_Eng model in resume.project_experience_eng)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@project_experience_start_time"].Value = model.project_experience_start_time;
                cmd.Parameters["@project_experience_end_time"].Value = model.project_experience_end_time;
                cmd.Parameters["@project_name"].Value = model.project_name;
                cmd.Parameters["@company_name"].Value = model.company_name;
                cmd.Parameters["@job_title"].Value = model.job_title;
                cmd.Parameters["@project_description"].Value = model.project_description;
                cmd.Parameters["@project_duty"].Value = model.project_duty;
                cmd.Parameters["@project_result"].Value = model.project_result;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Writes training entries into training_experience_chi and then training_experience_eng,
        /// with six columns besides ResumeId: the two times, training, organization and certificate
        /// names, and a description.
        /// </summary>
        private void SaveAttachTrainingExperience(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,training_experience_start_time,training_experience_end_time,training_name,organization_name,"
                + "certificate_name,training_description) Values(@ResumeId,@training_experience_start_time,@training_experience_end_time,@training_name,@organization_name,"
                + "@certificate_name,@training_description)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@training_experience_start_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@training_experience_end_time", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@training_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@organization_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@certificate_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@training_description", SqlDbType.VarChar, 1000);

            // Chinese training list first, English after the table switch below.
            cmd.CommandText = string.Format(strCommand, "training_experience_chi");
            foreach (Training_Experience_Chi model in resume.training_experience_chi)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@training_experience_start_time"].Value = model.training_experience_start_time;
                cmd.Parameters["@training_experience_end_time"].Value = model.training_experience_end_time;
                cmd.Parameters["@training_name"].Value = model.training_name;
                cmd.Parameters["@organization_name"].Value = model.organization_name;
                cmd.Parameters["@certificate_name"].Value = model.certificate_name;
                cmd.Parameters["@training_description"].Value = model.training_description;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "training_experience_eng");
            foreach (Training_Experience_Eng model in resume.training_experience_eng)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@training_experience_start_time"].Value = model.training_experience_start_time;
                cmd.Parameters["@training_experience_end_time"].Value = model.training_experience_end_time;
                cmd.Parameters["@training_name"].Value = model.training_name;
                cmd.Parameters["@organization_name"].Value = model.organization_name;
                cmd.Parameters["@certificate_name"].Value = model.certificate_name;
                cmd.Parameters["@training_description"].Value = model.training_description;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Writes each skill name with its level into chi_skills_detail and then eng_skills_detail;
        /// the level is bound as VarChar like every other detail value.
        /// </summary>
        private void SaveAttachSkillsDetail(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,skill_name,skill_level) Values(@ResumeId,@skill_name,@skill_level)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@skill_name", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@skill_level", SqlDbType.VarChar, 1000);

            cmd.CommandText = string.Format(strCommand, "chi_skills_detail");
            foreach (Chi_Skills_Detail model in resume.chi_skills_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@skill_name"].Value = model.skill_name;
                cmd.Parameters["@skill_level"].Value = model.skill_level;
                access.ExecuteNonQuery(cmd);
            }
            cmd.CommandText = string.Format(strCommand, "eng_skills_detail");
            foreach (Eng_Skills_Detail model in resume.eng_skills_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@skill_name"].Value = model.skill_name;
                cmd.Parameters["@skill_level"].Value = model.skill_level;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Writes current-address entries, each an address split into country, province, city and
        /// district, into chi_current_address_detail and then eng_current_address_detail.
        /// SaveAttachExpectedAddressDetail runs the same statement against the expected-address
        /// tables.
        /// </summary>
        private void SaveAttachCurrentAddressDetail(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,address,country,province,city,district) Values(@ResumeId,@address,@country,@province,@city,@district)";
            var cmd = new THRCommand();

            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@address", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@country", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@province", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@city", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@district", SqlDbType.VarChar, 1000);

            // Chinese current-address list first; the command is retargeted to the English table
            // below.
            cmd.CommandText = string.Format(strCommand, "chi_current_address_detail");
            foreach (Chi_Current_Address_Detail model in resume.chi_current_address_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@address"].Value = model.address;
                cmd.Parameters["@country"].Value = model.country;
                cmd.Parameters["@province"].Value = model.province;
                cmd.Parameters["@city"].Value = model.city;
                cmd.Parameters["@district"].Value = model.district;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "eng_current_address_detail");
            foreach (Eng_Current_Address_Detail model in resume.eng_current_address_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@address"].Value = model.address;
                cmd.Parameters["@country"].Value = model.country;
                cmd.Parameters["@province"].Value = model.province;
                cmd.Parameters["@city"].Value = model.city;
                cmd.Parameters["@district"].Value = model.district;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Same statement and parameters as the current-address method, applied to
        /// chi_expected_address_detail and eng_expected_address_detail.
        /// </summary>
        private void SaveAttachExpectedAddressDetail(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,address,country,province,city,district) Values(@ResumeId,@address,@country,@province,@city,@district)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@address", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@country", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@province", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@city", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@district", SqlDbType.VarChar, 1000);

            cmd.CommandText = string.Format(strCommand, "chi_expected_address_detail");
            foreach (Chi_Expected_Address_Detail model in resume.chi_expected_address_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@address"].Value = model.address;
                cmd.Parameters["@country"].Value = model.country;
                cmd.Parameters["@province"].Value = model.province;
                cmd.Parameters["@city"].Value = model.city;
                cmd.Parameters["@district"].Value = model.district;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "eng_expected_address_detail");
            foreach (Eng_Expected_Address_Detail model in resume.eng_expected_address_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@address"].Value = model.address;
                cmd.Parameters["@country"].Value = model.country;
                cmd.Parameters["@province"].Value = model.province;
                cmd.Parameters["@city"].Value = model.city;
                cmd.Parameters["@district"].Value = model.district;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Writes each standard industry with its confidence score into
        /// chi_standard_job_industry_detail and then eng_standard_job_industry_detail; the score is
        /// bound as VarChar, so it is stored in whatever text form the bound value takes.
        /// </summary>
        private void SaveAttachStandardJobIndustryDetail(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,standard_job_industry,confidence_score) Values(@ResumeId,@standard_job_industry,@confidence_score)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@standard_job_industry", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@confidence_score", SqlDbType.VarChar, 1000);

            cmd.CommandText = string.Format(strCommand, "chi_standard_job_industry_detail");
            foreach (Chi_Standard_Job_Industry_Detail model in resume.chi_standard_job_industry_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@standard_job_industry"].Value = model.standard_job_industry;
                cmd.Parameters["@confidence_score"].Value = model.confidence_score;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "eng_standard_job_industry_detail");
            foreach (Eng_Standard_Job_Industry_Detail model in resume.eng_standard_job_industry_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@standard_job_industry"].Value = model.standard_job_industry;
                cmd.Parameters["@confidence_score"].Value = model.confidence_score;
                access.ExecuteNonQuery(cmd);
            }
        }
        
        /// <summary>
        /// Same shape as the industry method, for standard job functions, writing
        /// chi_standard_job_function_detail and then eng_standard_job_function_detail.
        /// </summary>
        private void SaveAttachStandardJobFunctionDetail(THRDAL access, BuYuResume resume, int resumeId)
        {
            string strCommand = @"Insert Into {0}(ResumeId,standard_job_function,confidence_score) Values(@ResumeId,@standard_job_function,@confidence_score)";
            var cmd = new THRCommand();
            cmd.Parameters.Add("@ResumeId", SqlDbType.Int);
            cmd.Parameters.Add("@standard_job_function", SqlDbType.VarChar, 1000);
            cmd.Parameters.Add("@confidence_score", SqlDbType.VarChar, 1000);

            cmd.CommandText = string.Format(strCommand, "chi_standard_job_function_detail");
            foreach (Chi_Standard_Job_Function_Detail model in resume.chi_standard_job_function_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@standard_job_function"].Value = model.standard_job_function;
                cmd.Parameters["@confidence_score"].Value = model.confidence_score;
                access.ExecuteNonQuery(cmd);
            }

            cmd.CommandText = string.Format(strCommand, "eng_standard_job_function_detail");
            foreach (Eng_Standard_Job_Function_Detail model in resume.eng_standard_job_function_detail)
            {
                cmd.Parameters["@ResumeId"].Value = resumeId;
                cmd.Parameters["@standard_job_function"].Value = model.standard_job_function;
                cmd.Parameters["@confidence_score"].Value = model.confidence_score;
                access.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Only 1 and 2 are recognised; any other value, 0 included, gives 未检测出, and that text then
        /// takes part in the duplicate match and is stored in A0102.
        /// </summary>
        private string GetSex(int sexNo)
        {
            switch (sexNo)
            {
                case 1: return "男";
                case 2: return "女"; 
                default: return "未检测出";
            }
        }

        /// <summary>
        /// Codes 1 to 3 map to the three marital status labels; anything else gives 未检测出, which is
        /// what ends up in A0105.
        /// </summary>
        public string GetMaritalStatus(int maritalStatusNo)
        {
            switch (maritalStatusNo)
            {
                case 1: return "未婚";
                case 2: return "已婚"; 
                case 3: return "离异";
                default: return "未检测出";
            }
        }

        /// <summary>
        /// Codes 1 to 7 map to degree labels, for example 3 returns 本科 and 7 returns MBA; any other
        /// value gives 未检测出 for A0124.
        /// </summary>
        public string GetDegree(int degreeNo)
        {
            switch (degreeNo)
            {
                case 1: return "高中";
                case 2: return "大专";
                case 3: return "本科";
                case 4: return "硕士";
                case 5: return "博士";
                case 6: return "EMBA";
                case 7: return "MBA";
                default: return "未检测出";
            }
        }

        /// <summary>
        /// Codes 1 to 10 map to fixed site labels stored in SOURCE; 0, negatives and anything above
        /// 10 give 其他.
        /// </summary>
        private string GetSource(int sourceNo)
        {
            switch (sourceNo)
            {
                case 1: return "智联";
                case 2: return "51Job"; 
                case 3: return "猎聘";
                case 4: return "拉勾";
                case 5: return "Boss直聘";
                case 6: return "大街网";
                case 7: return "58同城";
                case 8: return "厦门人才网";
                case 9: return "招聘狗";
                case 10: return "百姓网";
                default: return "其他";
            }
        }

        /// <summary>
        /// Adds one ZPBuYuLog row through a new THRDAL, stamped by getdate() on the server. Every
        /// call in this class passes subject as fileName. The result of this insert is neither
        /// checked nor reported, so a logging failure does not change what the calling method
        /// returns.
        /// </summary>
        public void LogError(string fileName, string message)
        {
            var cmd = new THRCommand("Insert Into ZPBuYuLog(FileName,Message,AddTime)Values(@FileName,@Message,getdate())");
            // NVarChar keeps non-ASCII subjects and messages intact; the sizes are 500 characters
            // for the name and 4000 for the message.
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar, 500).Value = fileName;
            cmd.Parameters.Add("@Message", SqlDbType.NVarChar, 4000).Value = message;
            THRDAL access = new THRDAL();
            access.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Pairs parse-result field names with ZPResumeInfo column names, for example name_chi with
        /// A0101 and email with A0122. Each call builds and returns a new dictionary, so callers
        /// may change it without affecting later calls.
        /// </summary>
        private Dictionary<string, string> GetFields()
        {
            var fieldDic = new Dictionary<string, string>
            {
                {"id_card_num","A0177" },
                {"ethnicity_from_chi_cv","A0121" },
                {"household_registration_from_chi_cv","A0111" },
                {"native_place_from_chi_cv","IDAddress" },
                {"name_chi","A0101" },
                {"sex","A0102" },
                {"birthday","A0103" },
                {"yrs_of_work_exp","A0104" },
                {"marital_status","A0105" },
                {"current_salary_max","A0109" },
                {"degree","A0124" },
                {"chi_language_skills","F2" },
                {"email","A0122" },
                {"location_from_chi_cv","A0112" },
                {"expected_location_from_chi_cv","A0202" },
                {"expected_job_function_from_chi_cv","A0204" },
                {"expected_salary_max","A0205" },
                {"current_situation_from_chi_cv","A0206" },
                {"mobile","A0118" },
                {"graduation_time","ZPResumeInfo10" },
                {"nationality_from_chi_cv","CITIZENSHIP" },
                {"expected_job_industry_from_chi_cv","A0203" },
                {"political_status_from_chi_cv","ZPResumeInfo5" },
                {"cv_source","SOURCE" },
                {"top_institution_from_chi_cv","A01109" },
                {"top_education_field_from_chi_cv","A01110" }
            };

            return fieldDic;
        }
    }

}
