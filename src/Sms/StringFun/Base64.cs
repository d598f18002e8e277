using System;
using System.IO;
using System.Text;

namespace TelleLia.Sms.StringFun
{
	/// <summary>
	/// Summary description for Base64.
	/// </summary>
	public class BASE64
	{
		public BASE64()
		{
		}

		/// <summary>
		/// Read the input file designated, decode its base 64 content
		/// and write the resulting bytes to the output file.
		/// </summary>
		public void DecryptFile(string sInputFilename,string sOutputFilename)
		{
			char[] InValue;
			byte[] OutValue;

			try
			{
				FileStream ifsFile  = File.OpenRead(sInputFilename);

				StreamReader sreader = new StreamReader(ifsFile,System.Text.Encoding.ASCII);
				InValue = new char[ifsFile.Length];
				sreader.Read(InValue,0,(int)ifsFile.Length);

				ifsFile.Close();
			}
			catch
			{
				return;
			}

			try
			{
				OutValue = System.Convert.FromBase64CharArray(InValue,0,
					InValue.Length);
			}
			catch(ArgumentNullException)
			{
				return;
			}
			catch(FormatException)
			{
				return;
			}

			try
			{
				FileStream ofsFile = File.Open(sOutputFilename,FileMode.Create,FileAccess.Write);
				ofsFile.Write(OutValue,0,OutValue.Length);
				ofsFile.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Read the input string designated and return the decoded
		/// string (the input must be within the bounds of base64).
		/// returns an empty string if it fails.
		/// </summary>
		public string DecryptString(string sInputString)
		{
			char[] InValue;
			byte[] OutValue;

			InValue = sInputString.ToCharArray();

			try
			{
				OutValue = System.Convert.FromBase64CharArray(InValue,0,
					InValue.Length);

				return System.Text.Encoding.Default.GetString(OutValue);
			}
			catch(ArgumentNullException)
			{
				return "";
			}
			catch(FormatException)
			{
				return "";
			}
		}

		/// <summary>
		/// Read the input file designated and write the base 64 encoded
		/// equivalent to the output file.
		/// </summary>
		public void EncryptFile(string sInputFilename,string sOutputFilename)
		{
			byte[] OutValue;
			long SixBitCount;
			char[] InValue;

			try
			{
				FileStream ifsFile  = File.Open(sInputFilename,FileMode.Open,FileAccess.Read);
				OutValue = new byte[ifsFile.Length];
				ifsFile.Read(OutValue,0,(int)ifsFile.Length);
				ifsFile.Close();
			}
			catch
			{
				return;
			}

			SixBitCount = (long)((4.0/3)*OutValue.Length);
			if(SixBitCount % 4 != 0)
				SixBitCount += 4 - (SixBitCount %4);
			InValue = new char[SixBitCount];

			try
			{
				System.Convert.ToBase64CharArray(OutValue,0,OutValue.Length,
					InValue,0);
			}
			catch(ArgumentNullException)
			{
				return;
			}
			catch(ArgumentOutOfRangeException)
			{
				return;
			}
			try
			{

				StreamWriter sw = new StreamWriter(sOutputFilename,false,
					System.Text.Encoding.ASCII);
				sw.Write(InValue);
				sw.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Read the input string designated and return the base 64 encoded
		/// equivalent.~returns an empty string if it fails.
		/// </summary>
		public string EncryptString(string sInputString)
		{
			byte[] OutValue;

			OutValue = System.Text.Encoding.Default.GetBytes(sInputString);


			try
			{
				return System.Convert.ToBase64String(OutValue,0,
					OutValue.Length);
			}
			catch(ArgumentNullException)
			{
				return "";
			}
			catch(ArgumentOutOfRangeException)
			{
				return "";
			}
		}
	}
}
