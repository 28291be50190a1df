/*
 * Keeps the latest block response and copies its attribute values into the handler's own Blocks
 * value before reporting success.
 */
using Oblania.Controller.Response;

public class BlockHandler2 : GenericHandlerWithResponse
{
    public AttributeValue Blocks { get; private set; }
    public BlockResponse BlockInfo { get; private set; }

    public BlockHandler2()
    {
        this.Blocks = new AttributeValue();
    }

    internal override void HandleResponse(MessageHeader header, BlockResponse response)
    {
        BlockInfo = response;
        // Copies each element by index into the existing Blocks.values array, so that array must
        // have at least as many slots as the response.
        for (int i = 0; i < response.attribute.values.Length; i++)
        {
            Blocks.values[i] = response.attribute.values[i];
        }

        MarkResponseReceived(SuccessStatus);
    }
}
