/*
 * Decodes quoted-printable text by gathering consecutive "=XX" escapes into a pending run and
 * decoding each run in one piece through the chosen encoding, so a multi-byte character spread
 * over several escapes comes out whole. Literal characters and "=3D" flush the pending run first,
 * soft breaks "=\r\n" are dropped without flushing, and whatever is still pending at the end is
 * flushed last. ConvertHexToString does the hex parsing and byte decoding for every flush.
 */
using System;
using System.Text;


namespace TelleLia.Email.Mail
{
    public class DecodeQP
    {
        //GB2312 等代码页在 .NET 上要先注册代码页编码
        static DecodeQP() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        /// <summary>
        /// Null or empty input comes back unchanged; anything else is decoded from its start with
        /// Encoding.Default.
        /// </summary>
        public static string ConvertHexContent(string Hexstring)
        {
            if (Hexstring != null && !Hexstring.Equals(""))
            {
                return ConvertHexContent(Hexstring, Encoding.Default, 0L);
            }
            return Hexstring;
        }

        public static string ConvertHexContent(string Hexstring, string encodingName)
        {
            if (Hexstring != null && !Hexstring.Equals(""))
            {
                return ConvertHexContent(Hexstring, Encoding.GetEncoding(encodingName), 0L);
            }
            return Hexstring;
        }

        public static string ConvertHexContent(string Hexstring, Encoding encode, long nStart)
        {
            // A start at or past the end returns the whole input as given; otherwise characters
            // before nStart are left out of the result.
            if (nStart >= Hexstring.Length)
            {
                return Hexstring;
            }
            StringBuilder pendingHex = new StringBuilder();
            StringBuilder decoded = new StringBuilder();
            bool inEscapeRun = false;
            int startIndex = (int)nStart;
            while (startIndex < Hexstring.Length)
            {
                // Breaking out of the inner loop consumes no input; inEscapeRun and escapeCount are reset here
                // and the same character is read again with inEscapeRun clear.
                inEscapeRun = false;
                int escapeCount = 0;
                while (startIndex < Hexstring.Length)
                {
                    string str = Hexstring.Substring(startIndex, 1);
                    // An "=" within the last two characters has no room for an escape, so it falls
                    // through and is handled as a literal character.
                    if (str.StartsWith("=") && (startIndex + 3) <= Hexstring.Length)
                    {
                        str = Hexstring.Substring(startIndex, 3);
                        if (str.EndsWith("\r\n"))
                        {
                            // pendingHex is not flushed here, so a run carries on across a soft break
                            // whatever the parity; an even count only restarts escapeCount.
                            if (inEscapeRun && ((escapeCount % 2) == 0))
                            {
                                break;
                            }
                            startIndex += 3;
                            continue;
                        }
                        // Any other three-character group is queued as a byte escape; its hex
                        // digits are only checked later, when ConvertHexToString parses them.
                        if (!str.EndsWith("3D"))
                        {
                            pendingHex.Append(str);
                            inEscapeRun = true;
                            startIndex += 3;
                            escapeCount++;
                            continue;
                        }
                        // Both paths end with the run flushed and a literal "=" emitted; parity
                        // only decides whether the counters are reset first.
                        if (inEscapeRun && ((escapeCount % 2) == 0))
                        {
                            break;
                        }
                        if (pendingHex.Length > 0)
                        {
                            decoded.Append(ConvertHexToString(pendingHex.ToString(), encode));
                            pendingHex.Length = 0;
                        }
                        decoded.Append("=");
                        startIndex += 3;
                        continue;
                    }
                    // The break resets the state and the same character is read again, so on the
                    // next pass it flushes the run and is appended.
                    if (inEscapeRun)
                    {
                        break;
                    }
                    if (pendingHex.Length > 0)
                    {
                        decoded.Append(ConvertHexToString(pendingHex.ToString(), encode));
                        pendingHex.Length = 0;
                    }
                    decoded.Append(str);
                    startIndex++;
                }
            }
            // Flushes a run that reaches the end of input, e.g. "A=41" still has "=41" pending
            // here.
            if (pendingHex.Length > 0)
            {
                decoded.Append(ConvertHexToString(pendingHex.ToString(), encode));
            }
            return decoded.ToString();
        }

        public static string ConvertHexToString(string Hexstring, string Encoding1)
        {
            try
            {
                return ConvertHexToString(Hexstring, Encoding.GetEncoding(Encoding1));
            }
            catch
            {
                // An encoding name that GetEncoding rejects falls back to decoding with
                // Encoding.Default.
                return ConvertHexContent(Hexstring);
            }
        }

        public static string ConvertHexToString(string Hexstring, Encoding encode)
        {
            try
            {
                if ((Hexstring == null) || Hexstring.Equals(""))
                {
                    return "";
                }
                // Strips the leading "=" so splitting "=41=42" gives "41" and "42" rather than an
                // empty first piece; they parse to bytes 0x41 and 0x42, "AB" in an
                // ASCII-compatible encoding.
                if (Hexstring.StartsWith("="))
                {
                    Hexstring = Hexstring.Substring(1);
                }
                string[] strArray = Hexstring.Split(new char[] { '=' });
                byte[] bytes = new byte[strArray.Length];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = (byte)int.Parse(strArray[i], System.Globalization.NumberStyles.HexNumber);
                }
                return encode.GetString(bytes);
            }
            catch
            {
                // A piece that is not valid hex, including an empty one, lands here and returns
                // the text with its leading "=" already removed.
                return Hexstring;
            }
        }
    }
}
