using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Name utils.
/// </summary>
public static class NameUtils
{
    /// <summary>
    /// Validates the name comply version.
    /// </summary>
    /// <returns>The name comply version.</returns>
    /// <param name="value">Value.</param>
    public static string SanitizeName(string value)
    {
        // Throws on null input.
        value = value.Trim();

        if (value.Length >= 50)
        {
            // Caps the name at 49 characters; a 60-character name is cut to its first 49.
            value = value.Substring(0, 49);
        }

        value = value.Replace("\t", " ");
        // Stripping runs after truncation, so the result can be shorter than 49 and can end with a
        // space.
        value = Regex.Replace(value, @"[\\~#%&*{}/:<>?|\""-.!@#$%^&()[;,\]£+=_]", String.Empty);

        if (value == "")
        {
            // A name that is empty after stripping becomes "untitled".
            value = "untitled";
        }

        return value;
    }

    /// <summary>
    /// Deconflict versions the name.
    /// </summary>
    /// <returns>The name.</returns>
    /// <param name="value">Value.</param>
    public static string MakeUniqueName(string value, IEnumerable<string> collection, bool isRegexName = true)
    {
        // The name is sanitized before the lookup, so the comparison is against the cleaned form.
        value = SanitizeName(value);

        // if the collection does not contain the name, return the value immediately.
        if (!collection.Contains(value))
        {
            return value;
        }

        var _value = value;
        // The two patterns match "Name (v3)" and "Name v3"; the base name must be letters only, so
        // names with digits or spaces never get their version parsed.
        var _regexName = (isRegexName == true) ? new Regex(@"^(?<name>[a-zA-Z]+)\s\(v(?<version>[0-9]+)\)$") : new Regex(@"^(?<name>[a-zA-Z]+)\sv(?<version>[0-9]+)$");
        var _match = _regexName.Match(value);

        // if there is a regex match on the name.
        if (_match.Success)
        {
            // An existing suffix is dropped so "Report (v2)" is versioned from "Report", not
            // nested.
            _value = _match.Groups["name"].Value;
        }

        // start from v2 - lowest conflict name is v2.
        int _number = 2;
        var _dictionary = new HashSet<int>();

        // get the collection of versions to sort through.
        var _collection = collection.Where(collection1 => collection1?.StartsWith(_value) == true);

        // iterate over all of the names, add the resulting version number to the dictionary.
        foreach (var name in _collection)
        {
            var _temp = _regexName.Match(name);

            // this version's name matches the new value.
            if (_temp.Success && _temp.Groups["name"].Value == _value)
            {
                // convert to integer, and add.
                var _int = Convert.ToInt32(_temp.Groups["version"].Value);
                // Convert.ToInt32 throws on a version too large for an int.
                _dictionary.Add(_int);
            }
        }

        // iterate through each number in the dictionary, and increment number if it already exists.
        for (; _dictionary.Contains(_number); _number++) { }

        // Result picks the lowest free version from 2 upward: with v2 and v4 taken, "Report"
        // becomes "Report (v3)".
        return (isRegexName == true) ? string.Concat(_value, " (v", _number, ")") : string.Concat(_value, " v", _number);
    }
}
