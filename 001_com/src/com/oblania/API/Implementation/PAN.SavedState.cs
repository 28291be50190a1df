/*
 * Clears a PAN's saved state by deleting every Scene, and then every SceneState, from the object
 * repository for its PANId, one awaited call at a time, through services built on its sync
 * service.
 */
namespace com.oblania.API.Implementation
{
    using com.oblania.API.Implementation.Entities;
    using com.oblania.API.Utilities;
    using Oblania.Types;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    internal partial class PAN : BaseObject<PANEntity>, IPANDelegate, IPANPlugin, IPANSetup, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Removes all <see cref="Scene"/>s and <see cref="SceneState"/>s from this <see cref="PAN"/>'s <see cref="ObjectRepository"/>
        /// </summary>
        /// <returns>An awaiter for completion.</returns>
        internal async Task RemoveSavedStateAsync(CancellationToken token)
        {
            // Scenes are deleted first, and the SceneState pass starts only after the last scene
            // deletion has finished.
            var sceneService = new SceneService((Attributes.IService)this._syncService);
            {
                // The always-true predicate selects every Scene in the repository instance for
                // this PANId.
                foreach (Scene item in ObjectRepository.GetInstance(this.PANId).GetItems<Scene>(scene => true))
                {
                    await sceneService.DeleteItemAsync(item, token);
                }
            }
            var sceneStateService = new SceneStateService((Attributes.IService)this._syncService);
            {
                // Same pattern for SceneState items, with the token passed to each delete call.
                foreach (SceneState item in ObjectRepository.GetInstance(this.PANId).GetItems<SceneState>(scene => true))
                {
                    await sceneStateService.DeleteItemAsync(item, token);
                }
            }
        }
    }
}
