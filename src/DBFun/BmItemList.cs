/*
 * An ArrayList subclass that adds nothing beyond an empty public constructor.
 */
using System.Collections;

namespace TelleLia.DBFun
{
	public class BmItemList : ArrayList
	{
		public BmItemList()
		{
		}
	}
}
