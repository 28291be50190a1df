/*
 * Exception type with the four standard constructors (empty, message, message with inner
 * exception, and serialization); it holds no fields of its own.
 */
using System;
using System.Runtime.Serialization;

public class SyncConflictException : Exception
{
    public SyncConflictException()
    {
    }

    public SyncConflictException(string message)
        : base(message)
    {
    }

    public SyncConflictException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected SyncConflictException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
