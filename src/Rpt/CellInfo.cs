/*
 * Describes one report cell: content, cell and data format types, date format, note, calculation
 * direction and range, department depth and merge settings, copyable through ICloneable.
 */
using System;

namespace TelleLia.Rpt
{
	/// <summary>
	/// CellInfo 的摘要说明。
	/// </summary>
	[Serializable]
	public class CellInfo:ICloneable
	{
		public CellInfo()
		{
		}

		public string Content = string.Empty;//需要显示的内容,内容为Cell原义，如需写入数据库字段，格式为：table_name.column_name@datatype@subtype@len@value
		public CellTypeEnum CellType;//单元格类型
		public CellFormatEnum CellFormatType;//数据格式类型
		public string DateFormat = string.Empty;//日期格式
		public string Note = string.Empty;//备注

		public HandleTypeEnum DealType;
		public StatTypeEnum CalType;//在那个方向计算
		public StatRangeEnum CalRange;//计算范围
		public int DeptGrade;//本部门以下的部门
		public int JoinSame;
		public int JoinSameHorizon;
        public bool AddRowAuto = false;
		/// <summary>
		/// MemberwiseClone gives a shallow copy with every field copied as is.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
