/*
 * Stores each TaskRunnerStatusResp delivered to this handler as Payload, preset to an empty
 * response, and reports success status when one arrives.
 */
using Oblania.Controller.Response;

  public class PayloadHandler3 : GenericHandlerWithResponse {
    private TaskRunnerStatusResp _TaskRunnerStatusResp;
    public TaskRunnerStatusResp Payload { get => _TaskRunnerStatusResp; private set => _TaskRunnerStatusResp = value; }

    public PayloadHandler3() {
      Payload = new TaskRunnerStatusResp();
    }

    internal override void HandleResponse(MessageHeader header, TaskRunnerStatusResp response) {
      Payload = response;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
