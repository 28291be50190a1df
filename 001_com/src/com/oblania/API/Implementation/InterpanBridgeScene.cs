/*
 * Adds source and destination scenes to an interpan bridge, each resolved on every read from the
 * object repository.
 */
using com.oblania.API.Drivers;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation {
	class InterpanBridgeScene : InterpanBridge, IInterpanBridgeScene {

		public InterpanBridgeScene(InterpanBridgeEntity entity, SyncService<InterpanBridge> syncService) : base(entity, syncService) { }

		public IScene SourceScene
		{
			get {
				return ObjectRepository.GetInstance(this.PANId).GetItem<Scene>(_entity.SourceId);
			}
		}

		public IScene DestinationScene
		{
			get {
				// The source scene comes from this bridge's own PAN, and the destination scene
				// comes from the destination PAN's repository.
				return ObjectRepository.GetInstance(this._entity.DestinationPAN).GetItem<Scene>(_entity.DestinationId);
			}
		}

	}
}
