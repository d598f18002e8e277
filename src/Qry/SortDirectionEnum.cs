namespace TelleLia.Qry
{
    /// <summary>
    /// 排序方式 0递减 1递增
    /// </summary>
    public enum SortDirectionEnum
    {
        /// <summary>
        /// DESC is 0, so an unset direction reads as descending, not ascending.
        /// </summary>
        DESC = 0,
        ASC = 1
    }
}
