using System.Collections.Generic;
using System.Text;

namespace RegDecoder
{
	/// <summary>What a SpecialCharacter is; the builder picks the tab that edits it by this.</summary>
	public enum CharType { bellAlarm, hexAnyChar, octAnyChar, escapeChar, formFeed, Tab, specificChar, unicodeHex, unicodeCategory }

	/// <summary>One literal character, plain or escaped.</summary>
	public class Character : Element
	{
		/// <summary>The character as written, without quantifier, e.g. "a" or "\\.".</summary>
		public string TheCharacter;

		/// <summary>Ends a character read from buffer index s; code is its value or -1.</summary>
		internal Character(CharBuffer b, int s, int code, string error, bool quantify)
		{
			TheCharacter = b.From(s);
			Code = code;
			Error = error;
			Finish(b, s, quantify);
		}

		internal override string Describe()
		{
			if (Code == ' ')
				return "Space";
			if (Code >= 0 && Code < ' ')
				return "Control character " + Utility.ASCIILabels[Code];
			return "Literal '" + (char)Code + "'";
		}
	}

	/// <summary>A run of plain characters, made by Expression.Stringify.</summary>
	public class StringElement : Element
	{
		readonly string value;

		internal StringElement(List<Element> characters)
		{
			StringBuilder text = new StringBuilder(), chars = new StringBuilder();
			foreach (Element c in characters)
			{
				text.Append(c.Literal);
				chars.Append((char)c.Code);
			}
			Start = characters[0].Start;
			End = characters[characters.Count - 1].End;
			Literal = text.ToString();
			value = chars.ToString();
		}

		internal override string Describe() { return "Literal \"" + value + "\""; }
	}

	/// <summary>An escape with a meaning of its own, a character shorthand or a position.</summary>
	public class SpecialCharacter : Element
	{
		public CharType CharacterType;
		/// <summary>
		/// Hex or octal digits for codes, the four digits of \uHHHH, "." or the letter of a class
		/// shorthand, "^", "$" or the letter of an anchor.
		/// </summary>
		public string TheCharacter;
		readonly string meaning;

		internal SpecialCharacter(CharBuffer b, int s, CharType type, string theCharacter, string meaning, int code = -1, bool quantify = true)
		{
			CharacterType = type;
			TheCharacter = theCharacter;
			this.meaning = meaning;
			Code = code;
			Finish(b, s, quantify);
		}

		internal override bool IsZeroWidth { get { return CharacterType == CharType.unicodeCategory; } }

		internal override string Describe() { return meaning; }
	}

	/// <summary>Reads the escapes that start with a backslash.</summary>
	internal static class Escapes
	{
		const string Shorthands = "wWdDsS", Anchors = "AZzGbB";
		static readonly string[] ShorthandMeanings =
		{
			"Any word character", "Any character that is not a word character", "Any digit",
			"Any character that is not a digit", "Any whitespace character", "Any character that is not whitespace"
		};
		static readonly string[] AnchorMeanings =
		{
			"Beginning of string", "End of string or before a final new line", "End of string",
			"Where the previous match ended", "At a word boundary", "Not at a word boundary"
		};

		/// <summary>Reads the escape at the backslash. Inside a class there are no anchors or backreferences.</summary>
		internal static Element Read(CharBuffer b, bool inClass)
		{
			int s = b.Index++;
			char c = b.Current;
			if (b.AtEnd)
				return new Character(b, s, -1, "illegal \\ at end of pattern", false);
			int i = Shorthands.IndexOf(c);
			if (i >= 0)
			{
				b.Index++;
				return new SpecialCharacter(b, s, CharType.specificChar, c.ToString(), ShorthandMeanings[i], -1, !inClass);
			}
			if (c == 'p' || c == 'P')
				return new NamedClass(b, s, !inClass);
			if (!inClass)
			{
				i = Anchors.IndexOf(c);
				if (i >= 0)
				{
					b.Index++;
					return new SpecialCharacter(b, s, CharType.unicodeCategory, c.ToString(), AnchorMeanings[i]);
				}
				if (c == 'k' || c == '<' || c == '\'')
				{
					Element reference = Backreference.ReadNamed(b, s);
					if (reference != null)
						return reference;
				}
				if (c >= '1' && c <= '9')
				{
					Element reference = Backreference.ReadNumbered(b, s);
					if (reference != null)
						return reference;
				}
			}
			return CharEscape(b, s, !inClass);
		}

		/// <summary>Reads an escape that stands for one character; b.Index is just past the backslash.</summary>
		static Element CharEscape(CharBuffer b, int s, bool quantify)
		{
			char c = b.Text[b.Index++];
			switch (c)
			{
				case 'a': return Code(b, s, CharType.bellAlarm, 7, "Bell", quantify);
				case 'b': return Code(b, s, CharType.hexAnyChar, 8, "Backspace", quantify);
				case 'e': return Code(b, s, CharType.escapeChar, 0x1B, "Escape", quantify);
				case 'f': return Code(b, s, CharType.formFeed, 0x0C, "Form feed", quantify);
				case 't': return Code(b, s, CharType.Tab, 9, "Tab", quantify);
				case 'n': return Code(b, s, CharType.hexAnyChar, 0x0A, "New line", quantify);
				case 'r': return Code(b, s, CharType.hexAnyChar, 0x0D, "Carriage return", quantify);
				case 'v': return Code(b, s, CharType.hexAnyChar, 0x0B, "Vertical tab", quantify);
				case 'x': return Digits(b, s, 2, CharType.hexAnyChar, "Hex ", quantify);
				case 'u': return Digits(b, s, 4, CharType.unicodeHex, "Unicode ", quantify);
				case 'c':
					if (b.AtEnd)
						return new Character(b, s, -1, "missing control character", false);
					char letter = char.ToUpperInvariant(b.Text[b.Index++]);
					if (letter < '@' || letter > '_')
						return new Character(b, s, -1, "unrecognized control character", false);
					return Code(b, s, CharType.hexAnyChar, letter - '@', "Control " + letter, quantify);
			}
			if (c >= '0' && c <= '7')
			{
				// Up to three octal digits; ECMAScript stops once the value reaches 0x20.
				int start = --b.Index, value = 0;
				while (b.Index - start < 3 && b.Current >= '0' && b.Current <= '7')
				{
					value = value * 8 + b.Text[b.Index++] - '0';
					if (b.IsECMA && value >= 0x20)
						break;
				}
				string digits = b.From(start);
				return new SpecialCharacter(b, s, CharType.octAnyChar, digits, "Octal " + digits + Label(value & 0xFF), value & 0xFF, quantify);
			}
			if (!b.IsECMA && CharBuffer.IsWord(c))
				return new Character(b, s, -1, "unrecognized escape sequence \\" + c, false);
			return new Character(b, s, c, null, quantify);
		}

		static Element Code(CharBuffer b, int s, CharType type, int code, string meaning, bool quantify)
		{
			return new SpecialCharacter(b, s, type, code.ToString("X2"), meaning, code, quantify);
		}

		static Element Digits(CharBuffer b, int s, int count, CharType type, string meaning, bool quantify)
		{
			int start = b.Index;
			while (b.Index - start < count && Utility.ParseHex(b.Current.ToString()) >= 0)
				b.Index++;
			string digits = b.From(start);
			if (digits.Length < count)
				return new Character(b, s, -1, "insufficient hex digits", false);
			int code = Utility.ParseHex(digits);
			return new SpecialCharacter(b, s, type, digits, meaning + digits + Label(code), code, quantify);
		}

		static string Label(int code)
		{
			return code <= 32 ? " (" + Utility.ASCIILabels[code] + ")" : "";
		}
	}
}
