/*
 * Plain record linking an ActorId to a ColumnId, with AllowEdit and Inherited integer values.
 */
namespace TelleLia.Pub
{
    public class WebColumnAssign
    {
        public int ColumnAssignID { get; set; }
        public int ActorId { get; set; }
        public int ColumnId { get; set; }
        public int AllowEdit { get; set; }
        public int Inherited { get; set; }
    }
}
