/*
 * Adds nothing to ArrayList; items are untyped objects that callers cast.
 */
using System.Collections;

namespace TelleLia.Change
{
    /// <summary>
    /// 业务模版列表
    /// </summary>
    public class ChangeTemplateList : ArrayList
    {
        public ChangeTemplateList()
        {
        }
    }
}
