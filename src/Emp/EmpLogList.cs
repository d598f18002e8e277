/*
 * Untyped ArrayList that GetEmpLogList fills with EmpLog items.
 */
using System.Collections;

namespace TelleLia.Emp 
{
	/// <summary>
	/// 异动日志列表
	/// </summary>
	public class EmpLogList : ArrayList
	{
		public EmpLogList()
		{
		}
	}
}
