/*
 * Holds one two-column join condition and renders it as a SQL predicate, choosing the comparison
 * text from the join type.
 */
namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTableRelation 的摘要说明。
	/// </summary>
	public class HrTableRelation
	{
		public HrTableRelation()
		{
		}

		public HrTableRelation(string LeftColumn, string RightColumn, JoinTypeEnum joinTypeEnum)
		{
			this.LeftColumn = LeftColumn;
			this.RightColumn = RightColumn;
			this.joinTypeEnum = joinTypeEnum;
		}
	
		/// <summary>
		/// Returns left column, operator and right column concatenated. Inner and full joins give "
		/// = ", LeftJoin gives " *= " and RightJoin " =* ". For example, columns a.id and b.id with
		/// LeftJoin give "a.id *= b.id".
		/// </summary>
		public string GetRelation()
		{
			string TypeExp="";
			switch(joinTypeEnum)
			{
				case JoinTypeEnum.InnerJoin:
					TypeExp = " = ";
					break;
					
				case JoinTypeEnum.LeftJoin:
					TypeExp = " *= ";
					break;
					
				case JoinTypeEnum.RightJoin:
					TypeExp = " =* ";
					break;
				
				case JoinTypeEnum.FullJoin:
					TypeExp = " = ";
					break;
			}
			
			return LeftColumn + TypeExp + RightColumn;
		}
	
		private JoinTypeEnum _rltTypeEnum;
		public JoinTypeEnum joinTypeEnum
		{
			get{ return _rltTypeEnum; }
			set{ _rltTypeEnum = value; }
		}
	
		private string _sLeftColumn;
		public string LeftColumn
		{
			get{ return _sLeftColumn; }
			set{ _sLeftColumn = value;}
		}
		private string _sRightColumn;
		public string RightColumn
		{
			get{ return _sRightColumn; }
			set{ _sRightColumn = value;}
		}
		
	}
}
