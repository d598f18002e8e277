/*
 * Plain record with an ID, a BM0000 string and an Independent value starting at 1.
 */
namespace TelleLia.Pub
{
    public class WebBM
    {
        public int ID { get; set; }
        public string BM0000 { get; set; }
        public int Independent { get; set; } = 1;
    }
}
