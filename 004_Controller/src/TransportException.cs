/*
 * Exception type for transport errors, offering the three standard Exception constructors.
 */
using System;

public class TransportException : Exception
{
    public TransportException() : base() { }
    public TransportException(string message) : base(message) { }
    public TransportException(string message, Exception inner) : base(message, inner) { }
}
