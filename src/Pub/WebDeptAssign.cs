/*
 * Plain record pairing an ActorId with a Dept_Code, with RightType and Inherited integer values.
 */
namespace TelleLia.Pub
{
    public class WebDeptAssign
    {
        public int DeptAssignID { get; set; }
        public int ActorId { get; set; }
        public string Dept_Code { get; set; }
        public int RightType { get; set; }
        public int Inherited { get; set; }
    }
}
