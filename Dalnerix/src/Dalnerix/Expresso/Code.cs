using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;


namespace Dalnerix.Expresso
{
	public class Code
	{
		public static string MakeCode(SettingsForm project, RegexOptions options)
		{
			string Heading;
			string Prefix;
			string Postfix;
			string programCommentStart;
			string comments;
			string indent;
			string EOL;
			string OrString;
			string description;
			string language;
			string AccessModifier;
			string Name;
			
			Language lang=project.language;
			Name=project.RegexName;			
			string text=MakeStringLiteral(project.Main.Expression,lang,Comments.DontUse);

			string a;
			AccessModifier= project.AccessLevel+" ";
			switch(lang)
			{
				case Language.Cpp:
				case Language.CppCLR:
					AccessModifier="";
					break;
				default:
					if(project.AccessLevel=="(None)")
						AccessModifier="";
					break;
			}

			if(lang==Language.CSharp)
			{
				if (project.Static)
					AccessModifier += "static ";
			}

			Name=project.RegexName;
			if(Name=="")Name="regex";
			switch(lang)
			{
				case Language.CSharp:
					language="C#";
					programCommentStart="///";
					indent="\r\n    ";
					Heading="//  using System.Text.RegularExpressions;\r\n\r\n/// <summary>\r\n";
					Prefix="/// </summary>\r\n"+ AccessModifier+"Regex " + Name + " = new Regex(\r\n      ";
					OrString= "| ";
					Postfix=";";
					a=".";
					EOL=","+ indent;
					break;
				case Language.VB:
					language="Visual Basic";
					programCommentStart="'";
					indent=" _\r\n    ";
					Heading="'  Imports System.Text.RegularExpressions\r\n\r\n";
					Prefix="\r\n"+ AccessModifier+"Dim " + Name + " As Regex = New Regex( _\r\n      ";
					OrString="Or ";
					Postfix="";
					a=".";
					EOL=","+ indent;
					break;
				case Language.Cpp:
					language="Managed C++";
					programCommentStart="//";
					indent="\r\n    ";
					Heading="//  using namespace System::Text::RegularExpressions;\r\n\r\n// Using the older Managed C++ syntax. Be sure the /clr compiler option is not set.\r\n\r\n";
					Prefix="\r\n"+ AccessModifier+"Regex* " + Name + " = new Regex(\r\n      ";
					OrString="| ";
					Postfix=");";
					EOL=",\r\n    ("+"RegexOptions)"+indent+"(";
					a="::";
					break;
				case Language.CppCLR:
					language="C++/CLI";
					programCommentStart="//";
					indent="\r\n    ";
					Heading="//  using namespace System::Text::RegularExpressions;\r\n\r\n// Using the newer C++/CLI syntax. Be sure to set compiler option to /clr\r\n\r\n";
					Prefix="\r\n"+ AccessModifier+"Regex^ " + Name + " = gcnew Regex(\r\n      ";
					OrString="| ";
					Postfix=");";
					EOL=",\r\n    ("+"RegexOptions)"+indent+"(";
					a="::";
					break;
				default:
					return "";
			}

			string NonDefaultOptions="";

			if( (options & RegexOptions.IgnoreCase) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"IgnoreCase"+indent;
			}
			if( (options & RegexOptions.Multiline) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"Multiline"+indent;
			}
			if( (options & RegexOptions.Singleline) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"Singleline"+indent;
			}
			if( (options & RegexOptions.ExplicitCapture) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"ExplicitCapture"+indent;
			}
			if( (options & RegexOptions.ECMAScript) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"ECMAScript"+indent;
			}
			if( (options & RegexOptions.RightToLeft) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"RightToLeft"+indent;
			}
			if( (options & RegexOptions.CultureInvariant) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"CultureInvariant"+indent;
			}
			if( (options & RegexOptions.IgnorePatternWhitespace) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"IgnorePatternWhitespace"+indent;
			}
			if( (options & RegexOptions.Compiled) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+a+"Compiled"+indent;
			}
			if( (options) == 0 )
			{
				NonDefaultOptions+= "RegexOptions"+a+"None"+indent;
			}
			else
			{
				NonDefaultOptions=NonDefaultOptions.Substring(OrString.Length);

			}

			description=MakeComments(project.Description,programCommentStart);
			if (project.Verbose)
			{
				description+=MakeComments("A description of the regular expression:\r\n\r\n"+project.Main.MakeAnalyze(),programCommentStart);
			}
			if(description!="")description+=programCommentStart+"\r\n";
			comments=programCommentStart+"  Regular expression built for " + language
				+ " on: " + DateTime.Now.ToString( "ddd, MMM d, yyyy, hh:mm:ss tt" )
				+ "\r\n"+programCommentStart+"  Using Expresso Version: "+ MyVersion()+", http://www.dalnerix.com\r\n"
				+ description;

			string ExtraCode="";
			if(project.AddExtraCode||project.Main.ReplacementString!="")
			{
				string rs;
				string RS=Name+"Replace";
				switch(lang)
				{
					case Language.CSharp :
						programCommentStart="//";
						rs="string "+ RS + " = \r\n      ";
						Postfix = ";";
						a=".";
						break;
					case Language.Cpp  :
						rs="String* " + RS + " = \r\n      ";
						ExtraCode=")";
						Postfix = ";";
						a="->";
						break;
					case Language.CppCLR :
						rs="String^ " + RS + " = \r\n      ";
						ExtraCode=")";
						Postfix = ";";
						a="->";
						break;
					default:
						rs="Dim " + RS + " As String = _\r\n      ";
						Postfix = "";
						a=".";
						break;
				}
				string RString;
				string ThisCode;
				if(project.Main.ReplacementString=="")
					RString="";
				else
				{
					string RStringLiteral=MakeStringLiteral(project.Main.ReplacementString,lang,Comments.DontUse);
					RString=programCommentStart + " This is the replacement string\r\n" + AccessModifier + rs + RStringLiteral + Postfix + "\r\n\r\n";
				}

				if(!project.AddExtraCode)
					ThisCode="";
				else
					ThisCode=		MakeExtraCode(Name,lang);
				return  Heading + comments + Prefix  + text+ EOL + NonDefaultOptions+ ExtraCode + ")" +Postfix  + "\r\n\r\n\r\n" + RString + ThisCode ;
			}
			else
				return Heading + comments + Prefix + text + EOL  + NonDefaultOptions+ ExtraCode + ")"+Postfix + "\r\n" ;
		}
		enum Comments
		{
			Use,
			DontUse
		}
		private static string MakeStringLiteral(string Body,Language language,Comments comments)
		{

			if(language==Language.VB)
			{
				Body=Body.Replace("\"","\"\"");
			}
			else if(language==Language.Cpp||language==Language.CSharp||language==Language.CppCLR)
			{
				Body=Body.Replace(@"\",@"\\");
				Body=Body.Replace("\"",@"\""");
			}
			
			string EOL,Prefix,EOLReplace,LitterleEOL;
			switch(language)
			{
				case Language.VB:
					EOL="+ _\r\n";
					LitterleEOL="'  ";
					EOLReplace=@"""+vbCRLF+""";
					break;
				case Language.Cpp:
				case Language.CppCLR:
					EOL="\r\n";
					LitterleEOL="//  ";
					EOLReplace=@"\r\n";
					break;
				default:
					EOL="+\r\n";
					LitterleEOL="//  ";
					EOLReplace=@"\r\n";
					break;
			}

			if(comments==Comments.DontUse)
				LitterleEOL="  ";
			Prefix="\""+EOL+LitterleEOL+"    \"";

			StringBuilder sb;
			int segment=0;
			int len=Body.Length-1;
			int count=60;
			StringBuilder ReturnValue=new StringBuilder(@"""");
			while(segment+count<=len)
			{
				string lastchar=Body.Substring(segment+count-1,1); // Test for double quote or single backslash at end of piece and delay it if so
				if(lastchar==@""""|lastchar=="\r"|lastchar==@"\")
				{
					count++;
					continue;
				}
				sb=new StringBuilder(Body.Substring(segment,count));
				sb.Replace("\r\n",EOLReplace);
				ReturnValue.Append(sb);
				ReturnValue.Append(Prefix);
				segment+=count;
				count=60;
			}
			sb=new StringBuilder(Body.Substring(segment,Body.Length-segment));
			sb.Replace("\r\n",EOLReplace);
			ReturnValue.Append(sb);
			if(language==Language.VB)
			{
				ReturnValue.Replace("\"\"+vbCRLF+\"", "vbCRLF+\"");
				ReturnValue.Replace(@"vbCRLF+""""+ _" ,"vbCRLF+ _" );
			}
			ReturnValue.Append("\"");
			return ReturnValue.ToString();
		}

		private static string MakeComments(string text, string CommentStart)
		{
			if(text=="") return "";
			StringBuilder sb=new StringBuilder(text);
			sb.Replace("\r\n", "\r\n"+CommentStart+"  ");
			sb.Insert(0, CommentStart+"  \r\n"+CommentStart+"  ");
			sb.Append("\r\n");
			return sb.ToString();
		}

		private static string MakeExtraCode(string RegexName,Language language)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("\r\n");
			switch (language)
			{
				case Language.Cpp :
					sb.Append("//// Replace the matched text in the InputText using the replacement pattern\r\n");
					sb.Append("// String* result = " + RegexName + "->Replace(InputText," + RegexName + "Replace);\r\n\r\n");
					sb.Append("//// Split the InputText wherever the regex matches\r\n");
					sb.Append("// String* results[] = " + RegexName + "->Split(InputText);\r\n\r\n");
					sb.Append("//// Capture the first Match, if any, in the InputText\r\n");
					sb.Append("// Match* m = " + RegexName + "->Match(InputText);\r\n\r\n");
					sb.Append("//// Capture all Matches in the InputText\r\n");
					sb.Append("// MatchCollection* ms = " + RegexName + "->Matches(InputText);\r\n\r\n");
					sb.Append("//// Test to see if there is a match in the InputText\r\n");
					sb.Append("// bool IsMatch = " + RegexName + "->IsMatch(InputText);\r\n\r\n");
					sb.Append("//// Get the names of all the named and numbered capture groups\r\n");
					sb.Append("// String* GroupNames[] = " + RegexName + "->GetGroupNames();\r\n\r\n");
					sb.Append("//// Get the numbers of all the named and numbered capture groups\r\n");
					sb.Append("// int GroupNumbers __gc[] = " + RegexName + "->GetGroupNumbers();\r\n\r\n");
					break;
				case Language.CppCLR :
					sb.Append("//// Replace the matched text in the InputText using the replacement pattern\r\n");
					sb.Append("// String^ result = " + RegexName + "->Replace(InputText," + RegexName + "Replace);\r\n\r\n");
					sb.Append("//// Split the InputText wherever the regex matches\r\n");
					sb.Append("// array<String^>^ results = " + RegexName + "->Split(InputText);\r\n\r\n");
					sb.Append("//// Capture the first Match, if any, in the InputText\r\n");
					sb.Append("// Match^ m = " + RegexName + "->Match(InputText);\r\n\r\n");
					sb.Append("//// Capture all Matches in the InputText\r\n");
					sb.Append("// MatchCollection^ ms = " + RegexName + "->Matches(InputText);\r\n\r\n");
					sb.Append("//// Test to see if there is a match in the InputText\r\n");
					sb.Append("// bool IsMatch = " + RegexName + "->IsMatch(InputText);\r\n\r\n");
					sb.Append("//// Get the names of all the named and numbered capture groups\r\n");
					sb.Append("// array<String^>^ GroupNames = " + RegexName + "->GetGroupNames();\r\n\r\n");
					sb.Append("//// Get the numbers of all the named and numbered capture groups\r\n");
					sb.Append("// array<int>^ GroupNumbers = " + RegexName + "->GetGroupNumbers();\r\n\r\n");
					break;
				case Language.CSharp  :
					sb.Append("//// Replace the matched text in the InputText using the replacement pattern\r\n");
					sb.Append("// string result = " + RegexName + ".Replace(InputText," + RegexName + "Replace);\r\n\r\n");
					sb.Append("//// Split the InputText wherever the regex matches\r\n");
					sb.Append("// string[] results = " + RegexName + ".Split(InputText);\r\n\r\n");
					sb.Append("//// Capture the first Match, if any, in the InputText\r\n");
					sb.Append("// Match m = " + RegexName + ".Match(InputText);\r\n\r\n");
					sb.Append("//// Capture all Matches in the InputText\r\n");
					sb.Append("// MatchCollection ms = " + RegexName + ".Matches(InputText);\r\n\r\n");
					sb.Append("//// Test to see if there is a match in the InputText\r\n");
					sb.Append("// bool IsMatch = " + RegexName + ".IsMatch(InputText);\r\n\r\n");
					sb.Append("//// Get the names of all the named and numbered capture groups\r\n");
					sb.Append("// string[] GroupNames = " + RegexName + ".GetGroupNames();\r\n\r\n");
					sb.Append("//// Get the numbers of all the named and numbered capture groups\r\n");
					sb.Append("// int[] GroupNumbers = " + RegexName + ".GetGroupNumbers();\r\n\r\n");
					break;
				case Language.VB:
					sb.Append("'' Replace the matched text in the InputText using the replacement pattern\r\n");
					sb.Append("' Dim result As String = " + RegexName + ".Replace(InputText," + RegexName + "Replace)\r\n\r\n");
					sb.Append("'' Split the InputText wherever the regex matches\r\n");
					sb.Append("' Dim results As String() = " + RegexName + ".Split(InputText)\r\n\r\n");
					sb.Append("'' Capture the first Match, if any, in the InputText\r\n");
					sb.Append("' Dim m As Match= " + RegexName + ".Match(InputText)\r\n\r\n");
					sb.Append("'' Capture all Matches in the InputText\r\n");
					sb.Append("' Dim ms As MatchCollection = " + RegexName + ".Matches(InputText)\r\n\r\n");
					sb.Append("'' Test to see if there is a match in the InputText\r\n");
					sb.Append("' Dim IsMatch As Boolean = " + RegexName + ".IsMatch(InputText)\r\n\r\n");
					sb.Append("'' Get the names of all the named and numbered capture groups\r\n");
					sb.Append("' Dim GroupNames As String() = " + RegexName + ".GetGroupNames()\r\n\r\n");
					sb.Append("'' Get the numbers of all the named and numbered capture groups\r\n");
					sb.Append("' Dim GroupNumbers As Integer() = " + RegexName + ".GetGroupNumbers()\r\n\r\n");
					break;
			}
			sb.Append("\r\n");
			return sb.ToString();
		}

		static private string MyVersion()
		{
			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			return (fvi.FileMajorPart.ToString() + '.' + fvi.FileMinorPart.ToString() + '.' + fvi.FileBuildPart.ToString());  
		}
	}
}
