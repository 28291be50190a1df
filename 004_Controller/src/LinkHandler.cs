/// <summary>
/// Keeps a LinkData reply along with copies of its Target and Revision, then passes SuccessStatus
/// to Complete2.
/// </summary>
public class LinkHandler : ResponseHandler {

    public LinkData Link { get; private set; }

    public LinkTarget Target { get; private set; }

    public uint Revision { get; private set; }

    internal override void HandleResponse(ResponseHeader header, LinkData response) {
        Link = response;
        Target = response.Target;
        Revision = response.Revision;
        Complete2(SuccessStatus);
    }
}
