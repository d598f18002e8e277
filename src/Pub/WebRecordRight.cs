/*
 * Plain record tying an ActorId and TableName to a ConText string and a SetId.
 */
namespace TelleLia.Pub
{
    public class WebRecordRight
    {
        public int ActorId { get; set; }
        public string TableName { get; set; }
        public string ConText { get; set; }
        public int SetId { get; set; }
    }
}
