using System;

/// <summary>
/// A publish refused because more keypads are linked together than the devices take; the
/// publish screens show "Too Many Linked Keypads" and log it.
/// </summary>
public class TooManyLinkedKeypadsException : Exception
{
    public TooManyLinkedKeypadsException(string message) : base(message)
    {
    }
}
