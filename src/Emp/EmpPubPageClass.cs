/*
 * Maps a module code to a fixed six-character page function code through one switch. Codes with no
 * case, and null, fall through every case and return the empty string set at the start.
 */
using System.Data.SqlClient;

namespace TelleLia.Emp
{
	public class EmpPubPageClass
	{
		public static string GetPageFuncCode(string strModule)
		{
			string result=string.Empty;
			// Matching is exact and case-sensitive, so "gz" gives the empty string.
			switch (strModule)
			{
				case "GZ":
				{
					result = "010001";
					break;
				}
				case "BX":
				{
					result = "020112"; 
					break;
				}
				case "RY":
				{
					result = "030101";
					break;
				}
				case "KQ":
				{
					result = "050108";
					break;
				}
				case "ST":
				{
					result = "060501";
					break;
				}
				case "SS":
				{
					result = "070100";
					break;
				}
				case "JX":
				{
					result = "120001";
					break;
				}
				case "DA":
				{
					result = "160101";
					break;
				}
				case "KQLABOR":
				{
					result = "270501";
					break;
				}
				case "DAY":
				{
					result = "340101";
					break;
				}
				case "GB":
				{
					result = "450201";
					break;
				}
				case "JF":
				{
					result = "470101";
					break;
				}
			}
			return result;		
		}
	}
}
