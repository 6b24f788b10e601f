using System.Windows.Forms;

namespace RegDecoder
{
	public static class Utility
	{
		/// <summary>Names of the ASCII codes 0 to 32.</summary>
		public static string[] ASCIILabels =
		{
			"NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
			"DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US", "SP"
		};

		public static void ExpressoError(string text)
		{
			MessageBox.Show(text, "Expresso Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>The value of octal digits, or -1 for empty or bad text.</summary>
		public static int ParseOctal(string s) { return Parse(s, 8); }

		/// <summary>The value of hex digits, or -1 for empty or bad text.</summary>
		public static int ParseHex(string s) { return Parse(s, 16); }

		static int Parse(string s, int radix)
		{
			if (string.IsNullOrEmpty(s) || s.Length > 7)
				return -1;
			int value = 0;
			foreach (char c in s)
			{
				int d = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : 99;
				if (d >= radix)
					return -1;
				value = value * radix + d;
			}
			return value;
		}
	}
}
