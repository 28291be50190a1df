/*
 * Marks a scene state as a static lamp state, adding no members beyond those inherited from
 * SceneState.
 */
namespace com.oblania.API.Implementation
{
    internal class StaticLampSceneState : SceneState, IStaticLampSceneState
    {
        public StaticLampSceneState(Entities.SceneStateEntity entity, SyncService<SceneState> service)
            : base(entity, service)
        {
        }
    }
}
