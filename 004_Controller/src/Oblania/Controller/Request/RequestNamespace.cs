namespace Oblania.Controller.Request
{
    /// <summary>
    /// The requests' namespace, which the reply handlers import (using Oblania.Controller.Request)
    /// beside Oblania.Controller.Response; the requests themselves are built by MessageFactory.
    /// </summary>
    internal static class RequestNamespace
    {
    }
}
