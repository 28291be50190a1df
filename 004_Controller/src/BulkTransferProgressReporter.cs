/*
 * Follows a bulk transfer to a satellite on a background task and exposes its progress and final
 * status. The constructor starts GetStatus on a worker task. GetStatus sets up event registration,
 * a satellite gateway and routes, then polls the publishing propagator every two seconds, storing
 * a percentage in ErrorCode until the transfer completes, fails or runs out of polls. Every exit
 * calls Complete2, and a task that throws also completes with an internal error. Connect sets the
 * flag that the loop checks, so the next poll stops with a timeout status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Generated;

public class BulkTransferProgressReporter : Controller, IDevice
{
    private OblaniaControllerNode nodeController;
    private RouteFinder routeFinder;
    private string bulk_node_id;
    /// <summary>
    /// Holds the last computed progress percentage, which is exposed through ErrorCode.
    /// </summary>
    private int progress;
    private StatusResponseHandler2.STATUS_CODE status;
    private string message;
    /// <summary>
    /// Connect sets this flag and the polling loop reads it as a stop request; it is exposed as
    /// IsBusy.
    /// </summary>
    private bool isFinished;

    public int ErrorCode
    {
        get
        {
            return this.progress;
        }

        private set
        {
            this.progress = value;
        }
    }

    public StatusResponseHandler2.STATUS_CODE StatusCode
    {
        get
        {
            return this.status;
        }

        private set
        {
            this.status = value;
        }
    }

    public string StatusText
    {
        get
        {
            return this.message;
        }

        private set
        {
            this.message = value;
        }
    }

    public bool IsReady
    {
        get
        {
            // True only once completion has been signalled and the stored status is success.
            return this.IsCompleted && this.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_SUCCESS;
        }
    }

    public bool IsBusy
    {
        get
        {
            return this.isFinished;
        }

        private set
        {
            this.isFinished = value;
        }
    }

    public BulkTransferProgressReporter(OblaniaControllerNode parent, RouteFinder routeFinder, string bulk_node_id)
    {
        this.nodeController = parent;
        this.routeFinder = routeFinder;
        this.bulk_node_id = bulk_node_id;

        // OnlyOnFaulted runs this continuation only when GetStatus throws, so an unexpected
        // exception still ends the operation with an internal-error status.
        Task.Factory.StartNew(GetStatus).ContinueWith(t =>
        {
            if (t.Exception != null)
            {
                this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_INTERNAL_ERROR, (ushort)0));
            }
        }, TaskContinuationOptions.OnlyOnFaulted);
        this.message = "";
    }

    private void GetStatus()
    {
        DeviceAddress2 sender = this.nodeController.GetTarget();

        var registration = this.nodeController.ForRegisterEvents(sender);
        // Each setup step blocks until the node controller finishes it, so the worker thread runs
        // registration, gateway setup and route search strictly in sequence.
        registration.WaitForCompletion();

        IDevice gateway = this.nodeController.ForSatelliteGateway(sender, bulk_node_id, ByteCodec.CreateAsciiName(StringTable.Resolve(25825)));
        (gateway as SatelliteGatewayNode).WaitForCompletion();

        var header = new RoutedMessage(sender, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);

        var routes = new List<RouteSet>();
        var messages = new List<RoutedMessage>();
        messages.Add(new RoutedMessage(new DeviceAddress2()));
        routes.AddRange(RouteBuilder.BuildChannelGroups(messages, ProtocolEnums.HardwareType.GATEWAY, 0, ProtocolEnums.DeviceType.SATELLITE));

        var header_address = new DeviceAddress2(header);
        var visited = new HashSet<DeviceAddress2>();
        visited.Add(header_address);

        // .Result blocks until the route search ends. Any returned failure envelope aborts with an
        // internal error before polling starts.
        IEnumerable<Envelope<IMessage>> failures = this.routeFinder.FindRoutes(header_address, routes, visited, true, false, false, 0, null, true, false, false).Result;
        if (failures.Any())
        {
            this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_INTERNAL_ERROR, (ushort)0));
            return;
        }

        // At most 60 polls with a 2-second sleep after each, so about two minutes plus call time
        // before the loop gives up with a timeout.
        for (int counter = 0; counter < 60; counter++)
        {
            //kill switch
            if (this.isFinished)
            {
                this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_TIMEOUT, (ushort)0));
                return;
            }

            PublishingPropagatorHandler response = this.nodeController.ForGetPublishingPropagatorStatus(header);
            response.WaitForCompletion();

            if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_SUCCESS || response.Propagator.publishingPropagatorStatus == ProtocolEnums.PublishingPropagatorStatus.PUBLISHING_FAILED)
            {
                this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_INTERNAL_ERROR, (ushort)0));
                return;
            }

            if (response.Propagator.publishingPropagatorStatus == ProtocolEnums.PublishingPropagatorStatus.PUBLISHING_COMPLETED)
            {
                this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_SUCCESS, (ushort)0));
                return;
            }

            DescriptorResponseHandler stats_response = this.nodeController.ForGetTransferCount(header);
            stats_response.WaitForCompletion();
            // Example: 30 succeeded of 120 to be sent gives 30.0 / 120.0 * 100 = 25, truncated to
            // int.
            ErrorCode = (int)((double)stats_response.Descriptor.succeded / (double)stats_response.Descriptor.toBeSent * 100);

            Thread.Sleep(2000);
        }

        this.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_TIMEOUT, (ushort)0));
    }

    public void Connect()
    {
        IsBusy = true;
    }
}
