/*
 * Keeps the BlockInfo reply as Block and reports success; Block holds its default value until a
 * reply arrives.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class BlockHandler3 : GenericHandlerWithResponse
{
    private BlockInfo block;
    public BlockInfo Block
    {
        get
        {
            return block;
        }
        private set
        {
            block = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, BlockInfo response)
    {
        Block = response;
        SignalComplete(SuccessStatus);
    }
}
