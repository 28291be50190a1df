/*
 * Exception type with the four standard constructors (empty, message, message with inner
 * exception, and protected serialization); it carries no extra data.
 */
using System;
using System.Runtime.Serialization;

public class StorageFailureException : Exception
{
    public StorageFailureException()
    {
    }

    public StorageFailureException(string message)
        : base(message)
    {
    }

    public StorageFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected StorageFailureException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
