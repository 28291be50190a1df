using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oblania.Data.Services.Helpers
{
	public static class StringHelpers
	{
		/// <summary>
		/// Steps run in this order: trim, cut to 49 characters, turn backslashes into dots, strip
		/// characters. The result is never longer than 49 and never empty. A null argument throws
		/// on Trim.
		/// </summary>
		public static string EnforceNamingConventionRules( string desiredName )
		{
			// trim leading and trailing whitespace
			desiredName = desiredName.Trim();

			// fewer than 50 characters
			if ( desiredName.Length >= 50 )
			{
				// A name of 50 or more characters keeps its first 49, so a 60-character name
				// becomes 49.
				desiredName = desiredName.Substring( 0, 49 );
			}

			// Convert ay attempts to write a path into dots
			desiredName = desiredName.Replace("\\", ".");


			desiredName = Regex.Replace( desiredName, @"[^\u0000-\u007F, ^\u00A1-\u00FC, ^\u4E00-\u9FFF]", string.Empty );

			// If sanitization removed all characters, name by default
			if ( desiredName == "" )
			{
				desiredName = "blank";
			}

			return desiredName;
		}

		
		/// <summary>
		/// Returns the bare name if free, otherwise the lowest free counter from 2 up. With "Scene"
		/// and "Scene (2)" used, this gives "Scene (3)". With only "Scene" and "Scene (3)" used, it
		/// gives "Scene (2)".
		/// </summary>
		public static string CreateAllowedNameFromTemplate( string templateName, IEnumerable<string> usedNames, bool useParentheses = true )
		{
			templateName = EnforceNamingConventionRules(templateName);

			// Return bare name if it is available for use
			if ( !usedNames.Contains(templateName) )
			{
				return templateName;
			}

			// If unavailable
			// First attempt is 0 (original (#)), so use 2 for first iteration
			// E.g. 'name', 'name 2', 'name 3'...

			int counterIteration = 2;

			string baseName = templateName;
			Regex regex;

			if ( useParentheses )
			{
				regex = new Regex(@"(?<BaseName>.+)\s\((?<CounterNum>\d+)\)$");
			}
			else
			{
				regex = new Regex(@"(?<BaseName>.+)\s(?<CounterNum>\d+)$");
			}

			// If bare named has number at end, i.e. templateName == "qwe 123"
			Match match = regex.Match(templateName);
			
			// A template that already carries a counter, such as "Scene (4)", is numbered from its
			// base "Scene".
			if (match.Success)
			{
				baseName = match.Groups["BaseName"].Value;
			}


			var matchList = usedNames.Where(x => x != null && x.StartsWith(baseName));

			HashSet<int> usedIterators = new HashSet<int>();

			foreach ( string name in usedNames.Where( x => x != null && x.StartsWith( baseName ) ) )
			{
				Match nameMatch = regex.Match( name );

				// If the match is a duplicate instance of the template
				if ( nameMatch.Success && nameMatch.Groups["BaseName"].Value == baseName )
				{
					// A digit run too large for an int throws OverflowException here.
					int usedIterator = Convert.ToInt32( nameMatch.Groups["CounterNum"].Value );

					usedIterators.Add( usedIterator );
				}
			}

			// Count up iterator until name is not in use

			while ( usedIterators.Contains(counterIteration) )
			{
				counterIteration++;
			}

			if ( useParentheses )
			{
				return baseName + " (" + counterIteration + ")";
			}
			else
			{
				return baseName + " " + counterIteration;
			}
		}
	}
}
