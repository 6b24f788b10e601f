using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace RegDecoder
{
	/// <summary>A regular expression parsed into a sequence of elements.</summary>
	public class Expression
	{
		/// <summary>With whitespace ignored, show the ignored whitespace as tree nodes.</summary>
		public static bool IsWhitespaceVisible;

		/// <summary>Cancel: the worker asked the parse to stop.</summary>
		public bool Cancel, IgnoreWhitespace, IsECMA;

		readonly List<Element> elements;

		public Expression(string text, int offset, bool ignoreWhitespace, bool ecma)
			: this(text, offset, ignoreWhitespace, ecma, null)
		{
		}

		public Expression(string text, int offset, bool ignoreWhitespace, bool ecma, BackgroundWorker worker)
			: this(new CharBuffer(text) { Offset = offset, IgnoreWhitespace = ignoreWhitespace, IsECMA = ecma, Worker = worker }, false)
		{
		}

		/// <summary>
		/// Parses from the read position to the end, or up to a ')' when inGroup. A '|' at this
		/// level makes the whole result one Alternatives element.
		/// </summary>
		internal Expression(CharBuffer b, bool inGroup)
		{
			IgnoreWhitespace = b.IgnoreWhitespace;
			IsECMA = b.IsECMA;
			List<Element> seq = new List<Element>();
			ExpressionList alternatives = null;
			int s = b.Index;
			while (!b.AtEnd && !(inGroup && b.Current == ')') && !b.Stop)
			{
				if (b.Current == '|')
				{
					(alternatives = alternatives ?? new ExpressionList()).Add(new SubExpression(b, s, b.Index, seq));
					seq = new List<Element>();
					s = ++b.Index;
				}
				else
					seq.Add(ReadElement(b, seq));
			}
			if (alternatives != null)
			{
				alternatives.Add(new SubExpression(b, s, b.Index, seq));
				seq = new List<Element> { new Alternatives(alternatives) };
			}
			elements = seq;
			Cancel = b.Cancelled;
		}

		internal Expression(List<Element> list, bool ignoreWhitespace, bool ecma)
		{
			elements = list;
			IgnoreWhitespace = ignoreWhitespace;
			IsECMA = ecma;
		}

		public Element this[int index] { get { return elements[index]; } }

		public int Count { get { return elements.Count; } }

		static Element ReadElement(CharBuffer b, List<Element> seq)
		{
			char c = b.Current;
			int s = b.Index;
			if (b.IgnoreWhitespace && CharBuffer.IsSpace(c))
				return new WhiteSpace(b);
			if (b.IgnoreWhitespace && c == '#')
				return new Comment(b);
			switch (c)
			{
				case '(':
					return b.IsNext("(?(") ? new Conditional(b) : new Group(b);
				case '[':
					return new CharacterClass(b);
				case '\\':
					return Escapes.Read(b, false);
				case '.':
				case '^':
				case '$':
					b.Index++;
					return c == '.'
						? new SpecialCharacter(b, s, CharType.specificChar, ".", "Any character except a new line")
						: new SpecialCharacter(b, s, CharType.unicodeCategory, c.ToString(), c == '^' ? "Beginning of line or string" : "End of line or string");
				case ')':
					b.Index++;
					return new Character(b, s, c, "unmatched closing parenthesis", false);
			}
			if (Element.IsQuantifierAt(b, s))
			{
				Element last = seq.FindLast(e => !(e is WhiteSpace || e is Comment || e is Group g && g.Type == GroupType.Comment));
				Character q = new Character(b, s, c, null, false);
				q.ReadQuantifier(b);
				q.Error = last != null && last.RepeatType != Repeat.Once ? "nested quantifier" : "quantifier following nothing";
				q.SetSpan(b, s, b.Index);
				return q;
			}
			b.Index++;
			return new Character(b, s, c, null, true);
		}

		/// <summary>A copy in which runs of unquantified plain characters become one StringElement.</summary>
		public Expression Stringify()
		{
			List<Element> list = new List<Element>();
			for (int i = 0; i < elements.Count; i++)
			{
				int j = i;
				while (j < elements.Count && elements[j] is Character && elements[j].RepeatType == Repeat.Once && elements[j].Error == null)
					j++;
				if (j - i > 1)
				{
					list.Add(new StringElement(elements.GetRange(i, j - i)));
					i = j - 1;
				}
				else
					list.Add(elements[i].Stringify());
			}
			return new Expression(list, IgnoreWhitespace, IsECMA) { Cancel = Cancel };
		}

		/// <summary>The elements shown in the tree: ignored whitespace only while IsWhitespaceVisible.</summary>
		internal List<Element> Visible()
		{
			return elements.FindAll(e => IsWhitespaceVisible || !(e is WhiteSpace));
		}

		/// <summary>One tree node per element, with its parts as children.</summary>
		public TreeNode[] GetNodes()
		{
			return Visible().ConvertAll(e => e.GetNode()).ToArray();
		}

		/// <summary>The regex text again.</summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			foreach (Element e in elements)
				text.Append(e.Literal);
			return text.ToString();
		}
	}
}
