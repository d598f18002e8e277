/*
 * Untyped ArrayList that HrTable's table queries fill with HrTable objects through the inherited
 * Add(object).
 */
using System.Collections;
using TelleLia.DBObject;

namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTableList 的摘要说明。
	/// </summary>
	public class HrTableList : ArrayList
	{
		public HrTableList() 
		{
		}

		public void Add()
		{
		}

		public void Get()
		{
		}

		public void Remove()
		{
		}

		public void RemoveAll()
		{
		}

		public void Set()
		{
		}
	}
}
