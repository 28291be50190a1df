/*
 * Loads a JSON file into a PersistenceResult<T>, optionally passing its text through
 * Data.CryptKeeper.DecryptString first, and appends timestamped events to a log file. Query checks
 * that the file exists and hands off to LoadFileAsync, which reports I/O, decryption and
 * deserialization failures under separate statuses instead of throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Oblania.Data.Services;

using Newtonsoft.Json;
using Oblania.Data.Entities;

namespace Oblania.Data.Services
{
	internal static class PersistenceHelpers
	{
		/// <summary>
		/// Load file into T, used when deserializing collection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="filePath"></param>
		/// <returns></returns>
		internal static async Task<PersistenceResult<T>> Query<T>( string filePath, bool crypted )
		{
			try
			{
				if ( File.Exists( filePath ) )
				{
					return await LoadFileAsync<T>( filePath, crypted );
				}
				else
				{
					// A missing file is a successful query with no item, so Item stays default(T)
					// and callers must treat that as empty.
					return new PersistenceResult<T>( PersistenceStatus.Successful, PersistenceAction.Query );
				}
			}
			catch ( Exception ex )
			{
				return new PersistenceResult<T>( PersistenceStatus.FileIOError, PersistenceAction.Query, ex.Message, ex );
			}
		}

		internal static async Task<PersistenceResult<T>> LoadFileAsync<T>( string filename, bool isCrypted )
		{
			var jsonSerializerSettings = new JsonSerializerSettings();
			// Replace builds fresh collections instead of adding to ones the constructor already
			// filled, and Objects restores shared references from $id/$ref markers.
			jsonSerializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
			jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
			jsonSerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;

			try
			{
				using ( StreamReader sr = new StreamReader( filename ) )
				{
					string text;

					if ( isCrypted )
					{
						text = await sr.ReadToEndAsync();

						string decrypted;

						try
						{
							// A decryption failure returns EncrpytionError at once, before any
							// deserialization is attempted.
							decrypted = Data.CryptKeeper.DecryptString(text);
						}
						catch (Exception ex)
						{
							return new PersistenceResult<T>(PersistenceStatus.EncrpytionError, PersistenceAction.Query, ex.Message, ex);
						}

						text = decrypted;
					}
					else
					{
						text = await sr.ReadToEndAsync();
					}

					T item;

					try
					{
						item = JsonConvert.DeserializeObject<T>(text, jsonSerializerSettings);
					}
					catch (Exception ex)
					{
						return new PersistenceResult<T>(PersistenceStatus.SerializationError, PersistenceAction.Query, ex.Message, ex);
					}

					return new PersistenceResult<T>(item, PersistenceStatus.Successful, PersistenceAction.Query);
				}

			}
			catch ( Exception ex )
			{
				// Failures opening or reading the file land here as FileIOError; the inner catches
				// handle the other two stages.
				return new PersistenceResult<T>( PersistenceStatus.FileIOError, PersistenceAction.Query, ex.Message, ex );
			}
		}



		internal static async Task WriteToLogAsync( Event event_ , string path)
		{
			// Doubled braces survive interpolation as {0} and {1}, which string.Format then fills
			// with the event's time and data, each on its own line.
			string text = $"{Environment.NewLine}{{0}}{Environment.NewLine}{{1}}{Environment.NewLine}";

			try
			{
				// The log's folder is created first, and the writer opens in append mode so
				// earlier entries are kept.
				if ( !Directory.Exists( Path.GetDirectoryName( path ) ) )
				{
					Directory.CreateDirectory( Path.GetDirectoryName( path ) );
				}

				using ( StreamWriter sw = new StreamWriter( path, true ) )
				{
					await sw.WriteLineAsync( string.Format( text, event_.CreatedAt, event_.EventData ) );
				}
			}
			catch { }
		}

		internal static string GetExceptionDetails( Exception ex, string message = "" )
		{
			string details = message + "\n" + ex.Message + "\n" + ex.Data + "\n" + ex.StackTrace + "\n" + ex.Source + "\n";

			if ( ex.InnerException != null )
			{
				details = details + Environment.NewLine + ex.InnerException + Environment.NewLine + ex.InnerException.Data.ToString();
			}

			return details;
		}
	}
}
