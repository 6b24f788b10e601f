using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace RegDecoder
{
	/// <summary>
	/// The regex text being read, the read position, and what one parse shares: the current
	/// options, the groups defined so far and the optional worker that may cancel it.
	/// </summary>
	public class CharBuffer
	{
		internal readonly string Text;
		internal int Index;
		internal int Offset;
		internal bool IgnoreWhitespace, IsECMA, Cancelled;
		internal BackgroundWorker Worker;
		internal int Numbered, Named;
		/// <summary>Group names and numbers (as text) defined so far in this parse.</summary>
		internal readonly HashSet<string> Defined = new HashSet<string>();

		public CharBuffer(string text)
		{
			Text = text ?? "";
		}

		internal bool AtEnd { get { return Index >= Text.Length; } }

		internal char Current { get { return At(Index); } }

		internal char Peek(int k) { return At(Index + k); }

		/// <summary>The character at i, or '\0' outside the text.</summary>
		internal char At(int i) { return i >= 0 && i < Text.Length ? Text[i] : '\0'; }

		internal bool IsNext(string s)
		{
			return Index + s.Length <= Text.Length && string.CompareOrdinal(Text, Index, s, 0, s.Length) == 0;
		}

		/// <summary>The text from start up to the read position.</summary>
		internal string From(int start) { return Text.Substring(start, Index - start); }

		/// <summary>True once the worker has asked the parse to stop.</summary>
		internal bool Stop
		{
			get
			{
				if (Worker != null && Worker.CancellationPending)
					Cancelled = true;
				return Cancelled;
			}
		}

		/// <summary>Reads a group name: a run of digits, or a run of word characters.</summary>
		internal string ScanName()
		{
			int s = Index;
			if (IsDigit(Current))
				while (IsDigit(Current)) Index++;
			else
				while (IsWord(Current)) Index++;
			return From(s);
		}

		internal static bool IsDigit(char c) { return c >= '0' && c <= '9'; }

		internal static bool IsWord(char c)
		{
			if (c == '\0') return false;
			if (char.IsLetterOrDigit(c) || c == '_') return true;
			UnicodeCategory u = char.GetUnicodeCategory(c);
			return u == UnicodeCategory.NonSpacingMark || u == UnicodeCategory.ConnectorPunctuation;
		}

		/// <summary>The whitespace that the IgnorePatternWhitespace option skips.</summary>
		internal static bool IsSpace(char c) { return c == ' ' || c == '\t' || c == '\n' || c == '\r' || c == '\f'; }

		/// <summary>A group number as a lookup key: "007" and "7" are the same group.</summary>
		internal static string Key(string name)
		{
			int k;
			if (name.Length > 0 && IsDigit(name[0]) && int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out k))
				return k.ToString(CultureInfo.InvariantCulture);
			return name;
		}
	}
}
