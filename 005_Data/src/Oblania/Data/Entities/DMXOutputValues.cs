/*
 * Stores the channel values for a DMX lamp scene and the metadata of a location as JSON-mapped
 * entities. DMXOutputValues keeps one 16-bit value per quantity (colour, white, amber, intensity,
 * CCT, DUV, x/y, vibrancy, fade). Its integer indexer maps a channel number onto those properties
 * according to the fixture type of its Profile. GetGeneratedDMXScene copies the values into a
 * SetLampStateRequest for a caller-supplied profile, scaling them for eight-bit profiles and
 * choosing the transition time. LocationMetaData carries an installation's title, flags, sync
 * status, permission level, version strings and a compatibility enum whose aliases share values
 * with its base members.
 */
using System;

using Oblania.Data.Entities;
using com.oblania.API;
using Newtonsoft.Json;
using static EnumCodec;
using Oblania.Data;
using Oblania.Controller.Helpers;
using OblaniaVersion = FirmwareVersion;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Class to hold values for generating scenes for DMX lamps.
    /// </summary>
    public class DMXOutputValues : UpdatableItem, ISyncable
    {
        #region Constants

        /// <summary>
        /// The number hsi values in a profile
        /// </summary>
        public const int kNumProfileValues = 6;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Backing store for the obsolete Profile property. The indexer reads it to choose a
        /// channel layout, and the constructor sets it to SingleChannelDefault, so an indexer call
        /// works on a fresh instance.
        /// </summary>
        private DmxFixtureTypes _profile;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Deprecated. DmxFixtureType is all you need to determine the profile.
        /// </summary>
        [JsonProperty(PropertyName = "profile")]
        [Obsolete]
        public virtual DmxFixtureTypes Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }

        /// <summary>
        /// Seconds of fade used only when the target profile has no fade-time channel;
        /// GetGeneratedDMXScene then writes it, times ten for eight-bit profiles, into the
        /// transition time in place of FadeTime.
        /// </summary>
        [JsonProperty(PropertyName = "fade_rate_seconds")]
        public UInt16 FadeRateSeconds { get; set; }

        /// <summary>
        /// Channel-number access: key 0 is the first DMX channel of the Profile's fixture type.
        /// Reads and writes go through the same dispatcher, so an index the layout does not use
        /// reads as 0 and a write to it is dropped silently.
        /// </summary>
        public UInt16 this[int key]
        {
            get { return this._GetSetDMXValue(false, key); }
            set { this._GetSetDMXValue(true, key, value); }
        }

        /// <summary>
        /// Also holds the hue: the indexer's hue channel and the scene's hue field both use this
        /// property, as Green and Blue do for saturation and brightness.
        /// </summary>
        [JsonProperty(PropertyName = "red")]
        public virtual UInt16 Red { get; set; }

        [JsonProperty(PropertyName = "green")]
        public virtual UInt16 Green { get; set; }

        [JsonProperty(PropertyName = "blue")]
        public virtual UInt16 Blue { get; set; }

        [JsonProperty(PropertyName = "white")]
        public virtual UInt16 White { get; set; }

        [JsonProperty(PropertyName = "amber")]
        public virtual UInt16 Amber { get; set; }

        [JsonProperty(PropertyName = "intensity")]
        public virtual UInt16 Intensity { get; set; }

        [JsonProperty(PropertyName = "cct")]
        public virtual UInt16 CCT { get; set; }

        [JsonProperty(PropertyName = "duv")]
        public virtual UInt16 DUV { get; set; }

        /// <summary>
        /// The indexer reaches this only through the last channel of a fade-time profile;
        /// GetGeneratedDMXScene overwrites its scaled value with the fade rate when the profile has
        /// no fade-time channel.
        /// </summary>
        [JsonProperty(PropertyName = "fade_time")]
        public virtual UInt16 FadeTime { get; set; }

        /// <summary>
        /// X and Y are set through the indexer only for the kDMX_XYIVibrancy layout, as its
        /// channels 0 and 1.
        /// </summary>
        [JsonProperty(PropertyName = "x")]
        public virtual UInt16 X { get; set; }

        [JsonProperty(PropertyName = "y")]
        public virtual UInt16 Y { get; set; }

        [JsonProperty(PropertyName = "vibrancy")]
        public virtual UInt16 Vibrancy { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Copies all thirteen value properties, including FadeRateSeconds, but leaves Profile and
        /// any base-class state as they are, so the copy keeps its own channel layout. A null
        /// template throws NullReferenceException on the first read.
        /// </summary>
        public void CopyFromTemplate(DMXOutputValues template)
        {
            FadeRateSeconds = template.FadeRateSeconds;
            Red = template.Red;
            Green = template.Green;
            Blue = template.Blue;
            White = template.White;
            Amber = template.Amber;
            Intensity = template.Intensity;
            CCT = template.CCT;
            DUV = template.DUV;
            FadeTime = template.FadeTime;
            X = template.X;
            Y = template.Y;
            Vibrancy = template.Vibrancy;
        }

        /// <summary>
        /// Each _GetSet helper below writes its property only when set is true and returns the
        /// property's value either way, so one call serves both the indexer's getter and its
        /// setter. Hue, saturation and brightness live in Red, Green and Blue.
        /// </summary>
        private UInt16 _GetSetHue(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Red = value;
            }
            return Red;
        }

        private UInt16 _GetSetSaturation(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Green = value;
            }
            return Green;
        }

        private UInt16 _GetSetBrightness(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Blue = value;
            }
            return Blue;
        }

        /// <summary>
        /// Warm is stored in White; the rgbwi and rgbw layouts put it on channel 3.
        /// </summary>
        private UInt16 _GetSetWarm(bool set, UInt16 value = 0)
        {
            if (set)
            {
                White = value;
            }
            return White;
        }

        /// <summary>
        /// Cool is stored in Amber; the rgbai and rgba layouts put it on channel 3, where the warm
        /// layouts put White.
        /// </summary>
        private UInt16 _GetSetCool(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Amber = value;
            }
            return Amber;
        }

        private UInt16 _GetSetIntensity(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Intensity = value;
            }
            return Intensity;
        }

        private UInt16 _GetSetCCT(bool set, UInt16 value = 0)
        {
            if (set)
            {
                CCT = value;
            }
            return CCT;
        }

        private UInt16 _GetSetDUV(bool set, UInt16 value = 0)
        {
            if (set)
            {
                DUV = value;
            }
            return DUV;
        }

        private UInt16 _GetSetVibrancy(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Vibrancy = value;
            }
            return Vibrancy;
        }

        private UInt16 _GetSetX(bool set, UInt16 value = 0)
        {
            if (set)
            {
                X = value;
            }
            return X;
        }

        private UInt16 _GetSetY(bool set, UInt16 value = 0)
        {
            if (set)
            {
                Y = value;
            }
            return Y;
        }

        /// <summary>
        /// Reached only from the fade-time check in _GetSetDMXValue, never from the fixture-type
        /// switch.
        /// </summary>
        private UInt16 _GetSetFadeTime(bool set, UInt16 value = 0)
        {
            if (set)
            {
                FadeTime = value;
            }
            return FadeTime;
        }

        #endregion Public Methods

        #region Constructors

        /// <summary>
        /// Uses the obsolete Profile setter to start with a single-channel layout, under which only
        /// channel 0 (Intensity) is mapped by the indexer.
        /// </summary>
        public DMXOutputValues()
            : base()
        {
            Profile = DmxFixtureTypes.SingleChannelDefault;
            FadeRateSeconds = 0;
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Routes one channel number to the property it stands for under the current Profile. A set
        /// passes the value down and returns it, and a get passes the default 0, which the helpers
        /// ignore.
        /// </summary>
        private UInt16 _GetSetDMXValue(bool set, int key, UInt16 value = 0)
        {
            UInt16 result = 0;
            // Index of the profile's last channel; for example a four-channel profile gives 3.
            int channelIndex = (int)Profile.GetNumChannels() - 1;

            // Checked before the fixture-type switch, so on a fade-time profile the last channel
            // always maps to FadeTime, even if the layout below would give that index another
            // property.
            if (key == channelIndex && Profile.IsFadeTime())
            {
                return _GetSetFadeTime(set, value);
            }
            // Only the fixture-type part of the profile picks the layout; bit size and options do
            // not change which property a channel maps to. A fixture type with no case here leaves
            // result at 0.
            DmxFixtureType channelType = Profile.GetFixtureType();
            switch (channelType)
            {
                case DmxFixtureType.kDMX_rgb:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                    }
                    break;
                // Same as rgb for channels 0 to 2; channel 3 is White and channel 4 Intensity.
                // rgbai differs only in putting Amber on channel 3.
                case DmxFixtureType.kDMX_rgbwi:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                        case 3:
                            result = _GetSetWarm(set, value);
                            break;
                        case 4:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_rgbai:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                        case 3:
                            result = _GetSetCool(set, value);
                            break;
                        case 4:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_rgbi:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                        case 3:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_rgbw:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                        case 3:
                            result = _GetSetWarm(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_rgba:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetHue(set, value);
                            break;
                        case 1:
                            result = _GetSetSaturation(set, value);
                            break;
                        case 2:
                            result = _GetSetBrightness(set, value);
                            break;
                        case 3:
                            result = _GetSetCool(set, value);
                            break;
                    }
                    break;
                // Chromaticity layout: x and y coordinates first, then intensity and vibrancy,
                // with no use of the colour or CCT properties.
                case DmxFixtureType.kDMX_XYIVibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetX(set, value);
                            break;
                        case 1:
                            result = _GetSetY(set, value);
                            break;
                        case 2:
                            result = _GetSetIntensity(set, value);
                            break;
                        case 3:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                // The CCT-based layouts below keep a fixed order (CCT, then DUV, then Intensity,
                // then Vibrancy) and drop the quantities they lack, so indices shift: Intensity is
                // channel 2 here but channel 1 in kDMX_cctIVibrancy.
                case DmxFixtureType.kDMX_cctDuvIVibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                        case 1:
                            result = _GetSetDUV(set, value);
                            break;
                        case 2:
                            result = _GetSetIntensity(set, value);
                            break;
                        case 3:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_cctIVibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                        case 1:
                            result = _GetSetIntensity(set, value);
                            break;
                        case 2:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_cctDuvI:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                        case 1:
                            result = _GetSetDUV(set, value);
                            break;
                        case 2:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_cctI:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                        case 1:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_cctVibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                        case 1:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_IVibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetIntensity(set, value);
                            break;
                        case 1:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                // kDMX_cct maps channel 0 to CCT, while kDMX_IVibrancy maps channels 0 and 1 to
                // Intensity and Vibrancy.
                case DmxFixtureType.kDMX_cct:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetCCT(set, value);
                            break;
                    }
                    break;
                case DmxFixtureType.kDMX_vibrancy:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetVibrancy(set, value);
                            break;
                    }
                    break;
                // These four fixture types share one layout: channel 0 is Intensity and no other
                // index is mapped.
                case DmxFixtureType.kDMX_I:
                case DmxFixtureType.kDMX_scaledI:
                case DmxFixtureType.kDMX_masterI:
                case DmxFixtureType.kDMX_Relay:
                    switch (key)
                    {
                        case 0:
                            result = _GetSetIntensity(set, value);
                            break;
                    }
                    break;
            }
            // Zero for an unmapped index or fixture type, and for a mapped one the property's
            // value after any write.
            return result;
        }

        /// <summary>
        /// Builds a lamp-state request from the stored values for the given profile, not this
        /// instance's Profile, so the same values can be sent under a different layout or bit size.
        /// GetGeneratedDMXValues relies on this to get the output values alone.
        /// </summary>
        public SetLampStateRequest GetGeneratedDMXScene(SetLampStateOptions vlsOptions, DmxFixtureTypes profile)
        {
            ushort divideByValue;

            DmxBitSize bitSize;
            DmxFixtureType fixtureType;
            DmxOptions options;
            // Splits the profile into its bit size, fixture type and options, which are passed on
            // separately to the DmxParameters below.
            profile.Deconstruct(out bitSize, out fixtureType, out options);

            // A separate output type (note its casing) whose lower-case fields the request
            // carries; every quantity is filled in, whatever the fixture type uses.
            DmxOutputValues dmxOutputVals = new DmxOutputValues();

            // The stored values are 16-bit. For eight-bit profiles each value is divided by 256
            // using integer division, which keeps its high byte, so 0xABCD becomes 0xAB. For any
            // other bit size the stored values pass through unchanged.
            if (bitSize == DmxBitSize.kDMX_8bit)
            {
                divideByValue = 256;
            }
            else
            {
                divideByValue = 1;
            }

            // Example for an eight-bit profile: Red 4660 (0x1234) divided by 256 gives 18 (0x12);
            // for any other bit size it stays 4660.
            dmxOutputVals.hue = (ushort)(this.Red / divideByValue);
            dmxOutputVals.saturation = (ushort)(this.Green / divideByValue);
            dmxOutputVals.brightness = (ushort)(this.Blue / divideByValue);
            dmxOutputVals.warm = (ushort)(this.White / divideByValue);
            dmxOutputVals.cool = (ushort)(this.Amber / divideByValue);
            dmxOutputVals.intensity = (ushort)(this.Intensity / divideByValue);
            dmxOutputVals.cct = (ushort)(this.CCT / divideByValue);
            dmxOutputVals.duv = (ushort)(this.DUV / divideByValue);
            dmxOutputVals.transition_time = (ushort)(this.FadeTime / divideByValue);

            dmxOutputVals.x_coord = (ushort)(this.X / divideByValue);
            dmxOutputVals.y_coord = (ushort)(this.Y / divideByValue);
            dmxOutputVals.vibrancy = (ushort)(this.Vibrancy / divideByValue);

            // Profiles without a fade-time channel get their transition time from FadeRateSeconds
            // instead of the FadeTime value scaled above.
            if (profile.IsFadeTime() == false)
            {
                // Widened to uint so the multiplication cannot overflow before the narrowing cast;
                // for example 7 seconds on an eight-bit profile becomes 70.
                uint fadeRate = FadeRateSeconds;
                if (bitSize == DmxBitSize.kDMX_8bit)
                {
                    fadeRate *= 10;
                }
                dmxOutputVals.transition_time = (ushort)fadeRate;
            }

            byte bitFieldData = 0x01; // 0b0001;  // Set bit 0 for "high priority"
            bitFieldData |= (byte)(~((byte)vlsOptions << 1));     // Add bit 1 for "use fade"
            // The DmxParameters are rebuilt from the deconstructed parts of the profile argument,
            // and the priority and fade bits travel in the last argument.
            SetLampStateRequest lampState = new SetLampStateRequest(new DmxParameters(fixtureType, bitSize, options),
                                                                dmxOutputVals,
                                                                0,  // Profile settings stay valid for life of DS session.
                                                                bitFieldData);
            return lampState;
        }

        /// <summary>
        /// Builds the full request, including the bit-field and fade-rate work, and returns only
        /// its output values.
        /// </summary>
        public DmxOutputValues GetGeneratedDMXValues(SetLampStateOptions vlsOptions, DmxFixtureTypes profile)
        {
            return GetGeneratedDMXScene(vlsOptions, profile).DmxOutputVals;
        }


        #endregion Protected Methods
    }

    /// <summary>
    /// OptIn means only members marked JsonProperty are serialized, so the private fields and
    /// DSVersionAsOblaniaVersion never appear in JSON on their own.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class LocationMetaData : TemplatedItem
    {
        #region Enums

        /// <summary>
        /// The aliases after RiseDali reuse the values of the base members, so an alias compares
        /// equal to its base member. Converting a value back to a name may give either name, and a
        /// switch cannot list a base member and its alias as separate cases.
        /// </summary>
        public enum CompatibilityTypes
        {
            [System.ComponentModel.Description("Oblania Only")]
            OblaniaOnly,
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            OblaniaWithHomeworksQS,
            [System.ComponentModel.Description("Oblania with Quantum")]
            OblaniaWithQuantum,
            [System.ComponentModel.Description("Oblania with Global Cache")]
            GlobalCache,
            // 007's location screen: a DALI integration, in which devices may be pasted into a group that has
            // subgroups (the installation list offers it nowhere).
            [System.ComponentModel.Description("Rise DALI")]
            RiseDali,
            // 008's NetworkProvisioner: no integration (Oblania only). Each alias carries its value's description: the
            // name a value shows may be the alias's (CompatibilityDescriptor, the detail screen read it).
            [System.ComponentModel.Description("Oblania Only")]
            None = OblaniaOnly,
            // 008's DeviceCompatibility grades devices by these policy names: no checks without an
            // integration (Ignored), a commercial (Quantum) site refuses the residential family (Strict), a
            // residential (HomeWorks QS) one the commercial family (FutureStrict: not graded yet).
            [System.ComponentModel.Description("Oblania Only")]
            Ignored = OblaniaOnly,
            /// <summary>
            /// Alias of OblaniaWithQuantum, carrying the same description so either name shows the
            /// same text.
            /// </summary>
            [System.ComponentModel.Description("Oblania with Quantum")]
            Strict = OblaniaWithQuantum,
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            FutureStrict = OblaniaWithHomeworksQS,
            // 008's TimeTriggerCommandBuilder: a location integrated with the classic (HomeWorks QS) system,
            // whose devices' show filter passes colour only (that system sets the intensity).
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            Classic = OblaniaWithHomeworksQS,
            // 008's publish builders: the integration (telnet) installation, whose hubs count as telnet hubs
            // (Legacy) and whose scenes turn off the lamps left on when they come on.
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            Legacy = OblaniaWithHomeworksQS,
            // 008's hubs' data publish: the same integration installation, whose scenes the hubs name for telnet.
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            Integration = OblaniaWithHomeworksQS,
            /// <summary>
            /// Another alias of OblaniaWithHomeworksQS, so a check against it also holds for a
            /// location typed Classic, Legacy or Integration, and for the reverse.
            /// </summary>
            [System.ComponentModel.Description("Oblania with HomeWorks QS")]
            DisableLightsOnWhenSceneChanges = OblaniaWithHomeworksQS
        };

        #endregion Enums

        #region Fields

        private string _title;
        private bool _isActive;
        private bool _isSecureInstallation;
        private LocationSyncStatus _syncStatus;
        private bool _remoteAccessEnabled;
        private bool _isTemplate;
        private bool _isPublicTemplate;
        private InstallationPermissionLevel _permissionLevel;
        private string _createdDSVersion;
        private string _currentDSVersion;
        /// <summary>
        /// Starts as OblaniaOnly, the enum's zero value, which None and Ignored share.
        /// </summary>
        private CompatibilityTypes _compatibilityType;

        #endregion Fields

        #region Public Properties

        [JsonProperty(PropertyName = "title")]
        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [JsonProperty(PropertyName = "is_active")]
        public virtual bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        [JsonProperty(PropertyName = "is_secure_installation")]
        public virtual bool IsSecureInstallation
        {
            get { return _isSecureInstallation; }
            set { _isSecureInstallation = value; }
        }

        [JsonProperty(PropertyName = "sync_status")]
        public virtual LocationSyncStatus SyncStatus
        {
            get { return _syncStatus; }
            set { _syncStatus = value; }
        }

        /// <summary>
        /// The field is a plain bool, so a JSON null here is skipped on reading and the field keeps
        /// its current value instead of failing conversion.
        /// </summary>
        [JsonProperty(PropertyName = "remote_access_enabled", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool RemoteAccessEnabled
        {
            get { return _remoteAccessEnabled; }
            set { _remoteAccessEnabled = value; }
        }

        [JsonProperty(PropertyName = "is_template", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool IsTemplate
        {
            get { return _isTemplate; }
            set { _isTemplate = value; }
        }

        [JsonProperty(PropertyName = "is_public_template", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool IsPublicTemplate
        {
            get { return _isPublicTemplate; }
            set { _isPublicTemplate = value; }
        }

        [JsonProperty(PropertyName = "permission_level", NullValueHandling = NullValueHandling.Ignore)]
        public virtual InstallationPermissionLevel PermissionLevel
        {
            get { return _permissionLevel; }
            set { _permissionLevel = value; }
        }

        /// <summary>
        /// The creation-time version is read from the JSON key "version"; the current one has its
        /// own key below.
        /// </summary>
        [JsonProperty(PropertyName = "version")]
        public virtual string CreatedDSVersion
        {
            get { return _createdDSVersion; }
            set { _createdDSVersion = value; }
        }

        [JsonProperty(PropertyName = "current_version")]
        public string CurrentDSVersion
        {
            get { return _currentDSVersion; }
            set { _currentDSVersion = value; }
        }

        /// <summary>
        /// Computed on every read and never serialized: it parses the current version string when
        /// it has content, and falls back to the creation version when the current one is null or
        /// empty. OblaniaVersion is the alias for FirmwareVersion declared at the top.
        /// </summary>
        [JsonIgnore]
        public OblaniaVersion DSVersionAsOblaniaVersion
        {
            get
            {
                OblaniaVersion version;
                if (!string.IsNullOrEmpty(CurrentDSVersion))
                {
                    version = ServerConfiguration.ParseDSVersion(CurrentDSVersion);
                }
                else
                {
                    version = ServerConfiguration.ParseDSVersion(CreatedDSVersion);
                }
                return version;
            }
        }

        [JsonProperty(PropertyName = "compatibility_type")]
        public virtual CompatibilityTypes CompatibilityType
        {
            get { return _compatibilityType; }
            set { _compatibilityType = value; }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Adds nothing to the base construction, so strings start null, flags false, and the
        /// compatibility type OblaniaOnly until JSON or a caller sets them.
        /// </summary>
        public LocationMetaData()
            : base()
        {
        }

        #endregion Constructors
    }
}
