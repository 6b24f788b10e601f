using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;


namespace Dalnerix.Expresso
{
	public class Code
	{
		public static string MakeCode(SettingsForm settingsForm, RegexOptions options)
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
			
			Language lang=settingsForm.language;
			Name=settingsForm.RegexName;			
			string text=MakeStringLiteral(settingsForm.Main.Expression,lang,Comments.DontUse);

			string memberOperator;
			AccessModifier= settingsForm.AccessLevel+" ";
			switch(lang)
			{
				case Language.Cpp:
				case Language.CppCLR:
					AccessModifier="";
					break;
				default:
					if(settingsForm.AccessLevel=="(None)")
						AccessModifier="";
					break;
			}

			if(lang==Language.CSharp)
			{
				if (settingsForm.Static)
					AccessModifier += "static ";
			}

			Name=settingsForm.RegexName;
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
					memberOperator=".";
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
					memberOperator=".";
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
					memberOperator="::";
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
					memberOperator="::";
					break;
				default:
					return "";
			}

			string NonDefaultOptions="";

			if( (options & RegexOptions.IgnoreCase) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"IgnoreCase"+indent;
			}
			if( (options & RegexOptions.Multiline) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"Multiline"+indent;
			}
			if( (options & RegexOptions.Singleline) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"Singleline"+indent;
			}
			if( (options & RegexOptions.ExplicitCapture) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"ExplicitCapture"+indent;
			}
			if( (options & RegexOptions.ECMAScript) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"ECMAScript"+indent;
			}
			if( (options & RegexOptions.RightToLeft) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"RightToLeft"+indent;
			}
			if( (options & RegexOptions.CultureInvariant) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"CultureInvariant"+indent;
			}
			if( (options & RegexOptions.IgnorePatternWhitespace) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"IgnorePatternWhitespace"+indent;
			}
			if( (options & RegexOptions.Compiled) != 0 )
			{
				NonDefaultOptions+= OrString + "RegexOptions"+memberOperator+"Compiled"+indent;
			}
			if( (options) == 0 )
			{
				NonDefaultOptions+= "RegexOptions"+memberOperator+"None"+indent;
			}
			else
			{
				NonDefaultOptions=NonDefaultOptions.Substring(OrString.Length);

			}

			description=MakeComments(settingsForm.Description,programCommentStart);
			if (settingsForm.Verbose)
			{
				description+=MakeComments("A description of the regular expression:\r\n\r\n"+settingsForm.Main.MakeAnalyze(),programCommentStart);
			}
			if(description!="")description+=programCommentStart+"\r\n";
			comments=programCommentStart+"  Regular expression built for " + language
				+ " on: " + DateTime.Now.ToString( "ddd, MMM d, yyyy, hh:mm:ss tt" )
				+ "\r\n"+programCommentStart+"  Using Expresso Version: "+ MyVersion()+", http://www.dalnerix.com\r\n"
				+ description;

			string closingParen="";
			if(settingsForm.AddExtraCode||settingsForm.Main.ReplacementString!="")
			{
				string replaceDeclaration;
				string replaceName=Name+"Replace";
				switch(lang)
				{
					case Language.CSharp :
						programCommentStart="//";
						replaceDeclaration="string "+ replaceName + " = \r\n      ";
						Postfix = ";";
						memberOperator=".";
						break;
					case Language.Cpp  :
						replaceDeclaration="String* " + replaceName + " = \r\n      ";
						closingParen=")";
						Postfix = ";";
						memberOperator="->";
						break;
					case Language.CppCLR :
						replaceDeclaration="String^ " + replaceName + " = \r\n      ";
						closingParen=")";
						Postfix = ";";
						memberOperator="->";
						break;
					default:
						replaceDeclaration="Dim " + replaceName + " As String = _\r\n      ";
						Postfix = "";
						memberOperator=".";
						break;
				}
				string replaceStatement;
				string extraCode;
				if(settingsForm.Main.ReplacementString=="")
					replaceStatement="";
				else
				{
					string replaceLiteral=MakeStringLiteral(settingsForm.Main.ReplacementString,lang,Comments.DontUse);
					replaceStatement=programCommentStart + " This is the replacement string\r\n" + AccessModifier + replaceDeclaration + replaceLiteral + Postfix + "\r\n\r\n";
				}

				if(!settingsForm.AddExtraCode)
					extraCode="";
				else
					extraCode=		MakeExtraCode(Name,lang);
				return  Heading + comments + Prefix  + text+ EOL + NonDefaultOptions+ closingParen + ")" +Postfix  + "\r\n\r\n\r\n" + replaceStatement + extraCode ;
			}
			else
				return Heading + comments + Prefix + text + EOL  + NonDefaultOptions+ closingParen + ")"+Postfix + "\r\n" ;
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
			
			string EOL,Prefix,EOLReplace,lineStart;
			switch(language)
			{
				case Language.VB:
					EOL="+ _\r\n";
					lineStart="'  ";
					EOLReplace=@"""+vbCRLF+""";
					break;
				case Language.Cpp:
				case Language.CppCLR:
					EOL="\r\n";
					lineStart="//  ";
					EOLReplace=@"\r\n";
					break;
				default:
					EOL="+\r\n";
					lineStart="//  ";
					EOLReplace=@"\r\n";
					break;
			}

			if(comments==Comments.DontUse)
				lineStart="  ";
			Prefix="\""+EOL+lineStart+"    \"";

			StringBuilder sb;
			int segment=0;
			int lastIndex=Body.Length-1;
			int count=60;
			StringBuilder ReturnValue=new StringBuilder(@"""");
			while(segment+count<=lastIndex)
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
