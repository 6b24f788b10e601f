/*
 * Checks the regex analyzer that turns pattern text into an Expression of typed elements and then
 * into TreeNodes carrying description text. Parse state lives in statics on Backreference (known
 * group numbers and names, the second-pass flag) and on Expression (whitespace visibility), so the
 * constructor resets it and the named collection keeps these tests from running in parallel with
 * others in that collection. Parse repeats the parse once when a reference named a group not yet
 * seen. Tests inspect element types, literals, positions and quantifiers, the nodes from GetNodes,
 * and Stringify, which merges runs of plain characters. Invalid input must parse without throwing
 * and leave one marked node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RegDecoder;
using Xunit;

namespace Dalnerix.Tests
{
	[Collection("RegDecoder static state")]
	public class RegDecoderTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so this reset runs before each one.
		/// </summary>
		public RegDecoderTests()
		{
			Backreference.ClearNumbers();
			Backreference.ClearNames();
			Backreference.NeedsSecondPass = false;
			Expression.IsWhitespaceVisible = false;
		}

		/// <summary>Parses as the analyzer tree does: a second pass when a reference needs one.</summary>
		static Expression Parse(string text, bool ignoreWhitespace = false, bool ecma = false)
		{
			// The first pass records the group names it meets; a reference to a later group sets
			// NeedsSecondPass, and the repeat parse, after InitializeSecondPass, can then resolve
			// it.
			Expression exp = new Expression(text, 0, ignoreWhitespace, ecma);
			if (Backreference.NeedsSecondPass)
			{
				Backreference.InitializeSecondPass();
				exp = new Expression(text, 0, ignoreWhitespace, ecma);
			}
			return exp;
		}

		/// <summary>
		/// Flattens the tree depth first, so a node at any depth can be searched for.
		/// </summary>
		static IEnumerable<TreeNode> All(IEnumerable<TreeNode> nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in All(node.Nodes.Cast<TreeNode>()))
					yield return child;
			}
		}

		[Theory]
		[InlineData("a", false, 0, "Character", "Literal 'a'")]
		[InlineData("ab+", false, 1, "Character", "Literal 'b', one or more repetitions")]
		[InlineData("\\d+", false, 0, "SpecialCharacter", "Any digit, one or more repetitions")]
		[InlineData("[^a-z]", false, 0, "CharacterClass", "Any character not in [a-z]")]
		[InlineData("\\p{Lu}", false, 0, "NamedClass", "Any character in the Unicode category or block Lu")]
		[InlineData("(a)", false, 0, "Group", "Capture group 1")]
		[InlineData("a|b", false, 0, "Alternatives", "Select from 2 alternatives")]
		[InlineData("(?(a)b|c)", false, 0, "Conditional", "Conditional: if the expression matches here")]
		[InlineData("(a)\\1", false, 1, "Backreference", "Backreference to group 1")]
		[InlineData("a # note", true, 2, "Comment", "Comment:  note")]
		public void EachKindOfElementIsParsedAndDescribed(string text, bool x, int index, string type, string description)
		{
			// For "a # note" with x on, index 0 is a, 1 is the ignored space and 2 the comment.
			Expression exp = Parse(text, x);
			Assert.Equal(type, exp[index].GetType().Name);
			// The node is found by the identity of its Tag with the element.
			TreeNode node = exp.GetNodes().First(n => n.Tag == exp[index]);
			Assert.Equal(description, node.Text);
			// Every valid element in these cases gets ImageIndex 2.
			Assert.Equal(2, node.ImageIndex);
		}

		[Theory]
		[InlineData("\\a", CharType.bellAlarm, "07")]
		[InlineData("\\x41", CharType.hexAnyChar, "41")]
		[InlineData("\\n", CharType.hexAnyChar, "0A")]
		[InlineData("\\r", CharType.hexAnyChar, "0D")]
		[InlineData("\\v", CharType.hexAnyChar, "0B")]
		[InlineData("\\cC", CharType.hexAnyChar, "03")]
		[InlineData("\\101", CharType.octAnyChar, "101")]
		[InlineData("\\e", CharType.escapeChar, "1B")]
		[InlineData("\\f", CharType.formFeed, "0C")]
		[InlineData("\\t", CharType.Tab, "09")]
		[InlineData("\\u00E9", CharType.unicodeHex, "00E9")]
		[InlineData(".", CharType.specificChar, ".")]
		[InlineData("\\W*", CharType.specificChar, "W")]
		[InlineData("^", CharType.unicodeCategory, "^")]
		[InlineData("$", CharType.unicodeCategory, "$")]
		[InlineData("\\z", CharType.unicodeCategory, "z")]
		[InlineData("\\B", CharType.unicodeCategory, "B")]
		public void SpecialCharactersAreRoutedByCharType(string text, CharType type, string theCharacter)
		{
			// Literal keeps the whole source text including any quantifier, while TheCharacter
			// holds only the identifying part, for example "W" for "\W*".
			SpecialCharacter special = Assert.IsType<SpecialCharacter>(Parse(text)[0]);
			Assert.Equal(type, special.CharacterType);
			Assert.Equal(theCharacter, special.TheCharacter);
			Assert.Equal(text, special.Literal);
		}

		[Fact]
		public void EscapedCharacterKeepsItsTextWithoutTheQuantifier()
		{
			// As for special characters, the quantifier stays in Literal but not in TheCharacter.
			Character c = Assert.IsType<Character>(Parse("\\.+")[0]);
			Assert.Equal("\\.", c.TheCharacter);
			Assert.Equal("\\.+", c.Literal);
		}

		[Fact]
		public void CharacterClassesKeepNegationContentsAndSubtraction()
		{
			// "-[aeiou]" is held apart as Subtracted, a class without it has null there, and
			// uppercase \P marks the named class as negated.
			Expression exp = Parse("[^a-z-[aeiou]][x]\\P{IsGreek}");
			CharacterClass first = Assert.IsType<CharacterClass>(exp[0]);
			Assert.True(first.Negated);
			Assert.Equal("a-z", first.Contents);
			Assert.Equal("aeiou", first.Subtracted);
			Assert.Null(((CharacterClass)exp[1]).Subtracted);
			NamedClass named = Assert.IsType<NamedClass>(exp[2]);
			Assert.True(named.Negated);
			Assert.Equal("IsGreek", named.Name);
		}

		[Theory]
		[InlineData("(a)", GroupType.Numbered, null, null, "a")]
		[InlineData("(?:a)", GroupType.NonCapturing, null, null, "a")]
		[InlineData("(?<n>a)", GroupType.Named, "n", null, "a")]
		[InlineData("(?'n'a)", GroupType.SingleQuoted, "n", null, "a")]
		[InlineData("(?<a-b>x)", GroupType.Balancing, "a", "b", "x")]
		[InlineData("(?=a)", GroupType.MatchSuffix, null, null, "a")]
		[InlineData("(?<=a)", GroupType.MatchPrefix, null, null, "a")]
		[InlineData("(?!a)", GroupType.NotMatchSuffix, null, null, "a")]
		[InlineData("(?<!a)", GroupType.NotMatchPrefix, null, null, "a")]
		[InlineData("(?>a)", GroupType.Greedy, null, null, "a")]
		[InlineData("(?#a note)", GroupType.Comment, null, null, "a note")]
		public void GroupsHaveTypeNamesAndContent(string text, GroupType type, string name, string name2, string content)
		{
			// The "(?<b>)" prefix defines group b so the balancing case has a known group to refer
			// to; the tested group is therefore element 1.
			Group g = Assert.IsType<Group>(Parse("(?<b>)" + text)[1]);
			Assert.Equal(type, g.Type);
			Assert.Equal(name, g.Name);
			Assert.Equal(name2, g.Name2);
			Assert.Equal(content, g.Content.Literal);
		}

		[Fact]
		public void OptionGroupsSetCheckStatesAndChangeWhitespaceHandling()
		{
			// In (?i-s), i is set, s cleared and m left Indeterminate; inside (?x:a b) the space
			// becomes an ignored element, so the content holds three elements but shows two nodes.
			Expression exp = Parse("(?i-s)(?x:a b)a b");
			Group set = (Group)exp[0];
			Assert.Equal(GroupType.ModifierMethodGroup, set.Type);
			Assert.Equal(CheckState.Checked, set.SetI);
			Assert.Equal(CheckState.Unchecked, set.SetS);
			Assert.Equal(CheckState.Indeterminate, set.SetM);
			Group temp = (Group)exp[1];
			Assert.Equal(GroupType.TempModifierMethodGroup, temp.Type);
			Assert.Equal(CheckState.Checked, temp.SetX);
			Assert.Equal("a b", temp.Content.Literal);
			Assert.Equal(3, temp.Content.Exp.Count);   // a, ignored whitespace, b
			Assert.Equal(2, temp.Content.Exp.GetNodes().Length);
			// After the group x is off again, so "a b" yields three elements: two groups plus
			// three gives 5.
			Assert.Equal(5, exp.Count);               // after the group the space is a character again
			Assert.Equal(GroupType.NonCapturing, ((Group)new Expression("(?:)", 0, false, false)[0]).Type);
			// A Group can also be built straight from a CharBuffer; its content omits the "(?#"
			// and ")" delimiters.
			Assert.Equal("This is a comment", new Group(new CharBuffer("(?#This is a comment)")).Content.Literal);
		}

		[Theory]
		[InlineData("a*", Repeat.Any, 0, 0, false)]
		[InlineData("a+?", Repeat.Some, 0, 0, true)]
		[InlineData("a?", Repeat.One_Or_None, 0, 0, false)]
		[InlineData("a{3}", Repeat.Specific, 3, 0, false)]
		[InlineData("a{3,}", Repeat.AtLeastOnce, 3, 0, false)]
		[InlineData("a{2,5}?", Repeat.Range, 2, 5, true)]
		public void QuantifiersSetTheRepetition(string text, Repeat type, int n, int m, bool lazy)
		{
			// Literal includes the quantifier and the lazy "?", for example all of "a{2,5}?".
			Element e = Parse(text)[0];
			Assert.Equal(type, e.RepeatType);
			Assert.Equal(n, e.n);
			Assert.Equal(m, e.m);
			Assert.Equal(lazy, e.AsFewAsPossible);
			Assert.Equal(text, e.Literal);
		}

		[Fact]
		public void ConditionalsKeepConditionYesAndNoInChildNodes()
		{
			Expression exp = Parse("(?(a)b|c)");
			Conditional byExp = Assert.IsType<Conditional>(exp[0]);
			Assert.Equal("a", byExp.Exp.Literal);
			Assert.Null(byExp.Name);
			Assert.Equal("b", byExp.Yes.Literal);
			Assert.Equal("c", byExp.No.Literal);
			// Child nodes run condition, yes, no; the test pins the first and third.
			TreeNode node = exp.GetNodes()[0];
			Assert.Equal(3, node.Nodes.Count);
			Assert.Same(byExp.Exp, node.Nodes[0].Tag);
			Assert.Same(byExp.No, node.Nodes[2].Tag);

			// A named condition sets Name and leaves Exp null, and with no "|" No is null too.
			Conditional byName = Assert.IsType<Conditional>(Parse("(?<n>x)(?(n)yes)")[1]);
			Assert.Equal("n", byName.Name);
			Assert.Null(byName.Exp);
			Assert.Null(byName.No);
			Assert.Equal("yes", byName.Yes.Literal);
		}

		[Fact]
		public void BackreferencesByNumberAndName()
		{
			// Elements: (a)=0, \1=1, (?<n>b)=2, \k<n>=3, \k'n'=4; a numbered reference stores its
			// number as the text "1".
			Expression exp = Parse("(a)\\1(?<n>b)\\k<n>\\k'n'");
			Assert.Equal("1", ((Backreference)exp[1]).Name);
			Assert.Equal("n", ((Backreference)exp[3]).Name);
			Assert.Equal("\\k'n'", exp[4].Literal);
			// ECMAScript reads \1 with no group 1 as an octal escape
			Assert.Equal(CharType.octAnyChar, Assert.IsType<SpecialCharacter>(Parse("\\1", false, true)[0]).CharacterType);
		}

		[Fact]
		public void ForwardReferenceIsResolvedBySecondPass()
		{
			// Only the side effect matters here: the forward reference sets the static flag.
			new Expression("\\k<bill>(?<bill>)", 0, false, false);
			Assert.True(Backreference.NeedsSecondPass);
			Backreference.InitializeSecondPass();
			Expression exp = new Expression("\\k<bill>(?<bill>)", 0, false, false);
			Backreference reference = Assert.IsType<Backreference>(exp[0]);
			Assert.Equal("bill", reference.Name);
			// After the second pass the reference node gets the same ImageIndex as valid elements.
			Assert.Equal(2, exp.GetNodes()[0].ImageIndex);
		}

		[Fact]
		public void IgnoredWhitespaceAndCommentsInXMode()
		{
			// Elements are a, space, comment, line-break whitespace and b; the comment keeps the
			// space after "#".
			Expression exp = Parse("a # note\r\n b", true);
			Comment comment = Assert.IsType<Comment>(exp[2]);
			Assert.Equal(" note", comment.Contents);
			Assert.Equal(3, exp.GetNodes().Length);
			// Visibility is read when GetNodes runs, not at parse time, so flipping it afterwards
			// adds the two whitespace nodes.
			Expression.IsWhitespaceVisible = true;
			Assert.Equal(5, exp.GetNodes().Length);
		}

		[Fact]
		public void PositionsAndLiteralsInsideNestedGroups()
		{
			// End is exclusive: the outer group starts at 1 and ends at 10, the length of the
			// text, and b+ covers 4 to 6.
			Group outer = (Group)Parse("x(a(b+)c)*")[1];
			Assert.Equal(1, outer.Start);
			Assert.Equal(10, outer.End);
			Assert.Equal("(a(b+)c)*", outer.Literal);
			Assert.Equal("a(b+)c", outer.Content.Literal);
			Group inner = (Group)outer.Content.Exp[1];
			Assert.Equal(3, inner.Start);
			Assert.Equal(7, inner.End);
			Assert.Equal("(b+)", inner.Literal);
			Element b = inner.Content.Exp[0];
			Assert.Equal(4, b.Start);
			Assert.Equal(6, b.End);

			// The second constructor argument offsets every position, so "(b)" spans 10 to 13.
			Element shifted = new Expression("(b)", 10, false, false)[0];
			Assert.Equal(10, shifted.Start);
			Assert.Equal(13, shifted.End);
		}

		[Theory]
		[InlineData("(a", "missing closing parenthesis")]
		[InlineData("[abc", "unterminated [] set")]
		[InlineData("a)", "unmatched closing parenthesis")]
		[InlineData("*a", "quantifier following nothing")]
		[InlineData("a**", "nested quantifier")]
		[InlineData("x{2,1}", "illegal {x,y} with x > y")]
		[InlineData("\\q", "unrecognized escape sequence")]
		[InlineData("\\k<nope>", "reference to undefined group name nope")]
		[InlineData("(?z)", "unrecognized grouping construct")]
		[InlineData("[z-a]", "range in reverse order")]
		[InlineData("(?(a)b|c|d)", "too many |")]
		[InlineData("(b(c)", "missing closing parenthesis")]
		public void InvalidTextMarksTheWrongElement(string text, string fault)
		{
			// Bad text parses without throwing; exactly one node anywhere in the tree has
			// ImageIndex 1, and its text names the fault.
			Expression exp = Parse(text);
			TreeNode[] nodes = exp.Stringify().GetNodes();
			TreeNode bad = All(nodes).Single(n => n.ImageIndex == 1);
			Assert.Contains(fault, bad.Text);
			Assert.Contains(nodes, n => n.ImageIndex != 2);   // so the tree shows its icons
			// ToString returns the original text even when it is invalid.
			Assert.Equal(text, exp.ToString());
		}

		[Theory]
		[InlineData("abc\\.d+e")]
		[InlineData("(?<y>ab|cd(?:ef)?)[a-z]\\1 # x\n g", true)]
		[InlineData("(?(n)xy|z)(?<n>q)\\k'n'")]
		public void StringifyJoinsPlainCharactersAndKeepsTheText(string text, bool x = false)
		{
			// Both the parsed and the stringified expression must rebuild the text exactly,
			// including comments and whitespace.
			Expression exp = Parse(text, x);
			Expression s = exp.Stringify();
			Assert.Equal(text, s.ToString());
			Assert.Equal(text, exp.ToString());
		}

		[Fact]
		public void StringifyMakesOneStringElementPerRun()
		{
			// "abc\." joins into one run spanning 0 to 5; "d+" stays a Character because its
			// quantifier keeps it out of the run, and runs inside groups are merged too.
			Expression s = Parse("abc\\.d+(xy)").Stringify();
			StringElement run = Assert.IsType<StringElement>(s[0]);
			Assert.Equal("abc\\.", run.Literal);
			Assert.Equal((0, 5), (run.Start, run.End));
			Assert.IsType<Character>(s[1]);
			Assert.IsType<StringElement>(((Group)s[2]).Content.Exp[0]);
		}

		[Fact]
		public void DateExampleGivesAlternativesWithDescribedParts()
		{
			const string text = "^(?<year>\\d{4})-(\\d\\d)(?:-(\\d\\d))?$|\\k<year>";
			Expression exp = Parse(text).Stringify();
			Alternatives alt = Assert.IsType<Alternatives>(exp[0]);
			ExpressionList parts = alt.GetList();
			Assert.Equal(2, parts.Count);
			// The "|" sits at 35, so the first alternative spans 0 to 35 and the second 36 to 44.
			Assert.Equal((0, 35, "^(?<year>\\d{4})-(\\d\\d)(?:-(\\d\\d))?$"), (parts[0].Start, parts[0].End, parts[0].Literal));
			Assert.Equal((36, 44, "\\k<year>"), (parts[1].Start, parts[1].End, parts[1].Literal));
			// GetBaseElement on the second part yields the backreference it wraps.
			Assert.IsType<Backreference>(parts[1].GetBaseElement());

			TreeNode root = exp.GetNodes().Single();
			Assert.Equal(2, root.ImageIndex);
			TreeNode first = root.Nodes[0], reference = root.Nodes[1];
			Assert.Same(parts[0], first.Tag);
			Assert.Equal("Backreference to group 'year'", reference.Text);
			string[] texts = first.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
			Assert.Equal(new[] { "Beginning of line or string", "Named capture group 'year'", "Literal '-'", "Capture group 1",
				"Group without capture, zero or one repetitions", "End of line or string" }, texts);
			TreeNode named = first.Nodes[1];
			// A named group node starts with an untagged child showing the name, followed by its
			// content.
			Assert.Null(named.Nodes[0].Tag);
			Assert.Equal("Name: year", named.Nodes[0].Text);
			Assert.Equal("Any digit, exactly 4 repetitions", named.Nodes[1].Text);
		}

		[Fact]
		public void CancelledWorkerStopsTheParse()
		{
			// CancelAsync throws unless cancellation is supported; calling it first sets
			// CancellationPending, which the constructor sees and reports through Cancel.
			BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };
			worker.CancelAsync();
			Assert.True(new Expression("(a)b", 0, false, false, worker).Cancel);
			Assert.False(new Expression("(a)b", 0, false, false, new BackgroundWorker()).Cancel);
		}

		[Fact]
		public void UtilityParsesCodesAndNamesControlCharacters()
		{
			// Both parsers return -1 for empty input or a digit outside their base, as with "8" in
			// octal; "101" in octal is 64 + 1 = 65.
			Assert.Equal(127, Utility.ParseHex("7F"));
			Assert.Equal(65, Utility.ParseOctal("101"));
			Assert.Equal(-1, Utility.ParseOctal("8"));
			Assert.Equal(-1, Utility.ParseHex(""));
			Assert.Equal(33, Utility.ASCIILabels.Length);
			Assert.Equal("CR", Utility.ASCIILabels[13]);
		}
	}
}
