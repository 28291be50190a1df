namespace com.oblania.API.Implementation
{
    using System.Collections.Generic;

    using com.oblania.API.Implementation.Entities;

    /// <summary>
    /// Dynamic Lamp Scene object implicitly instantiated by the API
    /// </summary>
    internal class DynamicLampSceneCollection : SceneState, IDynamicLampSceneCollection
    {
        /// <summary>
        /// Instantiates a local Scene Collection object used for lighting control
        /// </summary>
        /// <param name="entity">Entity representing the database object</param>
        /// <param name="service">Handler in charge of requests</param>
        public DynamicLampSceneCollection(SceneStateEntity entity, DynamicSync<SceneState> service)
            : base(entity, service)
        {
        }

        /// <inheritdoc />
        public IEnumerable<ISceneState> TimeBoundScenes
        {
            get
            {
                var repo = ObjectRepository.GetInstance(this.PANId);
                // Every scene state whose parent id equals this collection's id is returned,
                // whatever its type, and the query runs again on each access.
                return repo.GetItems<SceneState>(ss => ss.ParentDynamicLampSceneCollection == this.Id);
            }
        }
    }
}
