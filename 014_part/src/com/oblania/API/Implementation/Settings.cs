/*
 * Provides the API library's ISettings. Load, Save and Delete keep each named settings set as a
 * JSON object in its own file, inside the per-user data folder that AppBootstrap.Initialize
 * creates. Most other members return fixed values, return completed tasks, do nothing, or throw
 * NotImplementedException.
 */
using System;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.IO;
using com.oblania.API.Interfaces;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation;

internal class Settings : ISettings
{
    private string profileName;
    private string[] tags;

    public string ProfileName
    {
        get
        {
            return profileName;
        }
        set
        {
            profileName = value;
        }
    }

    public string[] Tags
    {
        get
        {
            return tags;
        }
        set
        {
            tags = value;
        }
    }

    /// <summary>
    /// Fixed at 5; there is no setter and no stored value.
    /// </summary>
    public int RetryCount
    {
        get
        {
            return 5;
        }
    }

    /// <summary>
    /// Must match AppBootstrap.DataPath, since only Initialize creates this folder.
    /// </summary>
    private static string DataDirectory
    {
        get
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.kot/data" + "/";
        }
    }

    public Task<bool> InitializeAsync()
    {
        return Task.FromResult<bool>(true);
    }

    public string GetKeyName()
    {
        return "PC";
    }

    public string GetValueName()
    {
        return "pc";
    }

    public string GetTitle()
    {
        return "PC";
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Returns null, not an empty dictionary, when the file is missing, so callers must check for
    /// null before use.
    /// </summary>
    public Dictionary<string, string> Load(string name)
    {
        var path = Path.Combine(DataDirectory, name);

        if (System.IO.File.Exists(path))
        {
            var json = System.IO.File.ReadAllText(path);

            var serializer = new JavaScriptSerializer();

            // JavaScriptSerializer turns a top-level JSON object into a Dictionary<string,
            // object>, which the loop below enumerates as key/value pairs.
            dynamic data = serializer.Deserialize<object>(json);

            var values = new Dictionary<string, string>();

            foreach (KeyValuePair<string, object> entry in data)
            {
                // Every value is flattened to its ToString form, so {"n":1,"b":true} loads as "1"
                // and "True"; a JSON null value has no object to call ToString on and throws.
                values[entry.Key] = entry.Value.ToString();
            }

            return values;
        }

        return null;
    }

    public void Save(string name, Dictionary<string, string> values)
    {
        var path = Path.Combine(DataDirectory, name);

        var serializer = new JavaScriptSerializer();

        // The whole file is replaced on each save, so keys absent from values are dropped rather
        // than merged.
        var json = serializer.Serialize(values);

        System.IO.File.WriteAllText(path, json);
    }

    public void Delete(string name)
    {
        var path = Path.Combine(DataDirectory, name);

        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public string GetVersion()
    {
        throw new NotImplementedException();
    }

    public void Flush(string name, bool force = false)
    {
        return;
    }

    /// <summary>
    /// addBlankLine is served by writing an extra empty Info entry after the message.
    /// </summary>
    public void LogEvent(string message, bool addBlankLine)
    {
        AppLog.Instance.Info(message);
        if (addBlankLine)
        {
            AppLog.Instance.Info("");
        }
    }

    public string Read(string key, string section)
    {
        throw new NotImplementedException();
    }

    public string ReadOrDefault(string key, string section = null, int limit = 5)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Completes at once without storing the key or value.
    /// </summary>
    public Task SaveAsync(string key, string value, string section = null)
    {
        return Task.FromResult<int>(0);
    }

    public void Write(string key, string value)
    {
        return;
    }

    public void SetLimit(string key, int limit)
    {
        return;
    }

    public bool TryGet(string key, Func<string> valueFactory)
    {
        throw new NotImplementedException();
    }

    public void Purge()
    {
        throw new NotImplementedException();
    }
}
