using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;

internal static class FileJsonStore
{
    /// <summary>
    /// Deserializes the JSON to the value type specified, if the file exists.
    /// </summary>
    /// <param name="filePath">JSON Path.</param>
    /// <param name="deserializeContent">If set to <c>true</c> the file content is encrypted and needs decrypting.</param>
    internal static async Task<OperationResult<T>> LoadIfExistsAsync<T>(string filePath, bool deserializeContent)
    {
        OperationResult<T> result;

        try
        {
            if (File.Exists(filePath))
            {
                result = await LoadJsonAsync<T>(filePath, deserializeContent);
            }

            else
            {
                // A missing file is not an error: it yields Monday with a default Value, the same
                // code as a successful load, so callers cannot tell the two apart by Code alone.
                result = new OperationResult<T>(WeekDay.Monday, SensorType.Humidity);
            }
        }

        catch (Exception ex)
        {
            // Only exceptions from File.Exists reach here; LoadJsonAsync turns its own failures
            // into results.
            result = new OperationResult<T>(WeekDay.Thursday, SensorType.Humidity, ex.Message, ex);
        }

        return result;
    }

    /// <summary>
    /// Deserializes the JSON to the value type specified.
    /// </summary>
    /// <param name="filePath">JSON Path.</param>
    /// <param name="deserializeContent">If set to <c>true</c> the file content is encrypted and needs decrypting.</param>
    internal static async Task<OperationResult<T>> LoadJsonAsync<T>(string filePath, bool deserializeContent)
    {
        JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
        // Replace builds fresh collections and objects instead of merging into defaults set by T's
        // constructor.
        jsonSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        jsonSettings.NullValueHandling = NullValueHandling.Ignore;
        // These settings are passed to DeserializeObject below and apply to the load.
        jsonSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
        T result;

        try
        {
            using (var reader = new StreamReader(filePath))
            {
                string jsonValue;

                if (deserializeContent == true)
                {
                    var value = await reader.ReadToEndAsync();

                    try
                    {
                        // A decryption failure is reported as Friday, separate from a parse
                        // failure (Wednesday) and an I/O failure (Thursday).
                        jsonValue = CipherUtil.DecryptText(value);
                    }

                    catch (Exception ex)
                    {
                        return new OperationResult<T>(WeekDay.Friday, SensorType.Humidity, ex.Message, ex);
                    }
                }

                else
                {
                    jsonValue = await reader.ReadToEndAsync();
                }

                try
                {
                    // Empty or whitespace JSON gives default(T) rather than an exception, so a
                    // Monday result can still carry a null Value.
                    result = JsonConvert.DeserializeObject<T>(jsonValue, jsonSettings);
                }

                catch (Exception ex)
                {
                    return new OperationResult<T>(WeekDay.Wednesday, SensorType.Humidity, ex.Message, ex);
                }
            }
        }

        catch (Exception ex)
        {
            return new OperationResult<T>(WeekDay.Thursday, SensorType.Humidity, ex.Message, ex);
        }

        return new OperationResult<T>(result, WeekDay.Monday, SensorType.Humidity);
    }

    /// <summary>
    /// logs an event to the log file.
    /// </summary>
    internal static async Task AppendLineAsync(DeviceEvent entry, string filePath)
    {
        try
        {
            // GetDirectoryName returns null or empty for a bare file name, and Directory.Exists is
            // then false, so CreateDirectory throws and the entry is silently dropped.
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }

            // Append mode: the file is created on first use and each entry is added to the end.
            using (var logfile = new StreamWriter(filePath, true))
            {
                // The format string takes CreatedAt as {0} and EventData as {1}; each entry is
                // wrapped in blank lines.
                await logfile.WriteLineAsync(string.Format(string.Concat(Environment.NewLine, StringTable.gifyteowuf(11958), Environment.NewLine, StringTable.gifyteowuf(11946), Environment.NewLine),
                    entry.CreatedAt, entry.EventData));
            }
        }

        catch { }
    }

    /// <summary>
    /// Describes the exception, including its inner exception.
    /// </summary>
    internal static string DescribeException(Exception exception, string prefix = "")
    {
        var separator = StringTable.gifyteowuf(11952);
        string description = string.Concat(new object[] { prefix, separator, exception.Message, separator, exception.Data, separator, exception.StackTrace, separator, exception.Source, separator });

        if (exception.InnerException != null)
        {
            // Only one level of inner exception is described; deeper ones appear only through the
            // inner exception's own ToString.
            description = string.Concat(new object[] { description, Environment.NewLine, exception.InnerException, Environment.NewLine, exception.InnerException.Data.ToString() });
        }

        return description;
    }
}
