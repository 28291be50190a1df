/*
 * Exception type used internally for a response that is ignored. It offers the standard empty,
 * message, message-with-inner-exception and serialization constructors, all passing straight to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable S3871 // Exception should be "public"
internal class IgnoredResponseException : Exception
#pragma warning restore S3871 // Exception should be "public"
{
    public IgnoredResponseException()
    {
    }

    public IgnoredResponseException(string message) : base(message)
    {
    }

    public IgnoredResponseException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected IgnoredResponseException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
