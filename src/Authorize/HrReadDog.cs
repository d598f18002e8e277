/*
 * Calls CRockey2 in the order Find, Open, Read, Close and returns the text read, or "0" at the
 * first failing step.
 */
using System.Text;
namespace TelleLia.Authorize
{
    /// <summary>
    /// 功能说明：读取HR加密狗
    /// </summary>
    public class HrReadDog
    {
        /// <summary>
        /// Find must return a positive value and Open a non-negative one, which becomes the handle
        /// passed to Read. hid goes to Open by ref, and the buffer is created with capacity for 512
        /// characters.
        /// </summary>
        public string Read(ref uint hid)
        {
            int rStatus;
            rStatus = CRockey2.Find();
            if (rStatus <= 0)
            {
                return "0";
            }
            rStatus = CRockey2.Open(1, 0x71736BD3, ref hid);
            if (rStatus < 0)
            {
                return "0";
            }
            int handle = rStatus;
            StringBuilder buffer = new StringBuilder("", 512);
            rStatus = CRockey2.Read(handle, 1, buffer);
            if (rStatus < 0)
            {
                return "0";
            }
            CRockey2.Close(0);
            return buffer.ToString();
        }
    }
}
