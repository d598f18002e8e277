/*
 * QryCaseShare flag with No at 0, the default, and Yes at 1.
 */
namespace TelleLia.Qry
{
	public enum QryCaseShareEnum
	{
		No = 0,
		Yes = 1

	}
}
