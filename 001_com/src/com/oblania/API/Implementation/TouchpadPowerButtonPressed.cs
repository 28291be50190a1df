/*
 * Marks an input fixture state as a touchpad power-button press, adding nothing to the base state.
 */
using com.oblania.API.Implementation.Entities;
using Oblania.Types;

namespace com.oblania.API.Implementation
{
    internal class TouchpadPowerButtonPressed : InputFixtureState, ITouchpadPowerButtonPressed
    {
        public TouchpadPowerButtonPressed(InputFixtureStateEntity entity, ISyncService<InputFixtureState> service) : base(entity, service)
        {
        }
    }
}
