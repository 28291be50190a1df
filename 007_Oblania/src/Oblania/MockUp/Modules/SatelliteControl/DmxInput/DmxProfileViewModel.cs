/*
 * Holds one selectable DMX profile entry: a fixture type plus a display name, description and
 * recommended-use text. Each settable property raises a change notification through the base
 * class, so bound views update. GroupMappingViewModel changes IsVisible to filter entries by bit
 * depth, and it matches FixtureType against a stored trigger's profile number.
 */
using System.Threading.Tasks;
using Oblania.MockUp.Modules.LampControl;
using Oblania.Controller.Helpers;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
    public class DmxProfileViewModel : BaseEntryViewModel, IViewModel
    {
        #region Member Variables
        private string _name;
        private string _description;
        private string _recommendedFor;
        private bool _isSelected;
        /// <summary>
        /// Entries start hidden until a bit-depth switch in GroupMappingViewModel makes a subset
        /// visible.
        /// </summary>
        private bool _isVisible = false;
        private DmxFixtureTypes _fixtureType;


        #endregion

        #region Constructor(s)
        /// <summary>
        /// Passes false to the base constructor and turns off name editing, so entries show as
        /// fixed list items that start unselected.
        /// </summary>
        public DmxProfileViewModel(DmxFixtureTypes fixtureType, string profileName, string profileDescription, string profileRecommendedFor)
            : base(false)
        {
            FixtureType = fixtureType;
            Name = profileName;
            Description = profileDescription;
            RecommendedFor = profileRecommendedFor;
            CanEditName = false;
            IsSelected = false;
        }
        #endregion

        #region IViewModel Interface Methods
        /// <summary>
        /// Nothing to reload; the method only satisfies IViewModel and returns an already completed
        /// task.
        /// </summary>
        public async Task RefreshAsync()
        {
        }
        #endregion
        #region Public Properties

        public DmxFixtureTypes FixtureType
        {
            get { return _fixtureType; }
            set { _fixtureType = value; RaisePropertyChanged(() => FixtureType); }
        }
        public bool IsVisible 
        {
            get { return _isVisible; }
            set { _isVisible = value; RaisePropertyChanged(() => IsVisible); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged(() => IsSelected); }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged(() => Name); }
        }

        public string RecommendedFor
        {
            get { return _recommendedFor; }
            set { _recommendedFor = value; RaisePropertyChanged(() => RecommendedFor); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged(() => Description); }
        }
        #endregion
    }
}
