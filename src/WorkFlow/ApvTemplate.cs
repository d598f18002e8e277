/*
 * Loads one EasyApproveType row by BM0000 into public fields. ApvInstance reads these fields to
 * build its approve and refuse updates, joins, annex handling and procedure calls.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using MyHRDAL;

namespace TelleLia.WorkFlow
{
    /// <summary>
    ///     审核模板。用于审批实例等的构建
    /// </summary>
    public class ApvTemplate
    {
        public string PAllowSigner;


        /// <summary>
        /// Comma-separated field names that ApvInstance reads from or writes to the annex table.
        /// </summary>
        public string PAnnexField;
        public string PAnnexTable;


        /// <summary>
        /// Text such as "name(INT)"; ApvInstance calls the procedure named before "(" with the
        /// record key.
        /// </summary>
        public string PApproveUpdateProcedure;


        public string PApproveUpdateSql; //审批通过更新SQL
        public string PForeignTable;
        public string PJoinKey;
        public string PPriamryTable;
        /// <summary>
        /// Form "Table.Field" or "Table.F1+F2"; ApvInstance uses the part after the dot to build
        /// the record key.
        /// </summary>
        public string PPrimaryKey;
        public string PRefuseUpdateSql; //驳回更新SQL
        public string PShowSql;
        public string PTemplateID;

        /// <summary>
        ///     实例化，不读取数据
        /// </summary>
        public ApvTemplate()
        {
        }

        /// <summary>
        ///     实例化并进行初始化
        /// </summary>
        /// <param name="templateId">模版ID号</param>
        public ApvTemplate(string templateId)
        {
            PTemplateID = templateId;

            var sqlTemplate = new THRCommand(@"select * from EasyApproveType where BM0000=@BM0000");
            sqlTemplate.Parameters.AddWithValue("@BM0000", templateId);

            // Opens its own connection and closes it before returning.
            var _db = new THRDAL();
            var dr = _db.ExecuteReader(sqlTemplate);
           
            // If no row matches, every field except PTemplateID stays null.
            if (dr.Read())
            {
                PPriamryTable = dr["PrimaryTable"].ToString();
                PForeignTable = dr["ForeignTable"].ToString();
                PJoinKey = dr["JoinKey"].ToString();
                PPrimaryKey = dr["PrimaryKey"].ToString();
                PApproveUpdateSql = dr["ApproveUpdateSql"].ToString();
                PRefuseUpdateSql = dr["RefuseUpdateSql"].ToString();
                PShowSql = dr["ShowSql"].ToString();
                PAnnexTable = dr["AnnexTable"].ToString();
                PAnnexField = dr["AnnexField"].ToString();
                PAllowSigner = dr["AllowSigner"].ToString();
                PApproveUpdateProcedure = Convert.IsDBNull(dr["ApproveUpdateProcedure"])
                    ? string.Empty
                    : dr["ApproveUpdateProcedure"].ToString();
            }

            dr.Close();
            _db.Close();
        }
    }
}
