using System.Collections.Generic;

/// <summary>
/// Response handler for periodic join response
/// </summary>
public class JoinListResponseHandler : ChainedResponseHandler
{
    private int joinResponsesRequired;
    public List<ConfigurationBlock> Entries = new List<ConfigurationBlock>();

    /// <summary>
    /// Initializes a new instance of the <see cref="JoinListResponseHandler"/> class.
    /// </summary>
    public JoinListResponseHandler() : base()
    {
        joinResponsesRequired = 0;
    }

    /// <summary>
    /// Collects one joined device from each packet until the count given in the reply has been
    /// received.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header,
        TJoin response)
    {
        // A reply reporting zero joined devices ends the request at once and adds nothing to
        // Entries.
        if (response.nrOfDevicesJoined == 0)
        {
            this.UpdateStatus(SuccessStatus);

            return;
        }

        this.Entries.Add(response.device);
        this.joinResponsesRequired++;

        //Check if we have the last response, otherwise save responses and wait for next packet of join response
        if (this.joinResponsesRequired >= response.nrOfDevicesJoined)
        {
            this.UpdateStatus(SuccessStatus);
        }
    }
}
