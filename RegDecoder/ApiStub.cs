// TEMPORARY API STUB: replaced by the real RegDecoder files; delete when they land.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace RegDecoder
{
	public enum Repeat { Once, Any, Some, One_Or_None, Specific, AtLeastOnce, Range }
	public enum GroupType { Numbered, NonCapturing, Named, SingleQuoted, Balancing, MatchSuffix, MatchPrefix, NotMatchSuffix, NotMatchPrefix, Greedy, Comment, ModifierMethodGroup, TempModifierMethodGroup, NoGroup, Expression }
	public enum CharType { bellAlarm, hexAnyChar, octAnyChar, escapeChar, formFeed, Tab, specificChar, unicodeHex, unicodeCategory }
	public class CharBuffer { public CharBuffer(string text) { } }
	public abstract class Element
	{
		public int Start, End;
		public string Literal = "";
		public Repeat RepeatType;
		public int n, m;
		public bool AsFewAsPossible;
		public virtual Element GetBaseElement() { return this; }
	}
	public class ExpressionList : List<Element> { }
	public class Expression
	{
		public static bool IsWhitespaceVisible;
		public bool Cancel, IgnoreWhitespace, IsECMA;
		public Expression(string text, int offset, bool ignoreWhitespace, bool ecma) { }
		public Expression(string text, int offset, bool ignoreWhitespace, bool ecma, BackgroundWorker worker) { }
		public Element this[int index] { get { return null; } }
		public int Count { get { return 0; } }
		public Expression Stringify() { return this; }
		public TreeNode[] GetNodes() { return new TreeNode[0]; }
	}
	public class SubExpression : Element { public Expression Exp; }
	public class Character : Element { }
	public class StringElement : Element { }
	public class SpecialCharacter : Element { public CharType CharacterType; public string TheCharacter; }
	public class CharacterClass : Element { public bool Negated; public string Contents, Subtracted; }
	public class NamedClass : Element { public bool Negated; public string Name; }
	public class Group : Element
	{
		public Group(CharBuffer buffer) { }
		public GroupType Type; public string Name, Name2; public SubExpression Content;
		public CheckState SetI, SetM, SetS, SetN, SetX;
	}
	public class Alternatives : Element { public ExpressionList GetList() { return null; } }
	public class Conditional : Element { public SubExpression Exp, Yes, No; public string Name; }
	public class Backreference : Element
	{
		public string Name;
		public static bool NeedsSecondPass;
		public static void InitializeSecondPass() { }
		public static void ClearNumbers() { }
		public static void ClearNames() { }
	}
	public class Comment : Element { public string Contents; }
	public static class Utility
	{
		public static string[] ASCIILabels = new string[33];
		public static void ExpressoError(string text) { }
		public static int ParseOctal(string s) { return -1; }
		public static int ParseHex(string s) { return -1; }
	}
}
