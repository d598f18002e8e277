/*
 * ArrayList subclass with only an empty constructor; it adds no behaviour beyond ArrayList.
 */
using System.Collections;
using TelleLia.DBObject;

namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTableTypeList 的摘要说明。
	/// </summary>
	public class HrTableTypeList : ArrayList
	{

		public HrTableTypeList()
		{
		}
	}
}
