using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Common
{
    /// <summary>
    /// View Model which supports the Resolve Ambiguity dialog. It lists the ambiguous
    /// entities and holds the new name the user enters.
    /// </summary>
    public class ResolveAmbiguityViewModel : OperationErrorViewModel
    {
        #region Public Properties
        /// <summary>
        /// Written only through NewEntityName, so it holds trimmed text once set.
        /// </summary>
        private string _newEntityName;
        /// <summary>
        /// Gets or sets the entities that cause the ambiguity.
        /// </summary>
        public IEnumerable<string> AmbiguousEntities { get; set; }

        /// <summary>
        /// Gets or sets the new name the user wants to give; the value is trimmed.
        /// </summary>
        public string NewEntityName
        {
            get { return _newEntityName; }
            set
            {
                // A null value throws here, because Trim is called on it; callers must pass an
                // empty string rather than null.
                _newEntityName = value.Trim();
            }
        }

        /// <summary>
        /// None of these setters raise property changed, so the view sees only the values in place
        /// when it binds.
        /// </summary>
        private string elaborationText;
        /// <summary>
        /// Gets or sets the text that elaborates on the ambiguity.
        /// </summary>
        public string ElaborationText
        {
            get { return elaborationText; }
            set { elaborationText = value; }
        }

        /// <summary>
        /// Despite the field name, this only backs ShowElaboration.
        /// </summary>
        private bool renameEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether the elaboration is shown.
        /// </summary>
        public bool ShowElaboration
        {
            get { return renameEnabled; }
            set { renameEnabled = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ResolveAmbiguityViewModel class.
        /// </summary>
        public ResolveAmbiguityViewModel(string titleString, string subTitleString, string errorMessage, 
            string elaborationText, string cancelButtonName, string saveName, IEnumerable<string> ambiguousEntities, IMessenger messengerService)
            : base(titleString, subTitleString, errorMessage, cancelButtonName, saveName, messengerService)
        {
            // Starts empty rather than null, so the getter never yields null unless the field is
            // left unset.
            NewEntityName = "";
            AmbiguousEntities = ambiguousEntities;
            ElaborationText = elaborationText;
            // Elaboration is always shown at first; the retry button text comes from saveName and
            // Retry means save here.
            ShowElaboration = true;
        }
        #endregion
    }
}
