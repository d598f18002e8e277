/*
 * Untyped ArrayList that GetDocList fills with EmpDoc items.
 */
using System.Collections;

namespace TelleLia.Emp 
{
	/// <summary>
	/// 人员附件列表
	/// </summary>
	public class EmpDocList:ArrayList
	{
		public EmpDocList()
		{
		}
		}
	}
