// MessageSocketStatus is the handler base DeviceReplyHandler, whose statuses some reply handlers read
// (MessageSocketStatus.SuccessStatus), as HandlerStatus is in DeviceTargets.cs.
global using MessageSocketStatus = DeviceReplyHandler;
