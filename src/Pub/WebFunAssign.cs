/*
 * Plain record pairing an ActorId with a Func_Code and an Inherited integer.
 */
namespace TelleLia.Pub
{
    public class WebFunAssign
    {
        public int FunAssignID { get; set; }
        public int ActorId { get; set; }
        public string Func_Code { get; set; }
        public int Inherited { get; set; }
    }
}
