using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Oblania.Types;

public static class VersionTools
{
    /// <summary>
    /// Length of the build text a parsed version holds (as FirmwareVersion2.BuildLength).
    /// </summary>
    private const int BuildLength = 11;
    /// <summary>
    /// FirmwareVersion carries x.y.z only; the build text a version was parsed with is kept here.
    /// </summary>
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<FirmwareVersion, byte[]> builds =
        new System.Runtime.CompilerServices.ConditionalWeakTable<FirmwareVersion, byte[]>();

    public static byte[] GetBuild(this FirmwareVersion version)
    {
        byte[] build;
        return builds.TryGetValue(version, out build) ? build : null;
    }

    public static void SetBuild(this FirmwareVersion version, byte[] build)
    {
        builds.Remove(version);
        builds.Add(version, build);
    }

    /// <summary>
    /// The unescaped dot matches any character, so "1-2-3" also parses; the match is not anchored,
    /// so the first x.y.z anywhere in the text wins.
    /// </summary>
    private const string kvsregex = @"(\d+).(\d+).(\d+)"; // matches x.y.z separating with periods
    /// <summary>
    /// Whatever non-space text follows the separator becomes the build; "2.4.1+rc7" gives build
    /// "rc7".
    /// </summary>
    private const string kvsregexbuild = @"(\d+).(\d+).(\d+)[\+|\.](\S*)"; // matches x.y.z+buildnumber or x.y.z.buildnumber separating with + or .
    /// <summary>
    /// Compares if two strings are equals
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns>True if they are equal</returns>
    public static bool NullSafeEquals(this string a, string b)
    {
        if (a == null || b == null)
        {
            return (a == null && b == null);
        }
        return a.Equals(b);
    }
    /// <summary>
    /// Compares if two FirmwareVersions are equals
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns>True if they are equal</returns>
    public static bool SameVersionText(this FirmwareVersion a, FirmwareVersion b)
    {
        if (a == null || b == null)
        {
            return (a == null && b == null);
        }
        // Comparison goes through the text form, so build bytes after the first zero byte never
        // affect the result.
        return (a.ToVersionString().Equals(b.ToVersionString()));
    }
    /// <summary>
    /// Check if two FirmwareVersions share the same version x.y.z but differ in their build
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns>True if they are compatible</returns>
    public static bool SameNumbersDifferentBuild(this FirmwareVersion a, FirmwareVersion b)
    {
        // True only when x.y.z match and the build text differs; two identical versions give
        // false.
        if ((a.Major == b.Major) && (a.Minor == b.Minor) && (a.Patch == b.Patch) && (!a.SameVersionText(b)))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Check if FirmwareVersion 'b' is newer than or has the same version x.y.z as FirmwareVersion 'a'
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns>True if they are compatible</returns>
    public static bool IsAtLeast(this FirmwareVersion a, FirmwareVersion b)
    {
        if (a.IsBefore(b))
        {
            return true;
        }
        if ((a.Major == b.Major) && (a.Minor == b.Minor) && (a.Patch == b.Patch))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Check if the provided FirmwareVersion is newer than the first FirmwareVersion provided
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool IsBefore(this FirmwareVersion a, FirmwareVersion b)
    {
        // Ordering is major, then minor, then patch; the build is never compared, so 1.2.3+a is
        // not before 1.2.3+b.
        if (a.Major < b.Major)
        {
            return true;
        }
        if ((a.Major == b.Major) && (a.Minor < b.Minor))
        {
            return true;
        }
        if ((a.Major == b.Major) && (a.Minor == b.Minor) && (a.Patch < b.Patch))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Check if versionString b is newer than versionString a
    /// </summary>
    /// <param name="a">Version String a</param>
    /// <param name="b">Version String b</param>
    /// <returns></returns>
    public static bool IsVersionTextBefore(this string a, string b)
    {
        // Either string failing to parse throws from ParseVersion rather than returning false.
        return a.ParseVersion().IsBefore(b.ParseVersion());
    }
    /// <summary>
    /// Parses a FirmwareVersion from a version string
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static FirmwareVersion ParseVersion(this string a)
    {
        FirmwareVersion v = new FirmwareVersion();
        // Null or empty input yields a default version instead of throwing.
        if (string.IsNullOrEmpty(a))
        {
            return v;
        }
        Match m0 = Regex.Match(a, kvsregex);
        if (m0.Success)
        {
            v = new FirmwareVersion();
            // UInt16.Parse throws OverflowException for any part above 65535, such as "70000.1.2".
            v.Major = UInt16.Parse(m0.Groups[1].Value);
            v.Minor = UInt16.Parse(m0.Groups[2].Value);
            v.Patch = UInt16.Parse(m0.Groups[3].Value);

            m0 = Regex.Match(a, kvsregexbuild);
            if (m0.Success)
            {
                byte[] barr = System.Text.Encoding.ASCII.GetBytes(m0.Groups[4].Value);
                v.SetBuild(new byte[BuildLength]);
                // The build is copied into the fixed-length array, truncated if longer and padded
                // with zeros if shorter, so the array length never changes.
                for (int i = 0; i < v.GetBuild().Length; i++)
                {
                    if (i < barr.Length)
                    {
                        v.GetBuild()[i] = barr[i];
                    }
                    else
                    {
                        v.GetBuild()[i] = 0;
                    }
                }
            }
            return v;
        }
        // Non-empty text with no x.y.z throws, unlike ParseVersionLoose, which returns a default.
        throw new Exception("Unable to parse OblaniaVersion from string " + a);
    }
    /// <summary>
    /// Gets a version with semantic versioning only X.Y.Z
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static FirmwareVersion ParseVersionLoose(this string a)
    {
        FirmwareVersion v = new FirmwareVersion();
        if (string.IsNullOrEmpty(a))
        {
            return v;
        }
        // Only x.y is required; a missing patch stays 0, so "3.7" gives 3.7.0.
        Match m0 = Regex.Match(a, "(\\d+).(\\d+)");
        if (m0.Success)
        {
            // The build becomes an empty array, so ToVersionString emits nothing after the '+'.
            v.SetBuild(System.Text.Encoding.ASCII.GetBytes(""));
            v.Major = UInt16.Parse(m0.Groups[1].Value);
            v.Minor = UInt16.Parse(m0.Groups[2].Value);
            v.Patch = 0;
            m0 = Regex.Match(a, kvsregex);
            if (m0.Success)
            {
                v.Patch = UInt16.Parse(m0.Groups[3].Value);
            }
        }
        return v;
    }
    /// <summary>
    /// Validates if a hex string is a valid hex string. (not null or 00000000)
    /// </summary>
    /// <param name="hexStr"></param>
    /// <returns></returns>
    public static bool IsNonZeroId(this string hexStr)
    {
        // Only the exact text "00000000" is rejected; "0" or lowercase variants of other lengths
        // pass.
        if (string.IsNullOrEmpty(hexStr) || (hexStr == "00000000"))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Checks if a FirmwareVersion is a valid version
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public static bool IsValidVersion(this FirmwareVersion version)
    {
        // ToVersionString always contains x.y.z, so this rejects only a 0.0.0 version.
        return version.ToVersionString().IsValidVersionText();
    }
    /// <summary>
    /// Checks if a string is a valid version string
    /// </summary>
    /// <param name="oblaniaVersion"></param>
    /// <returns></returns>
    public static bool IsValidVersionText(this String oblaniaVersion)
    {
        if (oblaniaVersion == null)
        {
            return false;
        }
        Match m0 = Regex.Match(oblaniaVersion, kvsregex);
        if (m0.Success && m0.Value != "0.0.0")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Converts FirmwareVersion to string
    /// </summary>
    /// <param name="oblaniaVersion"></param>
    /// <returns></returns>
    public static string ToVersionString(this FirmwareVersion oblaniaVersion)
    {
        // The '+' is always appended, so a version with no build renders as "1.2.3+".
        String str = oblaniaVersion.Major + "." + oblaniaVersion.Minor + "." + oblaniaVersion.Patch + "+";
        byte[] build = oblaniaVersion.GetBuild();
        if (build != null)
        {
            for (int i = 0; i < build.Length; ++i)
            {
                // The build is treated as zero-terminated, so trailing padding from ParseVersion
                // is dropped.
                if (build[i] == 0)
                {
                    break;
                }
                str += (char)build[i];
            }
        }
        return str;
    }
    /// <summary>
    /// Converts a 3 object into a string
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public static String ToVersionStringFromEntry(this oblania_version_t version)
    {
        // Passing a null build gives text ending in a bare '+', for example "4.0.2+".
        return new FirmwareVersion(version.major, version.minor, version.patch).ToVersionString();
    }
    /// <summary>
    /// Converts the version of a record into a string
    /// </summary>
    /// <param name="record"></param>
    /// <returns></returns>
    public static String ToVersionStringFromRecord(this FirmwareRecord record)
    {
        return record.Version.ToVersionString();
    }
    #region Parse FirmwareVersion from oblania-version.h file

    /// <summary>
    /// Get a FirmwareVersion value from the "oblania-version.h" header file
    /// </summary>
    public static FirmwareVersion ParseVersionFile(string filePath, int instance = 1)
    {
        // Throws when the header cannot be found, cannot be read, or lacks any of the four fields.
        return ExtractVersionFromPath(filePath, instance).ParseVersion();
    }

    /// <summary>
    /// Get a version string from the "oblania-version.h" header file
    /// </summary>
    public static string ExtractVersionFromPath(string filePath, int instance = 1)
    {
        string oblaniaHeaderPath = GetOblaniaVersionHeaderPath(filePath);
        string version = ExtractOblaniaVersionFromOblaniaVersionFile(
            oblaniaHeaderPath, instance
        );

        // This check is a fallback; the extraction below throws before returning an empty string.
        if (version == "")
        {
            throw new Exception("Failed to parse " + oblaniaHeaderPath);
        }
        return version;
    }
    /// <summary>
    /// Get version header path
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    static string GetOblaniaVersionHeaderPath(string filePath)
    {
        // If the path is already to the header then just return it
        if (File.Exists(filePath) && filePath.Contains("oblania-version.h"))
            return filePath;


        // The search walks up to three parent levels, and at each level checks fixed subfolders in
        // order, so the first existing file wins.
        string currentDirectory = Path.GetDirectoryName(filePath);

        string headerFilePath = currentDirectory + "/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;

        // A root path has a null parent, and concatenation then yields a path relative to the
        // working directory.
        currentDirectory = Path.GetDirectoryName(currentDirectory);
        headerFilePath = currentDirectory + "/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;

        currentDirectory = Path.GetDirectoryName(currentDirectory);
        headerFilePath = currentDirectory + "/application/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;


        currentDirectory = Path.GetDirectoryName(currentDirectory);
        headerFilePath = currentDirectory + "/application/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;


        // From here on every guess is tried relative to the third parent level.
        headerFilePath = currentDirectory + "/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;

        // Additional guesses
        headerFilePath = currentDirectory + "/include/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;

        // Additional guesses
        headerFilePath = currentDirectory + "/Sources/oblania-version.h";

        if (File.Exists(headerFilePath))
            return headerFilePath;

        throw new Exception("oblania-version.h does not exist in " + currentDirectory + "!");
    }

    /// <summary>
    /// Extract a version string from a oblania-version.h file
    /// </summary>
    static string ExtractOblaniaVersionFromOblaniaVersionFile(string filePath, int instance)
    {
        String contents;

        // Read entire file into memory
        using (StreamReader file = new StreamReader(filePath))
        {
            contents = file.ReadToEnd();
        }

        // Extract version strings
        String oblaniaVersionMajor = ExtractMatchedGroupFromInstanceOrLast("nOBLANIA_kVersionMajor \\((.+)\\)", contents, instance);
        String oblaniaVersionMinor = ExtractMatchedGroupFromInstanceOrLast("nOBLANIA_kVersionMinor \\((.+)\\)", contents, instance);
        String oblaniaVersionPatch = ExtractMatchedGroupFromInstanceOrLast("nOBLANIA_kVersionPatch \\((.+)\\)", contents, instance);
        // The build must be quoted in the header, and the quotes are not kept in the result.
        String oblaniaVersionBuild = ExtractMatchedGroupFromInstanceOrLast("nOBLANIA_kVersionBuild \"(.+)\"", contents, instance);

        // Only a match with an empty group reaches here, because a missing field throws in the
        // helper.
        if (oblaniaVersionMajor == "" || oblaniaVersionMinor == "" || oblaniaVersionPatch == "" || oblaniaVersionBuild == "")
        {
            throw new Exception("Could not extract OblaniaVersion from " + filePath);
        }

        // Joined as x.y.z+build so that ParseVersion can read it back.
        return oblaniaVersionMajor +  "." + oblaniaVersionMinor +  "." + oblaniaVersionPatch +  "+" + oblaniaVersionBuild;
    }

    /// <summary>
    /// Extract a matched group from content given a match instance
    /// </summary>
    static String ExtractMatchedGroupFromInstanceOrLast(string pattern, string content, int instance)
    {
        Match match = Regex.Match(content, pattern);
        // An instance of 1 takes the first match; 0 or less also yields the first match.
        instance--; // convert to zero indexing
        Match matchLast = match;
        // Requesting more matches than exist returns the last match found, not a failure; with 3
        // matches and an instance of 5, the third match is used.
        while (match.Success && instance > 0)
        {
            instance--;
            match = match.NextMatch();
            if (match.Success)
            {
                matchLast = match;
            }
        }

        if (matchLast.Success)
        {
            return matchLast.Groups[1].Value;
        }

        // Thrown only when the pattern does not occur at all.
        throw new Exception("Regex " + pattern + " failed!");
    }

    #endregion
}
