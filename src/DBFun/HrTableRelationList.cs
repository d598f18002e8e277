using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTableRelationList 的摘要说明。
	/// </summary>
	public class HrTableRelationList : ArrayList
	{

		public HrTableRelationList()
		{
		}
	}
}
