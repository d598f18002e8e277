/*
 * ArrayList of HrField items with a lookup by column name and a comma-joined list of column IDs.
 */
using System;
using TelleLia.DBFun;
using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// ColumnList 的摘要说明。
	/// </summary>
	public class HrFieldList : ArrayList
	{
		/// <summary>
		/// Matching is case-insensitive and returns the first matching index or -1; a non-HrField
		/// item makes the foreach cast throw.
		/// </summary>
		public int FindIndex(string key)
		{
			int index = 0;
			key = key.ToLower();
			foreach (HrField objField in this)
			{
				if (objField.ColName.ToLower() == key)
				{
					return index;
				}
				index++;
			}

			return -1;
		}


		/// <summary>
		/// 以逗号分割
		/// </summary>
		/// <returns></returns>
		public string GetColumnIds()
		{
			string sColumnIds=string.Empty;
			if (this.Count>0)
			{
				foreach(HrField objField in this)
					sColumnIds+=","+objField.ColumnID.ToString();
				// The loop builds ",3,7,9", then the leading comma is dropped to give "3,7,9"; an
				// empty list returns the empty string.
				return sColumnIds.Substring(1);
			}

			return sColumnIds;
		}
	}
}
