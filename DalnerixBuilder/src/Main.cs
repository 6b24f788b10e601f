namespace Dalnerix.Builder
{
	using System;

	/// <summary>
	/// Enumerations shared by several classes but not tied to any one class.

	/// </summary>
	public delegate void BuilderEventHandler(object sender, Dalnerix.Builder.BuilderEventArgs e);

	/// <summary>
	/// Options for use with RegexOptions builder.
	/// </summary>

	internal enum Options
	{
		IgnoreCase, 
		Multiline, 
		Singleline, 
		ExplicitCapture,
		IgnorePattern
	}
	/// <summary>
	/// Options for use with Repetition builder.

	/// </summary>
	internal enum Repetitions
	{
		/// <summary>
		/// Order here follows the Repetition builder's choices; N, AtLeastN and FromNToM take
		/// counts.
		/// </summary>
		One,
		Any,
		OneOrMore,
		ZeroOrOne,
		N,
		AtLeastN,
		FromNToM
	}

	/// <summary>
	/// Options for use with Character Class builder.
	/// </summary>
	public enum CharacterClasses
	{
		Anything,
		Alphanumeric,
		Digit,
		Whitespace,
		Specific,
		Named,
		Specified,
		Subtraction,
		None
	}
	/// <summary>
	/// Regex or Replace text; the page and table both start as Regex.
	/// </summary>
	public enum ResultsType
	{
		Regex, Replace
	}
	public enum EditMode
	{
		/// <summary>
		/// How built text is put into the current pattern.
		/// </summary>
		Insert, InsertBelow, Replace, Edit, AddAlternative
	}
	public delegate void RebuildAnalyzerEventHandler(object sender, System.EventArgs e);
	public delegate void OptionsChangedEventHandler(object sender, System.EventArgs e);
}
