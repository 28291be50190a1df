/*
 * A connection that does nothing. Open and Close have no effect, OpenAsync completes at once, and
 * GetSession returns null.
 */
using System.Threading.Tasks;

public class NullConnector : ConnectionBase2
{
    public override ControllerBase GetSession()
    {
        return null;
    }

    public override void Close()
    {
    }

    public override void Open()
    {
    }

    public override Task OpenAsync()
    {
        return Task.FromResult(0);
    }
}
