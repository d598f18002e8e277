/*
 * Extends the shared column metadata of HrDBField with form placement values and can insert itself
 * as a new FormColumns row. CreateColumn builds the insert through the overridden GetCommand,
 * which adds form-specific parameters on top of the base command, and reads the new key back with
 * SCOPE_IDENTITY.
 */
using System;
using System.Data;
using MyHRDAL;

namespace TelleLia.DBObject
{
    public class HrFormField : HrDBField
    {
        /// <summary>
        /// ID and FormID default to -1 and RowHeight to 1 for an object built in code; rows loaded
        /// by HrFormColumns overwrite these.
        /// </summary>
        public int ID { get; set; } = -1;
        public int FormID { get; set; } = -1;
        public int ColSpan { get; set; }
        public int RowHeight { get; set; } = 1;
        public string SysTag { get; set; }

        /// <summary>
        /// 增加新的列信息
        /// </summary>
        /// <returns>新增后自动生成的ID，如果添加失败，则返回-1</returns>
        public int CreateColumn()
        {
            // The statement names parameters this class does not add, so it relies on
            // base.GetCommand supplying them. The trailing SELECT SCOPE_IDENTITY() returns the
            // identity generated by this insert.
            var command = GetCommand("Insert Into FormColumns(ColumnID,TableName,ColName,ColOrder,ColType,ColWidth,ColPrecision,ColNull,ColDefault,DisplayLabel,DisplayWidth,DisplayFormat,EditFormat,ColVarify,VarifyMsg,ColVisible,ColProperty,ColGroup,EnUs,ZhTw,OtherLanguage,PopupWindow,ColSaveChanged,ColTag,MinValue,FormColumns.MaxValue,Encrypt,GridShowMaxLen,QuerySql,QuerySqlTarget,QuerySqlRight,NewRow,MultiSel,AppScope,NavigateUrl,Sorting,PlaceHolder,GridColumnAlign,FormID,ColSpan,RowHeight,SysTag)values(@ColumnID,@TableName,@ColName,@ColOrder,@ColType,@ColWidth,@ColPrecision,@ColNull,@ColDefault,@DisplayLabel,@DisplayWidth,@DisplayFormat,@EditFormat,@ColVarify,@VarifyMsg,@ColVisible,@ColProperty,@ColGroup,@EnUs,@ZhTw,@OtherLanguage,@PopupWindow,@ColSaveChanged,@ColTag,@MinValue,@MaxValue,@Encrypt,@GridShowMaxLen,@QuerySql,@QuerySqlTarget,@QuerySqlRight,@NewRow,@MultiSel,@AppScope,@NavigateUrl,@Sorting,@PlaceHolder,@GridColumnAlign,@FormID,@ColSpan,@RowHeight,@SysTag);SELECT SCOPE_IDENTITY()"
            );
            var access = new THRDAL();
            var obj = access.ExecuteScalar(command);
            // A null scalar counts as failure: the DAL's LastException is kept in PException and
            // -1 is returned. Otherwise the identity is parsed from its text form.
            if (obj == null)
            {
                this.PException = access.LastException;
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }

        }

        /// <summary>
        /// 获得包含字段信息的SqlCommand
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <returns></returns>
        protected override THRCommand GetCommand(string commandText)
        {
            var command = base.GetCommand(commandText);
            command.Parameters.Add("@ColumnId", SqlDbType.Int).Value = ColumnID;
            command.Parameters.Add("@FormID", SqlDbType.Int).Value = FormID;
            command.Parameters.Add("@ColSpan", SqlDbType.Int).Value = ColSpan;
            command.Parameters.Add("@RowHeight", SqlDbType.Int).Value = RowHeight;
            // A null SysTag is written as SQL NULL through DBNull.Value, and the parameter is
            // limited to 20 characters.
            command.Parameters.Add("@SysTag", SqlDbType.VarChar, 20).Value = (object)SysTag ?? DBNull.Value;
            return command;
        }
    }
}
