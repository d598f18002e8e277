using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// DbFuncList 的摘要说明。
	/// </summary>
	public class DbFuncList :ArrayList
    {
        public DbFuncList()
		{}
	}
}
