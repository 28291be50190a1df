/*
 * An exception that carries IErrorInfo entries next to its message, and whose Message lists the
 * entries' severities after the base text.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public class AggregateDeviceException : Exception
{
    private readonly List<IErrorInfo> inners;

    public IEnumerable<IErrorInfo> Errors
    {
        get { return inners; }
    }

    public AggregateDeviceException()
    {
        inners = new List<IErrorInfo>();
    }

    public AggregateDeviceException(string error) 
        : base(error)
    {
        inners = new List<IErrorInfo>();
    }

    public AggregateDeviceException(string error, Exception inner)
        : base(error, inner)
    {
        inners = new List<IErrorInfo>();
    }

    public AggregateDeviceException(IErrorInfo e) 
    {
        inners = new List<IErrorInfo>() { e };
    }

    public AggregateDeviceException(IEnumerable<IErrorInfo> e)
    {
        inners = new List<IErrorInfo>(e);
    }

    public override string Message
    {
        get
        {
            string error = base.Message;
            string prefix = " ";
            string separator = "\n";

            // Null entries and null severities are skipped. Base message "Failed" with severities
            // A and B gives "Failed A\nB", and with no entries the result is the base message plus
            // a trailing space.
            return error + prefix + String.Join(separator, inners.Where(e => e != null && e.Severity != null).Select(e => e.Severity));
        }
    }
}
