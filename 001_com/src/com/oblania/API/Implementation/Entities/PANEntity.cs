/*
 * Two records for a PAN network. ShallowPANEntity holds its own settings: radio channel and keys,
 * installation and location, daylight-saving and timezone values, slave mode and telnet access.
 * PANEntity adds arrays of every child record kind, so one object can carry a whole network. Both
 * build only a PAN and are internal to the assembly. Equality is BaseEntity's, so the settings and
 * the children are never compared.
 */
using System;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    using Interfaces;
    using Interfaces.SpectrumAPI;
    using Oblania.Types;


    [JsonObject]
    class ShallowPANEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] {typeof (PAN)}; }
        }

        public string Name { get; set; }
        public bool DiscoveryMode { get; set; }
        public int Channel { get; set; }
        public string NetworkKey { get; set; }
        public string TrustCenter { get; set; }
        public int Identifier { get; set; }
        public string ExtendedIdentifier { get; set; }
        public Guid InstallationId { get; set; }
        public string InstallationName { get; set; }
        public int ZipCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool ObservesDST { get; set; }
        public double DSTOffset { get; set; }
        public double Timezone { get; set; }
        public bool SlaveMode { get; set; }
        public bool TelnetEnabled { get; set; }
        public int TelnetPort { get; set; }
        public string TelnetUsername { get; set; }
        public string TelnetPassword { get; set; }
        public int KeypadEngineVersion { get; set; }
    }


    /// <summary>
    /// Inherits Types, so a PANEntity with Type "PAN" builds the same class as the shallow form.
    /// </summary>
    [JsonObject]
    class PANEntity : ShallowPANEntity
    {
        /// <summary>
        /// Nothing initializes these arrays, so any collection missing from the JSON stays null.
        /// </summary>
        public DeviceEntity[] Devices { get; set; }
        public FirmwareEntity[] Firmware { get; set; }
        public EmitterEntity[] Emitters { get; set; }
        public NetworkInterfaceEntity[] NetworkInterfaces { get; set; }
        public IOInterfaceEntity[] IOInterfaces { get; set; }
        public IOFixtureEntity[] IOFixtures { get; set; }
        public InputFixtureStateEntity[] InputFixtureStates { get; set; }
        public SceneEntity[] Scenes { get; set; }
        public SceneStateEntity[] SceneStates { get; set; }
        public GroupEntity[] Groups { get; set; }
        public GroupRelationshipEntity[] GroupRelationships { get; set; }
        public DeviceUsageDataEntity[] DeviceUsageData { get; set; }
        public EventEntity[] Events { get; set; }
        public APIActionEntity[] APIActions { get; set; }
        public BelridorHubEntity[] BelridorHubs { get; set; }
        public BelridorDeviceEntity[] BelridorDevices { get; set; }
        public EmitterSetEntity[] EmitterSets { get; set; }
    }
}
