/*
 * Holds ChangeField items and writes them back to RYTransFields for one template and field type.
 * Save reads the existing TargetBefore and TargetAfter mappings, deletes the old rows, then
 * inserts a row per item (two for TargetAfter). Where an item has no business-table column yet,
 * CreateColumn makes one through HrDBField, numbered after the highest suffix that GetMaxColNo
 * finds.
 */
using System.Collections;
using System.Data;
using System.Data.Common;
using MyHRDAL;
using TelleLia.DBObject;

namespace TelleLia.Change
{
    /// <summary>
    /// 业务字段配置列表
    /// </summary>
    public class ChangeFieldList : IEnumerable
    {
        /// <summary>
        /// 列表中的字段(ChangeField)
        /// </summary>
        public ArrayList ChangFields { get; set; } = new ArrayList();

        public int Count => ChangFields.Count;

        public int Add(ChangeField Field) => ChangFields.Add(Field);

        public IEnumerator GetEnumerator() => ChangFields.GetEnumerator();

        /// <summary>
        /// 保存字段配置到RYTransFields.
        /// 按TargetAfter保存时,每个变动字段在业务表中对应一对字段(变动前n,变动后n+1),
        /// 同时写入TargetBefore与TargetAfter两行;已建过的字段按员工字段沿用.
        /// 日志与保留字段没有业务表字段时也在业务表中新建.
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="TableName">业务表</param>
        /// <param name="FieldType">字段类型</param>
        public bool Save(int TemplateID, string TableName, ChangeFieldTypeEnum FieldType)
        {
            // Old mappings, keyed by employee SourceColumnID, have to be read before the delete
            // below; otherwise existing column pairs could not be reused and every save would
            // create new ones.
            Hashtable oldBefore = new Hashtable();
            Hashtable oldAfter = new Hashtable();
            // For any type other than TargetAfter, otherType equals FieldType and the delete
            // removes just that type; for TargetAfter it also removes the paired TargetBefore
            // rows.
            ChangeFieldTypeEnum otherType = FieldType;
            if (FieldType == ChangeFieldTypeEnum.TargetAfter)
            {
                otherType = ChangeFieldTypeEnum.TargetBefore;
                foreach (ChangeField f in new ChangeField().GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore))
                    oldBefore[f.SourceColumnID] = f.ColumnID;
                foreach (ChangeField f in new ChangeField().GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter))
                    oldAfter[f.SourceColumnID] = f.ColumnID;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("delete from RYTransFields where TemplateID=@TemplateID and FieldType in (@FieldType, @OtherType)");
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            cmd.Parameters.Add("@FieldType", SqlDbType.Int).Value = (int)FieldType;
            cmd.Parameters.Add("@OtherType", SqlDbType.Int).Value = (int)otherType;
            // A failed delete doesn't stop the inserts; its result is folded into the returned
            // flag.
            bool ok = dal.ExecuteNonQuery(cmd);

            // Example: if WebColumns for table A41 has A4112 as its highest numbered column, colNo
            // starts at 12 and new columns become A4113, A4114 and so on.
            int colNo = GetMaxColNo(dal, TableName);
            foreach (ChangeField f in ChangFields)
            {
                if (FieldType == ChangeFieldTypeEnum.TargetAfter)
                {
                    int before = oldBefore.Contains(f.SourceColumnID) ? (int)oldBefore[f.SourceColumnID] : 0;
                    int after = oldAfter.Contains(f.SourceColumnID) ? (int)oldAfter[f.SourceColumnID] : 0;
                    // A pair is reused only when both halves exist; if either is missing, a whole
                    // new pair is made, with before as n and after as n+1 (A4113 and A4114 in the
                    // example above).
                    if (before <= 0 || after <= 0)
                    {
                        before = CreateColumn(TableName, f.SourceColumnID, ++colNo, "变动前");
                        after = CreateColumn(TableName, f.SourceColumnID, ++colNo, "变动后");
                    }
                    // The TargetBefore row is written here with target 0 and no value; the item
                    // itself becomes the TargetAfter row through the insert below.
                    ok &= InsertField(dal, TemplateID, ChangeFieldTypeEnum.TargetBefore, before, f.SourceColumnID, 0, string.Empty);
                    f.ColumnID = after;
                }
                else if (f.ColumnID <= 0 && (FieldType == ChangeFieldTypeEnum.Log || FieldType == ChangeFieldTypeEnum.Reserve))
                {
                    // A Log or Reserve item without a column gets a new one modelled on its target
                    // column, or on its source column when no target is set; its label gets no
                    // suffix.
                    f.ColumnID = CreateColumn(TableName, f.TargetColumnID > 0 ? f.TargetColumnID : f.SourceColumnID, ++colNo, string.Empty);
                }
                ok &= InsertField(dal, TemplateID, FieldType, f.ColumnID, f.SourceColumnID, f.TargetColumnID, f.ColumnValue);
            }
            dal.Close();
            return ok;
        }

        private static bool InsertField(THRDAL dal, int TemplateID, ChangeFieldTypeEnum FieldType, int ColumnID, int SourceColumnID, int TargetColumnID, string ColumnValue)
        {
            THRCommand cmd = new THRCommand("insert into RYTransFields(TemplateID, FieldType, ColumnID, SourceColumnID, TargetColumnID, ColumnValue) values(@TemplateID, @FieldType, @ColumnID, @SourceColumnID, @TargetColumnID, @ColumnValue)");
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            cmd.Parameters.Add("@FieldType", SqlDbType.Int).Value = (int)FieldType;
            cmd.Parameters.Add("@ColumnID", SqlDbType.Int).Value = ColumnID;
            cmd.Parameters.Add("@SourceColumnID", SqlDbType.Int).Value = SourceColumnID;
            cmd.Parameters.Add("@TargetColumnID", SqlDbType.Int).Value = TargetColumnID;
            cmd.Parameters.Add("@ColumnValue", SqlDbType.NVarChar, 255).Value = ColumnValue ?? string.Empty;
            return dal.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 业务表中形如"表名+序号"的字段的最大序号
        /// </summary>
        private static int GetMaxColNo(THRDAL dal, string TableName)
        {
            int max = 0;
            THRCommand cmd = new THRCommand("select ColName from WebColumns where TableName=@TableName");
            cmd.Parameters.Add("@TableName", SqlDbType.VarChar, 50).Value = TableName;
            DbDataReader dr = dal.ExecuteReader(cmd);
            while (dr != null && dr.Read())
            {
                string colName = dr.GetValue(0).ToString().Trim();
                // Only names made of the table name plus a number count: A41Memo or a bare A41 are
                // skipped, and the prefix match ignores case.
                if (colName.Length > TableName.Length && colName.StartsWith(TableName, System.StringComparison.OrdinalIgnoreCase)
                    && int.TryParse(colName.Substring(TableName.Length), out int no) && no > max)
                {
                    max = no;
                }
            }
            dr?.Close();
            return max;
        }

        /// <summary>
        /// 在业务表中按员工字段的类型新建字段,返回字段ID
        /// </summary>
        private static int CreateColumn(string TableName, int FromColumnID, int ColNo, string LabelSuffix)
        {
            // Starts from the source employee field's definition, so the type settings carry over;
            // the lines below then replace the ID, table, name, order, ColNull, ColProperty,
            // default and label.
            HrDBField field = (HrDBField)new HrDBField(FromColumnID).Clone();
            field.ColumnID = 0;
            field.TableName = TableName;
            field.ColName = TableName + ColNo;
            field.ColOrder = ColNo;
            field.ColNull = 1;
            field.ColProperty = 0;
            field.ColDefault = string.Empty;
            field.DisplayLabel = field.DisplayLabel + LabelSuffix;
            return field.CreateColumn();
        }
    }
}
