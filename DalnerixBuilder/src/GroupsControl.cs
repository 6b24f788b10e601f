namespace Dalnerix.Builder
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using RegDecoder;

	/// <summary>
	/// Group Creator
	/// </summary>
	public class GroupsControl : BuilderBase
	{
		/// <summary>
		/// Each button's Name must equal a case label in GroupChanged, which switches on the Name
		/// string. A renamed button falls to the default case, which sets Numbered and shows a
		/// message. Name1_TextChanged also reads Balancing.Checked to decide whether a typed name
		/// keeps a balancing group.
		/// </summary>
		private System.Windows.Forms.RadioButton Balancing;
		private System.Windows.Forms.RadioButton Comment;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton Greedy;
		/// <summary>
		/// All radio buttons are children of this one box, so they form a single radio group.
		/// Checking one unchecks the rest, and each of them raises CheckedChanged. GroupChanged
		/// acts only for the button that became checked.
		/// </summary>
		private System.Windows.Forms.GroupBox MatchBox;
		private System.Windows.Forms.RadioButton MatchPrefix;
		private System.Windows.Forms.RadioButton MatchSuffix;
		/// <summary>
		/// Used by both named and balancing groups. Typing here switches to Named unless Balancing
		/// is checked. The text goes into the pattern as typed, e.g. "Name" gives
		/// "(?&lt;Name&gt;)".
		/// </summary>
		private System.Windows.Forms.TextBox Name1;
		/// <summary>
		/// Used only by balancing groups. Any change here forces Balancing, e.g. "a" and "b" give
		/// "(?&lt;a-b&gt;)".
		/// </summary>
		private System.Windows.Forms.TextBox Name2;
		private System.Windows.Forms.RadioButton Named;
		/// <summary>
		/// FormatResult has no case for NoGroup, so choosing it sets Results to an empty string.
		/// Set and Reset hide it, and only ShowNoGroup brings it back.
		/// </summary>
		private System.Windows.Forms.RadioButton NoGroup;
		private System.Windows.Forms.RadioButton Noncapturing;
		private System.Windows.Forms.RadioButton NotMatchPrefix;
		private System.Windows.Forms.RadioButton NotMatchSuffix;
		/// <summary>
		/// Numbered has TabIndex 0 in MatchBox, so SetButtons starts and ends its tab-order walk on
		/// it.
		/// </summary>
		private System.Windows.Forms.RadioButton Numbered;

		/// <summary>
		/// Written only by GroupChanged and read by FormatResult. The constructor checks Named,
		/// which runs GroupChanged, so this holds Named before any result is built.
		/// </summary>
		private GroupType type;

		/// <summary>
		/// Initialize default component values
		/// </summary>
		public GroupsControl()
		{
			// initialize graphical components
			InitializeComponent();

			// initialize the cursor position
			CursorIndex = 1;

			//make the first button checked
			Named.Checked = true;
		}

		/// <summary>
		/// Mouse has entered this group of controls
		/// </summary>
		private void Control_MouseEnter(
			object	sender,
			EventArgs	e)
		{
			// highlight this control
			Control_MouseEnter((Control) sender);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(
			bool	disposing)
		{
			// should we clean up managed resources?
			if (disposing)
			{
				// are our objects created?
				if (components != null)
				{
					// let them go
					components.Dispose();
				}
			}

			// let base class finish clean up
			base.Dispose(disposing);
		}

		/// <summary>
		/// Format string then set the results
		/// </summary>
		private void FormatResult()
		{
			// determine text to format group as string
			string	text;

			// which group are we creating?
			switch (type)
			{
				// balancing group
				case GroupType.Balancing:
				{
					// format group as string
					text = "(?<" + Name1.Text + '-' + Name2.Text + ">)";

					// break to outside accessor
					break;
				}
				// named group
				case GroupType.Named:
				{
					// format group as string
					text = "(?<" + Name1.Text + ">)";

					// break to outside accessor
					break;
				}
				// numbered group
				case GroupType.Numbered:
				{
					// format group as string
					text = "()";

					// break to outside accessor
					break;
				}
				// non-capturing group
				case GroupType.NonCapturing:
				{
					// format group as string
					text = "(?:)";

					// break to outside accessor
					break;
				}
				// match suffix group
				case GroupType.MatchSuffix:
				{
					// format group as string
					text = "(?=)";

					// break to outside accessor
					break;
				}
				// match prefix group
				case GroupType.MatchPrefix:
				{
					// format group as string
					text = "(?<=)";

					// break to outside accessor
					break;
				}
				// don't match suffix group
				case GroupType.NotMatchSuffix:
				{
					// format group as string
					text = "(?!)";

					// break to outside accessor
					break;
				}
				// don't match prefix group
				case GroupType.NotMatchPrefix:
				{
					// format group as string
					text = "(?<!)";

					// break to outside accessor
					break;
				}
				// greedy group
				case GroupType.Greedy:
				{
					// format group as string
					text = "(?>)";

					// break to outside accessor
					break;
				}
				// comment group
				case GroupType.Comment:
				{
					// format group as string
					text = "(?#)";

					// break to outside accessor
					break;
				}
				// unknown
				default:
				{
					// keep string empty
					text = "";

					// break to outside accessor
					break;
				}
			}

			// set the results property
			Results = text;
		}

		/// <summary>
		/// Group type has been changed
		/// </summary>
		private void GroupChanged(
			object	sender,
			EventArgs	e)
		{
			// which button has changed?
			RadioButton	button = (RadioButton) sender;

			// is the button now checked?
			if (button.Checked)
			{
				// which button has been checked?
				switch (button.Name)
				{
					// numbered group button
					case "Numbered":
					{
						// set the type
						type = GroupType.Numbered;

						// break to outside accessor
						break;
					}
					// non-capturing group button
					case "Noncapturing":
					{
						// set the type
						type = GroupType.NonCapturing;

						// break to outside accessor
						break;
					}
					// named group button
					case "Named":
					{
						// set the type
						type = GroupType.Named;

						// break to outside accessor
						break;
					}
					// balancing group button
					case "Balancing":
					{
						// set the type
						type = GroupType.Balancing;

						// break to outside accessor
						break;
					}
					// match prefix button
					case "MatchPrefix":
					{
						// set the type
						type = GroupType.MatchPrefix;

						// break to outside accessor
						break;
					}
					// match suffix button
					case "MatchSuffix":
					{
						// set the type
						type = GroupType.MatchSuffix;

						// break to outside accessor
						break;
					}
					// not match suffix button
					case "NotMatchSuffix":
					{
						// set the type
						type = GroupType.NotMatchSuffix;

						// break to outside accessor
						break;
					}
					// not match prefix button
					case "NotMatchPrefix":
					{
						// set the type
						type = GroupType.NotMatchPrefix;

						// break to outside accessor
						break;
					}
					// greedy group button
					case "Greedy":
					{
						// set the type
						type = GroupType.Greedy;

						// break to outside accessor
						break;
					}
					// comment group button
					case "Comment":
					{
						// set the type
						type = GroupType.Comment;

						// break to outside accessor
						break;
					}
					// no group button
					case "NoGroup":
					{
						// set the type
						type = GroupType.NoGroup;

						// break to outside accessor
						break;
					}
					// unknown
					default:
					{
						// set to default
						type = GroupType.Numbered;

						// should not get here
						MessageBox.Show("Oops!");

						// break to outside accessor
						break;
					}
				}

				// calculate and format result string
				FormatResult();
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// create components
			this.MatchBox = new System.Windows.Forms.GroupBox();
			this.NoGroup = new System.Windows.Forms.RadioButton();
			this.Comment = new System.Windows.Forms.RadioButton();
			this.Greedy = new System.Windows.Forms.RadioButton();
			this.NotMatchPrefix = new System.Windows.Forms.RadioButton();
			this.NotMatchSuffix = new System.Windows.Forms.RadioButton();
			this.MatchPrefix = new System.Windows.Forms.RadioButton();
			this.Name2 = new System.Windows.Forms.TextBox();
			this.Balancing = new System.Windows.Forms.RadioButton();
			this.Name1 = new System.Windows.Forms.TextBox();
			this.MatchSuffix = new System.Windows.Forms.RadioButton();
			this.Named = new System.Windows.Forms.RadioButton();
			this.Noncapturing = new System.Windows.Forms.RadioButton();
			this.Numbered = new System.Windows.Forms.RadioButton();

			// suspend component layout enforcement
			this.MatchBox.SuspendLayout();
			this.SuspendLayout();

			// configure match box
			this.MatchBox.Controls.Add(this.NoGroup);
			this.MatchBox.Controls.Add(this.Comment);
			this.MatchBox.Controls.Add(this.Greedy);
			this.MatchBox.Controls.Add(this.NotMatchPrefix);
			this.MatchBox.Controls.Add(this.NotMatchSuffix);
			this.MatchBox.Controls.Add(this.MatchPrefix);
			this.MatchBox.Controls.Add(this.Name2);
			this.MatchBox.Controls.Add(this.Balancing);
			this.MatchBox.Controls.Add(this.Name1);
			this.MatchBox.Controls.Add(this.MatchSuffix);
			this.MatchBox.Controls.Add(this.Named);
			this.MatchBox.Controls.Add(this.Noncapturing);
			this.MatchBox.Controls.Add(this.Numbered);
			this.MatchBox.Dock =
				System.Windows.Forms.DockStyle.Fill;
			this.MatchBox.FlatStyle =
				System.Windows.Forms.FlatStyle.System;
			this.MatchBox.Location = new System.Drawing.Point(0, 0);
			this.MatchBox.Name = "MatchBox";
			this.MatchBox.Size = new System.Drawing.Size(289, 270);
			this.MatchBox.TabIndex = 4;
			this.MatchBox.TabStop = false;
			this.MatchBox.Text = "&定义匹配组(&D)";

			// configure NoGroup
			this.NoGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NoGroup.Location = new System.Drawing.Point(16, 240);
			this.NoGroup.Name = "NoGroup";
			this.NoGroup.Size = new System.Drawing.Size(267, 24);
			this.NoGroup.TabIndex = 12;
			this.NoGroup.Text = "移除组(&P)但是保存内容。";
			this.NoGroup.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.NoGroup.CheckedChanged += new System.EventHandler (this.GroupChanged);
			toolTip.SetToolTip (this.NoGroup, "从字表达式中移除组的语法");

			// configure Comment
			this.Comment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Comment.Location = new System.Drawing.Point(16, 218);
			this.Comment.Name = "Comment";
			this.Comment.Size = new System.Drawing.Size(225, 24);
			this.Comment.TabIndex = 9;
			this.Comment.Text = "注释(&M) (?#)";
			this.Comment.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Comment.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Comment, "注视是可以被插入和忽略的");

			// configure Greedy
			this.Greedy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Greedy.Location = new System.Drawing.Point(16, 196);
			this.Greedy.Name = "Greedy";
			this.Greedy.Size = new System.Drawing.Size(225, 24);
			this.Greedy.TabIndex = 8;
			this.Greedy.Text = "贪婪的子表达式(&G) (?>)";
			this.Greedy.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Greedy.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Greedy, "不可回溯的字表达式");

			// configure NotMatchPrefix
			this.NotMatchPrefix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotMatchPrefix.Location = new System.Drawing.Point(16, 174);
			this.NotMatchPrefix.Name = "NotMatchPrefix";
			this.NotMatchPrefix.Size = new System.Drawing.Size(225, 24);
			this.NotMatchPrefix.TabIndex = 7;
			this.NotMatchPrefix.Text = "不出现此前前缀的匹配 (?<!)";
			this.NotMatchPrefix.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.NotMatchPrefix.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.NotMatchPrefix, "不能出现此前缀的匹配");
	
			// configure NotMatchSuffix
			this.NotMatchSuffix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotMatchSuffix.Location = new System.Drawing.Point(16, 152);
			this.NotMatchSuffix.Name = "NotMatchSuffix";
			this.NotMatchSuffix.Size = new System.Drawing.Size(208, 24);
			this.NotMatchSuffix.TabIndex = 6;
			this.NotMatchSuffix.Text = "不能出现此后缀的匹配 (?!)";
			this.NotMatchSuffix.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.NotMatchSuffix.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.NotMatchSuffix, "不能出现此后缀的匹配");

			// configure MatchPrefix
			this.MatchPrefix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MatchPrefix.Location = new System.Drawing.Point(16, 130);
			this.MatchPrefix.Name = "MatchPrefix";
			this.MatchPrefix.Size = new System.Drawing.Size(208, 24);
			this.MatchPrefix.TabIndex = 5;
			this.MatchPrefix.Text = " 匹配前缀但是结果中无他 (?<=)";
			this.MatchPrefix.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.MatchPrefix.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.MatchPrefix, "前缀是必须要匹配的，但是最终的匹配结果中不含有这个前缀，例如表达式是(?<=un)Select匹配unSelect,但是最终的匹配结果是Select"); 
			
			// configure Name2
			this.Name2.Location = new System.Drawing.Point(207, 88);
			this.Name2.Name = "Name2";
			this.Name2.Size = new System.Drawing.Size(75, 22);
			this.Name2.TabIndex = 11;
			this.Name2.Text = "Name2";
			this.Name2.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Name2.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.Name2.TextChanged += new System.EventHandler (this.Name2_TextChanged);
			
			// configure Balancing
			this.Balancing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Balancing.Location = new System.Drawing.Point(16, 86);
			this.Balancing.Name = "Balancing";
			this.Balancing.Size = new System.Drawing.Size(180, 24);
			this.Balancing.TabIndex = 3;
			this.Balancing.Text = "平衡组(&L) (?<N1-N2>)"; 
			this.Balancing.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Balancing.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.Balancing.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Balancing, "This is complicated!");
	
			// configure Name1
			this.Name1.Location = new System.Drawing.Point(207, 65);
			this.Name1.Name = "Name1";
			this.Name1.Size = new System.Drawing.Size(75, 22);
			this.Name1.TabIndex = 10;
			this.Name1.Text = "Name";
			this.Name1.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.Name1.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Name1.TextChanged += new System.EventHandler (this.Name1_TextChanged);
			
			// configure MatchSuffix
			this.MatchSuffix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MatchSuffix.Location = new System.Drawing.Point(16, 108);
			this.MatchSuffix.Name = "MatchSuffix";
			this.MatchSuffix.Size = new System.Drawing.Size(200, 24);
			this.MatchSuffix.TabIndex = 4;
			this.MatchSuffix.Text = "匹配后缀但是结果中无他 (?=)"; 
			this.MatchSuffix.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.MatchSuffix.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.MatchSuffix.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.MatchSuffix, "后缀是必须要匹配的，但是最终的匹配结果中不含有这个后缀，例如表达式是Go(?<=ing)匹配going,但是最终的匹配结果是go"); 
		
			// configure Named
			this.Named.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Named.Location = new System.Drawing.Point(16, 64);
			this.Named.Name = "Named";
			this.Named.Size = new System.Drawing.Size(189, 24);
			this.Named.TabIndex = 2;
			this.Named.Text = "命名分组 (?<Name>)";
			this.Named.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Named.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.Named.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Named, "捕捉子串并分配指定的名称");
	
			// configure Noncapturing
			this.Noncapturing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Noncapturing.Location = new System.Drawing.Point(16, 42);
			this.Noncapturing.Name = "Noncapturing";
			this.Noncapturing.Size = new System.Drawing.Size(185, 24);
			this.Noncapturing.TabIndex = 1;
			this.Noncapturing.Text = "非捕捉性的分组(?:)";
			this.Noncapturing.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Noncapturing.MouseEnter += new System.EventHandler (this.Control_MouseEnter);
			this.Noncapturing.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Noncapturing, "匹配分组的字串但不捕捉字串");
		
			// configure Numbered
			this.Numbered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Numbered.Location = new System.Drawing.Point(16, 20);
			this.Numbered.Name = "Numbered";
			this.Numbered.Size = new System.Drawing.Size(180, 24);
			this.Numbered.TabIndex = 0;
			this.Numbered.Text = "标上数字的捕捉(&C) ()"; 
			this.Numbered.Enter += new System.EventHandler (this.Control_MouseEnter);
			this.Numbered.CheckedChanged += new System.EventHandler (this.GroupChanged);
			this.toolTip.SetToolTip (this.Numbered, "捕捉子串.最后程序会按序生成每组的匹配结果."); 
	
			// set caption
			this.Caption = "a Group";

			// set up control
			this.Controls.Add(this.MatchBox);
			this.Name = "GroupsControl";
			this.Size = new System.Drawing.Size(289,	270);

			// resume layout
			this.MatchBox.ResumeLayout(false);
			this.MatchBox.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Default name changed
		/// </summary>
		private void Name1_TextChanged(
			object	sender,
			EventArgs	e)
		{
			// if not balancing group
			if (!Balancing.Checked)
			{
				// change group
				Named.Checked = true;
			}

			// calculate and format result
			FormatResult();
		}

		/// <summary>
		/// Second default name changed
		/// </summary>
		private void Name2_TextChanged(
			object	sender,
			EventArgs	e)
		{
			// change group
			Balancing.Checked = true;

			// calculate and format result
			FormatResult();
		}

		/// <summary>
		/// Reset this control
		/// </summary>
		public override void Reset()
		{
			// create default group
			Expression	expression = new Expression("(?:)", 0, false, false);

			// set the codes
			Set(expression[0]);

			// don't show this button by default
			ShowNoGroup = false;
		}

		/// <summary>
		/// Set this control
		/// </summary>
		public override void Set(
			Element	element)
		{
			// don't show this button by default
			ShowNoGroup = false;

			// is the element a group?
			if (element is Group)
			{
				// cast element to group
				Group	group = (Group) element;

				// is this a balancing group?
				if (group.Type == GroupType.Balancing)
				{
					// set the type
					Balancing.Checked = true;
					// Balancing must be checked before the names are set. Setting Name1.Text runs
					// Name1_TextChanged, and if Balancing were not checked that handler would
					// switch the type to Named. Each name change also runs FormatResult.
					Name1.Text = group.Name;
					// This runs Name2_TextChanged only if the text differs. That handler checks
					// Balancing again, which is already checked, and formats the result.
					Name2.Text = group.Name2;
				}
				// is this a named group?
				else if (group.Type == GroupType.Named || group.Type == GroupType.SingleQuoted)
				{
					// set the type
					Named.Checked = true;
					// Named is already checked here, so the re-check in Name1_TextChanged changes
					// nothing. Numbered, non-capturing and the other unnamed types leave both name
					// boxes as they were.
					Name1.Text = group.Name;
				}
				// is this a numbered group?
				else if (group.Type == GroupType.Numbered)
				{
					// set the type
					Numbered.Checked = true;
				}
				// is this a non-capturing group?
				else if (group.Type == GroupType.Expression ||
					group.Type == GroupType.NonCapturing)
				{
					// set the type
					Noncapturing.Checked = true;
				}
				// is this a match suffix group?
				else if (group.Type == GroupType.MatchSuffix)
				{
					// set the type
					MatchSuffix.Checked = true;
				}
				// is this a match prefix group?
				else if (group.Type == GroupType.MatchPrefix)
				{
					// set the type
					MatchPrefix.Checked = true;
				}
				// is this a not match suffix group?
				else if (group.Type == GroupType.NotMatchSuffix)
				{
					// set the type
					NotMatchSuffix.Checked = true;
				}
				// is this a not match prefix group?
				else if (group.Type == GroupType.NotMatchPrefix)
				{
					// set the type
					NotMatchPrefix.Checked = true;
				}
				// is this a greedy group?
				else if (group.Type == GroupType.Greedy)
				{
					// set the type
					Greedy.Checked = true;
				}
				// is this a comment group?
				else if (group.Type == GroupType.Comment)
				{
					// set the type
					Comment.Checked = true;
				}
				else if (group.Type == GroupType.NoGroup)
				{
					// set the type
					NoGroup.Checked = true;
				}
			}
			else
			{
				// report the wrong element kind
				Utility.ExpressoError("The Element is not a Group!");
				// Returning here skips FormatResult, so Results keeps the previous group's text.
				// NoGroup has already been hidden above.
				return;
			}

			// calculate and format result string
			FormatResult();
		}

		/// <summary>
		/// Set or clear all buttons
		/// </summary>
		private void SetButtons(
			bool Value)
		{
			// start with first button
			Control		control = Numbered;

			// loop to iterate through each button
			do
			{
				// is this button a radio type?
				if (control is RadioButton)
				{
					// set the button state
					((RadioButton) control).Checked = Value;
				}

				// iterate to next button 
				control = MatchBox.GetNextControl(control, true);
			}
			// continue if not first button again
			while (control != Numbered);
		}

		/// <summary>
		/// Is tha no group button visible?
		/// </summary>
		public bool ShowNoGroup
		{
			// retieve property value
			get { return NoGroup.Visible; }

			// set property value
			set { NoGroup.Visible = value; }
		}
	}
}
