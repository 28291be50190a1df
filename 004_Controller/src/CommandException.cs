/*
 * Message-only exception; the panel factory throws it for oversized option lists.
 */
using System;

public class CommandException : Exception
{
    public CommandException(string message) : base(message)
    {
    }
}
