/*
 * Untyped ArrayList that DbFunc.ConvertObject fills with DbFunPara items in parameter order.
 */
using System;
using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// DbFunParaList 的摘要说明。
	/// </summary>
	[Serializable()]
	public class DbFunParaList : ArrayList
    {
        public DbFunParaList()
		{}
	}
}
