// 007's publish unit: the command batch a publish sends (built by DeviceSetFactory, merged with
// Merge, published by the publish view) is the service layer's CommandPublisher.
global using DeviceSet = CommandPublisher;
// The message type a publish goes by is the link's message type (010's EnumCodec.MessageType).
global using OblaniaMsgType = EnumCodec.MessageType;
// A command's target (a channel of a device, a group, every device).
global using ControlTarget = TargetAddress;
