/*
 * Drives the regex builder's tabs, the menu insert dialog, the regex box with its analyzer tree,
 * and the undo history through their real Windows Forms controls, which are found by name and
 * clicked directly. Builder output is observed by subscribing to the static insert, dock and hide
 * events for the length of a test body, then checking the recorded event name, text and cursor
 * index. The Designer class joins a box and a tree both ways, so a tree menu action can be checked
 * against the box's text once the background parse has refilled the tree. The last two tests pin
 * the groups mini tab's cursor rule and the order in which UndoRedo hands back saved states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalnerix.Builder;
using Dalnerix.Undo;
using Xunit;

namespace Dalnerix.Tests
{
	public class BuilderTests
	{
		// ---- helpers ----

		static IEnumerable<Control> All(Control parent)
		{
			// Depth-first walk: each control is yielded before its descendants, so a First over
			// this sequence finds the outermost match.
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		/// <summary>Clicks any control, also a hidden one (PerformClick skips those).</summary>
		static void Click(Control c)
		{
			// OnClick is protected, so it is reached by reflection on Control; Invoke still
			// dispatches virtually, so an override such as Button's runs as it would for a real
			// click.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Radio buttons in one container uncheck each other when one is checked, so the names
		/// given should come from different groups, or the last one wins.
		/// </summary>
		static void Check(Control parent, params string[] names)
		{
			foreach (string name in names)
				Dialogs.Find<RadioButton>(parent, name).Checked = true;
		}

		/// <summary>
		/// Setting Text raises TextChanged as typing would, but without any key events.
		/// </summary>
		static void Type(Control parent, string name, string text)
		{
			Dialogs.Find<TextBox>(parent, name).Text = text;
		}

		/// <summary>
		/// Takes the first ASCIIBtn anywhere under parent whose Code matches, and throws if there
		/// is none; code 65 gives the button that produces \x41, since 65 is 0x41.
		/// </summary>
		static ASCIIBtn Ascii(Control parent, int code)
		{
			return All(parent).OfType<ASCIIBtn>().First(b => b.Code == code);
		}

		/// <summary>Records the static builder events by name while body runs.</summary>
		static List<Tuple<string, BuilderEventArgs>> Events(Action<List<Tuple<string, BuilderEventArgs>>> body)
		{
			// The same four handlers are attached to both event sources, so an entry records only
			// the event's name and not which class raised it; BuilderMenuHandler gets only the two
			// insert events.
			var got = new List<Tuple<string, BuilderEventArgs>>();
			BuilderEventHandler regex = (s, e) => got.Add(Tuple.Create("RegexInsert", e));
			BuilderEventHandler replace = (s, e) => got.Add(Tuple.Create("ReplaceInsert", e));
			BuilderEventHandler dock = (s, e) => got.Add(Tuple.Create("DockBuilder", e));
			BuilderEventHandler hide = (s, e) => got.Add(Tuple.Create("HideBuilder", e));
			BuilderTabPageBase.RegexInsert += regex;
			BuilderTabPageBase.ReplaceInsert += replace;
			BuilderTabPageBase.DockBuilder += dock;
			BuilderTabPageBase.HideBuilder += hide;
			BuilderMenuHandler.RegexInsert += regex;
			BuilderMenuHandler.ReplaceInsert += replace;
			// The finally removes every handler even when an assertion inside body throws, so a
			// failed test leaves nothing subscribed to record into a later test's list.
			try { body(got); }
			finally
			{
				BuilderTabPageBase.RegexInsert -= regex;
				BuilderTabPageBase.ReplaceInsert -= replace;
				BuilderTabPageBase.DockBuilder -= dock;
				BuilderTabPageBase.HideBuilder -= hide;
				BuilderMenuHandler.RegexInsert -= regex;
				BuilderMenuHandler.ReplaceInsert -= replace;
			}
			return got;
		}

		/// <summary>
		/// Demands exactly one recorded event, then clears the list so the next check starts from
		/// empty.
		/// </summary>
		static void AssertEvent(List<Tuple<string, BuilderEventArgs>> got, string name, string text, int cursor)
		{
			Assert.Single(got);
			Assert.Equal(name, got[0].Item1);
			Assert.Equal(text, got[0].Item2.Text);
			Assert.Equal(cursor, got[0].Item2.CursorIndex);
			got.Clear();
		}

		// ---- the builder's tabs ----

		[Fact]
		public void BuilderTabs_BuildTheirFragmentAndInsertIt()
		{
			// The builder sits in a shown form for the whole test, and the form is disposed in the
			// finally whatever the outcome.
			var form = new Form { Width = 640, Height = 400 };
			var builder = new RegBuilder { Dock = DockStyle.Fill };
			form.Controls.Add(builder);
			form.Show();
			try
			{
				Events(got =>
				{
					// page, choices, fragment, cursor from the end, event
					Action<string, Action<Control>, string, int, string> tab = (name, choose, text, cursor, evt) =>
					{
						// Applies the choices, checks the page's results box, then clears anything
						// recorded while choosing so that only the Insert click's event is
						// asserted.
						var page = Dialogs.Find<BuilderTabPageBase>(builder, name);
						choose(page);
						Assert.Equal(text, page.ResultsBox.Text);
						got.Clear();
						Click(Dialogs.Find<Button>(page, "InsertBtn"));
						AssertEvent(got, evt, text, cursor);
					};
					// Digit with Negated gives \D and OneOrMore appends +; a cursor of 0 leaves
					// the caret after the whole fragment.
					tab("charactersPage1", p => { Check(p, "Digit", "OneOrMore"); Dialogs.Find<CheckBox>(p, "Negated").Checked = true; }, @"\D+", 0, "RegexInsert");
					// A cursor of 2 counted back from the end of "()*" falls between the
					// parentheses, so the next typed text goes inside the group.
					tab("groupsPage", p => Check(p, "Numbered", "Any"), "()*", 2, "RegexInsert");
					tab("specialPage", p => { Type(p, "UnicodeBox", "263A"); Check(p, "ZeroOrOne"); }, @"\u263A?", 0, "RegexInsert");
					tab("positionPage", p => Check(p, "Word"), @"\b", 0, "RegexInsert");
					tab("miscPage", p => Dialogs.Find<NumericUpDown>(p, "NumberBox").Value = 2, @"\2", 0, "RegexInsert");
					tab("repetitionsPage", p =>
					{
						Type(p, "ElementBox", "ab");
						Dialogs.Find<CheckBox>(p, "Enclose").Checked = true;
						Check(p, "ExactlyN");
						Dialogs.Find<NumericUpDown>(p, "NBox").Value = 3;
					}, "(?:ab){3}", 0, "RegexInsert");
					// Only IgnoreCase is on, so the other option letters follow the minus; a
					// cursor of 1 puts the caret before the closing parenthesis.
					tab("optionsPage", p => Dialogs.Find<CheckBox>(p, "IgnoreCase").CheckState = CheckState.Checked, "(?i-msnx:)", 1, "RegexInsert");
					// The page already holds One and Two, so adding Three gives three
					// alternatives.
					tab("alternativesPage", p => { Type(p, "AddBox", "Three"); Click(Dialogs.Find<Button>(p, "AddBtn")); }, "(?:One|Two|Three)", 0, "RegexInsert");
					tab("tablePage", p => Click(Ascii(p, 65)), @"\x41", 0, "RegexInsert");
					// The substitutions page raises ReplaceInsert rather than RegexInsert, since
					// its fragment belongs in the replacement string.
					tab("substitutionsPage", p => Check(p, "WholeMatch"), "$&", 0, "ReplaceInsert");

					// Dock and Hide report the page they came from.
					var misc = Dialogs.Find<BuilderTabPageBase>(builder, "miscPage");
					Click(Dialogs.Find<Button>(misc, "DockBtn"));
					Click(Dialogs.Find<Button>(misc, "HideBtn"));
					// Only the names and their order are checked here; both entries stay in the
					// list because AssertEvent is not used.
					Assert.Equal(new[] { "DockBuilder", "HideBuilder" }, got.Select(g => g.Item1));

					// The ASCII tab's repetition button opens the Repetitions tab with its character.
					var table = Dialogs.Find<BuilderTabPageBase>(builder, "tablePage");
					Click(Dialogs.Find<Button>(table, "RepBtn"));
					var tabs = Dialogs.Find<TabControl>(builder, "tabControl1");
					Assert.Equal("repetitionsTab", tabs.SelectedTab.Name);
					var repetitions = Dialogs.Find<BuilderTabPageBase>(builder, "repetitionsPage");
					Assert.Equal(@"\x41", Dialogs.Find<TextBox>(repetitions, "ElementBox").Text);
					// Enclose stays off because \x41 is a single element and needs no (?: )
					// wrapper.
					Assert.False(Dialogs.Find<CheckBox>(repetitions, "Enclose").Checked);
					// {3} shows that the Repetitions page kept ExactlyN with N at 3 from its
					// earlier tab call.
					Assert.Equal(@"\x41{3}", repetitions.ResultsBox.Text);
				});
			}
			finally { form.Dispose(); }
		}

		// ---- the insert dialog from the menus ----

		[Fact]
		public void MenuLetters_OpenTheirMiniTab_AndOkInsertsTheText()
		{
			// Each MenuClick opens an InsertForm holding the mini tab for that letter; the OK
			// inside the dialog raises the static insert event, which Events records.
			var handler = new BuilderMenuHandler();
			Events(got =>
			{
				Action<char, Type, Action<InsertForm>, string, string> menu = (letter, kind, choose, text, evt) =>
				{
					got.Clear();
					Dialogs.Expect(() => handler.MenuClick(letter), f =>
					{
						InsertForm insert = (InsertForm)f;
						// A dialog without a mini tab maps to a null type, which is what the E
						// entry expects.
						Assert.Equal(kind, insert.builderControl == null ? null : insert.builderControl.GetType());
						choose(insert);
						Dialogs.Find<Button>(f, "InsertBtn").PerformClick();
					});
					// Every menu insert is expected with a cursor of 0.
					AssertEvent(got, evt, text, 0);
				};
				menu('A', typeof(TableMiniTab), f => Click(Ascii(f, 65)), @"\x41", "RegexInsert");
				menu('B', typeof(BackreferenceMiniTab), f => Type(f, "NameBox", "word"), @"\k<word>", "RegexInsert");
				menu('C', typeof(CharactersMiniTab), f => Check(f, "Whitespace"), @"\s", "RegexInsert");
				menu('D', typeof(ConditionalMiniTab), f => { Type(f, "ExpressionBox", "x"); Type(f, "YesBox", "a"); Type(f, "NoBox", "b"); }, "(?(x)a|b)", "RegexInsert");
				// E has no mini tab, so the text typed into ResultsBox is inserted exactly as
				// typed.
				menu('E', null, f => Type(f, "ResultsBox", "abc"), "abc", "RegexInsert");
				// The inside text goes inside the group, before its repetition.
				menu('G', typeof(GroupsMiniTab), f => { Check(f, "Numbered", "OneOrMore"); Type(f, "InsideBox", "abc"); }, "(abc)+", "RegexInsert");
				menu('I', typeof(OptionsMiniTab), f => Dialogs.Find<CheckBox>(f, "Multiline").CheckState = CheckState.Checked, "(?m-isnx:)", "RegexInsert");
				menu('M', typeof(CommentMiniTab), f => { Check(f, "Comment"); Type(f, "CommentBox", "note"); }, "(?#note)", "RegexInsert");
				menu('P', typeof(PositionMiniTab), f => Check(f, "End"), "$", "RegexInsert");
				menu('R', typeof(RepetitionsMiniTab), f => { Check(f, "Any"); Dialogs.Find<CheckBox>(f, "Lazy").Checked = true; }, "*?", "RegexInsert");
				menu('S', typeof(SpecialMiniTab), f => Check(f, "FormFeed"), @"\f", "RegexInsert");
				menu('T', typeof(AlternativesMiniTab), f => { Type(f, "AddBox", "Three"); Click(Dialogs.Find<Button>(f, "AddBtn")); }, "(?:One|Two|Three)", "RegexInsert");
				// A named substitution goes to the replacement, so U raises ReplaceInsert.
				menu('U', typeof(SubstitutionsMiniTab), f => Type(f, "NameBox", "word"), "${word}", "ReplaceInsert");
			});
		}

		// ---- the regex box and the analyzer tree ----

		/// <summary>The Design tab's pair, joined both ways; the menu handler's inserts go to the box.</summary>
		sealed class Designer : IDisposable
		{
			public readonly Form Form = new Form { Width = 800, Height = 500 };
			public readonly RegexBoxControl Box = new RegexBoxControl { Dock = DockStyle.Left, Width = 350 };
			public readonly RegexTreeControl Tree = new RegexTreeControl { Dock = DockStyle.Fill };
			public readonly SetOptionsControl Options = new SetOptionsControl();
			readonly BuilderEventHandler insert;

			public Designer()
			{
				// The two references are set both ways before the form is shown, so a text change
				// reaches the tree and an edit made in the tree reaches the box.
				Box.Tree = Tree;
				Tree.Box = Box;
				Tree.OptionsCtrl = Options;
				Tree.EnableUpdate = true;
				Form.Controls.Add(Tree);
				Form.Controls.Add(Box);
				// Menu inserts are routed into the box at the event's cursor, which is how an Edit
				// dialog's OK changes the regex text; the delegate is kept in a field so Dispose
				// can remove that same instance from the static event.
				insert = (s, e) => Box.RegexInsert(e.Text, e.CursorIndex);
				BuilderMenuHandler.RegexInsert += insert;
				Form.Show();
			}

			public void Dispose()
			{
				// Unsubscribing before disposing keeps a later test's menu inserts from reaching
				// this disposed box.
				BuilderMenuHandler.RegexInsert -= insert;
				Form.Dispose();
			}

			public string Text { get { return Box.RegexBox.Text; } }

			/// <summary>Types the text and waits for the background parse to fill the tree.</summary>
			public void Type(string text)
			{
				Box.Exp = text;
				Wait();
			}

			/// <summary>A text change empties the tree at once; the parse fills it again.</summary>
			public void Wait()
			{
				// Waits for at least one node, so it suits only expressions that give a non-empty
				// tree; an expression with no nodes would never meet the condition.
				Dialogs.Pump(() => Tree.RegTree.Nodes.Count > 0);
			}

			public TreeNode Select(params int[] path)
			{
				// path holds child indexes from the top: (0, 1) is the second child of the first
				// top-level node; an index that is out of range throws.
				TreeNode node = Tree.RegTree.Nodes[path[0]];
				foreach (int i in path.Skip(1))
					node = node.Nodes[i];
				Tree.RegTree.SelectedNode = node;
				return node;
			}

			public void Menu(string item)
			{
				// Items are looked up by name, and the reparse the action starts is awaited before
				// the caller reads the tree.
				Tree.TreeContextMenu.Items[item].PerformClick();
				Wait();
			}

			/// <summary>Opens a dialog from the tree's context menu and handles it.</summary>
			public void Menu(string item, Action<Form> dialog)
			{
				Dialogs.Expect(() => Tree.TreeContextMenu.Items[item].PerformClick(), dialog);
				Wait();
			}

			/// <summary>Insert, Insert Below or Replace (tree) or Insert (box): one item of the shared insert menu.</summary>
			public void Insert(ContextMenuStrip menu, string item, string kind, Action<Form> choose)
			{
				// The owner menu and its named submenu are opened first, as a user would do,
				// before the item of the shared Box.InsertMenu is clicked; the menu is then closed
				// and the reparse awaited.
				menu.Show(Form, new System.Drawing.Point(10, 10));
				((ToolStripMenuItem)menu.Items[item]).ShowDropDown();
				Dialogs.Expect(() => Box.InsertMenu.Items[kind].PerformClick(), f => { choose(f); Ok(f); });
				menu.Close();
				Wait();
			}
		}

		/// <summary>
		/// Every Edit and Insert dialog here is accepted through its InsertBtn.
		/// </summary>
		static void Ok(Form f)
		{
			Dialogs.Find<Button>(f, "InsertBtn").PerformClick();
		}

		[Fact]
		public void Tree_FollowsTheBox_AndEditsWordRepeatExampleStepByStep()
		{
			// Before any parse has completed there is no expression to give.
			Assert.Null(new RegexTreeControl().MakeRegex());
			using (var d = new Designer())
			{
				// Parses into three top-level nodes: the named group, \s+ and the backreference.
				d.Type(@"(?<word>\w+)\s+\k<word>");
				var nodes = d.Tree.RegTree.Nodes;
				Assert.Equal(3, nodes.Count);
				Assert.IsType<RegDecoder.Group>(nodes[0].Tag);
				Assert.Equal("Name: word", nodes[0].Nodes[0].Text);

				// Selecting a node selects its text.
				d.Select(1);
				Assert.Equal(@"\s+", d.Box.RegexBox.SelectedText);

				// The group, renamed through the Groups mini tab that Edit opens filled in.
				d.Select(0);
				d.Menu("mnEdit", f =>
				{
					Assert.IsType<GroupsMiniTab>(((InsertForm)f).builderControl);
					Assert.Equal(@"(?<word>\w+)", Dialogs.Find<TextBox>(f, "ResultsBox").Text);
					Type(f, "Name1", "w");
					Ok(f);
				});
				// Only the group's name changes; the backreference keeps the old name word.
				Assert.Equal(@"(?<w>\w+)\s+\k<word>", d.Text);

				// A repetition changed through the Characters mini tab.
				d.Select(1);
				// Any gives the * repetition, so \s+ becomes \s*.
				d.Menu("mnEdit", f => { Check(f, "Any"); Ok(f); });
				Assert.Equal(@"(?<w>\w+)\s*\k<word>", d.Text);

				// One part deleted, the deletion undone and redone.
				d.Select(2);
				d.Menu("mnDelete");
				Assert.Equal(@"(?<w>\w+)\s*", d.Text);
				d.Menu("mnUndo");
				Assert.Equal(@"(?<w>\w+)\s*\k<word>", d.Text);
				d.Menu("mnRedo");
				Assert.Equal(@"(?<w>\w+)\s*", d.Text);
				d.Menu("mnUndo");
				// The first Undo goes back to before the delete and the second to before the
				// repetition change, giving the starting text again.
				d.Menu("mnUndo");
				Assert.Equal(@"(?<w>\w+)\s+\k<word>", d.Text);
			}
		}

		[Fact]
		public void Edit_OpensTheMiniTabOfEachElement_FilledFromIt()
		{
			// The elements are concatenated into one regex, each expected as one top-level node;
			// Edit must open the mini tab for the element's kind and fill its ResultsBox with the
			// element's exact text, so \x41 goes to the table tab while \xFF goes to the special
			// tab.
			var expected = new[]
			{
				Tuple.Create(@"(?<x>a)+", typeof(GroupsMiniTab)),
				Tuple.Create(@"\1", typeof(BackreferenceMiniTab)),
				Tuple.Create(@"\k<x>", typeof(BackreferenceMiniTab)),
				Tuple.Create(@"\W", typeof(CharactersMiniTab)),
				Tuple.Create(@"[^a-z-[aeiou]]", typeof(CharactersMiniTab)),
				Tuple.Create(@"\P{Lu}", typeof(CharactersMiniTab)),
				Tuple.Create(@"\.", typeof(CharactersMiniTab)),
				Tuple.Create(@"[a-c]{2,3}?", typeof(CharactersMiniTab)),
				Tuple.Create(@"\t", typeof(SpecialMiniTab)),
				Tuple.Create(@"\e", typeof(SpecialMiniTab)),
				Tuple.Create(@"\f", typeof(SpecialMiniTab)),
				Tuple.Create(@"\xFF", typeof(SpecialMiniTab)),
				Tuple.Create(@"\377", typeof(SpecialMiniTab)),
				Tuple.Create(@"\u263A", typeof(SpecialMiniTab)),
				Tuple.Create(@"\x41", typeof(TableMiniTab)),
				Tuple.Create(@"\b", typeof(PositionMiniTab)),
				Tuple.Create(@"$", typeof(PositionMiniTab)),
				Tuple.Create(@"(?#c)", typeof(CommentMiniTab)),
				Tuple.Create(@"(?(x)y|n)", typeof(ConditionalMiniTab)),
				Tuple.Create(@"(?i-m:z)", typeof(OptionsMiniTab)),
			};
			using (var d = new Designer())
			{
				string regex = string.Concat(expected.Select(e => e.Item1));
				d.Type(regex);
				// An equal count shows that no two neighbouring elements merged into one node.
				Assert.Equal(expected.Length, d.Tree.RegTree.Nodes.Count);
				for (int i = 0; i < expected.Length; i++)
				{
					d.Select(i);
					// Cancel leaves the regex as it was.
					d.Menu("mnEdit", f =>
					{
						Assert.IsType(expected[i].Item2, ((InsertForm)f).builderControl);
						Assert.Equal(expected[i].Item1, Dialogs.Find<TextBox>(f, "ResultsBox").Text);
						Dialogs.Find<Button>(f, "CancelBtn").PerformClick();
					});
				}
				// After a Cancel on every element the regex is unchanged.
				Assert.Equal(regex, d.Text);
			}
		}

		[Fact]
		public void Edit_ThenOkUnchanged_GivesTheSameElement()
		{
			// regex, node, text after OK (in the builder's own spelling)
			var cases = new[]
			{
				Tuple.Create(@"x(?i)y", 1, @"x(?i-)y"),
				Tuple.Create(@"(?'word'\w+)", 0, @"(?<word>\w+)"),
				Tuple.Create(@"a\ab", 1, @"a\x07b"),
				Tuple.Create(@"a\x7Fb", 1, @"a\x7Fb"),
			};
			using (var d = new Designer())
				foreach (var c in cases)
				{
					d.Type(c.Item1);
					d.Select(c.Item2);
					// Ok is passed as the whole dialog handler, so Insert is pressed with nothing
					// changed.
					d.Menu("mnEdit", Ok);
					Assert.Equal(c.Item3, d.Text);
				}
		}

		[Fact]
		public void TreeMenus_CutCopyPasteDeleteEncloseInsertAndReplace()
		{
			using (var d = new Designer())
			{
				// Parses into three nodes: a at index 0, \d+ at 1 and b at 2.
				string start = @"a\d+b";
				// node, menu item, text after
				Action<int, string, string> menu = (node, item, text) =>
				{
					// Each action starts again from the same text, so no step depends on the one
					// before it.
					d.Type(start);
					d.Select(node);
					d.Menu(item);
					Assert.Equal(text, d.Text);
				};
				menu(1, "mnCopy", start);
				Assert.Equal(@"\d+", Clipboard.GetText());
				// Paste on b inserts the clipboard's \d+ before it; Paste Below on a inserts it
				// after a; both give the same text.
				menu(2, "mnPaste", @"a\d+\d+b");
				menu(0, "mnPasteBelow", @"a\d+\d+b");
				menu(0, "mnDelete", @"\d+b");
				// The clipboard is set to x first, so the next assertion shows that Cut replaced
				// it with the node's text.
				Clipboard.SetText("x");
				menu(1, "mnCut", "ab");
				Assert.Equal(@"\d+", Clipboard.GetText());

				d.Type(start);
				d.Select(1);
				d.Menu("mnEnclose", f =>
				{
					Assert.Equal(@"\d+", Dialogs.Find<TextBox>(f, "InsideBox").Text);
					Ok(f);
				});
				// OK on the Enclose dialog wraps the node in a non-capturing group.
				Assert.Equal(@"a(?:\d+)b", d.Text);

				// Insert goes before the node, Insert Below after it, Replace over it.
				d.Type(start);
				d.Select(2);
				d.Insert(d.Tree.TreeContextMenu, "mnInsertAbove", "mnPosition", f => Check(f, "End"));
				Assert.Equal(@"a\d+$b", d.Text);
				d.Type(start);
				d.Select(0);
				d.Insert(d.Tree.TreeContextMenu, "mnInsertBelow", "mnSpecial", f => Check(f, "FormFeed"));
				Assert.Equal(@"a\f\d+b", d.Text);
				d.Type(start);
				d.Select(1);
				d.Insert(d.Tree.TreeContextMenu, "mnReplace", "mnCharacters", f => Check(f, "Whitespace"));
				Assert.Equal(@"a\sb", d.Text);
				// The box's own Insert puts the item at the caret.
				d.Box.RegexBox.Select(1, 0);
				d.Insert(d.Box.TextContextMenu, "mnTextInsert", "mnBackreference", f => { });
				Assert.Equal(@"a\1\sb", d.Text);

				// Deleting one alternative keeps the others; deleting the no clause keeps the rest.
				d.Type("a|b|c");
				// The path (0, 1) is the second alternative, so deleting it removes b and one of
				// the bars.
				d.Select(0, 1);
				d.Menu("mnDelete");
				Assert.Equal("a|c", d.Text);
				d.Type("(?(x)y|n)");
				// Child 2 of the conditional is its no clause.
				d.Select(0, 2);
				d.Menu("mnDelete");
				Assert.Equal("(?(x)y)", d.Text);
			}
		}

		[Fact]
		public void Tree_ShowsDetails_ExpandsCollapses_AndShowsWhitespace()
		{
			using (var d = new Designer())
			{
				d.Type(@"(?<word>\w+)x");
				TreeNode group = d.Select(0);
				d.Menu("mnShow", f =>
				{
					Assert.Equal(group.Text, Dialogs.Find<TextBox>(f, "DescriptionBox").Text);
					Assert.Equal("Group", Dialogs.Find<TextBox>(f, "KindBox").Text);
					// The group spans 12 characters, from 0 to an End of 12, so End is one past
					// its last character.
					Assert.Equal("0", Dialogs.Find<TextBox>(f, "StartBox").Text);
					Assert.Equal("12", Dialogs.Find<TextBox>(f, "EndBox").Text);
					Assert.Equal("12", Dialogs.Find<TextBox>(f, "LengthBox").Text);
					Assert.Equal(@"(?<word>\w+)", Dialogs.Find<TextBox>(f, "LiteralBox").Text);
					Dialogs.Find<Button>(f, "btnOK").PerformClick();
				});

				var tools = Dialogs.Find<ToolStrip>(d.Tree, "toolStrip");
				tools.Items["btnExpand"].PerformClick();
				Assert.True(d.Tree.RegTree.Nodes[0].IsExpanded);
				tools.Items["btnCollapse"].PerformClick();
				Assert.False(d.Tree.RegTree.Nodes[0].IsExpanded);

				// With whitespace ignored, the ignored whitespace shows only on request.
				d.Options.IgnorePatternWhitespace = true;
				d.Type("a b");
				Assert.Equal(2, d.Tree.RegTree.Nodes.Count);
				// The check box is the tool strip's only hosted control.
				var show = (CheckBox)tools.Items.OfType<ToolStripControlHost>().Single().Control;
				try
				{
					show.Checked = true;
					Dialogs.Pump(() => d.Tree.RegTree.Nodes.Count == 3);
				}
				finally { show.Checked = false; }
				Dialogs.Pump(() => d.Tree.RegTree.Nodes.Count == 2);
			}
		}

		// ---- the rules these features rest on ----

		[Fact]
		public void GroupsMiniTab_CursorIsInsideTheGroupOrBeforeTheRepetition()
		{
			// ShowNoGroup makes the NoGroup radio button available.
			var tab = new GroupsMiniTab { ShowNoGroup = true };
			var seen = new List<BuilderEventArgs>();
			tab.ResultsChanged += (s, e) => seen.Add(e);
			Check(tab, "Numbered", "OneOrMore");
			Assert.Equal("()+", tab.Results);
			// A cursor of 2 counted back from the end of "()+" falls inside the parentheses.
			Assert.Equal(2, tab.CursorIndex);
			// "No group" keeps the contents and only the repetition follows them.
			Check(tab, "NoGroup");
			Assert.Equal("+", tab.Results);
			// For "+" a cursor of 1 puts the caret before the repetition, so the contents go in
			// front of it.
			Assert.Equal(1, tab.CursorIndex);
			// Each change reported the cursor of its own results.
			Assert.Equal(1, seen.Last().CursorIndex);
			Assert.Equal(2, seen.Single(e => e.Text == "()+").CursorIndex);
		}

		[Fact]
		public void UndoRedo_MovesThroughSavedStates_WithoutDuplicates()
		{
			var undo = new UndoRedo();
			// Redo with nothing saved gives an empty string.
			Assert.Equal("", undo.Redo());
			Assert.False(undo.UndoPossible);
			undo.Save("a");
			undo.Save("ab");
			// The repeated "ab" is not stored again, so one Undo reaches "a" and no further undo
			// remains.
			undo.Save("ab");
			Assert.True(undo.UndoPossible);
			Assert.False(undo.RedoPossible);
			// The box saves the text Undo gave it: that changes nothing and keeps the redo.
			Assert.Equal("a", undo.Undo("ab"));
			undo.Save("a");
			Assert.False(undo.UndoPossible);
			Assert.True(undo.RedoPossible);
			// With nothing earlier to go back to, Undo returns the text it was given.
			Assert.Equal("a", undo.Undo("a"));
			Assert.Equal("ab", undo.Redo());
			undo.Save("ab");
			// At the newest state Redo keeps returning that state.
			Assert.Equal("ab", undo.Redo());
			// Undo first keeps a text that was never saved, so it can be redone.
			Assert.Equal("ab", undo.Undo("abc"));
			Assert.Equal("abc", undo.Redo());
			// A new text drops what could be redone.
			Assert.Equal("ab", undo.Undo("abc"));
			// Saving "abd" after an undo drops "abc" from the redo side, so undoing walks back
			// through "ab" and "a".
			undo.Save("abd");
			Assert.False(undo.RedoPossible);
			Assert.Equal("ab", undo.Undo("abd"));
			Assert.Equal("a", undo.Undo("ab"));
		}
	}
}
