/*
 * Formats bytes as space-separated two-digit uppercase hex, e.g. {0x0A, 0xFF} gives "0A FF".
 */
using System;
using System.Text;
namespace com.oblania.API.Implementation
{
	internal static class ByteArrayExtensions
	{
		public static string ToByteArrayString(this byte[] array)
		{
			var sb = new StringBuilder();
			foreach (var b in array)
			{
				sb.Append(b.ToString("X2") + " ");
			}
			return sb.ToString().TrimEnd(' ');
		}
	}
}
