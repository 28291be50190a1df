/*
 * Models a keypad trigger that points at a scene by id and is pointed at by keypad buttons through
 * their TriggerId. The scene is resolved on each read from the owning Site's scene map, so only
 * its Guid is stored and serialised. Button lookups scan Site.KeypadButtons every time. Reset and
 * Detach use them to retarget or delete those buttons, so no button keeps an id this trigger no
 * longer holds.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

public class KeypadTrigger : Trigger, IDeviceConfig, IEntity
{
    public enum TriggerContentType { Default, Alternate, Extended }

    public const string TypeKey = "KeypadTrigger";

    TriggerContentType _button_type;
    [JsonProperty("trigger_content_type", NullValueHandling = NullValueHandling.Ignore)]
    public TriggerContentType ContentType
    {
        get { return _button_type; }
        set { _button_type = value; }
    }

    double _trigger_init_fade_time;
    [JsonProperty("trigger_init_fade_time", NullValueHandling = NullValueHandling.Ignore)]
    public double InitFadeTime
    {
        get { return _trigger_init_fade_time; }
        set { _trigger_init_fade_time = value; }
    }

    /// <summary>
    /// Still read from and written to JSON under its key while marked obsolete; nothing in this
    /// class reads the value.
    /// </summary>
    [JsonProperty("timetrigger_group_number", NullValueHandling = NullValueHandling.Ignore)]
    [Obsolete]
    public virtual int GroupNumber {
        get { return _timer_group_number; }
        set
        {
            _timer_group_number = value;
        }
    }
    int _timer_group_number;

    [JsonIgnore]
    public virtual Scene Options {
        // Returns null when there is no Site or scenesById has no entry for SceneId; assigning
        // null stores Guid.Empty.
        get {
            Scene q = null;
            if (Site != null) {
                Site.scenesById.TryGetValue(this.SceneId, out q);
            }
            return q;
        }
        set {
            SceneId = value != null
                ? value.Id
                : Guid.Empty;
        }
    }
    [JsonProperty("scene_id")]
    public virtual Guid SceneId {
        get { return _trigger_preset_id; }
        set {
            _trigger_preset_id = value;
        }
    }
    Guid _trigger_preset_id = Guid.Empty;

    /// <summary>
    /// Used by deserialisation; unlike the Project constructor it neither registers with a project
    /// nor sets the fade time, so InitFadeTime stays 0 unless the JSON supplies it.
    /// </summary>
    [JsonConstructor]
    internal KeypadTrigger()
    {
        base.Kind = Trigger.TriggerKind.Option2;
    }

    public KeypadTrigger(Project l)
    {
        base.Kind = Trigger.TriggerKind.Option2;
        l.AddChild(this);
        InitFadeTime = 2;
    }

    public override string TypeIdentifier
    {
        get
        {
            return StringTable.Get(15964);
        }
    }

    [JsonIgnore]
    public IEnumerable<KeypadButton> ScopedItems
    {
        get
        {
            IEnumerable<KeypadButton> buttons;
            // If reading q.Source.TriggerId throws for any button, the whole query is rebuilt on
            // the button's own TriggerId; the first query is materialised inside the try, so such
            // an exception is caught here.
            try
            {
                buttons = Site == null
                    ? new HashSet<KeypadButton>()
                    : Site.KeypadButtons.Where(q => q.Source.TriggerId == Id).ToList();
            }
            catch (Exception)
            {
                buttons = Site == null
                    ? new HashSet<KeypadButton>()
                    : Site.KeypadButtons.Where(q => q.TriggerId == Id);
            }
            return buttons;
        }
    }

    [JsonIgnore]
    public IEnumerable<KeypadButton> RelatedItems
    {
        get
        {
            if (Site == null)
            {
                return new HashSet<KeypadButton>();
            }
            // Collects two kinds of button. The first are buttons that point here directly on
            // keypads not in the Primary link state. The second are buttons on Primary keypads
            // whose same-numbered button on the parent keypad points here; for example, button 3
            // on a Primary keypad is added when its parent's button 3 has this Id. The set drops
            // duplicates.
            HashSet<KeypadButton> collected = new HashSet<KeypadButton>();
            collected.UnionWith(Site.KeypadButtons
                .Where(q => 
                    q.TriggerId == Id && q.Owner.LinkState != Keypad.LinkState2.Primary));
            IEnumerable<Keypad> floating_displays =
                Site.Keypads
                .Where(q => (q.LinkState == Keypad.LinkState2.Primary));
            foreach (var g in floating_displays)
            {
                foreach (var child in g.Buttons)
                {
                    foreach (var grandchild in g.GetParentKeypad().Buttons)
                    {
                        if (grandchild.Number == child.Number && grandchild.TriggerId == this.Id)
                        {
                            collected.Add(child);
                        }
                    }
                }
            }
            return collected;
        }
    }

    public void Detach()
    {
        // Site must be set. ToList takes a snapshot, so deleting buttons does not change the
        // sequence being enumerated.
        foreach (var button in Site.KeypadButtons.Where(q => q.TriggerId == Id).ToList())
        {
            button.Delete();
        }
        Site.RemoveChild(this);
        Site = null;
    }

    public override void Reset()
    {
        Guid new_guid = GuidFactory.NewGuid();
        // Buttons are retargeted before Id changes because ScopedItems matches on the current Id;
        // afterwards none would match.
        foreach (var button in ScopedItems)
        {
            button.TriggerId = new_guid;
        }
        Id = new_guid;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    public void CreateScene()
    {
        Options = new Scene(Site);
        // Each Options read below looks the new scene up again in Site.scenesById, using the id
        // stored by the assignment above.
        Options.LogicalId = Site.NextSceneIndex();
        Options.SceneType = Scene.SceneMode.Branching;
        Options.Name = StringTable.Get(12645);
    }
}
