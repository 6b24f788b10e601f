// TEMPORARY SKELETON: replaced by SettingsForm.cs, Language.cs and RegCheck.cs; delete when they land.
using System.Windows.Forms;
namespace Dalnerix.Expresso
{
	public enum Language { CSharp, VB, Cpp, CppCLR }
	public class SettingsForm : Form
	{
		public Language language; public string RegexName = "MyRegex", AccessLevel = "public", Description = "", TargetFileName = "";
		public bool Static = true, Verbose = true, AddExtraCode = true; public MainForm Main;
	}
}
namespace Dalnerix.RegistrationForm
{
	public class RegCheck : Form { public LinkLabel Instruction = new LinkLabel(); public string TheApp; public RegCheck(Registration registration) { } }
}
