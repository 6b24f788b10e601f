using System.Collections.Generic;

namespace RegDecoder
{
	/// <summary>
	/// A reference to what a group captured: \1, \k&lt;name&gt;, \k'name'. The group names and
	/// numbers defined are also kept here, shared between parses: a reference to a group defined
	/// later sets NeedsSecondPass, and a parse after InitializeSecondPass resolves it.
	/// </summary>
	public class Backreference : Element
	{
		/// <summary>The group name, or the group number as text.</summary>
		public string Name;
		public static bool NeedsSecondPass;

		static readonly HashSet<string> defined = new HashSet<string>();
		static bool secondPass;
		internal const string Pending = "group not defined yet; a second pass resolves it";

		internal Backreference(CharBuffer b, int s, string name, bool? found)
		{
			Name = name;
			if (found == false)
				Error = "reference to undefined group " + (CharBuffer.IsDigit(name[0]) ? "number " : "name ") + name;
			else if (found == null)
				Warning = Pending;
			Finish(b, s);
		}

		/// <summary>The next parse keeps the groups collected so far and resolves references with them.</summary>
		public static void InitializeSecondPass() { secondPass = true; }

		public static void ClearNumbers() { Clear(true); }

		public static void ClearNames() { Clear(false); }

		static void Clear(bool numbers)
		{
			lock (defined)
			{
				defined.RemoveWhere(k => CharBuffer.IsDigit(k[0]) == numbers);
				secondPass = false;
			}
		}

		/// <summary>
		/// Defines a capturing group (name null for a numbered one); gives the number of a numbered
		/// one, else 0 for a named one and -1 for an explicitly numbered one.
		/// </summary>
		internal static int Register(CharBuffer b, string name)
		{
			if (name != null && CharBuffer.IsDigit(name[0]))
			{
				Define(b, CharBuffer.Key(name));
				return -1;
			}
			int number = name == null ? ++b.Numbered : 0;
			if (name != null && !b.Defined.Contains(name))
			{
				b.Named++;
				Define(b, name);
			}
			// Named groups are numbered after the numbered ones; every number up to the total exists.
			Define(b, (b.Numbered + b.Named).ToString());
			return number;
		}

		static void Define(CharBuffer b, string key)
		{
			b.Defined.Add(key);
			lock (defined)
				defined.Add(key);
		}

		/// <summary>
		/// Whether a group name or number is defined: true or false, or null when it is not yet
		/// known and a second pass will tell.
		/// </summary>
		internal static bool? Lookup(CharBuffer b, string name)
		{
			string key = CharBuffer.Key(name);
			if (b.Defined.Contains(key))
				return true;
			lock (defined)
			{
				if (defined.Contains(key))
					return true;
				if (secondPass)
					return false;
			}
			NeedsSecondPass = true;
			return null;
		}

		/// <summary>
		/// Reads \k&lt;name&gt;, \k'name', \&lt;name&gt; or \'name' with b.Index past the backslash; gives
		/// null (read position unchanged) when it is no reference, so the escape is read as a character.
		/// </summary>
		internal static Element ReadNamed(CharBuffer b, int s)
		{
			int p = b.Index;
			bool k = b.Current == 'k';
			if (k)
				b.Index++;
			char close = b.Current == '<' ? '>' : b.Current == '\'' ? '\'' : '\0';
			if (k && (close == '\0' || b.Peek(1) == '\0'))
			{
				b.Index += close == '\0' ? 0 : 1;
				return new Character(b, s, -1, "malformed \\k<...> named back reference", false);
			}
			b.Index++;
			string name = b.ScanName();
			if (name.Length == 0 || b.Current != close)
			{
				b.Index = p;
				return null;
			}
			b.Index++;
			return new Backreference(b, s, name, Lookup(b, name));
		}

		/// <summary>
		/// Reads \N as a backreference, or gives null (read position unchanged) when it is an
		/// octal escape instead. ECMAScript takes the longest run of digits naming a group
		/// defined before this point; otherwise all digits count, and an undefined group above 9
		/// makes an octal escape.
		/// </summary>
		internal static Element ReadNumbered(CharBuffer b, int s)
		{
			int p = b.Index;
			if (b.IsECMA)
			{
				int best = -1;
				for (int i = p; CharBuffer.IsDigit(b.At(i)) && i - p < 10; i++)
					if (b.Defined.Contains(CharBuffer.Key(b.Text.Substring(p, i + 1 - p))))
						best = i + 1;
				if (best < 0)
					return null;
				b.Index = best;
				return new Backreference(b, s, b.From(p), true);
			}
			string digits = b.ScanName();
			bool? found = Lookup(b, digits);
			if (found == false && digits.Length > 1)
			{
				b.Index = p;
				return null;
			}
			return new Backreference(b, s, digits, found);
		}

		internal override string Describe()
		{
			return "Backreference to group " + (CharBuffer.IsDigit(Name[0]) ? Name : "'" + Name + "'");
		}
	}
}
