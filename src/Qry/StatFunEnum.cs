/*
 * Aggregate functions count, sum, average, min and max at 1 to 5, with None at 0.
 */
namespace TelleLia.Qry
{
    public enum StatFunEnum
    {
        None=0,
	StatCount=1,
	StatSum=2,
	StatAvg=3,
	StatMin=4,
	StatMax=5
    }
}
