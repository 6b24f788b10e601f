using System.Collections.Generic;
using System.Windows.Forms;

namespace RegDecoder
{
	/// <summary>(?(name)yes|no) or (?(expression)yes|no).</summary>
	public class Conditional : Element
	{
		/// <summary>The condition's text inside its parentheses, parsed; null when the condition is a group name.</summary>
		public SubExpression Exp;
		public SubExpression Yes, No;
		/// <summary>The group name or number tested, or null.</summary>
		public string Name;

		/// <summary>Reads a conditional; the buffer is at "(?(".</summary>
		internal Conditional(CharBuffer b)
		{
			int s = b.Index;
			b.Index += 3;
			int p = b.Index;
			string name = b.ScanName();
			bool isNumber = name.Length > 0 && CharBuffer.IsDigit(name[0]);
			if (name.Length > 0 && b.Current == ')')
			{
				// A name that is no group makes an expression condition, as .NET does; a number must be a group.
				bool? found = Backreference.Lookup(b, name);
				if (found != false || isNumber)
				{
					Name = name;
					b.Index++;
					if (found == false)
						Error = "reference to undefined group number " + name;
					else if (found == null)
						Warning = Backreference.Pending;
				}
			}
			else if (isNumber)
				Error = "malformed (?(" + name + ") reference";
			if (Name == null)
				ReadCondition(b, p);
			Yes = new SubExpression(b, true);
			Alternatives both = Yes.Exp.Count == 1 ? Yes.Exp[0] as Alternatives : null;
			if (both != null)
			{
				ExpressionList parts = both.GetList();
				Yes = (SubExpression)parts[0];
				if (parts.Count == 2)
					No = (SubExpression)parts[1];
				else
				{
					ExpressionList rest = new ExpressionList();
					rest.AddRange(parts.GetRange(1, parts.Count - 1));
					No = new SubExpression(b, rest[0].Start - b.Offset, both.End - b.Offset, new List<Element> { new Alternatives(rest) });
					Error = Error ?? "too many | in (?()|)";
				}
			}
			if (b.Current == ')')
				b.Index++;
			else
				Error = Error ?? "missing closing parenthesis";
			Finish(b, s);
		}

		/// <summary>Reads an expression condition in the parentheses that open at p - 1.</summary>
		void ReadCondition(CharBuffer b, int p)
		{
			b.Index = p - 1;
			if (b.IsNext("(?#"))
				Error = Error ?? "alternation conditions cannot be comments";
			else if (b.IsNext("(?'") || b.IsNext("(?<") && !b.IsNext("(?<=") && !b.IsNext("(?<!"))
				Error = Error ?? "alternation conditions do not capture and cannot be named";
			if (b.Peek(1) == '?')
			{
				Group g = new Group(b, false);
				Exp = new SubExpression(b, p, g.Error == null ? b.Index - 1 : b.Index, new List<Element> { g });
				return;
			}
			b.Index = p;
			Exp = new SubExpression(b, true);
			if (b.Current == ')')
				b.Index++;
		}

		internal override string Describe()
		{
			return Name != null ? "Conditional: if group " + Name + " has matched" : "Conditional: if the expression matches here";
		}

		internal override Element Stringify()
		{
			Conditional copy = (Conditional)MemberwiseClone();
			copy.Exp = (SubExpression)Exp?.Stringify();
			copy.Yes = (SubExpression)Yes.Stringify();
			copy.No = (SubExpression)No?.Stringify();
			return copy;
		}

		/// <summary>Child 0 the condition, child 1 the yes part, child 2 the no part when there is one.</summary>
		internal override void AddChildren(TreeNode node)
		{
			node.Nodes.Add(Exp != null ? Exp.PartNode("If this matches here: ") : LabelNode("If group " + Name + " has matched"));
			node.Nodes.Add(Yes.PartNode("Then: "));
			if (No != null)
				node.Nodes.Add(No.PartNode("Else: "));
		}
	}
}
