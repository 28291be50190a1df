using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class ProtocolLimits
{
    /* Begin record members */
    public const int DefaultTimeout= 60;
 /* End record members */

    public ProtocolLimits()
    {
    }
}
