using System;
using System.Collections.Generic;
using System.Linq;

using Oblania.Utils;

using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// A keypad trigger recalls a scene held by id and looked up through its location; the buttons
    /// that fire it are found by matching their TriggerId against this trigger's Id.
    /// </summary>
    public class KeypadTrigger : Trigger, ISceneLockedTrigger, ISyncable
    {
        public enum TriggerContentType
        {
            Empty,
            Scene,
            TimeTriggerEntry,
            // 008's AnalogCommandBuilder and KeypadLogicBuilder: no content, and a show (its collection of
            // scenes; a keypad's timer button).
            None = Empty,
            SceneCollection = TimeTriggerEntry,
            Timer = TimeTriggerEntry,
            // 008's SatelliteCloudPublisher (the keypads in the hubs' data model): a scene, a show, and the keypad's
            // own logic table (no member of that meaning above).
            LightingScene = Scene,
            TimeTrigger = TimeTriggerEntry,
            TABLE_LOGIC = 3
        }

        public const string Identifier = "KeypadTrigger";

        private TriggerContentType _triggerContent;

        private int _timeTriggerGroupNumber;

        private double _fadeTime;

        private Guid _sceneID;

        [JsonProperty(PropertyName = "trigger_content_type", NullValueHandling = NullValueHandling.Ignore)]
        public TriggerContentType ContentType
        {
            get
            {
                return _triggerContent;
            }
            set
            {
                _triggerContent = value;
            }
        }

        [Obsolete]
        [JsonProperty(PropertyName = "timetrigger_group_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int TimeTriggerGroupNumber
        {
            get
            {
                return _timeTriggerGroupNumber;
            }
            set
            {
                _timeTriggerGroupNumber = value;
            }
        }

        [JsonProperty(PropertyName = "trigger_init_fade_time", NullValueHandling = NullValueHandling.Ignore)]
        public double FadeTime
        {
            get
            {
                return _fadeTime;
            }
            set
            {
                _fadeTime = value;
            }
        }

        [JsonIgnore]
        public virtual Scene Scene
        {
            get
            {
                Scene scene = null;

                if (Location != null)
                {
                    // Stays null when the location is unset or has no scene under SceneId, so
                    // callers must handle a null Scene.
                    Location.ScenesById.TryGetValue(SceneId, out scene);
                }

                return scene;
            }
            set
            {
                // Assigning null stores Guid.Empty and does not delete the scene.
                SceneId = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty(PropertyName = "scene_id")]
        public virtual Guid SceneId
        {
            get
            {
                return _sceneID;
            }
            set
            {
                _sceneID = value;
            }
        }

        [JsonIgnore]
        public IEnumerable<KeypadButton> KeypadButtons
        {
            get
            {
                try
                {
                    // Matches on the published button's TriggerId. Any exception here, such as a
                    // button with no published copy, makes the whole query fall back to the
                    // button's own TriggerId.
                    return Location == null ? new HashSet<KeypadButton>() : Location.KeypadButtons.Where(pb => pb.PublishedButton.TriggerId == Id).ToList();
                }
                catch (Exception)
                {
                    // This fallback runs if the first query throws while it is being built.
                    // The first query is read into a list inside the try, so an exception raised
                    // during its enumeration is caught here.
                    return Location == null ? new HashSet<KeypadButton>() : Location.KeypadButtons.Where(pc => pc.TriggerId == Id);
                }
            }
        }

        [JsonIgnore]
        public IEnumerable<KeypadButton> ActualKeypadButtons
        {
            get
            {
                if (Location == null)
                {
                    return new HashSet<KeypadButton>();
                }

                // A HashSet, so a button reached both directly and through a mirror is listed only
                // once.
                HashSet<KeypadButton> actualKeypadButtons = new HashSet<KeypadButton>();

                // Find all buttons in non mirrored keypads that have this trigger
                // These are themselves actual buttons
                actualKeypadButtons.UnionWith(Location.KeypadButtons.Where(pd => pd.TriggerId == Id && pd.Keypad.LinkState != Entities.Keypad.KeypadLinkState.Mirrored));

                // Find all buttons in mirrored keypads that have a button in their
                // linked keypad that has this trigger.  These are actual buttons too
                foreach (Keypad masterKeypad in Location.Keypads.Where(pe => pe.LinkState == Keypad.KeypadLinkState.Mirrored))
                {
                    // A button on a mirrored keypad counts when the button with the same BtnNum on
                    // its linked keypad carries this trigger. A mirrored keypad never holds the
                    // trigger itself.
                    foreach (KeypadButton masterButton in masterKeypad.Buttons)
                    {
                        foreach (KeypadButton slaveButton in masterKeypad.GetLinkedKeypad().Buttons)
                        {
                            if (slaveButton.BtnNum == masterButton.BtnNum && slaveButton.TriggerId == Id)
                            {
                                actualKeypadButtons.Add(masterButton);
                            }

                        }

                    }



                }

                return actualKeypadButtons;

            }

        }

        [JsonConstructor]
        internal KeypadTrigger()
        {
            TriggerType = TriggerTypes.Keypad;
        }

        public KeypadTrigger(Location location)
        {
            TriggerType = TriggerTypes.Keypad;

            // Registers the new trigger with the location first, because Scene, KeypadButtons and
            // Delete all reach the location through this association.
            location.AddAssociation(this);

            FadeTime = 2;
        }

        public override string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        public void Delete()
        {
            // Clear any trigger on any keypad buttons that were triggered by this trigger

            foreach (var button in Location.KeypadButtons.Where(pf => pf.TriggerId == Id).ToList())
            {
                button.ClearTrigger();
            }

            Location.RemoveAssociation(this);

            // Location is cleared last because the two steps above still need it; Delete cannot be
            // called a second time.
            Location = null;
        }

        public override void Recreate()
        {
            // Buttons are re-pointed before Id changes. KeypadButtons filters on the current Id,
            // so reversing the order would find no buttons.
            Guid newTriggerId = GuidComb.Gen();

            foreach (var keypadButton in KeypadButtons)
            {
                keypadButton.TriggerId = newTriggerId;
            }

            Id = newTriggerId;

            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }

        public void CreateShowEnableScene()
        {
            // Scene must be set before the lines below read it back, and that read needs Location
            // to hold the new scene.
            Scene = new Scene(Location);
            Scene.LogicalIdentifier = Location.GetNextSceneId();
            Scene.SceneType = Scene.SceneTypes.ShowEnable;
            Scene.Name = "ShowEnable";
        }
    }
}
