/*
 * Creates, looks up and removes the buttons of a touchpad faceplate, and changes the faceplate's
 * brightness. Each create method first builds a TouchpadButton linked to this faceplate through
 * CreateButtonCommon, then builds an input-fixture state whose ParentInputFixtureId is that
 * button's Id, so the button must exist before its state. Both objects are finished by awaiting
 * ProductionRequirementsComplete on a new synchronizer wrapped around the same sync service passed
 * in at construction. Button and global ids come either from the caller or from the next free
 * value in the PAN's object repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using com.oblania.API.Utilities;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using com.oblania.API.Implementation.Entities;
using System.Linq.Expressions;
using com.oblania.API.Implementation.Events;
using com.oblania.API.Implementation.source;
using com.oblania.lib.Butterfly;
using com.oblania.lib.Butterfly.API;
using com.oblania.API.Implementation.Utilities;
using com.oblania.API.Implementation.Utilities.Extensions;
using com.oblania.API.Implementation.SynchronizationServices;
using com.oblania.API.Implementation;

namespace com.oblania.API.Implementation
{
    internal class TouchpadFaceplate : IOInterface, ITouchpadFaceplate, IIOInterface, IRemote, IBaseObject, INotifyPropertyChanged
    {
        /// <summary>
        /// The sync service given to the constructor; every fixture and fixture-state synchronizer
        /// created here wraps it, and brightness updates are sent through it.
        /// </summary>
        private SynchronizeIOInterface _syncService;

        public TouchpadFaceplate(IOInterfaceEntity entity, SynchronizeIOInterface syncService)
            : base(entity, syncService)
        {
            _syncService = syncService;
        }
        /// <summary>
        /// Takes the local and global ids from getButtonId and getGlobalId, so they are one above
        /// the current maximum values, or 0 when no touchpad buttons exist yet.
        /// </summary>
        public async Task<ITouchpadButton> CreateTouchpadActionButtonAsync(string buttonName, ISynthesizedScene targetScene, CancellationToken token = default(CancellationToken))
        {
            return await CreateTouchpadActionButtonCommonAsync(buttonName, this.getButtonId(), this.getGlobalId(), targetScene, token);
        }

        public async Task<ITouchpadButton> CreateTouchpadActionButtonAsync(string buttonName, ushort buttonId, ushort globalId, ISynthesizedScene targetScene = null, CancellationToken token = default(CancellationToken))
        {

            return await CreateTouchpadActionButtonCommonAsync(buttonName, buttonId, globalId, targetScene, token);
        }

        /// <summary>
        /// The state's Type is set to the TouchpadActionButtonPressed type name. With a null
        /// targetScene, SceneId is stored as Guid.Empty instead of a scene Id.
        /// </summary>
        public async Task<ITouchpadButton> CreateTouchpadActionButtonCommonAsync(string buttonName, int buttonId, int globalId, ISynthesizedScene targetScene =  null, CancellationToken token = default(CancellationToken))
        {
            var pan = ObjectRepository.GetInstance(PANId).GetItem<PAN>(PANId); 

            ITouchpadButton actionButton = await CreateButtonCommon(buttonName, buttonId, globalId, token);

            //Create a fixture state for the scene
            var createFixtureStateEntity = new InputFixtureStateEntity()
            {
                PANId = this.PANId,
                ParentInputFixtureId = actionButton.Id,
                Type = typeof(TouchpadActionButtonPressed).Name,
                SceneId = targetScene == null ? Guid.Empty : targetScene.Id
            };
            // A new state synchronizer is built for each call, but it wraps the shared
            // _syncService from the constructor.
            var createFixtureState = new SynchronizeInputFixtureState(_syncService);
            var createFixtureStateEvent = new TouchpadActionButtonPressed(createFixtureStateEntity, createFixtureState);

            await createFixtureStateEvent.ProductionRequirementsComplete(token);

            return actionButton;
        }

        /// <summary>
        /// The level is kept in two places: in the button name, so level 3 gives "Brightness Level
        /// 3 Button", and in the state's Level field, with no scene attached.
        /// </summary>
        public async Task<ITouchpadButton> CreateTouchpadBrightnessLevelButtonAsync(int buttonId, int globalId, int level, CancellationToken token)
        {
            var pan = ObjectRepository.GetInstance(PANId).GetItem<PAN>(PANId);

            var actionButton = await CreateButtonCommon("Brightness Level " + level + " Button", buttonId, globalId, token);

            //Create a fixture state for the brightness level button
            var createFixtureStateEntity = new InputFixtureStateEntity()
            {
                PANId = this.PANId,
                ParentInputFixtureId = actionButton.Id,
                Type = typeof(TouchpadBrightnessLevelButtonPressed).Name,
                SceneId = Guid.Empty,
                Level = level
            };
            var createFixtureState = new SynchronizeInputFixtureState(_syncService);
            var createFixtureStateEvent = new TouchpadBrightnessLevelButtonPressed(createFixtureStateEntity, createFixtureState);

            await createFixtureStateEvent.ProductionRequirementsComplete(token);

            return actionButton;
        }

        /// <summary>
        /// The step value goes into the same Level field used by level buttons; the two kinds are
        /// told apart only by the Type name, TouchpadBrightnessStepButtonPressed here.
        /// </summary>
        public async Task<ITouchpadButton> CreateTouchpadBrightnessStepButtonAsync(int buttonId, int globalId, int step, CancellationToken token)
        {
            var pan = ObjectRepository.GetInstance(PANId).GetItem<PAN>(PANId);

            var actionButton = await CreateButtonCommon("Brightness Step " + step + " Button", buttonId, globalId, token);

            //Create a fixture state for the brightness step button
            var createFixtureStateEntity = new InputFixtureStateEntity()
            {
                PANId = this.PANId,
                ParentInputFixtureId = actionButton.Id,
                Type = typeof(TouchpadBrightnessStepButtonPressed).Name,
                SceneId = Guid.Empty,
                Level = step
            };
            var createFixtureState = new SynchronizeInputFixtureState(_syncService);
            var createFixtureStateEvent = new TouchpadBrightnessStepButtonPressed(createFixtureStateEntity, createFixtureState);

            await createFixtureStateEvent.ProductionRequirementsComplete(token);

            return actionButton;
        }

        public async Task<ITouchpadButton> CreateTouchpadPowerButtonAsync(CancellationToken token)
        {
            return await CreateTouchpadPowerButtonCommonAsync(this.getButtonId(), this.getGlobalId(), token);
        }

        public async Task<ITouchpadButton> CreateTouchpadPowerButtonAsync(int buttonId, int globalId, CancellationToken token)
        {
            return await CreateTouchpadPowerButtonCommonAsync(buttonId, globalId, token);
        }

        /// <summary>
        /// Follows the same two-step pattern as the other create methods, but the state has no
        /// scene and no level, and the button is always named "Power Button".
        /// </summary>
        private async Task<ITouchpadButton> CreateTouchpadPowerButtonCommonAsync(int buttonId, int globalId, CancellationToken token = default(CancellationToken))
        {
            var pan = ObjectRepository.GetInstance(PANId).GetItem<PAN>(PANId);

            var actionButton = await CreateButtonCommon("Power Button", buttonId, globalId, token);

            //Create a fixture state for the power button
            var createFixtureStateEntity = new InputFixtureStateEntity()
            {
                PANId = this.PANId,
                ParentInputFixtureId = actionButton.Id,
                Type = typeof(TouchpadPowerButtonPressed).Name,
                SceneId = Guid.Empty,
            };
            var createFixtureState = new SynchronizeInputFixtureState(_syncService);
            TouchpadPowerButtonPressed createFixtureStateEvent = new TouchpadPowerButtonPressed(createFixtureStateEntity, createFixtureState);

            await createFixtureStateEvent.ProductionRequirementsComplete(token);

            return actionButton;
        }

        /// <summary>
        /// Setting ParentIOInterfaceId to this faceplate's Id is what ties the new button to this
        /// faceplate. Type holds the TouchpadButton class name.
        /// </summary>
        private async Task<ITouchpadButton> CreateButtonCommon( string buttonName, int buttonID, int globalId, CancellationToken token)
        {
            var createEntity = new IOFixtureEntity()
            {
                ButtonId = buttonID,
                GlobalId = globalId,
                PANId = this.PANId,
                ParentIOInterfaceId = this.Id,
                ButtonName = buttonName,
                Type = typeof(TouchpadButton).Name
            };

            var createIO = new SynchronizeIOFixture(_syncService);
            var createIOResponse = new TouchpadButton(createEntity, createIO);
            await createIOResponse.ProductionRequirementsComplete(token);
            return createIOResponse;
        }

        /// <summary>
        /// Resolves the action-button state back to its parent fixture and removes that fixture;
        /// when no action button exists, nothing happens.
        /// </summary>
        public async Task RemoveActionButtonAsync(CancellationToken token = default(CancellationToken))
        {
            if (ActionButton != null)
                await RemoveTouchpadButtonAsync(((IInputFixtureState)ActionButton).InputFixture as ITouchpadButton);
        }

        public async Task RemoveTouchpadButtonAsync(ITouchpadButton button, CancellationToken token = default(CancellationToken))
        {
            // Only buttons found in this faceplate's TouchpadButtons can be removed; any other
            // button raises InvalidOperationException before a delete is sent.
            if (!TouchpadButtons.Contains((IInputFixture)button))
                throw new System.InvalidOperationException();
            var deleteFixture = new SynchronizeIOFixture(_syncService);
            await deleteFixture.DeleteItemAsync(button as TouchpadButton, token);
        }

        /// <summary>
        /// Local ids are scoped to this faceplate: if its buttons have ids 0, 2 and 5, the next id
        /// is 6. Gaps left by removed buttons are not reused.
        /// </summary>
        private int getButtonId()
        {
            if (TouchpadButtons.OfType<ITouchpadButton>().Count() > 0)
                return TouchpadButtons.OfType<ITouchpadButton>().Max(s => s.ButtonId) + 1;
            return 0;
        }
        private int getGlobalId()
        {
            // Global ids are scoped to the whole PAN. The query reads every IOFixture in the
            // repository and keeps those that are touchpad buttons, so if a button on another
            // faceplate has global id 7 and that is the highest, this returns 8.
            var iofixtures = ObjectRepository.GetInstance(this.PANId).GetItems<IOFixture>(s => true).OfType<ITouchpadButton>();
            if (iofixtures.Count() > 0)
                return iofixtures.Max(s => s.GlobalId) + 1;
            return 0;
        }
        /// <summary>
        /// Returns the first state of the button with that local id. The result is null when no
        /// button has the id, and also when the button has no states.
        /// </summary>
        public IInputFixtureState GetTouchpadButton(int localId)
        {
            var button = TouchpadButtons.Where(s => s.ButtonId == localId).FirstOrDefault();
            if (button != null)
                return button.States.FirstOrDefault();

            return null;
        }

        /// <summary>
        /// Searches the PAN repository for the first state that is an ITouchpadActionButton and
        /// whose fixture belongs to this faceplate. If there is none, the result is null.
        /// </summary>
        public ITouchpadActionButton ActionButton
        {
            get
            {
                return (ITouchpadActionButton)ObjectRepository.GetInstance(PANId)
                    .GetItems<InputFixtureState>(s => s is ITouchpadActionButton && s.InputFixture.IOInterface.Id == this.Id)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Unlike ActionButton, this returns every IActionButton state on this faceplate. The query
        /// is lazy, so it runs again each time it is enumerated.
        /// </summary>
        public IEnumerable<IActionButton> ActionButtons
        {
            get
            {
                return ObjectRepository.GetInstance(PANId)
                    .GetItems<InputFixtureState>(s => s is IActionButton && s.InputFixture.IOInterface.Id == this.Id)
                    .Cast<IActionButton>();
            }
        }

        /// <summary>
        /// Read-only here; the value comes straight from the backing entity.
        /// </summary>
        public int Level 
        {
            get { return Entity.Level; }
        }
        /// <summary>
        /// The setter changes only the local entity; nothing in this property sends the change
        /// through the sync service.
        /// </summary>
        public bool UseTriggerBrightness
        {
            get { return Entity.UseTriggerBrightness; }
            set { Entity.UseTriggerBrightness = value; }
        }

        /// <summary>
        /// Makes an asynchronous call to the target <see cref="IOInterface"/> to change the faceplate brightness to a specified value.
        /// </summary>
        /// <param name="value">Brightness data being sent.</param>
        /// <param name="token">The CancellationToken.</param>
        /// <returns>Returns a <see cref="Task"/>.</returns>
        public async Task UpdateBrightness(int value, CancellationToken token = default(CancellationToken))
        {
            // Stops before anything is sent if cancellation was already requested.
            token.ThrowIfCancellationRequested();
            SynchronizationResponse response = await _syncService.UpdateBrightnessAsync(this, value, token);
            // A failed response is turned into a SynchronizationException carrying the response
            // status converted to an integer code. The resync below then does not run.
            if (!response.IsSuccessful)
                throw new SynchronizationException(ErrorCodeConverters.N4StatusToInt(response.Status));
            // After a successful update, a fresh interface synchronizer wrapping the same service
            // resyncs the items.
            SynchronizeIOInterface syncService = new SynchronizeIOInterface(_syncService);
            await syncService.SyncItemsAsync(token);
        }
    }
}
