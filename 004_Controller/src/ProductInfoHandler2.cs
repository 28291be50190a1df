/*
 * Holds the latest product version and product details replies, each starting empty. Either
 * overload reports the same success status, so success alone doesn't show which reply arrived.
 */
using System;

using static Oblania.Types.GeneratedRecords;

public class ProductInfoHandler2 : ResponseHandler
{
    public ProductVersionReply Version { get; private set; }
    public ProductDetailsReply Details { get; private set; }

    public ProductInfoHandler2()
    {
        Version = new ProductVersionReply();
        Details = new ProductDetailsReply();
    }

    internal override void HandleResponse(ResponseHeader header, ProductVersionReply response)
    {
        Version = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }

    internal override void HandleResponse(ResponseHeader header, ProductDetailsReply response)
    {
        Details = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
