/*
 * Drives a master–detail browser of light content categories. LoadMasterOverviewAsync builds the
 * category overview through the dialog service and shows it. Choosing a category there builds a
 * detail view model and switches to detail mode. IsInMasterMode is the flag that picks which
 * screen shows, and the detail's BackRequested event flips it back. The control context from the
 * constructor goes to both the overview and the detail, and the colour director mode goes to the
 * detail only. Cleanup detaches the handlers attached to the overview and the current detail.
 */
using System;
using GalaSoft.MvvmLight;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;

using Oblania.MockUp.Modules.LampControl;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class LightContentModuleViewModel : ViewModelBase,
                                               IViewModel
    {
        #region Fields
        private readonly IDialogService2 dialogService;

        /// <summary>
        /// Both stay null until LoadMasterOverviewAsync and a first category selection have run,
        /// which is why OnDetailClosed and Cleanup check for null.
        /// </summary>
        private CategoryOverviewViewModel masterViewModel;
        private CategoryDetailViewModel detailViewModel;

        //Holds whether the module is in master or detail mode
        private bool isInMasterMode;
        private ControlContext controlContext;
        private ColorDirectorViewModel.ColorDirectorModes toLampColorFuncs;
        #endregion

        public LightContentModuleViewModel(IDialogService2 dialogService, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes toLampColorSample)
        {
            toLampColorFuncs = toLampColorSample;
            this.dialogService = dialogService;
            this.controlContext = controlContext;
        }

        /// <summary>
        /// Must run before the view can show a category list; CategoryMasterVM has no setter, so
        /// the explicit RaisePropertyChanged is what tells bindings the overview now exists.
        /// </summary>
        public async Task LoadMasterOverviewAsync()
        {
            //Create the view model for the "master view"
            masterViewModel = await dialogService.CreateCategoryOverviewViewModel(controlContext);

            //Subscribe to the master view's selected event
            masterViewModel.CategorySelected += OnMasterEntrySelected;
            RaisePropertyChanged(() => CategoryMasterVM);

            IsInMasterMode = true;
        }

        public bool IsInMasterMode
        {
            get
            {
                return isInMasterMode;
            }
            set
            {
                isInMasterMode = value;
                RaisePropertyChanged(() => IsInMasterMode);
            }
        }

        public CategoryOverviewViewModel CategoryMasterVM
        {
            get { return masterViewModel; }
        }

        public CategoryDetailViewModel CategoryDetailVM
        {
            get
            {
                return detailViewModel;
            }
            set
            {
                detailViewModel = value;
                RaisePropertyChanged(() => CategoryDetailVM);
            }
        }

        /// <summary>
        /// Runs as async void to fit the CategorySelected handler shape; the mode switch happens
        /// only after the detail view model has been built, so the overview stays visible while it
        /// loads.
        /// </summary>
        private async void OnMasterEntrySelected(CategoryViewModel selectedGroup)
        {
            //Initialize the detail view
            CategoryDetailViewModel newDetailVM = await dialogService.CreateCategoryDetailViewModel(selectedGroup.Category, controlContext, toLampColorFuncs);

            // The field is set first so that OnDetailClosed and Cleanup can unsubscribe from this
            // detail; the property setter then raises the change notification.
            detailViewModel = newDetailVM;
            detailViewModel.BackRequested += OnDetailClosed;
            CategoryDetailVM = detailViewModel;
            //Switch to IsInMasterMode = false
            IsInMasterMode = false;
        }

        /// <summary>
        /// Unsubscribes from the current detail but leaves it in CategoryDetailVM; the next
        /// selection replaces it.
        /// </summary>
        private void OnDetailClosed()
        {
            if (detailViewModel != null)
                detailViewModel.BackRequested -= OnDetailClosed;
            IsInMasterMode = true;
        }

        #region Cleanup

        /// <summary>
        /// Removes this view model's handlers from the overview and the current detail, so they no
        /// longer call back into it after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (detailViewModel != null)
                detailViewModel.BackRequested -= OnDetailClosed;

            if (masterViewModel != null)
                masterViewModel.CategorySelected -= OnMasterEntrySelected;
        }

        #endregion
    }
}

/// <summary>
/// The light content screens' factory methods (ViewModelFactory.Controller.cs builds each), as the content browser,
/// its category overview and detail and the colour director's presets call them.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Each factory returns a Task, so callers such as LoadMasterOverviewAsync and
    /// OnMasterEntrySelected await the built view model before wiring events to it.
    /// </summary>
    Task<Oblania.MockUp.Modules.LightContentControl.LightContentModuleViewModel> CreateLightContentModuleViewModel(ControlContext lightContentService, ColorDirectorViewModel.ColorDirectorModes colorDirector);

    Task<Oblania.MockUp.Modules.LightContentControl.CategoryOverviewViewModel> CreateCategoryOverviewViewModel(ControlContext lightContentService);

    /// <summary>
    /// Takes the category picked in the overview, plus the context and colour director mode that
    /// the module received in its constructor.
    /// </summary>
    Task<Oblania.MockUp.Modules.LightContentControl.CategoryDetailViewModel> CreateCategoryDetailViewModel(Oblania.Data.Entities.LightContentCategory category, ControlContext lightContentService, ColorDirectorViewModel.ColorDirectorModes colorDirector);

    Task<Oblania.MockUp.Modules.LightContentControl.ContentViewModel> CreateContentViewModel();

    Task<Oblania.MockUp.Modules.LightContentControl.ContentDetailViewModel> CreateContentDetailAsync(Oblania.Data.Entities.LightContent lightContent, ControlContext colors, ColorDirectorViewModel.ColorDirectorModes selection);

    Task<Oblania.MockUp.Modules.LightContentControl.CategoryViewModel> CreateCategoryAsync(Oblania.Data.Entities.LightContentCategory category);
}
