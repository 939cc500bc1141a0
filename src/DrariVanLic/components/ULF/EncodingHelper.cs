/*
 * Converts between text and Base64 of its UTF-8 bytes. Both methods catch every exception and
 * return an empty string.
 */
using System;
using System.Text;

namespace DrariVan.Lic
{
	public class EncodingHelper
	{
		public static string base64Decode(string data)
		{
			try
			{
				UTF8Encoding encoder = new UTF8Encoding();
				System.Text.Decoder utf8Decode = encoder.GetDecoder();

				// Malformed Base64 or null input throws here and ends in string.Empty.
				byte[] todecode_byte =	Convert.FromBase64String(data);
				
				// Invalid UTF-8 bytes become replacement characters instead of failing.
				int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
				char[] decoded_char = new char[charCount];
				utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
				return new String(decoded_char);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
		public static string base64Encode(string data)
		{
			try
			{
				// Null data throws here, so it also yields string.Empty.
				byte[] toencode_byte = System.Text.Encoding.UTF8.GetBytes(data);
		
				return Convert.ToBase64String(toencode_byte);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
