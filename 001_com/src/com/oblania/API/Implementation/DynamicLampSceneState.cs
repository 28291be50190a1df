/*
 * Extends the static lamp scene state with scheduling fields stored on the shared scene state
 * entity. Every property except ClassName reads from or writes to that entity directly. The
 * setters do not call the sync service themselves, so changes stay local until the object is
 * synchronised elsewhere.
 */
using com.oblania.API.Implementation.Entities;
using System;

namespace com.oblania.API.Implementation
{
    internal class DynamicLampSceneState : StaticLampSceneState, IDynamicLampSceneState
    {
        public DynamicLampSceneState(SceneStateEntity entity, SyncService<SceneState> service)
            : base(entity, service)
        {
        }

        /// <summary>
        /// Returns a fixed literal rather than the runtime type name, so a derived class would
        /// still report this name.
        /// </summary>
        public string ClassName { get { return "DynamicLampSceneState"; } }
        /// <summary>
        /// Read-only: the parent collection link comes from the entity's
        /// ParentDynamicLampSceneCollection field and cannot be set through this class.
        /// </summary>
        public Guid ParentDynamicLampSceneStateCollectionGuid { get { return _entity.ParentDynamicLampSceneCollection; } }
        public TimeMode TimeMode { get { return _entity.TimeMode; } set { _entity.TimeMode = value; } }
        /// <summary>
        /// Hour and Minute are stored exactly as given, with no range check here, so a value such
        /// as 25 reaches the entity unchanged.
        /// </summary>
        public int Hour { get { return _entity.Hour; } set { _entity.Hour = value; } }
        public int Minute { get { return _entity.Minute; } set { _entity.Minute = value; } }
        public bool UseCircadianTransition { get { return _entity.UseCircadianTransition; } set { _entity.UseCircadianTransition = value; } }
        public AstronomicalTimeReference AstronomicalTimeReference { get {return _entity.AstronomicalTimeReference; } set{_entity.AstronomicalTimeReference = value;} }
        public double Zenith { get { return _entity.Zenith; } set { _entity.Zenith = value; } }
        public int Offset { get { return _entity.Offset; } set { _entity.Offset = value; } }
    }
}
