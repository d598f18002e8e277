using System.Collections;


namespace TelleLia.DBFun
{
	/// <summary>
	/// HrModuleList 的摘要说明。
	/// </summary>
	public class HrModuleList : ArrayList
    {
        public HrModuleList()
		{}
	}
}
