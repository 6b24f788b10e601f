using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace RegDecoder
{
	public enum Repeat { Once, Any, Some, One_Or_None, Specific, AtLeastOnce, Range }

	/// <summary>
	/// One part of a regular expression: its span in the regex text, its own text and its
	/// quantifier, with a plain-English description and any fault found in it.
	/// </summary>
	public abstract class Element
	{
		/// <summary>Offsets into the regex text; End is exclusive.</summary>
		public int Start, End;
		/// <summary>The element's own text, quantifier included.</summary>
		public string Literal = "";
		public Repeat RepeatType;
		public int n, m;
		public bool AsFewAsPossible;

		internal string Error, Warning;
		/// <summary>The character code for single characters, else -1.</summary>
		internal int Code = -1;

		public virtual Element GetBaseElement() { return this; }

		public override string ToString() { return Literal; }

		internal abstract string Describe();

		internal virtual bool Quantifiable { get { return true; } }

		internal virtual bool IsZeroWidth { get { return false; } }

		/// <summary>A copy in which runs of plain characters are joined into strings.</summary>
		internal virtual Element Stringify() { return this; }

		internal virtual void AddChildren(TreeNode node) { }

		/// <summary>Ends the element begun at buffer index s: reads a quantifier if wanted, then sets the span.</summary>
		internal void Finish(CharBuffer b, int s, bool quantify = true)
		{
			if (quantify && Quantifiable && ReadQuantifier(b) && IsZeroWidth && Error == null)
				Warning = "repeating a position has no effect";
			SetSpan(b, s, b.Index);
		}

		internal void SetSpan(CharBuffer b, int s, int e)
		{
			Start = b.Offset + s;
			End = b.Offset + e;
			Literal = b.Text.Substring(s, e - s);
		}

		/// <summary>True when a quantifier (*, +, ?, {n}, {n,}, {n,m}) starts at index i.</summary>
		internal static bool IsQuantifierAt(CharBuffer b, int i)
		{
			char c = b.At(i);
			if (c == '*' || c == '+' || c == '?')
				return true;
			if (c != '{' || !CharBuffer.IsDigit(b.At(++i)))
				return false;
			while (CharBuffer.IsDigit(b.At(i))) i++;
			if (b.At(i) == ',')
				for (i++; CharBuffer.IsDigit(b.At(i)); ) i++;
			return b.At(i) == '}';
		}

		/// <summary>Reads a quantifier and a lazy '?' if one follows (past ignored whitespace).</summary>
		internal bool ReadQuantifier(CharBuffer b)
		{
			int i = SkipBlank(b, b.Index);
			if (!IsQuantifierAt(b, i))
				return false;
			b.Index = i + 1;
			switch (b.Text[i])
			{
				case '*': RepeatType = Repeat.Any; break;
				case '+': RepeatType = Repeat.Some; break;
				case '?': RepeatType = Repeat.One_Or_None; break;
				default:
					bool ok = ReadNumber(b, out n);
					RepeatType = Repeat.Specific;
					if (b.Current == ',')
					{
						b.Index++;
						RepeatType = Repeat.AtLeastOnce;
						if (b.Current != '}')
						{
							RepeatType = Repeat.Range;
							ok &= ReadNumber(b, out m);
							if (ok && n > m)
								Error = "illegal {x,y} with x > y";
						}
					}
					if (!ok)
						Error = "repetition count too large";
					b.Index++;
					break;
			}
			i = SkipBlank(b, b.Index);
			if (b.At(i) == '?')
			{
				AsFewAsPossible = true;
				b.Index = i + 1;
			}
			return true;
		}

		/// <summary>
		/// Skips what .NET skips before a quantifier or a lazy '?': (?#...) comments, and with
		/// whitespace ignored also whitespace and # comments.
		/// </summary>
		static int SkipBlank(CharBuffer b, int i)
		{
			while (true)
			{
				if (b.IgnoreWhitespace && CharBuffer.IsSpace(b.At(i)))
					i++;
				else if (b.IgnoreWhitespace && b.At(i) == '#')
					while (i < b.Text.Length && b.Text[i] != '\n') i++;
				else if (b.At(i) == '(' && b.At(i + 1) == '?' && b.At(i + 2) == '#' && b.Text.IndexOf(')', i) > 0)
					i = b.Text.IndexOf(')', i) + 1;
				else
					return i;
			}
		}

		static bool ReadNumber(CharBuffer b, out int value)
		{
			int s = b.Index;
			while (CharBuffer.IsDigit(b.Current)) b.Index++;
			return int.TryParse(b.From(s), NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}

		string RepeatText()
		{
			string t;
			switch (RepeatType)
			{
				case Repeat.Any: t = "any number of repetitions"; break;
				case Repeat.Some: t = "one or more repetitions"; break;
				case Repeat.One_Or_None: t = "zero or one repetitions"; break;
				case Repeat.Specific: t = "exactly " + n + " repetitions"; break;
				case Repeat.AtLeastOnce: t = "at least " + n + " repetitions"; break;
				case Repeat.Range: t = n + " to " + m + " repetitions"; break;
				default: return "";
			}
			return ", " + t + (AsFewAsPossible ? ", as few as possible" : "");
		}

		/// <summary>The tree text: the description, or the fault when there is one.</summary>
		internal string NodeText
		{
			get
			{
				if (Error != null)
					return "Error: " + Error + " at '" + Literal + "'";
				return Describe() + RepeatText() + (Warning != null ? " (warning: " + Warning + ")" : "");
			}
		}

		/// <summary>
		/// The element's tree node. Icons: 1 for an error, 0 for a warning or for a node with a
		/// flagged child, 2 for nothing to flag.
		/// </summary>
		internal TreeNode GetNode()
		{
			TreeNode node = new TreeNode(NodeText);
			node.Tag = this;
			AddChildren(node);
			int image = Error != null ? 1 : Warning != null ? 0 : 2;
			foreach (TreeNode child in node.Nodes)
				if (image == 2 && child.ImageIndex != 2)
					image = 0;
			node.ImageIndex = node.SelectedImageIndex = image;
			return node;
		}

		/// <summary>A node with no element behind it, e.g. a group's name.</summary>
		internal static TreeNode LabelNode(string text)
		{
			TreeNode node = new TreeNode(text);
			node.ImageIndex = node.SelectedImageIndex = 2;
			return node;
		}
	}

	/// <summary>The alternatives of an Alternatives element, each a SubExpression.</summary>
	public class ExpressionList : List<Element> { }

	/// <summary>A part of the regex parsed as an expression of its own.</summary>
	public class SubExpression : Element
	{
		public Expression Exp;

		/// <summary>Parses up to the end, or up to a ')' when inGroup.</summary>
		internal SubExpression(CharBuffer b, bool inGroup)
		{
			int s = b.Index;
			Exp = new Expression(b, inGroup);
			SetSpan(b, s, b.Index);
		}

		/// <summary>Wraps elements already parsed that span buffer indexes s to e.</summary>
		internal SubExpression(CharBuffer b, int s, int e, List<Element> elements)
		{
			Exp = new Expression(elements, b.IgnoreWhitespace, b.IsECMA);
			SetSpan(b, s, e);
		}

		internal override bool Quantifiable { get { return false; } }

		public override Element GetBaseElement() { return Exp.Count == 1 ? Exp[0] : this; }

		internal override string Describe()
		{
			return Literal.Length == 0 ? "Empty expression" : "Expression " + Literal;
		}

		internal override Element Stringify()
		{
			SubExpression copy = (SubExpression)MemberwiseClone();
			copy.Exp = Exp.Stringify();
			return copy;
		}

		internal override void AddChildren(TreeNode node) { node.Nodes.AddRange(Exp.GetNodes()); }

		/// <summary>This part's node, its text a label and the part's own text.</summary>
		internal TreeNode PartNode(string label)
		{
			TreeNode node = GetNode();
			node.Text = label + (Literal.Length == 0 ? "(nothing)" : Literal);
			return node;
		}
	}
}
