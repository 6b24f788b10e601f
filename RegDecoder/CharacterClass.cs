/*
 * Parses bracketed sets and \p{...}/\P{...} escapes into elements that carry an error and a
 * description. Scan walks from just after '['. It records a leading '^', the raw contents and a
 * trailing -[...] subtraction, which it reads by calling itself. Only the first fault found is
 * kept. NamedClass reads a name in braces and checks it by building a Regex.
 */
using System;
using System.Text.RegularExpressions;

namespace RegDecoder
{
	/// <summary>A set of characters in brackets: [a-z], [^0-9], [a-z-[aeiou]].</summary>
	public class CharacterClass : Element
	{
		public bool Negated;
		/// <summary>The text inside the brackets, without the leading ^ and without the subtraction.</summary>
		public string Contents;
		/// <summary>The text inside the brackets of a -[...] subtraction, or null.</summary>
		public string Subtracted;

		internal CharacterClass(CharBuffer b)
		{
			// s keeps the position of '['. The post-increment steps past it, so Scan starts on the
			// first content character.
			int s = b.Index++;
			Error = Scan(b, out Negated, out Contents, out Subtracted);
			Finish(b, s);
		}

		/// <summary>Reads a set from just past its '[' through its ']'; gives the first fault found, or null.</summary>
		static string Scan(CharBuffer b, out bool negated, out string contents, out string subtracted)
		{
			string error = null;
			subtracted = null;
			negated = b.Current == '^';
			if (negated)
				b.Index++;
			// cs marks where the contents start, after any '^'. from holds the low end of a
			// pending x-y range.
			int cs = b.Index, from = -1;
			bool inRange = false;
			while (!b.AtEnd)
			{
				char c = b.Current;
				// A ']' in first position is literal: "[]a]" gives contents "]a".
				if (c == ']' && b.Index > cs)
				{
					contents = b.From(cs);
					b.Index++;
					return error;
				}
				// A subtraction is taken only after at least one element and never as a range's
				// high end. For "[a-z-[aeiou]]" this gives contents "a-z", and the inner Scan
				// reads "aeiou" up to and including its ']'.
				if (c == '-' && b.Peek(1) == '[' && b.Index > cs && !inRange)
				{
					contents = b.From(cs);
					b.Index += 2;
					bool innerNegated;
					string inner, innerSubtracted;
					string fault = Scan(b, out innerNegated, out inner, out innerSubtracted);
					error = error ?? fault;
					// The inner parts are rebuilt into text. "[a-z-[b-y-[m]]]" gives Subtracted
					// "b-y-[m]".
					subtracted = (innerNegated ? "^" : "") + inner
						+ (innerSubtracted != null ? "-[" + innerSubtracted + "]" : "");
					// Anything left between the inner ']' and the outer ']' is an error and is
					// skipped.
					if (b.Current != ']' && !b.AtEnd)
					{
						error = error ?? "a subtraction must be the last element in a character class";
						while (!b.AtEnd && b.Current != ']') b.Index++;
					}
					if (b.AtEnd)
						return error ?? "unterminated [] set";
					b.Index++;
					return error;
				}
				// A plain character's code is its own value. An escape supplies its code through
				// Escapes.Read, and a negative code stands for a class.
				int code = c;
				if (c == '\\')
				{
					Element e = Escapes.Read(b, true);
					code = e.Code;
					error = error ?? e.Error;
				}
				else
					b.Index++;
				// This character closes a range. "[z-a]" is rejected as reversed.
				if (inRange)
				{
					inRange = false;
					if (code < 0)
						error = error ?? "cannot include a class in a character range";
					else if (code < from)
						error = error ?? "[x-y] range in reverse order";
				}
				else if (code >= 0 && b.Current == '-' && b.Index + 1 < b.Text.Length && b.Peek(1) != ']' && b.Peek(1) != '[')
				{
					from = code;
					inRange = true;
					b.Index++;
				}
			}
			contents = b.From(cs);
			return error ?? "unterminated [] set";
		}

		internal override string Describe()
		{
			return (Negated ? "Any character not in [" : "Any character in [") + Contents + "]"
				+ (Subtracted != null ? ", except [" + Subtracted + "]" : "");
		}
	}

	/// <summary>A Unicode category or block: \p{Lu}, \P{IsGreek}.</summary>
	public class NamedClass : Element
	{
		/// <summary>True for \P.</summary>
		public bool Negated;
		/// <summary>The text inside the braces.</summary>
		public string Name;

		internal NamedClass(CharBuffer b, int s, bool quantify)
		{
			// The read position must be on the 'p' or 'P' that follows the backslash.
			Negated = b.Text[b.Index++] == 'P';
			Name = "";
			if (b.Current == '{')
			{
				int ns = ++b.Index;
				while (CharBuffer.IsWord(b.Current) || b.Current == '-') b.Index++;
				Name = b.From(ns);
				if (b.Current == '}')
				{
					b.Index++;
					try
					{
						// A name is valid exactly when a Regex built from \p{Name} does not throw
						// ArgumentException. The same test serves \P, since only the letter
						// differs.
						new Regex("\\p{" + Name + "}");
					}
					catch (ArgumentException)
					{
						Error = "unknown property '" + Name + "'";
					}
					Finish(b, s, quantify);
					return;
				}
			}
			// Reached when the brace or the closing '}' is missing. Name keeps whatever was read,
			// and quantify is passed as false.
			Error = "incomplete \\p{X} character escape";
			Finish(b, s, false);
		}

		internal override string Describe()
		{
			return (Negated ? "Any character not in the Unicode category or block " : "Any character in the Unicode category or block ") + Name;
		}
	}
}
