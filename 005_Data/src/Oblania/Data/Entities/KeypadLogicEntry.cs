using System;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// The rule-engine and faceplate enums the keypad model names (its logic entries for child
    /// keypads and the X1/X2 faceplate configurations a keypad reports).
    /// </summary>
    public static class ImxTargetedBudDataContainer
    {
        // A child keypad's entry: its buttons (the device protocol's button interface), a rule-engine
        // entry beside the sync (1) and exclusive (2) ones, applied as an entry in force.
        public enum InterfaceType
        {
            skLogicTypeBtnKey = (int)EnumCodec.InterfaceType.kInterfaceType_Button
        }

        public enum TLogicType
        {
            LogicTypeRuleEngine = 3
        }

        public enum TLogicAction
        {
            LogicActionSetupNames = (int)EnumCodec.TLogicAction.kLogicAction_normal
        }

        public enum TX1FaceplateButtonConfiguration
        {
            X1FaceplateTypeSimple,
            X1FaceplateTypeSimpleLock,
            X1FaceplateTypeVerboseLock
        }

        public enum TX2FaceplateButtonConfiguration
        {
            X2FaceplateTypeScenes0,
            X2FaceplateTypePower1,
            X2FaceplateTypeSimple1,
            X2FaceplateTypeSimple2,
            X2FaceplateTypeSimple3,
            X2FaceplateTypeSimple4,
            X2FaceplateTypeScenes4
        }
    }

    /// <summary>
    /// Address of a rule-engine logic entry: network, device, interface, primary and master (the
    /// device protocol's ExtendedAddress: PAN, logical address, interface, channel, sub-channel).
    /// </summary>
    public class TLogicId : ExtendedAddress
    {
        public TLogicId(ushort networkAddress, ushort deviceAddress, ImxTargetedBudDataContainer.InterfaceType interfaceType, ushort primaryId, ushort masterId)
            : base(networkAddress, deviceAddress, (EnumCodec.InterfaceType)interfaceType, primaryId, masterId)
        {
        }
    }

    /// <summary>One rule-engine logic entry that a keypad hands to its child keypads (a LogicEntry).</summary>
    public class TLogicEntry : LogicEntry
    {
        public TLogicEntry(TLogicId id, ImxTargetedBudDataContainer.TLogicType type, ImxTargetedBudDataContainer.TLogicAction action)
            : base(id, (EnumCodec.TLogicType)type, (EnumCodec.TLogicAction)action)
        {
        }
    }
}
