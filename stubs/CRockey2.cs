// Stand-in for CRockey2, the wrapper of the Rockey2 USB dongle driver that HrReadDog reads.
// There is no dongle here: Find reports none and every other call fails, so HrReadDog.Read
// answers "0" and the licence check stays in force.
using System.Text;

namespace TelleLia.Authorize
{
    public static class CRockey2
    {
        /// <summary>Number of dongles plugged in: none.</summary>
        public static int Find()
        {
            return 0;
        }

        /// <summary>Handle of the opened dongle, or a negative error code: no dongle to open.</summary>
        public static int Open(int mode, int uid, ref uint hid)
        {
            return -1;
        }

        public static int Read(int handle, int block, StringBuilder buffer)
        {
            return -1;
        }

        public static int Close(int handle)
        {
            return -1;
        }
    }
}
