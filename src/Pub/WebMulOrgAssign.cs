/*
 * Plain record pairing an ActorId with an OrgCode, with RightType and Inherited integer values.
 */
namespace TelleLia.Pub
{
    public class WebMulOrgAssign
    {
        public int AssignID { get; set; }
        public int ActorId { get; set; }
        public string OrgCode { get; set; }
        public int RightType { get; set; }
        public int Inherited { get; set; }
    }
}
