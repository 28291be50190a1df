/*
 * Exception type with the four standard constructors (empty, message, message with inner
 * exception, and serialization); it adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

public class RemoteCallException : Exception
{
    public RemoteCallException()
    {
    }

    public RemoteCallException(string message)
        : base(message)
    {
    }

    public RemoteCallException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected RemoteCallException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
