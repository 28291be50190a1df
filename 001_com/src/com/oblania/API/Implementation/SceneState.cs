/*
 * SceneState wraps one SceneStateEntity. Almost every property reads or writes a field of that
 * entity, while related objects (parent collection, group, control target) are looked up in the
 * ObjectRepository for this object's PANId. The color setters keep ColorMode in step: setting CCT
 * or Duv switches to Tw and recomputes xy from those two values, and setting x or y switches to
 * Xy. CloneAsync builds a new entity from this one, wraps it through ObjectFactory with a
 * DynamicContext taken from the current sync service, and pushes it with CreateAsync. CreateAsync,
 * RefreshAsync and CloneAsync all go through _syncService, so it must be set before any of them is
 * called.
 */
namespace com.oblania.API.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using com.oblania.API.Implementation.Entities;

    /// <summary>
    /// Scene state object implicitly instantiated by the API
    /// </summary>
    internal class SceneState : BaseObject<SceneStateEntity>, ISceneState
    {
        /// <summary>
        /// Handler in charge of requests for this scene state
        /// </summary>
        private DynamicSync<SceneState> _syncService;

        /// <summary>
        /// Instantiates a SceneState object
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="syncService"></param>
        public SceneState(SceneStateEntity entity, DynamicSync<SceneState> syncService)
            : base(entity)
        {
            // Kept for CreateAsync and RefreshAsync, and for CloneAsync, which reads its
            // ServerUrl, UserCredentials and HubCapabilities.
            this._syncService = syncService;
        }

        /// <summary>
        /// Sets data service by reference
        /// </summary>
        /// <param name="svc"></param>
        public override void SetSyncService(SyncService svc)
        {
            // The as cast stores null when svc is not a DynamicSync<SceneState>, so the three
            // async methods need a service of exactly that type.
            this._syncService = svc as DynamicSync<SceneState>;
        }

        /// <summary>
        /// Explicitly overrides ToString to return the Name of the object, prefixed with
        /// "Scene " for TimeBound scenes, or "Time-Bound Group " for Time Bound Collections
        /// </summary>
        /// <returns>String for context and for ItemControl binding</returns>
        public override string ToString()
        {
            // Both checks run in order and a plain SceneState gets no prefix; for example, a
            // TimeBoundSceneState named Dawn gives "Scene Dawn".
            string val = string.Empty;
            if (this is TimeBoundSceneStateCollection)
                val = "Time-Bound Group ";
            if (this is TimeBoundSceneState)
                val = "Scene ";

            return val + Name;
        }

        /// <inheritdoc />
        public Guid SceneId
        {
            get { return this._entity.SceneId; }
            set { this._entity.SceneId = value; }
        }

        /// <inheritdoc />
        public Guid ControlTargetId
        {
            get { return this._entity.ControlTargetId; }
            set { this._entity.ControlTargetId = value; }
        }

        /// <inheritdoc />
        public bool IsTemplate
        {
            get { return this._entity.IsTemplate; }
            set { this._entity.IsTemplate = value; }
        }

        /// <inheritdoc />
        public string Name
        {
            get { return this._entity.Name; }
            set { this._entity.Name = value; }
        }

        /// <inheritdoc />
        public string Description
        {
            get { return this._entity.Description; }
            set { this._entity.Description = value; }
        }

        /// <inheritdoc />
        public IEnumerable<string> CategoryTags
        {
            get
            {
                // A null tag list is replaced by an empty array that is stored in the entity, so
                // this getter never returns null.
                if (this._entity.CategoryTags == null)
                    this._entity.CategoryTags = new string[0];

                // ToArray hands out a copy, so callers cannot change the entity's tags through the
                // returned sequence.
                return this._entity.CategoryTags.ToArray();
            }
            // A null value makes ToArray throw ArgumentNullException, so tags cannot be cleared by
            // assigning null.
            set { this._entity.CategoryTags = value.ToArray(); }
        }

        /// <inheritdoc />
        public bool IsTemplateFavorited
        {
            get { return this._entity.IsTemplateFavorited; }
            set { this._entity.IsTemplateFavorited = value; }
        }

        /// <inheritdoc />
        public bool IsUserCreated
        {
            get { return this._entity.IsUserCreated; }
            set { this._entity.IsUserCreated = value; }
        }

        /// <inheritdoc />
        public Guid TemplateSceneStateId
        {
            get { return this._entity.TemplateSceneStateId; }
            set { this._entity.TemplateSceneStateId = value; }
        }

        /// <inheritdoc />
        public Guid ParentDynamicLampSceneCollection
        {
            get { return this._entity.ParentDynamicLampSceneCollection; }
        }

        /// <inheritdoc />
        public ISceneState ParentLampSceneDynamicCollection
        {
            get
            {
                // Returns null when no SceneState in the repository has the parent's Id.
                var repo = ObjectRepository.GetInstance(this.PANId);
                // The lookup is by ParentDynamicLampSceneCollection, not by TemplateSceneStateId.
                return repo.GetItems<SceneState>(ss => ss.Id == this.ParentDynamicLampSceneCollection).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public IGroup Group
        {
            get
            {
                var repo = ObjectRepository.GetInstance(this.PANId);
                // Only Group items are searched, so a ControlTargetId that points at anything else
                // yields null, the same as ControlTarget.
                return repo.GetItems<Group>(g => g.Id == this._entity.ControlTargetId).FirstOrDefault();
            }
            // The direct cast throws InvalidCastException for an IGroup that is not a Group,
            // unlike the ControlTarget setter, which throws InvalidOperationException.
            set { this._entity.ControlTargetId = ((Group)value).Id; }
        }

        /// <inheritdoc />
        public ushort Brightness
        {
            get { return this._entity.Brightness; }
            set { this._entity.Brightness = value; }
        }

        /// <inheritdoc />
        public int FadeTime
        {
            // FadeTime and FadeRate share the entity's FadeRate field, so setting one changes the
            // other.
            get { return this._entity.FadeRate; }
            set { this._entity.FadeRate = value; }
        }

        /// <inheritdoc />
        public ColorMode ColorMode
        {
            get
            {
                ColorMode c;
                // The stored string is parsed case-insensitively, so "tw" gives Tw; a null or
                // unrecognized string falls back to Xy.
                if (System.Enum.TryParse(this._entity.ColorMode, true, out c))
                    return c;

                return ColorMode.Xy;
            }
            // Stored as the enum's name, which the getter parses back.
            set { this._entity.ColorMode = value.ToString(); }
        }

        /// <inheritdoc />
        public int CCT
        {
            get { return this._entity.CCT; }
            set
            {
                // The value is stored before the conversion runs, because
                // UpdateChromaticityFromCCT reads this.CCT and this.Duv.
                this._entity.CCT = value;
                this.ColorMode = ColorMode.Tw;
                this.UpdateChromaticityFromCCT();
            }
        }

        /// <inheritdoc />
        public double Duv
        {
            get { return this._entity.Duv; }
            set
            {
                this._entity.Duv = value;
                this.ColorMode = ColorMode.Tw;
                this.UpdateChromaticityFromCCT();
            }
        }

        /// <inheritdoc />
        public bool PowerOn
        {
            get { return this._entity.PowerOn; }
            set { this._entity.PowerOn = value; }
        }

        /// <inheritdoc />
        public ushort Vibrancy
        {
            get { return this._entity.Vibrancy; }
            set { this._entity.Vibrancy = value; }
        }

        /// <inheritdoc />
        public double xChromaticity
        {
            get { return this._entity.xChromaticity; }
            set
            {
                // Only x changes here; CCT and Duv keep their last values even though they no
                // longer match the color.
                this._entity.xChromaticity = value;
                this.ColorMode = ColorMode.Xy;
            }
        }

        /// <inheritdoc />
        public double yChromaticity
        {
            get { return this._entity.yChromaticity; }
            set
            {
                this._entity.yChromaticity = value;
                this.ColorMode = ColorMode.Xy;
            }
        }

        /// <inheritdoc />
        public int FadeRate
        {
            get { return this._entity.FadeRate; }
            set { this._entity.FadeRate = value; }
        }

        /// <summary>
        /// Force update of xy chromaticity using internal converter from CCT/D_uv
        /// </summary>
        public void UpdateChromaticityFromCCT()
        {
            // The results are written to the entity fields directly rather than through the
            // xChromaticity and yChromaticity setters, so ColorMode stays Tw after a CCT or Duv
            // change.
            var c = Utilities.ColorUtility.LuminanceConverter.FromCTDuv(this.CCT, this.Duv, false);
            this._entity.xChromaticity = c.x;
            this._entity.yChromaticity = c.y;
        }

        /// <inheritdoc />
        public async Task<SceneState> CloneAsync(CancellationToken token, ISceneState parentDynamicSceneStateCollection = null)
        {
            // Cancellation is checked here and again inside CreateAsync, not while the entity is
            // built.
            token.ThrowIfCancellationRequested();
            // The copy clears SceneId and ControlTargetId, resets the template flags, marks it
            // user-created and links it back through TemplateSceneStateId to this object's Id. The
            // same CategoryTags instance is shared with the new entity.
            SceneStateEntity dynSceneEntity = new SceneStateEntity
            {
                PANId = _entity.PANId,
                Type = _entity.Type,

                SceneId = Guid.Empty,
                ControlTargetId = Guid.Empty,
                IsTemplate = false,
                Name = _entity.Name,
                Description = _entity.Description,
                CategoryTags = _entity.CategoryTags,
                TemplateSceneStateId = this.Id,
                IsTemplateFavorited = false,
                IsUserCreated = true,

                Brightness = _entity.Brightness,
                ColorMode = _entity.ColorMode,
                CCT = _entity.CCT,
                Duv = _entity.Duv,
                PowerOn = _entity.PowerOn,
                Vibrancy = _entity.Vibrancy,
                xChromaticity = _entity.xChromaticity,
                yChromaticity = _entity.yChromaticity,
                FadeRate = _entity.FadeRate,
                ParentDynamicLampSceneCollection = _entity.ParentDynamicLampSceneCollection,

                UseCircadianTransition = _entity.UseCircadianTransition,
                TimeMode = _entity.TimeMode,
                Zenith = _entity.Zenith,
                AstronomicalTimeReference = _entity.AstronomicalTimeReference,
                Offset = _entity.Offset,
                Hour = _entity.Hour,
                Minute = _entity.Minute
            };

            // Without a parent argument, the clone keeps the original's parent collection.
            if (parentDynamicSceneStateCollection != null)
                dynSceneEntity.ParentDynamicLampSceneCollection = parentDynamicSceneStateCollection.Id;

            // The new object gets its own DynamicContext built from this object's sync-service
            // settings and PANId. It is saved before it is returned, so callers receive an object
            // the server already knows.
            var newScene = ObjectFactory.CreateObject<SceneState>(dynSceneEntity, new DynamicContext(this._syncService.ServerUrl, this.PANId, this._syncService.UserCredentials, this._syncService.HubCapabilities));
            await newScene.CreateAsync(token);

            return newScene;
        }

        /// <inheritdoc />
        public IControlTarget ControlTarget
        {
            get
            {
                var repo = ObjectRepository.GetInstance(this.PANId);
                return repo.GetItems<Group>(g => g.Id == this.ControlTargetId).FirstOrDefault();
            }
            set
            {
                // A null value or a target that is not a Group throws instead of clearing the
                // target.
                var group = value as Group;
                if (group == null)
                    throw new InvalidOperationException();

                this.ControlTargetId = group.Id;
            }
        }

        /// <inheritdoc />
        public async Task CreateAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Creation sends the same update request that is used for existing items.
            await this._syncService.UpdateItemAsync(this, token);
        }

        /// <inheritdoc />
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await this._syncService.RefreshItemAsync(this, token);
        }
    }
}
