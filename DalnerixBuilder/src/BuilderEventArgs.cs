/*
 * Carries text produced by a builder, a cursor index into it, and a zero-width flag that the
 * two-argument constructor leaves false.
 */
namespace Dalnerix.Builder
{
	using System;

	public class BuilderEventArgs : EventArgs
	{
		public int CursorIndex;
		public bool IsZeroWidth;
		public string Text;

		public BuilderEventArgs(string text, int cursorIndex)
		{
			Text = text;
			CursorIndex = cursorIndex;
			IsZeroWidth = false;
		}

		public BuilderEventArgs(string text, int cursorIndex, bool zeroWidth)
		{
			Text = text;
			CursorIndex = cursorIndex;
			IsZeroWidth = zeroWidth;
		}
	}
}
