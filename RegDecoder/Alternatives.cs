using System.Windows.Forms;

namespace RegDecoder
{
	/// <summary>Expressions separated by '|', one of which must match.</summary>
	public class Alternatives : Element
	{
		readonly ExpressionList list;

		internal Alternatives(ExpressionList alternatives)
		{
			list = alternatives;
			Start = list[0].Start;
			End = list[list.Count - 1].End;
			Literal = string.Join("|", list.ConvertAll(a => a.Literal).ToArray());
		}

		/// <summary>The alternatives, each a SubExpression.</summary>
		public ExpressionList GetList() { return list; }

		internal override bool Quantifiable { get { return false; } }

		internal override string Describe() { return "Select from " + list.Count + " alternatives"; }

		internal override Element Stringify()
		{
			ExpressionList copy = new ExpressionList();
			foreach (Element a in list)
				copy.Add(a.Stringify());
			return new Alternatives(copy);
		}

		/// <summary>One child per alternative: its element's own node when it holds just one, else a node for the alternative.</summary>
		internal override void AddChildren(TreeNode node)
		{
			foreach (SubExpression a in list)
			{
				var shown = a.Exp.Visible();
				node.Nodes.Add(shown.Count == 1 ? shown[0].GetNode() : a.GetNode());
			}
		}
	}
}
