using System;

namespace TelleLia.PerformDept
{
    /// <summary>
    /// This mirrors Perform.PerPropertyEnum as a separate type, so a value of one does not convert
    /// to the other implicitly.
    /// </summary>
    public enum PerPropertyEnum
    {
        Method = 1,      //考核方法
        Object = 2,       //受评对象
        Grade = 3,        //评分标准
        Judge = 4,        //评定规则
        Standard = 5,     //评级标准
        Sort = 6         //评定规则
    }
}
