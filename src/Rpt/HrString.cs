/*
 * Finds a SQL keyword at the top nesting level of a statement in one scan, tracking parenthesis
 * depth and single-quote state.
 */
namespace TelleLia.Rpt
{
    /// <summary>
    /// SQL 文本的辅助方法
    /// </summary>
    public static class HrString
    {
        /// <summary>
        /// 关键字（如 " WHERE "）在语句最外层的位置：不在括号（子查询）和引号内；没有则返回 -1。
        /// sql 与 keyword 的大小写须一致（调用方传入大写的语句）。
        /// </summary>
        public static int GetCauseIndex(string sql, string keyword)
        {
            int depth = 0;
            bool inQuote = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                // A doubled quote toggles twice and leaves the state unchanged. Example: in SELECT
                // * FROM (SELECT A FROM T WHERE B=1) Q WHERE C=2, the inner " WHERE " is skipped
                // and the outer one's index is returned.
                if (c == '\'') inQuote = !inQuote;
                else if (inQuote) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.CompareOrdinal(sql, i, keyword, 0, keyword.Length) == 0) return i;
            }
            return -1;
        }
    }
}
