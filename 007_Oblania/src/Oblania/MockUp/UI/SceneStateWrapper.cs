/*
 * Presents one SceneState entity to WPF bindings as an MVVM Light view model. Most properties read
 * and write straight through to the wrapped entity and raise PropertyChanged, and many setters
 * also raise SceneStateDataNeedsSave so an owner can persist the change. Assigning Target scans
 * the third-party outputs under the target group and caches flags and per-channel maxima. These
 * caches decide which DMX channels apply and whether each channel is shown on a 0–255 or a 0–65535
 * scale over the same stored ushort. Edits to DMX channel values restart a one-second timer, and
 * when it expires the 8-bit/16-bit conflict text is refreshed. Fade times are capped by the limit
 * given to SetFadeTimeLimit, and messages go out through the injected messenger when the target
 * changes or a DMX preview is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Controller.Helpers;
using ContactClosureLevel = Oblania.Data.Entities.ContactClosureStates;

namespace Oblania.MockUp.UI
{
	/// <summary>
	/// Wrapper for a SceneState, the data of which could be stored in a Scene
	/// </summary>
	public partial class SceneStateWrapper : ViewModelBase
	{

		#region Constants
		/// <summary>
		/// Length of dmxLabels; UpdateDMXUI fills the array with a literal loop bound of 6, so the
		/// two must stay equal.
		/// </summary>
		private const int kNumDMXValues = 6;
		#endregion

		#region Event Handlers
		public event EventHandler TargetChanged;
		public event EventHandler PowerStateChanged;
		public event EventHandler FadeRateChanged;
		public event EventHandler ChromaticityXChanged;
		public event EventHandler ChromaticityYChanged;
		public event EventHandler IntensityChanged;
		public Action EnableThirdPartyPopup;
		/// <summary>
		/// Raised by the colour, intensity, power, enabled, content, fade-rate and Target setters;
		/// the analog, dimmer, contact-closure and DMX setters only raise PropertyChanged.
		/// </summary>
		public event EventHandler SceneStateDataNeedsSave;
		#endregion

		#region Properties
		#region Public Properties
		/// <summary>
		/// The backing entity, exposed as a public field; ToSceneState returns it, and every
		/// pass-through property reads and writes it directly.
		/// </summary>
		public SceneState sceneState;

		public ControllerScene Scene
		{
			get
			{
				return _scene;
			}
		}

		public bool HasThirdPartyItems
		{
			get
			{
				return _hasThirdPartyItems;
			}
		}

		public bool Is010VOutput
		{
			get
			{
				return _is010VOutput;
			}
		}
		public bool IsDimmerOutput
		{
			get
			{
				return _isDimmerOutput;
			}
		}

		public bool Is010OrDimmerOutput
		{
			get
			{
				return Is010VOutput || IsDimmerOutput;
			}
		}

		public bool IsContactClosureOutput
		{
			get
			{
				return _isContactClosureOutput;
			}
		}

		public bool IsDMXOut
		{
			get
			{
				return _isDMXOut;
			}
		}


		public bool HasDMXFade
		{
			get
			{
				return _hasDMXFade;
			}
		}

		/// <summary>
		/// Clamped to 60000 here rather than to the fade-time limit, and unlike the channel values
		/// below it doesn't restart the conflict timer.
		/// </summary>
		public ushort DMXFadeValue
		{
			get { return sceneState.DMXValues.FadeRateSeconds; }
			set
			{
				if (value > 60000)
				{
					value = 60000;
				}
				sceneState.DMXValues.FadeRateSeconds = value;
				RaisePropertyChanged(() => DMXFadeValue);
			}
		}

		public bool HasDMXA
		{
			get
			{
				return _hasDMXA;
			}
		}

		public int MaxDMXA
		{
			get
			{
				return _maxDMXA;
			}
		}

		/// <summary>
		/// The entity holds 16-bit values. When every fixture under the target that has this
		/// channel is 8-bit, MaxDMXA is 255 and the UI sees the high byte: a stored 65280 reads as
		/// 65280/256 = 255, a stored 300 reads as 1, and writing 255 stores 65280. With a 65535
		/// maximum the value passes through unchanged.
		/// </summary>
		public ushort DMXAValue
		{
			get {

				ushort divisor = 1;
				if (MaxDMXA == 255)
				{
					divisor = 256;
				}
				return (ushort) (sceneState.DMXValues.Amber / divisor); }
			set {

				if (MaxDMXA == 255)
				{
					value = (ushort) (value * 256);
				}
				sceneState.DMXValues.Amber = value;
				RaisePropertyChanged(() => DMXAValue);
				// Each channel edit restarts the debounce timer, so the conflict properties
				// refresh one second after the last change.
				RunChangeTimer();

			}
		}

		public bool HasDMXR
		{
			get
			{
				return _hasDMXR;
			}
		}

		public int MaxDMXR
		{
			get
			{
				return _maxDMXR;
			}
		}

		/// <summary>
		/// Same 256 scaling as DMXAValue, keyed on MaxDMXR.
		/// </summary>
		public ushort DMXRValue
		{
			get {
				ushort divisor = 1;
				if (MaxDMXR == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Red / divisor);
			}
			set {

				if (MaxDMXR == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Red = value;
				RaisePropertyChanged(() => DMXRValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXG
		{
			get
			{
				return _hasDMXG;
			}
		}

		public int MaxDMXG
		{
			get
			{
				return _maxDMXG;
			}
		}


		public ushort DMXGValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXG == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Green / divisor);
			}
			set {

				if (MaxDMXG == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Green = value;
				RaisePropertyChanged(() => DMXGValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXB
		{
			get
			{
				return _hasDMXB;
			}
		}

		public int MaxDMXB
		{
			get
			{
				return _maxDMXB;
			}
		}

		public ushort DMXBValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXB == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Blue / divisor);
			}
			set {

				if (MaxDMXB == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Blue = value;
				RaisePropertyChanged(() => DMXBValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXW
		{
			get
			{
				return _hasDMXW;
			}
		}

		public int MaxDMXW
		{
			get
			{
				return _maxDMXW;
			}
		}

		public ushort DMXWValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXW == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.White / divisor);
			}
			set {
				if (MaxDMXW == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.White = value;
				RaisePropertyChanged(() => DMXWValue);
				RunChangeTimer();
			}
		}

		public bool HasDMXX
		{
			get
			{
				return _hasDMXX;
			}
		}

		public int MaxDMXX
		{
			get
			{
				return _maxDMXX;
			}
		}

		public ushort DMXXValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXX == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.X / divisor);
			}
			set {

				if (MaxDMXX == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.X = value;
				RaisePropertyChanged(() => DMXXValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXY
		{
			get
			{
				return _hasDMXY;
			}
		}

		public int MaxDMXY
		{
			get
			{
				return _maxDMXY;
			}
		}

		public ushort DMXYValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXY == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Y / divisor);
			}
			set {

				if (MaxDMXY == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Y = value;
				RaisePropertyChanged(() => DMXYValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXV
		{
			get
			{
				return _hasDMXV;
			}
		}

		public int MaxDMXV
		{
			get
			{
				return _maxDMXV;
			}
		}

		public ushort DMXVValue
		{
			get 
			{ 
				ushort divisor = 1;
				if (MaxDMXV == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Vibrancy / divisor);
			}
			set 
			{ 
				if (MaxDMXV == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Vibrancy = value;
				RaisePropertyChanged(() => DMXVValue);
				RunChangeTimer();
			}
		}

		public bool HasDMXCCT
		{
			get
			{
				return _hasDMXCCT;
			}
		}

		public int MaxDMXCCT
		{
			get
			{
				return _maxDMXCCT;
			}
		}

		public ushort DMXCCTValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXCCT == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.CCT / divisor);
			}
			set {

				if (MaxDMXCCT == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.CCT = value;
				RaisePropertyChanged(() => DMXCCTValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXDuv
		{
			get
			{
				return _hasDMXDuv;
			}
		}

		public int MaxDMXDuv
		{
			get
			{
				return _maxDMXDuv;
			}
		}

		public ushort DMXDuvValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXDuv == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.DUV / divisor); }
			set {

				if (MaxDMXDuv == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.DUV = value;
				RaisePropertyChanged(() => DMXDuvValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXI
		{
			get
			{
				return _hasDMXI;
			}
		}

		public int MaxDMXI
		{
			get
			{
				return _maxDMXI;
			}
		}

		public ushort DMXIValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXI == 255)
				{
					divisor = 256;
				}
				return (ushort)(sceneState.DMXValues.Intensity / divisor);
			}
			set {

				if (MaxDMXI == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.Intensity = value;
				RaisePropertyChanged(() => DMXIValue);
				RunChangeTimer();

			}
		}

		public bool HasDMXF
		{
			get
			{
				return _hasDMXF;
			}
		}

		public int MaxDMXF
		{
			get
			{
				return _maxDMXF;
			}
		}

		/// <summary>
		/// Maps to the entity's FadeTime; its maximum comes from the CCT-profile fixtures rather
		/// than from a channel type, see _maxDMXF.
		/// </summary>
		public ushort DMXFValue
		{
			get { 
				ushort divisor = 1;
				if (MaxDMXF == 255)
				{
					divisor = 256;
				}
				return (ushort) (sceneState.DMXValues.FadeTime / divisor);
			}
			set {

				if (MaxDMXF == 255)
				{
					value = (ushort)(value * 256);
				}
				sceneState.DMXValues.FadeTime = value;
				RaisePropertyChanged(() => DMXFValue);
				RunChangeTimer();

			}
		}

		/// <summary>
		/// Only the presence of a master-intensity channel is tracked; it has no maximum and the
		/// conflict scan skips it.
		/// </summary>
		public bool HasDMXMasterI
		{
			get
			{
				return _hasDMXMasterI;
			}
		}

		/// <summary>
		/// Rebuilds the conflict string on every read; an empty string means no channel type is
		/// split between 8-bit and 16-bit fixtures.
		/// </summary>
		public bool HasDMXValueSizeConflict
		{
			get
			{
				return GetDMXValueSizeConflicts() != "";
			}
		}

		public string DMXValueSizeConflictString
		{
			get
			{
				return GetDMXValueSizeConflicts();
			}
		}

		public bool DoesNotHaveThirdPartyOutputs
		{
			get
			{
				return !HasThirdPartyItems;
			}
		}

		/// <summary>
		/// Recomputes every cached capability flag and maximum from the third-party outputs under
		/// Target, treated as a Group. With a null Target all flags are false and each maximum is
		/// 65535. It raises no PropertyChanged itself, so callers rely on the Target setter's
		/// blanket refresh.
		/// </summary>
		public void UpdateThirdPartyAttributes()
		{
			_hasThirdPartyItems = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any());
			_is010VOutput = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Where(s => ((s is AnalogIoConfiguration)) == true).Any(s => ((s as AnalogIoConfiguration).Is010VOutput) == true));
			_isDimmerOutput = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is Dimmer)) == true));
			_isContactClosureOutput = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Where(s => ((s is AnalogIoConfiguration)) == true).Any(s => ((s as AnalogIoConfiguration).IsContactClosureOutput) == true));
			_isDMXOut = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture)) == true));
			_hasDMXF = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.IsCCT())) == true));
			// This is 255 when no CCT-profile fixture has four bytes of data. That includes a
			// target with no CCT fixtures at all, because All over an empty sequence is true; only
			// a null Target gives 65535.
			_maxDMXF = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Where(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.IsCCT()))).All(p => ((p as DmxOutFixture).Profile.HasFourBytesOfData()) == false)) ? 255 : 65535;
			// True when any DMX fixture uses a non-CCT profile; a target mixing CCT and non-CCT
			// fixtures sets both this and _hasDMXF.
			_hasDMXFade = (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.IsCCT()) == false)));
			// Each maximum is computed after its Has flag, since MaxDMXAttributeValue takes that
			// flag as input.
			_hasDMXR = HasDMXAttribute(DMXChannelType.R);
			_maxDMXR = MaxDMXAttributeValue(DMXChannelType.R, HasDMXR);
			_hasDMXG = HasDMXAttribute(DMXChannelType.G);
			_maxDMXG = MaxDMXAttributeValue(DMXChannelType.G, HasDMXG);
			_hasDMXB = HasDMXAttribute(DMXChannelType.B);
			_maxDMXB = MaxDMXAttributeValue(DMXChannelType.B, HasDMXB);
			_hasDMXA = HasDMXAttribute(DMXChannelType.A);
			_maxDMXA = MaxDMXAttributeValue(DMXChannelType.A, HasDMXA);
			_hasDMXW = HasDMXAttribute(DMXChannelType.W);
			_maxDMXW = MaxDMXAttributeValue(DMXChannelType.W, HasDMXW);
			_hasDMXX = HasDMXAttribute(DMXChannelType.X);
			_maxDMXX = MaxDMXAttributeValue(DMXChannelType.X, HasDMXX);
			_hasDMXY = HasDMXAttribute(DMXChannelType.Y);
			_maxDMXY = MaxDMXAttributeValue(DMXChannelType.Y, HasDMXY);
			_hasDMXV = HasDMXAttribute(DMXChannelType.V);
			_maxDMXV = MaxDMXAttributeValue(DMXChannelType.V, HasDMXV);
			_hasDMXCCT = HasDMXAttribute(DMXChannelType.CCT);
			_maxDMXCCT = MaxDMXAttributeValue(DMXChannelType.CCT, HasDMXCCT);
			_hasDMXDuv = HasDMXAttribute(DMXChannelType.Duv);
			_maxDMXDuv = MaxDMXAttributeValue(DMXChannelType.Duv, HasDMXDuv);
			_hasDMXI = HasDMXAttribute(DMXChannelType.I);
			_maxDMXI = MaxDMXAttributeValue(DMXChannelType.I, HasDMXI);
			_hasDMXMasterI = HasDMXAttribute(DMXChannelType.MasterI);
		}

		/// <summary>
		/// True when any DMX fixture under the target has a profile supporting the channel type.
		/// </summary>
		private bool HasDMXAttribute(DMXChannelType type)
		{
			return (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.SupportsChannelType(type)) == true)));
		}

		/// <summary>
		/// Returns 255 only when the channel exists and every fixture supporting it lacks four
		/// bytes of data; one 16-bit fixture, or no supporting fixture, gives 65535. Example: two
		/// 8-bit RGB fixtures give MaxDMXR 255, and adding one 16-bit RGB fixture makes it 65535.
		/// </summary>
		private int MaxDMXAttributeValue(DMXChannelType type, bool hasChannel)
		{
			if (hasChannel == false)
				return 65535;
			if ((Target != null && (Target as Group).DescendantThirdPartyOutputs.Where(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.SupportsChannelType(type))) == true).All(p => ((p as DmxOutFixture).Profile.HasFourBytesOfData()) == false))  == false)
				return 65535;
			else
				return 255;
		}

		/// <summary>
		/// This and the next method are the two halves of the conflict test: a type supported by at
		/// least one fixture of each kind is a conflict.
		/// </summary>
		private bool HasDMXAttributeIn8BitProfile(DMXChannelType type)
		{
			return (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.HasFourBytesOfData() == false) && ((s as DmxOutFixture).Profile.SupportsChannelType(type))  == true)));
		}
		private bool HasDMXAttributeIn16BitProfile(DMXChannelType type)
		{
			return (Target != null && (Target as Group).DescendantThirdPartyOutputs.Any(s => ((s is DmxOutFixture) && ((s as DmxOutFixture).Profile.HasFourBytesOfData() == true) && ((s as DmxOutFixture).Profile.SupportsChannelType(type)) == true)));
		}

		/// <summary>
		/// Walks every DMXChannelType except MasterI and collects the conflicting ones. It returns
		/// their display labels joined with ", ", or the empty string when none conflict, which
		/// HasDMXValueSizeConflict tests.
		/// </summary>
		private string GetDMXValueSizeConflicts()
		{
			List<DMXChannelType> typeArray = new List<DMXChannelType>();
			foreach (DMXChannelType s in Enum.GetValues(typeof(DMXChannelType)))
			{
				if (s != DMXChannelType.MasterI)
				{
					if (HasDMXAttributeIn8BitProfile(s) && HasDMXAttributeIn16BitProfile(s))
					{
						typeArray.Add(s);
					}
				}
			}
			if (typeArray.Any() == false)
				return "";
			else
				return string.Join(", ", typeArray.Select(s => DMXChannelTypeConverter.GetDMXChannelTypeLabel(s)));
		}

		/// <summary>
		/// Returns the UI-scaled value, so an 8-bit channel yields 0–255; MasterI and any unlisted
		/// type throw NotImplementedException.
		/// </summary>
		private int getValForChannelType(DMXChannelType type)
		{
			switch (type)
			{
				case DMXChannelType.R:
					return DMXRValue;
				case DMXChannelType.G:
					return DMXGValue;
				case DMXChannelType.B:
					return DMXBValue;
				case DMXChannelType.W:
					return DMXWValue;
				case DMXChannelType.X:
					return DMXXValue;
				case DMXChannelType.Y:
					return DMXYValue;
				case DMXChannelType.V:
					return DMXVValue;
				case DMXChannelType.A:
					return DMXAValue;
				case DMXChannelType.CCT:
					return DMXCCTValue;
				case DMXChannelType.Duv:
					return DMXDuvValue;
				case DMXChannelType.I:
					return DMXIValue;
				case DMXChannelType.F:
					return DMXFValue;
				default:
					throw new NotImplementedException();
					
			}
		}

		/// <summary>
		/// Created lazily on the first DMX channel edit and reused afterwards.
		/// </summary>
		private System.Timers.Timer _dmxChangeTimer;

		/// <summary>
		/// Stopping and restarting resets the one-second countdown, so a burst of slider edits
		/// yields a single refresh one second after the last edit.
		/// </summary>
		public void RunChangeTimer()
		{
			if (_dmxChangeTimer == null)
			{
				_dmxChangeTimer = new System.Timers.Timer(1000);
				_dmxChangeTimer.Elapsed += RunChangeTimerElapsed;
			}
			_dmxChangeTimer.Stop();
			_dmxChangeTimer.Start();
		}

		/// <summary>
		/// Stops the timer first because a System.Timers.Timer repeats by default, then notifies
		/// only the two conflict properties. Without a SynchronizingObject, Elapsed is raised on a
		/// thread-pool thread.
		/// </summary>
		private void RunChangeTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			_dmxChangeTimer.Stop();
			RaisePropertyChanged(() => DMXValueSizeConflictString);
			RaisePropertyChanged(() => HasDMXValueSizeConflict);

		}

		public double ChromaticityX
		{
			get
			{
				return sceneState.ChromaticityX;
			}
			set
			{
				sceneState.ChromaticityX = value;
				RaisePropertyChanged(() => ChromaticityX);
				// ContentForDisplay falls back to these coordinates when Content is null, so its
				// binding is refreshed too.
				RaisePropertyChanged(() => ContentForDisplay);
				OnSceneStateDataNeedsSave();
			}
		}

		public double ChromaticityY
		{
			get
			{
				return sceneState.ChromaticityY;
			}
			set
			{
				sceneState.ChromaticityY = value;
				RaisePropertyChanged(() => ChromaticityY);
				RaisePropertyChanged(() => ContentForDisplay);
				OnSceneStateDataNeedsSave();
			}

		}

		public float FadeRate
		{
			get { return sceneState.FadeRate; }
			set
			{
				// The float goes through uint, so the fraction is dropped before the cap: with a
				// 60-second limit, 75.5 becomes 75 and then 60.
				value = (ushort)capFadeTime((uint)value);

				sceneState.FadeRate = value;
				OnFadeRateChanged();
				OnSceneStateDataNeedsSave();
				RaisePropertyChanged(() => FadeRate);
			}
		}

		public double Intensity
		{
			get
			{
				return sceneState.Intensity;
			}
			set
			{
				sceneState.Intensity = value;
				RaisePropertyChanged(() => Intensity);
				OnSceneStateDataNeedsSave();
			}
		}

		public bool IsOn
		{
			get
			{
				return sceneState.IsOn;
			}
			set
			{
				sceneState.IsOn = value;
				RaisePropertyChanged(() => IsOn);
				OnPowerStateChanged();
				OnSceneStateDataNeedsSave();
			}
		}

		public bool IsEnabled
		{
			get { return sceneState.IsEnabled; }
			set
			{
				sceneState.IsEnabled = value;
				RaisePropertyChanged(() => IsEnabled);
				OnSceneStateDataNeedsSave();
			}
		}

		public LightContent Content
		{
			get { return sceneState.Content; }
			set
			{
				sceneState.Content = value;
				RaisePropertyChanged(() => Content);
				RaisePropertyChanged(() => ContentForDisplay);
				OnSceneStateDataNeedsSave();
				// DimmingCurveSelected is derived from Content, so its binding is re-notified
				// here.
				DetermineDimmingCurveSelected();
			}
		}

		/// <summary>
		/// Used to simplify certain bindings that result otherwise
		/// in awkward null reference exceptions.
		/// </summary>
		public LightContent ContentForDisplay
		{
			// Returns the Content object when set; otherwise it returns a new LightContent
			// carrying only the chromaticity.
			get
			{
				LightContent retContent = new LightContent();
				if (Content == null)
				{
					retContent.XValue = ChromaticityX;
					retContent.YValue = ChromaticityY;
				}
				else
				{
					retContent = Content;
				}

				return retContent;
			}
		}



		/// <summary>
		/// Fixed at six entries; UpdateDMXUI fills the entries in place and then raises DMXLabels
		/// itself, because the setter is not used for that.
		/// </summary>
		string[] dmxLabels = new string[kNumDMXValues];
		public string DMXTextBlockText
		{
			get 
			{
				return dmxTextBlockText;
			}
			set 
			{
				dmxTextBlockText = value;
				RaisePropertyChanged(() => DMXTextBlockText);
			}
		}
		private string dmxTextBlockText = "";

		/// <summary>
		/// Applies only to a DMXOut group target; for any other target it reads 0 and ignores
		/// writes. The value lives in dmxFadeTimeSec, not in the entity, and is capped by the
		/// fade-time limit.
		/// </summary>
		public ushort DMXFadeRateSeconds
		{
			get
			{
				if (checkForTargetGroupType(GroupType.DMXOut) == true)
					return dmxFadeTimeSec;
				else
					return 0;
			}
			set
			{
				if (checkForTargetGroupType(GroupType.DMXOut) == true)
				{
					value = (ushort)capFadeTime(value);
					dmxFadeTimeSec = value;
					RaisePropertyChanged(() => DMXFadeRateSeconds);
				}
			}
		}

		public string[] DMXLabels
		{
			get
			{
				return dmxLabels;
			}
			set
			{
				dmxLabels = value;
				RaisePropertyChanged(() => DMXLabels);
			}
		}

		public ContentTarget Target
		{
			get
			{
				return target;
			}
			// Ordering matters here: the message and event go out first, then the dependent flags
			// are recalculated. RaisePropertyChanged(null) then refreshes every binding at once.
			// UpdateThirdPartyAttributes runs before the preview support is determined.
			set
			{
				target = value;
				OnTargetChanged();
				OnSceneStateDataNeedsSave();
				DetermineDimmingCurveSelected();
				UpdateThirdPartyAttributes();
				DetermineDMXPreviewSupport();
				RaisePropertyChanged(null);
			}
		}

		public ListCollectionView AvailableTargets
		{
			get { return availableTargets; }
			set
			{
				availableTargets = value;
				RaisePropertyChanged(() => AvailableTargets);
			}
		}

		public double WhiteSpectrum
		{
			get
			{
				return sceneState.WhiteSpectrum;
			}
			set
			{
				sceneState.WhiteSpectrum = value;
				RaisePropertyChanged(() => WhiteSpectrum);
				OnSceneStateDataNeedsSave();

			}
		}

		public uint AnalogVoltagePercent
		{
			get
			{
				return sceneState.AnalogOutputValue.OutputVoltagePercent;
			}
			set
			{
				sceneState.AnalogOutputValue.OutputVoltagePercent = value;
				RaisePropertyChanged(() => AnalogVoltagePercent);
			}
		}

		public uint DimmerPercent
		{
			get
			{
				return sceneState.DimmerOutputValue;
			}
			set
			{
				sceneState.DimmerOutputValue = value;
				RaisePropertyChanged(() => DimmerPercent);
			}
		}

		/// <summary>
		/// Clamped to 60000 here; the configured fade-time limit is applied only by
		/// SetFadeTimeLimit.
		/// </summary>
		public uint AnalogOutFadeTime
		{
			get
			{
				return sceneState.AnalogOutputValue.FadeTimeSeconds;
			}
			set
			{
				if (value > 60000u)
				{
					value = 60000u;
				}
				sceneState.AnalogOutputValue.FadeTimeSeconds = value;
				RaisePropertyChanged(() => AnalogOutFadeTime);
			}
		}

		/// <summary>
		/// Shares the entity's FadeRate with the FadeRate property, so editing either changes both.
		/// This path clamps to 60000 instead of the fade limit and raises no FadeRateChanged.
		/// </summary>
		public uint DimmerFadeTime
		{
			get
			{
				return (uint)sceneState.FadeRate;
			}
			set
			{
				if (value > 60000u)
				{
					value = 60000u;
				}
				sceneState.FadeRate = value;
				RaisePropertyChanged(() => DimmerFadeTime);
			}
		}

		/// <summary>
		/// Continuity reads as true; any other state, or a null AnalogOutputValue, reads as false.
		/// The setter writes Continuity or Isolated.
		/// </summary>
		public bool ContactClosureState
		{
			get
			{
				if (sceneState.AnalogOutputValue != null && sceneState.AnalogOutputValue.ContactClosureState == ContactClosureLevel.Continuity)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value == true)
				{
					sceneState.AnalogOutputValue.ContactClosureState = ContactClosureLevel.Continuity;
				}
				else
				{
					sceneState.AnalogOutputValue.ContactClosureState = ContactClosureLevel.Isolated;
				}
				RaisePropertyChanged(() => ContactClosureState);
			}
		}

		public bool DimmingCurveSelected
		{
			get 
			{
				// True only for a non-null Content whose type is DimmingCurve.
				if (Content != null && Content.ContentType == LightContent.ContentTypes.DimmingCurve)
				{
					return true;
				}
				return false; 
			}
		}

		/// <summary>
		/// Set by DetermineDMXPreviewSupport each time Target is assigned.
		/// </summary>
		public bool SupportsDMXPreview
		{
			get 
			{
				return _supportsDMXPreview; }
			set
			{
				_supportsDMXPreview = value;
				RaisePropertyChanged(() => SupportsDMXPreview);
			}
		}


		public IEnumerable<string> Descriptors
		{
			get
			{
				return sceneState.Descriptors;
			}
		}
		
		public ICommand PreviewDmxCommand
		{
			get
			{
				return previewDmxCommand; 
			}
			set
			{
				previewDmxCommand = value;
			}
		}

		/// <summary>
		/// Keyed to _maxDMXF, so the 8-bit case, which includes a target with no CCT fixtures, gets
		/// the seconds suffix.
		/// </summary>
		public String FadeLabel
		{
			get
			{
				if (_maxDMXF == 255)
				return "Fade (s)";
				else
					return "Fade";
			}
		}


		#endregion
		#endregion

		#region Instance Variables

		GalaSoft.MvvmLight.Messaging.IMessenger _messenger;
		ICommand previewDmxCommand;
		bool _thirdPartyEditPopupOpen;
		ICommand _enableThirdPartyEditCommand;
		ControllerScene _scene;
		ListCollectionView availableTargets;
		/// <summary>
		/// Upper bound used by capFadeTime; every constructor sets it through SetFadeTimeLimit
		/// before any capped setter runs.
		/// </summary>
		uint maxFadeTimeSeconds;
		ContentTargetProvider scenePlayer;
		bool _dimmingCurveSelected;
		bool _supportsDMXPreview;
		bool _hasThirdPartyItems;
		bool _is010VOutput;
		bool _isDimmerOutput;
		bool _isContactClosureOutput;
		bool _isDMXOut;
		bool _hasDMXFade;
		bool _hasDMXA;
		int _maxDMXA;
		bool _hasDMXR;
		int _maxDMXR;
		bool _hasDMXG;
		int _maxDMXG;
		bool _hasDMXB;
		int _maxDMXB;
		bool _hasDMXW;
		int _maxDMXW;
		bool _hasDMXX;
		int _maxDMXX;
		bool _hasDMXY;
		int _maxDMXY;
		bool _hasDMXV;
		int _maxDMXV;
		bool _hasDMXCCT;
		int _maxDMXCCT;
		bool _hasDMXDuv;
		int _maxDMXDuv;
		bool _hasDMXI;
		int _maxDMXI;
		bool _hasDMXF;
		int _maxDMXF;
		bool _hasDMXMasterI;
		/// <summary>
		/// Backing value for DMXFadeRateSeconds, held outside the entity.
		/// </summary>
		ushort dmxFadeTimeSec;
		/// <summary>
		/// Backing field of Target; setGroup writes it directly without the setter's side effects.
		/// </summary>
		ContentTarget target;
		#endregion

		#region Constructors
		/// <summary>
		/// Specifying no inputs other than the Scene that contains this SceneState is convenient for creating a new
		/// SceneState specifically for adding to the Scene.
		/// </summary>
		public SceneStateWrapper(GalaSoft.MvvmLight.Messaging.IMessenger messenger, ControllerScene scene, uint fadeTimeSecondsLimit, ContentTargetProvider scenePlayer, Location location)
		{
			_messenger = messenger;
			_thirdPartyEditPopupOpen = false;
			// SetFadeTimeLimit below dereferences DMXValues and AnalogOutputValue, so the new
			// entity must have both.
			sceneState = new SceneState(location);
			_scene = scene;
			sceneState.Scene = scene.ToEntity();
			SetFadeTimeLimit(fadeTimeSecondsLimit);

			// Registrations are keyed on this instance, so each wrapper holds its own
			// subscriptions; the three handlers have empty bodies.
			_messenger.Register<MessageDefinitions.GroupChangedMessage>(this, (msg) => HandleGroupRename(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSceneStateMessage>(this, (msg) => HandleSceneStateTargetChangedMessage(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSelectedMessage>(this, msg => HandleTargetDeletedMessage(msg));

			previewDmxCommand = new RelayCommand((o) =>
			{
				PreviewDmx();
			});

			this.scenePlayer = scenePlayer;
			DetermineDimmingCurveSelected();
			// New states start with a DMX fade of 2, which passes only the 60000 clamp and not the
			// fade-time limit.
			DMXFadeValue = 2;
		}

		/// <summary>
		/// Uses sceneStateBasis as the backing entity instead of creating one, and takes the scene
		/// from the caller without setting the entity's Scene.
		/// </summary>
		public SceneStateWrapper(GalaSoft.MvvmLight.Messaging.IMessenger messenger, ControllerScene scene, Oblania.Data.Entities.SceneState sceneStateBasis, uint fadeTimeSecondsLimit, ContentTargetProvider scenePlayer)
		{
			_messenger = messenger;
			_thirdPartyEditPopupOpen = false;
			_scene = scene;
			sceneState = sceneStateBasis;
			// Missing sub-objects are created before SetFadeTimeLimit, which dereferences both.
			if (sceneState.AnalogOutputValue == null)
			{
				sceneState.AnalogOutputValue = new AnalogOutputValue();
			}
			if (sceneState.DMXValues == null)
			{
				sceneState.DMXValues = new DMXOutputValues();
			}
			SetFadeTimeLimit(fadeTimeSecondsLimit);

			_messenger.Register<MessageDefinitions.GroupChangedMessage>(this, (msg) => HandleGroupRename(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSceneStateMessage>(this, (msg) => HandleSceneStateTargetChangedMessage(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSelectedMessage>(this, msg => HandleTargetDeletedMessage(msg));

			previewDmxCommand = new RelayCommand((o) =>
			{
				PreviewDmx();
			});

			this.scenePlayer = scenePlayer;
			DetermineDimmingCurveSelected();
			// Reassigns the already capped DMX fade through the property, so it is also clamped to
			// 60000 and its binding is notified.
			DMXFadeValue = sceneStateBasis.DMXValues.FadeRateSeconds;
		}

		/// <summary>
		/// Builds a blank entity that shares the source's location and scene, and shares its
		/// messenger, fade limit and scene player. State values, descriptors and Target are not
		/// taken here; CopyContentsOfSceneState copies the values and the target.
		/// </summary>
		public SceneStateWrapper(SceneStateWrapper ssw)
		{
			_messenger = ssw._messenger;
			sceneState = new SceneState(ssw.sceneState.Location);
			sceneState.Scene = ssw.sceneState.Scene;
			SetFadeTimeLimit(ssw.maxFadeTimeSeconds);
			_scene = ssw._scene;

			_messenger.Register<MessageDefinitions.GroupChangedMessage>(this, (msg) => HandleGroupRename(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSceneStateMessage>(this, (msg) => HandleSceneStateTargetChangedMessage(msg));
			_messenger.Register<MessageDefinitions.ContentTargetSelectedMessage>(this, msg => HandleTargetDeletedMessage(msg));

			previewDmxCommand = new RelayCommand((o) =>
			{
				PreviewDmx();
			});

			scenePlayer = ssw.scenePlayer;
			DetermineDimmingCurveSelected();
		}
		#endregion

		#region Protected Methods
		protected virtual void OnSceneStateDataNeedsSave()
		{
			if (SceneStateDataNeedsSave != null)
			{
				SceneStateDataNeedsSave(this, EventArgs.Empty);
			}
		}
		protected virtual void OnTargetChanged()
		{
			// The broadcast carries this wrapper as Tag alongside the target and entity, and the
			// local TargetChanged event fires after it.
			_messenger.Send(new MessageDefinitions.ContentTargetSceneStateMessage { Target = Target, SceneState = sceneState, Tag = this });
			
			if (TargetChanged != null)
			{
				TargetChanged(this, EventArgs.Empty);
			}
		}
		protected virtual void OnPowerStateChanged()
		{
			if (PowerStateChanged != null)
			{
				PowerStateChanged(this, new EventArgs());
			}
		}
		protected virtual void OnFadeRateChanged()
		{
			if (FadeRateChanged != null)
			{
				FadeRateChanged(this, new EventArgs());
			}
		}
		protected virtual void OnChromaticityXChanged()
		{
			if (ChromaticityXChanged != null)
			{
				ChromaticityXChanged(this, new EventArgs());
			}
		}
		protected virtual void OnChromaticityYChanged()
		{
			if (ChromaticityYChanged != null)
			{
				ChromaticityYChanged(this, new EventArgs());
			}
		}
		protected virtual void OnIntensityChanged()
		{
			if (IntensityChanged != null)
			{
				IntensityChanged(this, new EventArgs());
			}
		}
		#endregion

		#region Public Methods
		override public string ToString()
		{
			return GetTagsAsString();
		}

		public string GetTagsAsString()
		{
			// Sorts the descriptors and concatenates them with no separator: {"b","a"} gives "ab",
			// and no descriptors give the empty string.
			List<string> sortedTags = sceneState.Descriptors.OrderBy(x => x).ToList<string>();
			string tagsAsString = "";
			foreach (string tag in sortedTags)
			{
				tagsAsString += tag;
			}

			return tagsAsString;
		}

		public void SetFadeTimeLimit(uint fadeTimeSeconds)
		{
			// Stores the new limit and immediately re-caps the three stored fade values, dropping
			// FadeRate's fraction on the way. Lowering the limit to 30 turns a stored 45 into 30,
			// and raising the limit later doesn't bring back 45.
			maxFadeTimeSeconds = fadeTimeSeconds;
			sceneState.FadeRate = capFadeTime((uint)sceneState.FadeRate);
			sceneState.DMXValues.FadeRateSeconds = (ushort)capFadeTime(sceneState.DMXValues.FadeRateSeconds);
			sceneState.AnalogOutputValue.FadeTimeSeconds = capFadeTime(sceneState.AnalogOutputValue.FadeTimeSeconds);
		}

		public SceneState ToSceneState()
		{
			return sceneState;
		}

		public void CopyContentsOfSceneState(SceneStateWrapper ssw)
		{
			// setGroup sets the target silently, without the Target setter's message, events or
			// preview check. The next call then recomputes this side's maxima so the scaled DMX
			// setters below match the source's scale. IsOn, IsEnabled and the descriptors are not
			// copied.
			setGroup((ssw.Target as Oblania.Data.Entities.Group));
			UpdateThirdPartyAttributes();
			ContactClosureState = ssw.ContactClosureState;
			DimmerFadeTime = ssw.DimmerFadeTime;
			DimmerPercent = ssw.DimmerPercent;
			AnalogVoltagePercent = ssw.AnalogVoltagePercent;
			AnalogOutFadeTime = ssw.AnalogOutFadeTime;
			// These go through the UI-scaled properties. They are copied after this side's Max
			// values have been recalculated for the copied target, so both sides use the same
			// 8-bit or 16-bit scale.
			DMXRValue = ssw.DMXRValue;
			DMXGValue = ssw.DMXGValue;
			DMXBValue = ssw.DMXBValue;
			DMXAValue = ssw.DMXAValue;
			DMXWValue = ssw.DMXWValue;
			DMXXValue = ssw.DMXXValue;
			DMXYValue = ssw.DMXYValue;
			DMXVValue = ssw.DMXVValue;
			DMXFValue = ssw.DMXFValue;
			DMXCCTValue = ssw.DMXCCTValue;
			DMXDuvValue = ssw.DMXDuvValue;
			DMXIValue = ssw.DMXIValue;
			DMXFadeValue = ssw.DMXFadeValue;
			dmxFadeTimeSec = ssw.dmxFadeTimeSec;
			ChromaticityX = ssw.ChromaticityX;
			ChromaticityY = ssw.ChromaticityY;
			Intensity = ssw.Intensity;
			WhiteSpectrum = ssw.WhiteSpectrum;
			Content = ssw.Content;
			UpdateThirdPartyAttributes();
		}

		/// <summary>
		/// Assigns the backing field only: no notification, no save event and no flag
		/// recomputation.
		/// </summary>
		public void setGroup(Group group)
		{
			target = group;
		}

		/// <summary>
		/// When Content is set, the entity's Intensity and IsOn are written onto it and it is
		/// returned. Otherwise a new LightContent is filled from the chromaticity, intensity, power
		/// state and white spectrum, which is truncated to int.
		/// </summary>
		public LightContent GetLightContent()
		{
			LightContent content = new LightContent();
			if (sceneState.Content != null)
			{
				content = sceneState.Content;
				content.Intensity = sceneState.Intensity;
				content.IsOn = sceneState.IsOn;
			}
			else
			{
				content.XValue = sceneState.ChromaticityX;
				content.YValue = sceneState.ChromaticityY;
				content.Intensity = sceneState.Intensity;
				content.WhiteSpectrum = (int)sceneState.WhiteSpectrum;
				content.IsOn = sceneState.IsOn;
			}

			return content;
		}

		public void AddDescriptor(string d)
		{
			sceneState.AddDescriptor(d);
		}

		public void RemoveDescriptor(string d)
		{
			// Skips the call when the entity has no descriptor collection.
			if (sceneState.Descriptors == null)
				return;
			sceneState.RemoveDescriptor(d);
		}

		public void SceneStateChanged_DMX()
		{
			// Does anything only when Target is a DmxOutFixture.
			UpdateDMXUI();
		}

		public void SceneStateChanged_Analog()
		{

		}

		public void SceneStateChanged_Dimmer()
		{
		}

		public void PreviewDmx()
		{
			// Reached through PreviewDmxCommand; sends the whole entity in a SceneStateRequest.
			_messenger.Send(new MessageDefinitions.SceneStateRequest { State = sceneState });
		}
		#endregion

		#region Private Methods

		private uint capFadeTime(uint fadeTime)
		{
			// With a limit of 30, 45 becomes 30 and 20 stays 20; a limit of 0 forces every capped
			// fade to 0.
			if (fadeTime > maxFadeTimeSeconds)
			{
				fadeTime = maxFadeTimeSeconds;
			}
			return fadeTime;
		}

		private bool checkForTargetGroupType(GroupType groupType)
		{
			// False for a null Target.
			if(Target != null && Target.GroupType == groupType)
			{
				return true;
			}
			return false;
		}

		private void HandleGroupRename(MessageDefinitions.GroupChangedMessage msg)
		{

		}

		private void HandleTargetDeletedMessage(MessageDefinitions.ContentTargetSelectedMessage msg)
		{
		}

		/// <summary>
		/// This is called when any sceneState changes its Target.
		/// </summary>
		private void HandleSceneStateTargetChangedMessage(MessageDefinitions.ContentTargetSceneStateMessage msg)
		{
			// do nothing
		}

		private void TransferDMXOutData()
		{
			DmxOutFixture dmx = Target as DmxOutFixture;
		}

		/// <summary>
		/// Call when Target changes or any of the SceneState DMX properties change.
		/// </summary>
		private void UpdateDMXUI()
		{
			// For a DmxOutFixture target, copies the fixture's profile into the entity's DMX
			// values and reads its label and the labels for channels 0–5. DMXTextBlockText's
			// setter has already notified once, so that property is announced twice.
			DmxOutFixture t = Target as DmxOutFixture;

			if (t == null)
			{
				return;
			}

			sceneState.DMXValues.Profile = t.Profile;
			DMXTextBlockText = t.Profile.GetLabel();
			for (int i = 0; i < 6; i++)
			{
				dmxLabels[i] = t.Profile.GetLabelForChannel(i);
			}
			RaisePropertyChanged(() => DMXTextBlockText);
			RaisePropertyChanged(() => DMXLabels);
			RaisePropertyChanged(() => DMXFadeRateSeconds);
		}
		#endregion

		public void DetermineDimmingCurveSelected()
		{
			// Only re-notifies; the value itself is computed from Content on each read.
			RaisePropertyChanged(() => DimmingCurveSelected);
		}
		private void DetermineDMXPreviewSupport()
		{
			// IsDMXOut is tested first, so with a null Target the location is never read;
			// otherwise preview depends on LocationRules for the target's location.
			SupportsDMXPreview = IsDMXOut && LocationRules.SupportsPreview(Target.Location);

		}
	}
}
