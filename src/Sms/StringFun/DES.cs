using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using System.Runtime.InteropServices;

namespace TelleLia.Sms.StringFun
{
	/// <summary>
	/// DES encryption helper for strings and files.
	/// </summary>
	public class DES
	{

		[DllImportAttribute("KERNEL32.DLL", EntryPoint = "RtlZeroMemory")]
		public static extern bool ZeroMemory(IntPtr Destination, int Length);
		public DES()
		{
		}

		/// <summary>
		/// Read the input file designated and write the decrypted result to
		/// the output file.
		/// </summary>
		public void DecryptFile(string sInputFilename,string sOutputFilename, string sKey)
		{

			// Set Encryption Stream and Setting Key/IV.
			var des = new DESCryptoServiceProvider
			{
				Key = Encoding.ASCII.GetBytes(sKey),
				IV  = Encoding.ASCII.GetBytes(sKey)
			};
			
			FileStream fsInput = new FileStream(sInputFilename,FileMode.Open,FileAccess.Read);
			var ctTransform = des.CreateDecryptor();
			var csDecrypt = new CryptoStream(fsInput,ctTransform,CryptoStreamMode.Read);
			StreamWriter fsOutput = new StreamWriter(sOutputFilename);


			StreamReader decryptReader = new StreamReader(csDecrypt);

			fsOutput.Write(decryptReader.ReadToEnd());


			fsOutput.Flush();
			fsOutput.Close();

		}

		/// <summary>
		/// Read the input string designated and return the decrypted result
		/// which must have been encrypted with the exact same key 
		/// in the first place.
		/// </summary>
		public string DecryptString(string sInputString, string sKey)
		{

			// Split to exact Byte array.

			string[] sInByte = sInputString.Split("-".ToCharArray());
			byte[] bInByte   = new byte[sInByte.Length];

			for ( int i = 0; i < sInByte.Length; ++i )
			{
				bInByte[i] = byte.Parse(sInByte[i],System.Globalization.NumberStyles.HexNumber);
			} 

			// Set Encryption Stream and Setting Key/IV..
			var des = new DESCryptoServiceProvider()
			{
				Key = Encoding.ASCII.GetBytes(sKey),
				IV  = Encoding.ASCII.GetBytes(sKey),
			};
			var tranForm = des.CreateDecryptor();
			byte[] bOut = tranForm.TransformFinalBlock(bInByte, 0, bInByte.Length);

			// Return the decrypted string
			return System.Text.Encoding.Default.GetString(bOut);
		}

		/// <summary>
		/// Read the input file designated and write the encrypted result to
		/// the specified output file.
		/// </summary>
		public void EncryptFile(string sInputFilename,string sOutputFilename, string sKey)
		{
			FileStream fsInput = new FileStream(sInputFilename,FileMode.Open,FileAccess.Read);
			FileStream fsOutput = new FileStream(sOutputFilename,FileMode.Create,FileAccess.Write);

			// Set Encryption Stream and Setting Key/IV..
			var des = new DESCryptoServiceProvider
			{
				Key = Encoding.ASCII.GetBytes(sKey),
				IV  = Encoding.ASCII.GetBytes(sKey)
			};
			
			var transform = des.CreateEncryptor();

			var csEncrypt = new CryptoStream(fsOutput,transform,CryptoStreamMode.Write);
			// fsInput ==> Encrypt Stream
		
			byte[] bt = new byte[fsInput.Length];

			fsInput.Read(bt,0,bt.Length);

			csEncrypt.Write(bt,0,bt.Length);

			csEncrypt.Close();
			fsInput.Close();
			fsOutput.Close();
		}

		/// <summary>
		/// Read the input string designated and return the encrypted result
		/// as hyphen-separated hexadecimal bytes.
		/// </summary>
		public string EncryptString(string sInputString, string sKey)
		{
			// Set Encryption Stream and Setting Key/IV..
			var des = new DESCryptoServiceProvider
			{
				Key = Encoding.ASCII.GetBytes(sKey),
				IV  = Encoding.ASCII.GetBytes(sKey)
			};
			
			var transform = des.CreateEncryptor();

			var bInput = System.Text.Encoding.Default.GetBytes(sInputString );

			var bOut   = transform.TransformFinalBlock(bInput,0,bInput.Length);

			// Return the Encoded Result !!

			return System.BitConverter.ToString(bOut);
		}

		/// <summary>
		/// This function simply generates a key for the user to use 
		/// with this cryptography class.  It is ASCII since the Url replacement 
		/// will be attempted.
		/// </summary>
		public string GenerateKey()
		{
			var des = new DESCryptoServiceProvider();
			
			return System.Text.Encoding.ASCII.GetString(des.Key);
		}
	}
}
