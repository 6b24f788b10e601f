namespace Dalnerix.Expresso
{
	/// <summary>
	/// The languages Code.MakeCode writes: C#, Visual Basic, Managed C++ and C++/CLI.
	/// </summary>
	public enum Language
	{
		CSharp,
		VB,
		Cpp,
		CppCLR
	}
}
