/*
 * Builds a name from the current time to the second (yyMMddHHmmss) plus a random two-digit suffix
 * from 00 to 98.
 */
using System;

namespace TelleLia.Resume
{
    public class ResumeNameClass  
    {
        public string GenFileName()
        {
			string filename = DateTime.Now.ToString("yyMMddHHmmss");
			Random rand = new Random();
			string rstr = "00" + rand.Next(99).ToString();
			// Keeps the last two digits, so 5 gives "005" and then "05".
			rstr = rstr.Substring(rstr.Length - 2, 2);		
			return filename + rstr;
        }
    }
}
