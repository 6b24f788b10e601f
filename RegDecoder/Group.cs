/*
 * Parses one parenthesized construct into a Group. ReadPrefix sorts out what follows "(?":
 * lookarounds, atomic groups, comments, names and inline options. ReadName reads group names and
 * registers them, or looks them up, through Backreference. The constructor then reads the content
 * as a nested SubExpression, consumes ')' and calls Finish. The x option changes the buffer's
 * IgnoreWhitespace: for (?x:...) only inside the group, and for (?x) until the enclosing group
 * restores it. Describe, Stringify and AddChildren turn the result into text, a copy and tree
 * nodes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RegDecoder
{
	/// <summary>
	/// In ReadPrefix, '=' gives MatchSuffix (lookahead) and "&lt;=" gives MatchPrefix (lookbehind).
	/// '&gt;' gives Greedy (atomic), bare options give ModifierMethodGroup, and options followed by
	/// ':' give TempModifierMethodGroup.
	/// </summary>
	public enum GroupType { Numbered, NonCapturing, Named, SingleQuoted, Balancing, MatchSuffix, MatchPrefix, NotMatchSuffix, NotMatchPrefix, Greedy, Comment, ModifierMethodGroup, TempModifierMethodGroup, NoGroup, Expression }

	/// <summary>Any construct in parentheses other than a conditional.</summary>
	public class Group : Element
	{
		public GroupType Type;
		/// <summary>The group name; for a balancing group (?&lt;a-b&gt;) Name is a and Name2 is b.</summary>
		public string Name, Name2;
		/// <summary>The text inside the group (after its prefix), parsed; the raw text of a comment.</summary>
		public SubExpression Content;
		/// <summary>The options of (?imnsx-imnsx): Checked on, Unchecked off, Indeterminate unchanged.</summary>
		public CheckState SetI, SetM, SetS, SetN, SetX;
		/// <summary>
		/// Only a plain "(" group gets a number, taken from Backreference.Register, and only
		/// Describe reads it.
		/// </summary>
		int number;

		/// <summary>Reads the group that starts at the buffer's read position.</summary>
		public Group(CharBuffer buffer) : this(buffer, true)
		{
		}

		internal Group(CharBuffer b, bool quantify)
		{
			int s = b.Index++;
			// The setting is saved here and put back after the content, so an (?x) inside the
			// group ends at its ')'.
			bool ignoreWhitespace = b.IgnoreWhitespace;
			SetI = SetM = SetS = SetN = SetX = CheckState.Indeterminate;
			if (b.Current == '?')
			{
				b.Index++;
				ReadPrefix(b, s);
			}
			else
				number = Backreference.Register(b, null);
			if (Type == GroupType.Comment)
			{
				// A comment's text runs raw to the first ')', without parsing, so "(?#a(b)c)" ends
				// after "a(b".
				int cs = b.Index;
				while (!b.AtEnd && b.Current != ')') b.Index++;
				Content = new SubExpression(b, cs, b.Index, new List<Element>());
			}
			else if (Type == GroupType.ModifierMethodGroup)
				Content = new SubExpression(b, b.Index, b.Index, new List<Element>());
			else
			{
				if (Type == GroupType.TempModifierMethodGroup)
					ApplyOptions(b);
				Content = new SubExpression(b, true);
				b.IgnoreWhitespace = ignoreWhitespace;
			}
			if (b.Current == ')')
				b.Index++;
			else
				Error = Error ?? (Type == GroupType.Comment ? "unterminated (?#...) comment" : "missing closing parenthesis");
			// (?x) holds to the end of the enclosing group, which restores the options it found.
			if (Type == GroupType.ModifierMethodGroup)
				ApplyOptions(b);
			// s is still the '(' position even after Fail, so the element spans the whole
			// construct.
			Finish(b, s, quantify);
		}

		/// <summary>Reads what follows "(?", up to the content.</summary>
		void ReadPrefix(CharBuffer b, int s)
		{
			char c = b.Current;
			// The character is consumed here. If it is not a prefix symbol, the step is undone
			// before the options are read.
			b.Index++;
			switch (c)
			{
				case ':': Type = GroupType.NonCapturing; return;
				case '=': Type = GroupType.MatchSuffix; return;
				case '!': Type = GroupType.NotMatchSuffix; return;
				case '>': Type = GroupType.Greedy; return;
				case '#': Type = GroupType.Comment; return;
				case '<':
					if (b.Current == '=' || b.Current == '!')
					{
						// This reads "(?<=" and "(?<!"; any other character after '<' starts a
						// name.
						Type = b.Text[b.Index++] == '=' ? GroupType.MatchPrefix : GroupType.NotMatchPrefix;
						return;
					}
					ReadName(b, s, '>');
					return;
				case '\'':
					ReadName(b, s, '\'');
					return;
			}
			// p marks where the option letters start. A '-' turns every later letter off, so
			// "(?i-s)" leaves SetI Checked and SetS Unchecked. Only 'x' reaches the default
			// branch.
			int p = --b.Index;
			CheckState state = CheckState.Checked;
			for (; "imnsx-".IndexOf(b.Current) >= 0 && !b.AtEnd; b.Index++)
				switch (b.Current)
				{
					case '-': state = CheckState.Unchecked; break;
					case 'i': SetI = state; break;
					case 'm': SetM = state; break;
					case 'n': SetN = state; break;
					case 's': SetS = state; break;
					default: SetX = state; break;
				}
			// At least one option character is needed. A ')' is left for the constructor to
			// consume, while ':' is consumed here. "(?z)" fails.
			if (b.Index > p && b.Current == ')')
				Type = GroupType.ModifierMethodGroup;
			else if (b.Index > p && b.Current == ':')
			{
				b.Index++;
				Type = GroupType.TempModifierMethodGroup;
			}
			else
				Fail(b, s, "unrecognized grouping construct");
		}

		void ReadName(CharBuffer b, int s, char close)
		{
			Name = b.ScanName();
			Type = close == '>' ? GroupType.Named : GroupType.SingleQuoted;
			if (b.Current == '-')
			{
				b.Index++;
				Name2 = b.ScanName();
				Type = GroupType.Balancing;
			}
			// Only a balancing group may leave its first name empty, as in "(?<-b>...)". Its
			// second name must be present.
			if (b.Current != close || (Type == GroupType.Balancing ? Name2.Length == 0 : Name.Length == 0))
			{
				Fail(b, s, "invalid group name");
				return;
			}
			b.Index++;
			// "(?<0>...)" is rejected because group 0 is the whole match.
			if (CharBuffer.Key(Name) == "0")
			{
				Fail(b, s, "capture number cannot be zero");
				return;
			}
			if (Name.Length > 0)
				Backreference.Register(b, Name);
			if (Type == GroupType.Balancing)
			{
				// A false result means the group is undefined, which is an error. A null result
				// gives the Pending warning instead.
				bool? found = Backreference.Lookup(b, Name2);
				if (found == false)
					Error = "reference to undefined group " + Name2;
				else if (found == null)
					Warning = Backreference.Pending;
			}
		}

		/// <summary>Marks a prefix that cannot be read; the rest is read as a plain group's content.</summary>
		void Fail(CharBuffer b, int s, string error)
		{
			Error = error;
			Type = GroupType.NonCapturing;
			Name = Name2 = null;
			SetI = SetM = SetS = SetN = SetX = CheckState.Indeterminate;
			// Reading resumes just past "(?", so "(?z)" is read as a non-capturing group whose
			// content is "z".
			b.Index = s + 2;
		}

		void ApplyOptions(CharBuffer b)
		{
			// Only x changes how later text is read; the other options are only described.
			if (SetX != CheckState.Indeterminate)
				b.IgnoreWhitespace = SetX == CheckState.Checked;
		}

		/// <summary>A quantifier after (?#...) belongs to the element before it, so the comment takes none.</summary>
		internal override bool Quantifiable { get { return Type != GroupType.ModifierMethodGroup && Type != GroupType.Comment; } }

		string Options()
		{
			string text = "";
			// The labels follow the order i, m, n, s, x. For example, "(?i-s)" gives "ignore case
			// on, single line off".
			CheckState[] states = { SetI, SetM, SetN, SetS, SetX };
			string[] names = { "ignore case", "multiline", "explicit capture", "single line", "ignore whitespace" };
			for (int i = 0; i < states.Length; i++)
				if (states[i] != CheckState.Indeterminate)
					text += (text.Length > 0 ? ", " : "") + names[i] + (states[i] == CheckState.Checked ? " on" : " off");
			return text.Length > 0 ? text : "none";
		}

		internal override string Describe()
		{
			switch (Type)
			{
				case GroupType.Numbered: return "Capture group " + number;
				case GroupType.Named:
				case GroupType.SingleQuoted: return "Named capture group '" + Name + "'";
				case GroupType.Balancing:
					// "(?<a-b>...)" captures into 'a' and removes from 'b'. "(?<-b>...)" only
					// removes from 'b'.
					return "Balancing group: " + (Name.Length > 0 ? "capture into '" + Name + "' and " : "") + "remove the last capture of '" + Name2 + "'";
				case GroupType.MatchSuffix: return "Followed by (positive lookahead)";
				case GroupType.MatchPrefix: return "Preceded by (positive lookbehind)";
				case GroupType.NotMatchSuffix: return "Not followed by (negative lookahead)";
				case GroupType.NotMatchPrefix: return "Not preceded by (negative lookbehind)";
				case GroupType.Greedy: return "Atomic group (no backtracking into it)";
				case GroupType.Comment: return "Comment: " + Content.Literal;
				case GroupType.ModifierMethodGroup: return "Change options: " + Options();
				case GroupType.TempModifierMethodGroup: return "Group with options: " + Options();
				default: return "Group without capture";
			}
		}

		internal override Element Stringify()
		{
			// MemberwiseClone gives a shallow copy. Only Content is replaced, with its own
			// Stringify result, so the copy does not share the original's Content.
			Group copy = (Group)MemberwiseClone();
			copy.Content = (SubExpression)Content.Stringify();
			return copy;
		}

		/// <summary>A named group's name first (a node with no Tag), then the content's elements.</summary>
		internal override void AddChildren(TreeNode node)
		{
			if (Type == GroupType.Named || Type == GroupType.SingleQuoted || Type == GroupType.Balancing)
				node.Nodes.Add(LabelNode("Name: " + Name + (Type == GroupType.Balancing ? "-" + Name2 : "")));
			// A comment gets no child nodes, since its content is raw text and not elements.
			if (Type != GroupType.Comment)
				node.Nodes.AddRange(Content.Exp.GetNodes());
		}
	}
}
