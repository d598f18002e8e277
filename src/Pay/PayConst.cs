/*
 * SQL filter accepting rows whose C21Used is 0, 3 or null.
 */
namespace TelleLia.Pay
{
    public class PayConst
    {
        public PayConst()
        {
        }

       public static string NotOneApproveCondition = "(C21Used=0 or C21Used=3 or C21Used is null)";
    }
}
