using System;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// The rule-engine and faceplate enums the keypad model names (its logic entries for child
    /// keypads and the X1/X2 faceplate configurations a keypad reports).
    /// </summary>
    public static class ImxTargetedBudDataContainer
    {
        public enum InterfaceType
        {
            skLogicTypeBtnKey
        }

        public enum TLogicType
        {
            LogicTypeRuleEngine
        }

        public enum TLogicAction
        {
            LogicActionSetupNames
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

    /// <summary>Address of a rule-engine logic entry: network, device, interface, primary and master.</summary>
    public class TLogicId
    {
        public TLogicId(ushort networkAddress, ushort deviceAddress, ImxTargetedBudDataContainer.InterfaceType interfaceType, ushort primaryId, ushort masterId)
        {
            NetworkAddress = networkAddress;
            DeviceAddress = deviceAddress;
            InterfaceType = interfaceType;
            PrimaryId = primaryId;
            MasterId = masterId;
        }

        public ushort NetworkAddress { get; private set; }
        public ushort DeviceAddress { get; private set; }
        public ImxTargetedBudDataContainer.InterfaceType InterfaceType { get; private set; }
        public ushort PrimaryId { get; private set; }
        public ushort MasterId { get; private set; }
    }

    /// <summary>One rule-engine logic entry that a keypad hands to its child keypads.</summary>
    public class TLogicEntry
    {
        public TLogicEntry(TLogicId id, ImxTargetedBudDataContainer.TLogicType type, ImxTargetedBudDataContainer.TLogicAction action)
        {
            Id = id;
            Type = type;
            Action = action;
        }

        public TLogicId Id { get; private set; }
        public ImxTargetedBudDataContainer.TLogicType Type { get; private set; }
        public ImxTargetedBudDataContainer.TLogicAction Action { get; private set; }
    }
}
