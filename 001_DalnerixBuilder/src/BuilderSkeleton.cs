// TEMPORARY SKELETON: each class here is replaced by its own file; delete when they land.
using System.Windows.Forms;
using RegDecoder;
namespace Dalnerix.Builder
{
	public class BackreferenceControl : BuilderBase { public void Clear() { ClearResults(); } public override void Reset() { } public override void Set(Element element) { } }
	public class CharactersControl : BuilderBase { public override void Reset() { } public override void Set(Element element) { } }
	public class SpecialControl : BuilderBase { public override void Reset() { } public override void Set(Element element) { } }
	public class SubstitutionsControl : BuilderBase { public override void Reset() { } public override void Set(Element element) { } }
	public class ShowDetailControl : UserControl { public void SetNodeInfo(TreeNode node) { } }
	public class GroupsMiniTab : BuilderBase { public bool ShowNoGroup; public bool ShowMiniTabToolTips; public override void Reset() { } public override void Set(Element element) { } }
	public class PositionMiniTab : BuilderBase { public bool ShowMiniTabToolTips; public override void Reset() { } public override void Set(Element element) { } }
	public class SubstitutionsMiniTab : BuilderBase { public bool ShowMiniTabToolTips; public override void Reset() { } public override void Set(Element element) { } }
	public class GroupsPage : BuilderTabPageBase { public bool ShowToolTips { get; set; } }
	public class PositionPage : BuilderTabPageBase { public bool ShowToolTips { get; set; } }
	public class SpecialPage : BuilderTabPageBase { public bool ShowToolTips { get; set; } }
}
namespace Dalnerix.Undo
{
	public class UndoRedo
	{
		public void Save(string text) { }
		public string Undo(string current) { return current; }
		public string Redo() { return ""; }
		public bool UndoPossible { get { return false; } }
		public bool RedoPossible { get { return false; } }
	}
}
