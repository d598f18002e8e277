/*
 * Plain data holder for one role-assignment row, with settable properties and no behaviour or
 * validation.
 */
using System;

namespace TelleLia.Pub
{
    /// <summary>
    /// 人员角色授权表WebActorAssign的一行：某人(A0188)拥有某角色(ActorId)，ValidLife为空表示长期有效。
    /// </summary>
    public class WebActorAssign
    {
        public int ActorAssignID { get; set; }
        public int A0188 { get; set; }
        public int ActorId { get; set; }
        public int ActorOrder { get; set; }
        public int Origin { get; set; }
        public DateTime? ValidLife { get; set; }
    }
}
