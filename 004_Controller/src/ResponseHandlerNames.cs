// The handler base under the name some reply handlers read its statuses by
// (MessageSocketStatus.SuccessStatus): unnshajbiv, as HandlerStatus is in DeviceTargets.cs.
global using MessageSocketStatus = unnshajbiv;
