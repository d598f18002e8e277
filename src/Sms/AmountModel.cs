/*
 * Plain data holder pairing an ID with a float balance and price.
 */
using MyHRDAL;

namespace TelleLia.Sms
{
    public class AmountModel
    {
        public float Balance { get; set; }
        public int ID { get; set; }
        public float Price { get; set; }
    }
}
