using System;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace Dalnerix.Expresso
{
	class Export
	{
		static Regex IsDigits= new Regex(     // Matches a string that is nothing but digits
			@"^\d+$",
			RegexOptions.IgnoreCase
			| RegexOptions.Compiled
			| RegexOptions.Singleline
			| RegexOptions.IgnorePatternWhitespace
			| RegexOptions.CultureInvariant);

		public static string ResultsToXML(Match[] matches, string[] names)
		{
			if (matches.Length == 0) return "";
			Match m;
			StringBuilder sb=new StringBuilder();
			string  indent="    ";
			string  indent2=indent+indent;
			sb.AppendLine("<document>");
			for(int i=0; i<matches.Length; i++)
			{
				sb.AppendLine(indent+"<row>");
				m=matches[i];
				sb.AppendLine(indent2+"<ID>"+i.ToString()+"</ID>");
				sb.AppendLine(indent2+"<Match>"+SecurityElement.Escape(m.Value)+"</Match>");
				if (m.Groups.Count > 1)
				{
					for (int j = 1; j < m.Groups.Count; j++)
					{
						string elementName=names[j];
						if (IsDigits.IsMatch(elementName)) elementName="Group"+elementName; // need to start xml elements with a name
						sb.AppendLine(indent2 + "<" + elementName + ">" + SecurityElement.Escape(m.Groups[names[j]].Value) + "</"+elementName+">");
					}
				}
				sb.AppendLine(indent+"</row>");
			}
			sb.AppendLine("</document>");
			return sb.ToString ();
		}

		public static string ResultsToCSV(Match[] matches, string[] names, string delimiter)
		{
			if(matches.Length==0) return "";
			Match m;
			StringBuilder sb=new StringBuilder();
			sb.Append("Match Number"+delimiter+"Match Text");
			for(int i=1; i<names.Length; i++)
			{
				string columnName=names[i];
				if (IsDigits.IsMatch(columnName)) columnName="Group "+columnName;
				sb.Append(delimiter+columnName);
			}
			sb.AppendLine();
			for(int i=0; i<matches.Length; i++)
			{
				m=matches[i];
				sb.Append(i.ToString());
				sb.Append(delimiter+QuoteTheString(m.Value));
				if (m.Groups.Count > 1)
				{
					for (int j = 1; j < m.Groups.Count; j++)
					{	
						sb.Append(delimiter+QuoteTheString(m.Groups[names[j]].Value));
					}
				}
				sb.AppendLine();
			}
			return sb.ToString ();
		}

		static string QuoteTheString(string value)
		{
			return "\""+value.Replace("\"","\"\"")+"\""; // escape quotes by doubling them
		}

		public static string MatchOnlyResults(Match[] matches)
		{	
			if(matches.Length==0) return "";
			Match m;
			StringBuilder sb=new StringBuilder();
			for(int i=0; i<matches.Length; i++)
			{
				m=matches[i];
				sb.AppendLine(m.Value);
			}
			return sb.ToString ();
		}
	}
}
