/*
 * Applies a scene to a group by sending final states to its analog outputs, then its DMX outputs,
 * then its dimmers. Each send is awaited in turn, so an exception stops the remaining sends.
 */
using System;
using System.Threading.Tasks;

using Oblania.Data.Entities;

public partial class LightingViewModel : ControlContext, ContentTargetProvider, DimmingCurveManager, IKeypadLighting
{
	public async Task ApplyLampStates(Scene scene, Group group)
	{
		foreach (var analogItem in group.AnalogOutputs)
		{
			// The fade is FadeTimeSeconds scaled by 1000; for example, 2 becomes 2000.
			var lampState = scene.AnalogOutputValue.GetSceneLampState(analogItem);
			// One analog output can yield several targets, and each gets the same state and fade.
			var targets = AddressFactory.sngqfuocfh(analogItem);
			foreach (var target in targets)
			{
				await fhflgcdodf[analogItem.Satellite].SendLampState(target,
					lampState,
					null,
					DmxDefinitions.SetLampStateOptions.ApplyFinalStateOnly,
					scene.AnalogOutputValue.FadeTimeSeconds * 1000u,
					0u,
					ushort.MaxValue,
					null,
					false,
					0);
			}
		}
		foreach (var genericVreItem in group.DMXOutputs)
		{
			// Values are generated against each item's own Profile.
			var dmxSceneValues = scene.DMXValues.GetGeneratedDMXValues(DmxDefinitions.SetLampStateOptions.ApplyFinalStateOnly, genericVreItem.Profile);
			var target = AddressFactory.sngqfuocfi(genericVreItem);
			await fhflgcdodf[genericVreItem.Satellite].fvsyrjoxdt(target,
				genericVreItem.Profile,
				dmxSceneValues);
		}
		foreach (var dimmerItem in group.Dimmers)
		{
			// The state comes from the scene alone, so every dimmer in the group gets the same
			// state. FadeRate is cast to uint before scaling; for example, 3 becomes 3000.
			var dimmerLampState = scene.GetSceneLampStateFromDimmer();
			var faderate = ((uint)scene.FadeRate * 1000);
			// Dimmers are keyed by Device, not Satellite.
			await fhflgcdodf[dimmerItem.Device].SendLampState(AddressFactory.sngqfuocfj(dimmerItem),
				dimmerLampState,
				null,
				DmxDefinitions.SetLampStateOptions.ApplyFinalStateOnly,
				faderate,
				0u,
				ushort.MaxValue,
				null,
				false,
				0);
		}
	}
}
