/// <summary>
/// Delimiter and QuoteCharacter read and write fixed slots of SpecialChars. Replacing or reordering
/// that array changes what both properties return.
/// </summary>
public abstract class CsvReaderBase
{

    /// <summary>
    /// These indexes must match the order of the SpecialChars initializer: delimiter first, then
    /// quote.
    /// </summary>
    private const int _DelimiterPosition = 0;
    private const int _EscapePosition = 1;

    /// <summary>
    /// The field delimiter character in use, defaults to the comma.
    /// </summary>
    public char Delimiter
    {
        get
        {
            return SpecialChars[_DelimiterPosition];
        }
        set
        {
            SpecialChars[_DelimiterPosition] = value;
        }
    }
    /// <summary>
    /// The field quote character in use, defaults to the double-quote character '"'.
    /// </summary>
    public char QuoteCharacter
    {
        get
        {
            return SpecialChars[_EscapePosition];
        }
        set
        {
            SpecialChars[_EscapePosition] = value;
        }
    }

    /// <summary>
    /// An array containing the chars: delimiter, quote, carriage return and line feed.
    /// </summary>
    protected char[] SpecialChars = new char[] { ',', '"', '\r', '\n' };
}
