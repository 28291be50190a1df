/*
 * Keeps a FrameInfo reply and splits its PaMode into the mode itself and a separate locked flag.
 * PaMode comes back without the PAMODE_LOCKED bit, and HasFlag tells whether that bit was set.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class FrameHandler2 : GenericHandlerWithResponse
{
    private FrameInfo frame;
    private ProtocolEnums.PAMode paMode;
    private bool hasFlag;

    public FrameInfo Frame
    {
        get
        {
            return frame;
        }

        private set
        {
            frame = value;
        }
    }

    public ProtocolEnums.PAMode PaMode
    {
        get
        {
            return paMode;
        }

        private set
        {
            paMode = value;
        }
    }

    public bool HasFlag
    {
        get
        {
            return hasFlag;
        }

        private set
        {
            hasFlag = value;
        }
    }

    public FrameHandler2()
    {
        Frame = new FrameInfo();
    }

    internal override void HandleResponse(MessageHeader header, FrameInfo response)
    {
        Frame = response;
        // Clearing PAMODE_LOCKED first means a reply with mode M plus the locked bit gives PaMode
        // M, not a combined value.
        PaMode = (Frame.PaMode & ~ProtocolEnums.PAMode.PAMODE_LOCKED);
        // The full mask comparison makes HasFlag true only when every bit of PAMODE_LOCKED is
        // present.
        HasFlag = ((Frame.PaMode & ProtocolEnums.PAMode.PAMODE_LOCKED) == ProtocolEnums.PAMode.PAMODE_LOCKED);
        MarkResponseReceived(SuccessStatus);
    }
}
