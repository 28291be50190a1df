/*
 * Edits one Dimmer entity in place for the dimmer setup screen: each setter copies its accepted
 * value into the entity set by LoadDimmer, which must run first. Trim setters also send the trim
 * as a live intensity to the controller, except while LoadDimmer is copying values in.
 * PopulateDimCurvesAsync should run before LoadDimmer, which picks the selected curve from
 * DimCurves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using CurveType = Oblania.Data.Entities.DimCurveType;

namespace Oblania.MockUp.Modules.SatelliteControl.DimmerConfig
{
    public partial class SetupDimmerViewModel : ViewModelBase, IViewModel
    {
        private IDialogService2 _dialogService;
        private readonly IMessenger _messengerInstance;
        private readonly AppContext _appContext;
        private Dimmer _dimmerEntity;
        /// <summary>
        /// True only inside LoadDimmer, so trims copied from the entity do not send intensity to
        /// the controller.
        /// </summary>
        private bool _updatingTrimSliders;
        private bool _enabled;
        private string _name;
        private uint _highTrim;
        private uint _lowTrim;
        private List<DimCurveItem> _dimCurves;
        private DimCurveItem _selectedDimCurve;
        /// <summary>
        /// Passed unchanged as the option argument of each SetAbsoluteIntensity call.
        /// </summary>
        private static ushort _intensityOption = 65409;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _dimmerEntity.Enabled = _enabled;
                RaisePropertyChanged(() => Enabled);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // Blank or whitespace names are ignored and the previous name stays in field and
                // entity; the change notice still fires, so bindings read back the kept name.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _name = value;
                    _dimmerEntity.Name = _name;
                }
                RaisePropertyChanged(() => Name);
            }
        }

        public uint HighTrim
        {
            get { return _highTrim; }
            set
            {
                // Values in (LowTrim, 100] reach the entity as given. The clamped branches store
                // the clamped value in both the field and the entity.
                if (value <= 100 && value > LowTrim)
                {
                    _highTrim = value;
                    _dimmerEntity.HighTrim = _highTrim;
                }
                else if (value > 100)
                {
                    _highTrim = 100;
                    _dimmerEntity.HighTrim = _highTrim;
                }
                else if (value < LowTrim)
                {
                    // Example: LowTrim 30 and value 20 gives HighTrim 31. A value equal to LowTrim
                    // matches no branch, so nothing is stored, yet the notice and the intensity
                    // update still go out with the old HighTrim.
                    _highTrim = LowTrim + 1;
                    _dimmerEntity.HighTrim = _highTrim;
                }
                RaisePropertyChanged(() => HighTrim);
                // Sends the new high trim itself as the intensity, so the dimmer shows the edited
                // end of its range.
                if (!_updatingTrimSliders) UpdateControllerIntensity(_highTrim);
            }
        }

        public uint LowTrim
        {
            get { return _lowTrim; }
            set
            {
                // The value >= 0 test always holds for uint; a value equal to HighTrim matches no
                // branch and leaves LowTrim as it was.
                if (value >= 0 && value < HighTrim)
                {
                    _lowTrim = value;
                    _dimmerEntity.LowTrim = _lowTrim;
                }
                else if (value > HighTrim)
                {
                    // Example: HighTrim 80 and value 90 gives LowTrim 79; as with HighTrim, the
                    // clamped value is stored in the entity.
                    _lowTrim = HighTrim - 1;
                    _dimmerEntity.LowTrim = _lowTrim;
                }
                RaisePropertyChanged(() => LowTrim);
                if (!_updatingTrimSliders) UpdateControllerIntensity(_lowTrim);
            }
        }

        public List<DimCurveItem> DimCurves
        {
            get
            {
                return _dimCurves;
            }
            set
            {
                _dimCurves = value;
                RaisePropertyChanged(() => DimCurves);
            }
        }

        public DimCurveItem SelectedDimCurve
        {
            get { return _selectedDimCurve; }
            set
            {
                _selectedDimCurve = value;
                _dimmerEntity.DimCurve = SelectedDimCurve.Curve;
                RaisePropertyChanged(() => SelectedDimCurve);
            }
        }

        public SetupDimmerViewModel(IMessenger messengerInstance, IDialogService2 dialogService, AppContext appContext)
        {
            _dialogService = dialogService;
            _messengerInstance = messengerInstance;
            _appContext = appContext;
            DimCurves = new List<DimCurveItem>();
        }

        /// <summary>
        /// Oblania is added first so it heads the list; the rest follow in enum order. Appends, so
        /// calling twice duplicates entries. Runs synchronously despite being async.
        /// </summary>
        public async Task PopulateDimCurvesAsync()
        {
            DimCurves.Add(new DimCurveItem(CurveType.Oblania));
            foreach (CurveType dimCurve in Enum.GetValues(typeof(CurveType)))
            {
                if (dimCurve != CurveType.Oblania) DimCurves.Add(new DimCurveItem(dimCurve));
            }
        }

        public void LoadDimmer(Dimmer d)
        {
            // The flag stays set for all the setter calls below so none of them reaches the
            // controller, and the entity is assigned first because each setter writes into it.
            _updatingTrimSliders = true;
            _dimmerEntity = d;
            Name = _dimmerEntity.Name;
            Enabled = d.Enabled;
            // HighTrim is checked against the LowTrim left from the previous dimmer, since LowTrim
            // is set after it. Example: old LowTrim 50 and new HighTrim 40 store 51 in the new
            // entity.
            HighTrim = d.HighTrim;
            LowTrim = d.LowTrim;
            // FirstOrDefault yields null when DimCurves holds no item with the dimmer's curve,
            // such as before PopulateDimCurvesAsync runs.
            SelectedDimCurve = DimCurves.Where(du => du.Curve == d.DimCurve).FirstOrDefault();
            _updatingTrimSliders = false;
        }

        /// <summary>
        /// Being async void, it cannot be awaited, so the trim setters return before the controller
        /// call finishes. It always passes fade as true with a delay of zero.
        /// </summary>
        private async void UpdateControllerIntensity(uint intensity)
        {
            AppLog.Logger.Debug("Intensity: {0}", intensity);
            if (_dimmerEntity != null)
            {
                await _appContext.Controller.SetAbsoluteIntensity(_dimmerEntity, intensity, true, _intensityOption, 0u);
            }
        }
    }
}

public class DimCurveItem
{
    public CurveType Curve { get; set; }
    public string DisplayValue
    {
        get
        {
            // Curve values without a case here display as Unknown.
            switch (Curve)
            {
                case CurveType.Linear:
                    return "Linear";

                case CurveType.SquareLaw:
                    return "Square Law";

                case CurveType.Oblania:
                    return "Oblania";

                default:
                    return "Unknown";
            }
        }
    }

    public DimCurveItem(CurveType dimCurve)
    {
        Curve = dimCurve;
    }
}

/// <summary>
/// The dimmer setup screen's live trim preview: it sets a dimmer's output on the hub as the trims move.
/// </summary>
public partial interface AppContext
{
    IDimmerOperations Controller { get; }
}

public partial interface IDimmerOperations
{
    System.Threading.Tasks.Task SetAbsoluteIntensity(Dimmer dimmer, uint intensity, bool fade, ushort option, uint delay);
}
