/*
 * Declares a string-keyed configuration store: keyed reads with optional defaults, per-key
 * settings dictionaries, and load and save with a force flag. It also has Peek, Pop, Next and
 * GetValue, which take no key.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

public interface IConfigStore {
    string Name { get; }

    string[] Aliases { get; }

    bool TryGetOrAdd(string key, Func<string> valueFactory);
    string GetValue();
    Task<bool> ExistsAsync();
    string Peek();
    string Pop();

    void Flush();

    void Reset();

    Dictionary<string, string> GetSettings(string key);

    void SetSettings(string key, Dictionary<string, string> settings);

    void Remove(string key);

    string Next();

    void Load(string key, bool force = false);

    void Save(string key, bool force = false);

    string Read(string key, string defaultValue = null);

    /// <summary>
    /// When the caller omits them, retries is 5 and defaultValue is null.
    /// </summary>
    string ReadWithRetry(string key, string defaultValue = null, int retries = 5);

    Task WriteAsync(string key, string value, string section = null);

    void Append(string key, string value = null);

    void Resize(string key, int size);
}
