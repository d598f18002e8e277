/*
 * Reads RYTransFields rows for a template into ChangeField objects and looks up single values in
 * that table. The two list queries build a parameterised THRCommand and hand it to ReadList, which
 * opens its own THRDAL, maps each row, then closes the reader and the connection. GetSourceFieldId
 * runs a scalar query instead.
 */
using System.Data;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Change
{
    /// <summary>
    /// 业务字段配置(RYTransFields的一行)
    /// ColumnID: 业务表(A4n)中的字段; SourceColumnID: 员工表中被变动的字段;
    /// TargetColumnID: 日志/影响的目标字段; ColumnValue: 指定的固定值
    /// </summary>
    public class ChangeField
    {
        /// <summary>
        /// ReadList reads these columns by position 0 to 3, so reordering them shifts every
        /// property.
        /// </summary>
        private const string conSelectExp = "select ColumnID, SourceColumnID, TargetColumnID, ColumnValue from RYTransFields";

        public int ColumnID { get; set; }

        public int SourceColumnID { get; set; }

        public int TargetColumnID { get; set; }

        public string ColumnValue { get; set; } = string.Empty;

        /// <summary>
        /// 读取模版某一类型的字段配置
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="FieldType">字段类型</param>
        public ChangeFieldList GetFieldLists(int TemplateID, ChangeFieldTypeEnum FieldType)
        {
            // Rows come back ordered by FieldID, so the list keeps the same order between reads.
            THRCommand cmd = new THRCommand(conSelectExp + " where TemplateID=@TemplateID and FieldType=@FieldType order by FieldID");
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            cmd.Parameters.Add("@FieldType", SqlDbType.Int).Value = (int)FieldType;
            return ReadList(cmd);
        }

        /// <summary>
        /// 读取模版中影响到指定模块的字段(异动通知用)
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="ModuleId">受影响的模块</param>
        public ChangeFieldList GetChangeFields(int TemplateID, string ModuleId)
        {
            // Only Affect rows are kept, and only those whose target column belongs to a table of
            // the given module; the subquery goes from WebColumns.TableName to WebTables.ModuleId.
            THRCommand cmd = new THRCommand(conSelectExp + " where TemplateID=@TemplateID and FieldType=@FieldType"
                + " and TargetColumnID in (select WebColumns.ColumnID from WebColumns, WebTables where WebColumns.TableName = WebTables.TableName and WebTables.ModuleId = @ModuleId) order by FieldID");
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            cmd.Parameters.Add("@FieldType", SqlDbType.Int).Value = (int)ChangeFieldTypeEnum.Affect;
            cmd.Parameters.Add("@ModuleId", SqlDbType.VarChar, 20).Value = ModuleId;
            return ReadList(cmd);
        }

        /// <summary>
        /// 取得保存员工字段变动前数据的业务表字段
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="SourceColumnID">员工表字段</param>
        /// <returns>业务表字段ID,没有时为0</returns>
        public int GetSourceFieldId(int TemplateID, int SourceColumnID)
        {
            // Looks only at TargetBefore rows, where ColumnID is the business-table column that
            // keeps the employee field's old value; ChangeFieldList.Save writes those rows.
            THRCommand cmd = new THRCommand("select ColumnID from RYTransFields where TemplateID=@TemplateID and FieldType=@FieldType and SourceColumnID=@SourceColumnID");
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            cmd.Parameters.Add("@FieldType", SqlDbType.Int).Value = (int)ChangeFieldTypeEnum.TargetBefore;
            cmd.Parameters.Add("@SourceColumnID", SqlDbType.Int).Value = SourceColumnID;
            object obj = new THRDAL().ExecuteScalar(cmd);
            // No matching row (null) and a NULL ColumnID both give 0, so callers test for 0 rather
            // than null.
            return obj == null || obj == System.DBNull.Value ? 0 : System.Convert.ToInt32(obj);
        }

        /// <summary>
        /// When ExecuteReader returns null, the list comes back empty.
        /// </summary>
        private static ChangeFieldList ReadList(THRCommand cmd)
        {
            ChangeFieldList list = new ChangeFieldList();
            THRDAL dal = new THRDAL();
            DbDataReader dr = dal.ExecuteReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    ChangeField field = new ChangeField();
                    field.ColumnID = System.Convert.ToInt32(dr[0]);
                    // A NULL source or target column becomes 0 and a NULL value becomes an empty
                    // string, the same as the property defaults.
                    field.SourceColumnID = dr.IsDBNull(1) ? 0 : System.Convert.ToInt32(dr[1]);
                    field.TargetColumnID = dr.IsDBNull(2) ? 0 : System.Convert.ToInt32(dr[2]);
                    field.ColumnValue = dr.IsDBNull(3) ? string.Empty : dr.GetValue(3).ToString();
                    list.Add(field);
                }
                dr.Close();
            }
            // The connection is closed whether or not a reader was returned.
            dal.Close();
            return list;
        }
    }
}
