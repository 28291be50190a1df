/*
 * Parses delimited text one record at a time from a StreamReader, filling a list supplied by the
 * caller so its slots can be reused between records. ReadRecord first skips or interprets blank
 * lines according to the BlankLineBehavior, then alternates between ReadQuotedColumn and
 * ReadUnquotedColumn. These methods share the current line and a cursor position through fields. A
 * quoted field can pull further lines from the reader, so the line changes underneath ReadRecord's
 * loop. Delimiter and QuoteCharacter are read on every test, so a change takes effect on the next
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

/// <summary>
/// Reads records of comma-separated values from a file or stream.
/// </summary>
public class CsvReader : CsvReaderBase, IDisposable
{
    private StreamReader _reader;
    private string _currentLine;
    private int _currentPosition;
    private BlankLineBehavior _blankLineBehavior;

    public CsvReader(Stream stream, BlankLineBehavior blankLineBehavior = BlankLineBehavior.NoColumns)
    {
        _reader = new StreamReader(stream);
        _blankLineBehavior = blankLineBehavior;
    }

    public CsvReader(string path, BlankLineBehavior blankLineBehavior = BlankLineBehavior.NoColumns)
    {
        _reader = new StreamReader(path);
        _blankLineBehavior = blankLineBehavior;
    }

    /// <summary>
    /// Reads the next record into the given list of columns.
    /// </summary>
    /// <returns>False when there are no more records</returns>
    public bool ReadRecord(List<string> columns)
    {
        if (columns == null)
            throw new ArgumentNullException("columns");

        // Only Ignore keeps the loop going past empty lines; with any other behavior the first
        // line read ends the loop.
        while (true)
        {
            _currentLine = _reader.ReadLine();
            _currentPosition = 0;
            if (_currentLine == null)
                return false;

            if (_currentLine.Length > 0 || _blankLineBehavior != BlankLineBehavior.Ignore)
                break;
        }

        // With a value other than NoColumns or EndOfFile, the empty line falls through and yields
        // a single empty column.
        if (_currentLine.Length == 0)
        {
            if (_blankLineBehavior == BlankLineBehavior.NoColumns)
            {
                columns.Clear();
                return true;
            }

            if (_blankLineBehavior == BlankLineBehavior.EndOfFile)
                return false;
        }

        int count = 0;
        while (true)
        {
            string column;
            if (_currentPosition < _currentLine.Length && _currentLine[_currentPosition] == QuoteCharacter)
                column = ReadQuotedColumn();
            else
                column = ReadUnquotedColumn();

            // Slots are overwritten before new ones are appended, and any surplus left from a
            // longer earlier record is removed after the loop.
            if (count < columns.Count)
                columns[count] = column;
            else
                columns.Add(column);
            count++;

            // The line is null when a quoted field ran into end of input. Otherwise the cursor
            // rests on a delimiter or the line end: "a,,b" gives a, empty, b, and "a," gives a and
            // an empty last column.
            if (_currentLine == null || _currentPosition == _currentLine.Length)
                break;

            // Skip the delimiter
            _currentPosition++;
        }

        if (count < columns.Count)
            columns.RemoveRange(count, columns.Count - count);

        return true;
    }

    private string ReadQuotedColumn()
    {
        // Skip the opening quote
        _currentPosition++;

        StringBuilder builder = new StringBuilder();
        while (true)
        {
            // Inside quotes, the end of a line continues the field on the next line, joined by
            // Environment.NewLine. End of input returns whatever was gathered.
            if (_currentPosition == _currentLine.Length)
            {
                // A quoted field may continue on the next line
                _currentLine = _reader.ReadLine();
                _currentPosition = 0;
                if (_currentLine == null)
                    return builder.ToString();

                builder.Append(Environment.NewLine);
                continue;
            }

            // A quote not followed by another quote closes the field. For a doubled quote the
            // cursor steps onto the second quote, which is appended: "a""b" reads as a"b.
            if (_currentLine[_currentPosition] == QuoteCharacter)
            {
                int next = _currentPosition + 1;
                if (next >= _currentLine.Length || _currentLine[next] != QuoteCharacter)
                    break;

                // A doubled quote is a single embedded quote
                _currentPosition++;
            }

            builder.Append(_currentLine[_currentPosition++]);
        }

        if (_currentPosition < _currentLine.Length)
        {
            // Skip the closing quote and take any text up to the next delimiter
            _currentPosition++;
            // Text after the closing quote, up to the delimiter, is appended as-is, so "ab"cd
            // reads as abcd. The cursor is left where ReadRecord expects it.
            builder.Append(ReadUnquotedColumn());
        }

        return builder.ToString();
    }

    private string ReadUnquotedColumn()
    {
        // Moves the cursor to the next delimiter, or to the line end if there is none, and returns
        // the text in between. Two adjacent delimiters give the empty string.
        int start = _currentPosition;
        _currentPosition = _currentLine.IndexOf(Delimiter, _currentPosition);
        if (_currentPosition == -1)
            _currentPosition = _currentLine.Length;

        if (_currentPosition > start)
            return _currentLine.Substring(start, _currentPosition - start);

        return string.Empty;
    }

    public void Dispose()
    {
        _reader.Dispose();
    }
}
