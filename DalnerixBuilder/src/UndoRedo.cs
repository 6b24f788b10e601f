using System.Collections.Generic;

namespace Dalnerix.Undo
{
	/// <summary>
	/// The undo history of the regex box: a list of saved texts and the position of the current
	/// one. Undo moves back, Redo moves forward, and saving a new text drops what could be redone.
	/// </summary>
	public class UndoRedo
	{
		private List<string> states = new List<string>();
		private int current = -1;

		/// <summary>
		/// The box saves on every text change, including the text that Undo or Redo has just
		/// given it; saving the current state again therefore changes nothing.
		/// </summary>
		public void Save(string text)
		{
			if (current >= 0 && states[current] == text)
				return;
			states.RemoveRange(current + 1, states.Count - current - 1);
			states.Add(text);
			current++;
		}

		/// <summary>
		/// Keeps the box's text first when it is not the latest saved state, so it can be redone.
		/// Returns the state before it, or the text itself when there is none.
		/// </summary>
		public string Undo(string text)
		{
			Save(text);
			if (current > 0)
				current--;
			return states[current];
		}

		/// <summary>
		/// Returns the next state, or the current one when there is nothing to redo ("" with no
		/// history at all).
		/// </summary>
		public string Redo()
		{
			if (current < 0)
				return "";
			if (RedoPossible)
				current++;
			return states[current];
		}

		public bool UndoPossible
		{
			get { return current > 0; }
		}

		public bool RedoPossible
		{
			get { return current < states.Count - 1; }
		}
	}
}
