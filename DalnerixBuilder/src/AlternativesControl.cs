/*
 * A WinForms builder panel that edits an ordered list of regular-expression alternatives and turns
 * them into one alternation string. AltList and EncloseGroupChk are the only state it keeps;
 * Results is always rebuilt from them. Every editing path changes the list or checkbox first and
 * then calls FormatResult. These paths are the buttons, the checkbox, DeleteItem, Reset and Set.
 * Set loads the literals of a decoded Alternatives element, and Reset restores a two-item default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Dalnerix.Builder
{
    public class AlternativesControl : Dalnerix.Builder.BuilderBase
    {
        private GroupBox AlternativesGrp;
        private System.Windows.Forms.Button AddBtn;
        private System.Windows.Forms.Button DeleteBtn;
        /// <summary>
        /// Holds the alternatives in output order; FormatResult reads it from top to bottom.
        /// </summary>
        private System.Windows.Forms.ListBox AltList;
        private System.Windows.Forms.Button DownBtn;
        private System.Windows.Forms.Button UpBtn;
        private System.Windows.Forms.TextBox AddBox;
        /// <summary>
        /// Chooses whether FormatResult wraps the output in a non-capturing group; IsNewGroup reads
        /// and writes it.
        /// </summary>
        private System.Windows.Forms.CheckBox EncloseGroupChk;
        #region Designer Code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Lays out the group box and wires the add, delete, move and checkbox events to handlers
        /// that reformat; AltList has no selection handler, so selecting an item changes nothing by
        /// itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.AlternativesGrp = new System.Windows.Forms.GroupBox();
            this.EncloseGroupChk = new System.Windows.Forms.CheckBox();
            this.AddBox = new System.Windows.Forms.TextBox();
            this.DownBtn = new System.Windows.Forms.Button();
            this.UpBtn = new System.Windows.Forms.Button();
            this.DeleteBtn = new System.Windows.Forms.Button();
            this.AddBtn = new System.Windows.Forms.Button();
            this.AltList = new System.Windows.Forms.ListBox();
            this.AlternativesGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // AlternativesGrp
            // 
            this.AlternativesGrp.Controls.Add(this.EncloseGroupChk);
            this.AlternativesGrp.Controls.Add(this.AddBox);
            this.AlternativesGrp.Controls.Add(this.DownBtn);
            this.AlternativesGrp.Controls.Add(this.UpBtn);
            this.AlternativesGrp.Controls.Add(this.DeleteBtn);
            this.AlternativesGrp.Controls.Add(this.AddBtn);
            this.AlternativesGrp.Controls.Add(this.AltList);
            this.AlternativesGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlternativesGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AlternativesGrp.Location = new System.Drawing.Point(0, 0);
            this.AlternativesGrp.Name = "AlternativesGrp";
            this.AlternativesGrp.Size = new System.Drawing.Size(330, 257);
            this.AlternativesGrp.TabIndex = 5;
            this.AlternativesGrp.TabStop = false;
            this.AlternativesGrp.Text = "编辑可替代项";
            // 
            // EncloseGroupChk
            // 
            this.EncloseGroupChk.Location = new System.Drawing.Point(7, 26);
            this.EncloseGroupChk.Name = "EncloseGroupChk";
            this.EncloseGroupChk.Size = new System.Drawing.Size(317, 21);
            this.EncloseGroupChk.TabIndex = 8;
            this.EncloseGroupChk.Text = "&将可替代项封闭在一个非捕获组内";
            this.EncloseGroupChk.UseVisualStyleBackColor = true;
            this.EncloseGroupChk.CheckedChanged += new System.EventHandler(this.EncloseGroupChk_CheckedChanged);
            // 
            // AddBox
            // 
            this.AddBox.Location = new System.Drawing.Point(75, 53);
            this.AddBox.Name = "AddBox";
            this.AddBox.Size = new System.Drawing.Size(226, 22);
            this.AddBox.TabIndex = 7;
            this.toolTip.SetToolTip(this.AddBox, "Enter an alternative here and click \"Add\" to add it to the list");
            this.AddBox.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            // 
            // DownBtn
            // 
            this.DownBtn.Location = new System.Drawing.Point(226, 137);
            this.DownBtn.Name = "DownBtn";
            this.DownBtn.Size = new System.Drawing.Size(75, 23);
            this.DownBtn.TabIndex = 4;
            this.DownBtn.Text = "向下(&O)";
            this.DownBtn.UseVisualStyleBackColor = true;
            this.DownBtn.Click += new System.EventHandler(this.DownBtn_Click);
            // 
            // UpBtn
            // 
            this.UpBtn.Location = new System.Drawing.Point(226, 108);
            this.UpBtn.Name = "UpBtn";
            this.UpBtn.Size = new System.Drawing.Size(75, 23);
            this.UpBtn.TabIndex = 3;
            this.UpBtn.Text = "向上(&U)";
            this.UpBtn.UseVisualStyleBackColor = true;
            this.UpBtn.Click += new System.EventHandler(this.UpBtn_Click);
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.Location = new System.Drawing.Point(226, 79);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new System.Drawing.Size(75, 23);
            this.DeleteBtn.TabIndex = 2;
            this.DeleteBtn.Text = "删除(&D)";
            this.DeleteBtn.UseVisualStyleBackColor = true;
            this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // AddBtn
            // 
            this.AddBtn.Location = new System.Drawing.Point(13, 50);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(56, 23);
            this.AddBtn.TabIndex = 1;
            this.AddBtn.Text = "添加(&A)";
            this.AddBtn.UseVisualStyleBackColor = true;
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // AltList
            // 
            this.AltList.FormattingEnabled = true;
            this.AltList.ItemHeight = 16;
            this.AltList.Location = new System.Drawing.Point(13, 79);
            this.AltList.Name = "AltList";
            this.AltList.Size = new System.Drawing.Size(207, 164);
            this.AltList.TabIndex = 0;
            // 
            // AlternativesControl
            // 
            this.Caption = "a List of Alternatives";
            this.Controls.Add(this.AlternativesGrp);
            this.Name = "AlternativesControl";
            this.Size = new System.Drawing.Size(330, 257);
            this.AlternativesGrp.ResumeLayout(false);
            this.AlternativesGrp.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public AlternativesControl()
        {
            // FormatResult is not called here, so Results is not built from the list until an
            // edit, Reset or Set.
            InitializeComponent();
        }
        #region EventWiring
        private void AddBtn_Click( object sender, System.EventArgs e )
        {
            // Add returns the new item's index, so the added text becomes the selection; empty
            // text adds an empty alternative.
            AltList.SelectedIndex = AltList.Items.Add( AddBox.Text );
            FormatResult();
        }

        private void Control_MouseEnter( object sender, EventArgs e )
        {
            // Forwards to the base overload; the cast throws if the sender is not a Control.
            Control_MouseEnter( (Control)sender );
        }

        private void DeleteBtn_Click( object sender, System.EventArgs e )
        {
            int index = AltList.SelectedIndex;
            // With nothing selected, returns without reformatting.
            if ( index == -1 )
                return;
            AltList.Items.RemoveAt(index);
            if ( AltList.Items.Count != 0 )
            {
                // Keeps the selection at the same position, or on the new last item when the last
                // was deleted: deleting index 2 of 3 selects index 1.
                if ( index > AltList.Items.Count-1 )
                    AltList.SelectedIndex = index-1;
                else
                    AltList.SelectedIndex = index;
            }
            FormatResult();
        }

        /// <summary>
        /// With exactly two entries, a non-empty item is blanked rather than removed, so the count
        /// stays at two; otherwise it is removed. Returns the old text, or "" for an out-of-range
        /// index.
        /// </summary>
        public string DeleteItem( int index )
        {
            if ( AltList.Items.Count <= index || index < 0 )
                return "";
            string item = AltList.Items[index].ToString();
            // With ["One","Two"] and the box checked, DeleteItem(0) leaves ["","Two"] and Results
            // "(?:|Two)"; an item already blank is removed, leaving one item.
            if ( AltList.Items.Count == 2 && item.Length > 0 )
                AltList.Items[index] = "";
            else
                AltList.Items.RemoveAt( index );
            FormatResult();
            return item;
        }

        private void DownBtn_Click( object sender, System.EventArgs e )
        {
            if ( AltList.SelectedIndex == -1 )
                return;
            int selIndex = AltList.SelectedIndex;
            // With three items, index 2 is the last one and cannot move down.
            if ( selIndex >= AltList.Items.Count-1 )
                return;	// can't move down.
            string selStr = (string)AltList.SelectedItem;
            // Remove then insert at the neighbouring index swaps the item with the next one.
            AltList.Items.RemoveAt( selIndex );
            AltList.Items.Insert( selIndex+1, selStr );
            // Reselects the moved item so repeated clicks keep moving it.
            AltList.SelectedIndex = selIndex+1;
            FormatResult();
        }

        private void EncloseGroupChk_CheckedChanged( object sender, System.EventArgs e )
        {
            FormatResult();
        }
        #endregion

        /// <summary>
        /// Setting it reformats through CheckedChanged only when the value actually changes.
        /// </summary>
        public bool IsNewGroup
        {
            get
            {
                return EncloseGroupChk.Checked;
            }
            set
            {
                EncloseGroupChk.Checked = value;
            }
        }
        /// <summary>
        /// Rebuilds Results by joining the items with '|' in list order, wrapped in "(?:" and ")"
        /// when the box is checked; "One","Two" checked gives "(?:One|Two)". Item text goes in
        /// unescaped, and an empty list still yields "(?:)".
        /// </summary>
        private void FormatResult()
        {
            StringBuilder sb = new StringBuilder();
            if ( EncloseGroupChk.Checked )
                sb.Append( "(?:" );
            // An empty list adds nothing, so a checked box still yields "(?:)".
            if ( AltList.Items.Count == 0 )
                sb.Append( "" );
            else if ( AltList.Items.Count == 1 )
                sb.Append( AltList.Items[0] );
            else
            {
                sb.Append( AltList.Items[0] );
                for ( int i = 1; i < AltList.Items.Count; i++ )
                    sb.Append( '|' + AltList.Items[i].ToString() );
            }
            if ( EncloseGroupChk.Checked )
                sb.Append( ")" );
            // Results is replaced wholesale on every call, never patched.
            Results = sb.ToString();
        }

        public override void Reset()
        {
            // If the box was unchecked, this fires CheckedChanged, which formats the old list once
            // before it is replaced.
            EncloseGroupChk.Checked = true;
            AltList.Items.Clear();
            AltList.Items.Add( "One" );
            AltList.Items.Add( "Two" );
            // Called explicitly because CheckedChanged only fires if the box was unchecked.
            FormatResult();
        }

        public override void Set( RegDecoder.Element element )
        {
            // Throws InvalidCastException unless the element is an Alternatives.
            RegDecoder.Alternatives alt = (RegDecoder.Alternatives)element;
            // Unchecking fires CheckedChanged, which formats the old list once before it is
            // cleared; the loaded alternation has no group wrapper.
            EncloseGroupChk.Checked = false;
            AltList.Items.Clear();
            RegDecoder.ExpressionList alts = alt.GetList();
            // Keeps the element's order, so the output alternation matches the decoded one.
            for ( int i = 0; i < alts.Count; i++ )
                AltList.Items.Add( alts[i].Literal );
            // The box is unchecked, so Results is the bare alternation, for example "A|B".
            FormatResult();
        }

        private void UpBtn_Click( object sender, System.EventArgs e )
        {
            if ( AltList.SelectedIndex == -1 )
                return;
            int selIndex = AltList.SelectedIndex;
            // Index 0 is the first item and cannot move up.
            if ( selIndex <= 0 )
                return;	// can't move up.
            string selStr = (string)AltList.SelectedItem;
            AltList.Items.RemoveAt( selIndex );
            // Same remove-and-insert swap as DownBtn, one position up.
            AltList.Items.Insert( selIndex-1, selStr );
            AltList.SelectedIndex = selIndex-1;
            FormatResult();
        }
    }
}
