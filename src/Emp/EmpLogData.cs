/*
 * Per-change-type count row produced by GetLogDataList, with its untyped list container.
 */
using System.Collections;

namespace TelleLia.Emp
{
    /// <summary>
    /// 异动日志统计数据
    /// </summary>
	public class EmpLogData
	{
        /// <summary>
        /// Number of queue rows counted for LogType.
        /// </summary>
        public int AffectCount;
        public ChangeTypeEnum LogType;
        public string LogTypeCaption;
	}

    /// <summary>
    /// 异动日志统计数据列表
    /// </summary>
    public class EmpLogDataList : ArrayList
	{
        public EmpLogDataList()
		{
		}
	}
}
