using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// OperatorList 的摘要说明。
	/// </summary>
	public class OperatorList : ArrayList
	{
		public OperatorList()
		{
		}
	}
}
