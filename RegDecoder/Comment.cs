namespace RegDecoder
{
	/// <summary>With whitespace ignored, a comment from '#' to the end of the line.</summary>
	public class Comment : Element
	{
		/// <summary>The text after '#', without the line break.</summary>
		public string Contents;

		internal Comment(CharBuffer b)
		{
			int s = b.Index++;
			while (!b.AtEnd && b.Current != '\n') b.Index++;
			Contents = b.Text.Substring(s + 1, b.Index - s - 1).TrimEnd('\r');
			SetSpan(b, s, b.Index);
		}

		internal override bool Quantifiable { get { return false; } }

		internal override string Describe() { return "Comment: " + Contents; }
	}

	/// <summary>Whitespace that the IgnorePatternWhitespace option skips.</summary>
	internal class WhiteSpace : Element
	{
		internal WhiteSpace(CharBuffer b)
		{
			int s = b.Index;
			while (CharBuffer.IsSpace(b.Current)) b.Index++;
			SetSpan(b, s, b.Index);
		}

		internal override bool Quantifiable { get { return false; } }

		internal override string Describe() { return "Ignored whitespace"; }
	}
}
