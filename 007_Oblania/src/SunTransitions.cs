using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

public static class ZipCodeLookup
{
  /// <summary>
  /// Keyed by "City, ST" and filled once on first read of ZipCodes; the getters below index it
  /// directly and throw KeyNotFoundException if ZipCodes was never read.
  /// </summary>
  private static Dictionary<string, List<string>> _zipRecords =
    new Dictionary<string, List<string>>();

  public static Dictionary<string,List<string>> ZipCodes
  {
    get
    {
      // An empty dictionary means not yet built; a file yielding no accepted rows is read again on
      // every access.
      if(!_zipRecords.Any())
      {
        BuildZipCodeDatabase();
      }

      return _zipRecords;
    }
  }

  public static decimal GetLatitude(string zipCity)
  {
    // Column 10 is taken here while the loader reads latitude from column 9, so this returns the
    // column 10 value.
    var zipRecord = _zipRecords[zipCity];
    var elevationString = zipRecord[10];
    return decimal.Parse(elevationString, CultureInfo.InvariantCulture);
  }

  public static decimal GetLongitude(string zip)
  {
    // Column 9 is taken here while the loader reads longitude from column 10.
    var zipRecord = _zipRecords[zip];
    var elevationString = zipRecord[9];
    return decimal.Parse(elevationString, CultureInfo.InvariantCulture);
  }

  public static string GetTimeZone(string zip)
  {
    var zipRecord = _zipRecords[zip];
    return zipRecord[7];
  }

  public static string GetCity(string cityPlusState)
  {
    // Text before the first comma, untrimmed; throws ArgumentOutOfRangeException when there is no
    // comma.
    return cityPlusState.Substring(0, cityPlusState.IndexOf(','));
  }

  public static string GetState(string cityPlusState)
  {
    // Text after the first comma, trimmed: "Austin, TX" gives "TX". With no comma IndexOf is -1,
    // so the whole string comes back trimmed.
    return cityPlusState.Substring(cityPlusState.IndexOf(',') + 1).Trim();
  }

  private static void BuildZipCodeDatabase()
  {
    string filename = @"zip_code_db.csv";
    var assy = Assembly.GetExecutingAssembly();

    // Relative path, so the file is looked for in the current working directory.
    using(var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
    {
      var reader = new Csv.CsvReader(fs);

      if(reader != null)
      {
        // The first record is read and thrown away as the header row.
        bool read = reader.ReadRecord(new List<string>());

        while(read)
        {
          var line = new List<string>();
          read = reader.ReadRecord(line);

          if(read)
          {
            // The key is never empty, since it always contains ", ", so that check below never
            // rejects a row.
            var cityPlusState = line[2] + ", " + line[5];
            var timeZone = line[7];
            var latitude = line[9];
            var longitude = line[10];

            // Only the first row seen for a given city and state is kept; later duplicates are
            // dropped rather than throwing on Add.
            if(!string.IsNullOrEmpty(cityPlusState) && IsTimeZoneValid(timeZone) &&
                  IsLatLongValid(latitude, longitude) && !_zipRecords.ContainsKey(cityPlusState))
            {
              _zipRecords.Add(cityPlusState, line);
            }
          }
        }
      }
    }
  }

  private static bool IsTimeZoneValid(string timeZone)
  {
    // Only an empty string counts as missing; whitespace passes.
    if(timeZone == "") return false;

    return true;
  }

  private static bool IsLatLongValid(string latitude, string longitude)
  {
    if(latitude == "" || longitude == "") return false;

    return true;
  }
}

/// <summary>
/// Simple reader for CSV (Comma Separated Value) streams.
/// </summary>
public class Csv
{
  /// <summary>
  /// Base class for handling CSV files
  /// </summary>
  public abstract class CsvParserBase
  {
    #region Private Fields

    /// <summary>
    /// Field delimiter key
    /// </summary>
    private const int FieldDelimiters = 0;

    /// <summary>
    /// Quote key
    /// </summary>
    private const int TextDelimiters = 1;

    #endregion //Private Fields

    #region Public Properties

    /// <summary>
    /// Character that separates the fields of a record
    /// </summary>
    public char Delimiter
    {
      set { this.specialChars[FieldDelimiters] = value; }
      get { return this.specialChars[FieldDelimiters]; }
    }

    /// <summary>
    /// Character that encloses a quoted field
    /// </summary>
    public char Quote
    {
      set { this.specialChars[TextDelimiters] = value; }
      get { return this.specialChars[TextDelimiters]; }
    }

    #endregion //Public Properties

    #region Protected Fields

    /// <summary>
    /// Chars used for delimiters.
    /// </summary>
    protected char[] specialChars = { ',', '"', '\r', '\n' };

    #endregion //Protected Fields
  }

  /// <summary>
  /// Read comma seperated file
  /// </summary>
  public class CsvReader : CsvParserBase, IDisposable
  {
    private StreamReader readerStream;
    private string currentLine;
    private int lastPosition;
    private EmptyLineBehavior emptyLineBehavior;

    #region Public Constructors

    /// <summary>
    /// CsvReader
    /// </summary>
    /// <param name="stream">A source of csv data</param>
    /// <param name="behavior">How empty lines are handled</param>
    public CsvReader(Stream stream, EmptyLineBehavior behavior = EmptyLineBehavior.EmptyRecord)
    {
      // The stream is wrapped, so disposing this reader also closes the stream it was given.
      this.readerStream = new StreamReader(stream);
      this.emptyLineBehavior = behavior;
    }

    /// <summary>
    /// CsvReader
    /// </summary>
    /// <param name="filePath">File path to csv file</param>
    /// <param name="behavior">How empty lines are handled</param>
    public CsvReader(string filePath, EmptyLineBehavior behavior = EmptyLineBehavior.EmptyRecord)
    {
      this.readerStream = new StreamReader(filePath);
      this.emptyLineBehavior = behavior;
    }
    #endregion //Public Constructors

    #region Other Public Methods
    /// <summary>
    /// Read the next record into the given list.
    /// </summary>
    /// <param name="columns">A container object where the next record will be stored</param>
    /// <returns>A bool true = a record was read.  false = end of file</returns>
    public bool ReadRecord(List<string> columns)
    {
      string column;       //A field in the record.

      // Counts fields written this call; extra entries left from a reused list are trimmed
      // afterward.
      int iDestColumn = 0; //The current size of the destination.  
                           //Note: since the destination will likely
                           //      be reused from another call to this
                           //      function we can't depend on the Count
                           //      property and must track it ourselves.

      // safety valve -------------------------------------------
      if (columns == null)
        throw new ArgumentNullException("columns");

      for (;;)             //Loop until a valid record is found or end of file
      {
        //see if a new line needs to be pulled
        this.currentLine = this.readerStream.ReadLine();
        // Each physical line starts parsing from its first character.
        this.lastPosition = 0;

        if (this.currentLine == null) //A null is returned when the end of file is reached
          return false; //end of file reached
        else if (this.currentLine.Length == 0)
        {
          switch (this.emptyLineBehavior)
          {
            case EmptyLineBehavior.Ignore:
              continue; //Ignore by restarting the loop (reading the next line)
            case EmptyLineBehavior.EmptyRecord:
              columns.Clear();
              return true; //Record read OK
            case EmptyLineBehavior.EndOfData:
              return false; //Stop reading
            // ParseEmpty lands here, so the empty line is parsed as one empty field.
            default:
              break; //the below code will be treated as an EmptyLine
          }
        }

        /////////////////////////////////////////////
        while (true) //loop until an entire record is found
        {
          // an entity was found
          if ((this.lastPosition < this.currentLine.Length) &&
               this.currentLine[this.lastPosition] == this.Quote)
          {
            // skip past beginning text delimiter
            column = GetQuotedEntity();
          }
          else
          {
            column = GetNonQuotedEntity();
          }

          // Existing slots are overwritten before new ones are added, so a reused list avoids
          // reallocation.
          if (iDestColumn < columns.Count)
            columns[iDestColumn] = column;
          else
            columns.Add(column);

          iDestColumn++;

          // currentLine becomes null when a quoted field runs to end of file.
          if (this.currentLine == null ||  //No more data to read
              this.lastPosition == this.currentLine.Length) //End of the record has been reached
            break; //end read loop

          //skip over the field delimiter
          this.lastPosition++;
        }

        //Delete unused columns
        if (iDestColumn < columns.Count)
          columns.RemoveRange(iDestColumn, columns.Count - iDestColumn);

        return true; //Record read OK
      }
    }
    #endregion Other Public Methods

    #region Non-Public Methods

    /// <summary>
    /// Used for dequoting a quoted Entity, pulling more lines if the quoted text spans them.
    /// </summary>
    /// <returns>An entity from the record.</returns>
    private string GetQuotedEntity()
    {
      // Step past the opening quote.
      this.lastPosition++;
      StringBuilder entity = new StringBuilder();

      for (;;)
      {
        // loop until field is done
        if (this.lastPosition == this.currentLine.Length)
        {
          // end of line inside quotes, read more data
          this.currentLine = this.readerStream.ReadLine();
          this.lastPosition = 0;

          // A quote never closed before end of file returns what was gathered so far.
          if (this.currentLine == null)
            return entity.ToString(); //null returned at eof

          // A quoted field spanning lines keeps its line break as Environment.NewLine, since
          // ReadLine drops the original one.
          entity.Append(Environment.NewLine);
          continue;
        }

        if (this.currentLine[this.lastPosition] == this.Quote)
        {
          int peekPosition = this.lastPosition + 1;

          // A doubled quote is one literal quote: the first is skipped and the second appended.
          // For the text a""b the result is a"b.
          if ((peekPosition < this.currentLine.Length) &&
              (this.currentLine[peekPosition] == this.Quote))
            this.lastPosition++;
          else
            break;
        }

        entity.Append(this.currentLine[this.lastPosition++]);
      }

      // any text after the closing quote up to the next field
      // delimiter is appended to the entity.
      if (this.lastPosition < this.currentLine.Length)
      {
        // Text after the closing quote joins the field up to the next delimiter: "ab"cd gives
        // abcd.
        this.lastPosition++;//skip over the closing quote to continue reading record
        entity.Append(GetNonQuotedEntity());
      }

      return entity.ToString();
    }

    /// <summary>
    /// Searches for the end of the entity and returns it
    /// </summary>
    /// <returns>An entity from the record.</returns>
    private string GetNonQuotedEntity()
    {
      int startPosition = this.lastPosition; 

      //Since qoutes could occur after any characters 
      //adding them to the list to be searched for is censidered a  
      //'corner case' that should not be optimized for (not looked for).
      this.lastPosition = this.currentLine.IndexOf(this.Delimiter, this.lastPosition);

      // No delimiter left means the field runs to end of line, and lastPosition at Length ends the
      // record.
      if (this.lastPosition == -1) //End of line
        this.lastPosition = this.currentLine.Length;

      if (this.lastPosition > startPosition)
        return this.currentLine.Substring(startPosition, this.lastPosition - startPosition);
      else
        return string.Empty;
    }
    #endregion //Non-Public Methods

    #region IDisposable Members

    /// <summary>
    /// IDisposable.Dispose
    /// </summary>
    public void Dispose()
    {
      this.readerStream.Dispose();
    }
    #endregion //IDisposable Members
  }

  /// <summary>
  /// How an empty line in the file is handled
  /// </summary>
  public enum EmptyLineBehavior
  {
    #region Public Enumertations

    /// <summary>
    /// An empty line is returned as a record without fields
    /// </summary>
    EmptyRecord = 0,

    /// <summary>
    /// An empty line is parsed as a record with one empty field
    /// </summary>
    ParseEmpty = 1,

    /// <summary>
    /// An empty line is skipped
    /// </summary>
    Ignore = 2,

    /// <summary>
    /// An empty line ends the data
    /// </summary>
    EndOfData = 3
    #endregion //Enumertations
  }
}
