using System;

namespace TelleLia.Rpt
{
	/// <summary>
	/// ImageProperty 的摘要说明。
	/// </summary>
	[Serializable]
	public class ImageProperty
	{
		public int GtType ;//图示类型
		public string Title=string.Empty;//图示表述,主Title
		public string XTitle=string.Empty;//X轴标题
		public string Ytitle=string.Empty;//Y轴标题
		public string Foot=string.Empty ;//图例附加说明
		public StatContent[] Statics=new StatContent[0];//统计信息
		public FilterStruct[] Filters=new FilterStruct[0];//过滤信息
		public ImageProperty()
		{
		}
	}
}
