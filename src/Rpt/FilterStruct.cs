/*
 * Builds a tree of report filters and converts it to and from text. Each node keeps its parent,
 * depth, direct children and a flat list of all descendants, which CreateChild keeps in step. In
 * the text, each filter is its content through its fourth semicolon, optionally followed by its
 * children in braces; ReportFun converts single filters both ways.
 */
using System;
using System.Collections;

namespace TelleLia.Rpt
{
	/// <summary>
	/// Filter 的摘要说明。
	/// </summary>
	[Serializable]
	public class FilterStruct
	{
		// 过滤器名称
        public string FilterName { get; set; }
		public int FilterType=2;//过滤器分类，0：条件过滤器，1：计算过滤器，2：非显示过滤器			
        public string Content = string.Empty;//过滤器条件
		public int Grade = 0;//显示层数，对主从交叉报表中维度字段有效
		public FilterStruct ParentFilter = null;		
		public int Level=0;
		public ArrayList Children;//当前所有子过滤器
		public ArrayList AllChildren;//当前所有子过滤器（含子过滤器的自过滤器）
		public FilterStruct()
		{			
            FilterName = string.Empty;	
			this.FilterType=2;
			Content=string.Empty;								
			Grade=0;
			ParentFilter=null;
			Level=0;
			this.Children=new ArrayList();
			this.AllChildren=new ArrayList();			
		}	
	
		/// <summary>
		/// 为当前的过滤器增加一个子过滤器，如果子过滤器是一个新的过滤器，某些属性需要自动计算，如
		/// ParentFilter,Level,还有当前过滤器的所有子过滤器都必须加入这个子过滤器
		/// 该方法只做这些功能，不做Filter还没建以前增加的子过滤器，比如该过滤器其下属子过滤器增加了
		/// 子过滤器，改由新增加方去调用该方法来完成同样的功能。
		/// </summary>
		/// <param name="childFilter">当前过滤器的新子过滤器</param>
		
		public void CreateChild(FilterStruct childFilter)
		{
			// Example: A (level 0) has child B. B.CreateChild(C) sets C.Level to 2, adds C to
			// B.Children, and walks up from B adding C to B.AllChildren and A.AllChildren.
			childFilter.Level=this.Level+1;
			childFilter.ParentFilter=this;

			this.Children.Add(childFilter);
			FilterStruct tmpFilter=childFilter.ParentFilter;			
			while(tmpFilter!=null)
			{
				tmpFilter.AllChildren.Add(childFilter);
				tmpFilter=tmpFilter.ParentFilter;
			}
		}

		public bool HasChild() 
		{
			return (this.Children!=null && this.Children.Count>0);
		}
		
		/// <summary>
		/// 转Filter字符为FIlter对象
		/// </summary>
		/// <param name="Filter"></param>
		/// <param name="strFilterTree"></param>
		public static void TransToFilterStruct(ref FilterStruct Filter,ref string strFilterTree)
		{
			//使用后序遍历得到新的树（按前序遍历得到达树）
			
			if (strFilterTree==null)
				return;
			strFilterTree=strFilterTree.Trim();
			while (strFilterTree!=string.Empty)
			{
				int index=-1;//一个过滤符的最后一个分号的位置

				//找到第四个分号,当前过滤器对应的内容到第四个分号结束
				for (int i=0;i<4;i++) 
				{
					index=strFilterTree.IndexOf(";",index+1);
					if (index<0) break;
					// A semicolon at the last character before all four are found marks the rest
					// as incomplete and ends parsing.
					if (index>=strFilterTree.Length-1 && i<3)
					{
						index=-1;
						break;//已经到字符串结尾但是却未正常将当前过滤器对应的内容读出，则认为当前字符串解析完毕。
					}
				}
				if (index<0)
					break;
				
				//把从当前位置到四个分号位置的子串的内容转为过滤器。
				FilterStruct AFilter=
					ReportFun.String2Filter(strFilterTree.Substring(0,index+1));

				// The first filter fills an empty Filter and later filters at this level become
				// its children; nested text is parsed with the new filter as parent.
				if (Filter==null)
				{
					Filter=AFilter;
				}
				else 
					Filter.CreateChild(AFilter);

				//从字符串中减去当前字串，找出该过滤器下属过滤器的字符串
				strFilterTree=strFilterTree.Remove(0,index+1);
				strFilterTree=strFilterTree.Trim();

				if (strFilterTree.StartsWith("{"))//存在子过滤器
				{
					int IndexLeft=strFilterTree.IndexOf("{",1);
					// Finds the brace closing the first one by skipping one closing brace per
					// nested opening brace. Example: in "{a{b}c}" the { at 2 precedes the } at 4,
					// so the search moves to the } at 6 and "a{b}c" is parsed as children.
					int indexRight=strFilterTree.IndexOf("}");
					//以处理{a{b{c}{d}}}这种情况。
					while(IndexLeft>0 && IndexLeft<indexRight)
					{
						if (indexRight>=strFilterTree.Length-1)
							break;
						indexRight=strFilterTree.IndexOf("}",indexRight+1);
						if (indexRight<0)
						{
							indexRight=strFilterTree.Length-1;
							break;				
						}
						IndexLeft=strFilterTree.IndexOf("{",IndexLeft+1);
					}
					if (indexRight>2)
					{
						string strTmp=strFilterTree.Substring(1,indexRight-1);
						TransToFilterStruct(ref AFilter,ref strTmp);
					}
					// Removes through the closing brace, and at least one character, so the loop
					// always moves forward.
					strFilterTree=strFilterTree.Remove(0,Math.Max(indexRight+1,1));
					strFilterTree=strFilterTree.Trim();
				}				
			}			
		}

		//将过滤器树转为字符
		public string TransToTreeString()
		{
			string FilterTreeString=string.Empty;
			TransToTreeString(this,ref FilterTreeString);
			return FilterTreeString;
		}
		
		private void TransToTreeString(FilterStruct Filter,ref string FilterTree)
		{
			if (Filter==null)			
				return ;

			// Pre-order: a node's text comes before its brace-wrapped children, the layout
			// TransToFilterStruct reads.
			FilterTree+=ReportFun.FilterInfo2Str(Filter);
				
			if (!Filter.HasChild() )
				return;

			FilterTree+="{";//设置子过滤器起始位置

			foreach(FilterStruct a in Filter.Children)
			{
				this.TransToTreeString(a,ref FilterTree);
			}
			FilterTree+="}";
		}

	}
}
