using System;

using static Oblania.Types.dnjtzmvurv;

/// <summary>
/// Keeps the latest version reply and the latest details reply separately. Either one marks the
/// handler as successful.
/// </summary>
public class ProductInfoHandler2 : ResponseHandler
{
    public mnpsnfkcau Version { get; private set; }
    public mnpsnfkcba Details { get; private set; }

    public ProductInfoHandler2()
    {
        Version = new mnpsnfkcau();
        Details = new mnpsnfkcba();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcau response)
    {
        Version = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcba response)
    {
        Details = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
