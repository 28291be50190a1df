/*
 * Presents the light content items of one category as a master list with a switchable detail pane.
 * LoadAsync builds one item view model per content through the dialog service and subscribes to
 * its Selected and MoreInfoRequested events. Selecting an item turns it on and, depending on the
 * mode given at construction, makes it the current content. Asking for more info swaps in a detail
 * view model and leaves master mode until that detail raises CloseRequested. Cleanup detaches the
 * item handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using com.oblania.API.Implementation;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;
using Oblania.Service;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class CategoryDetailViewModel : ViewModelBase, IViewModel
    {
        #region Private Fields
        /// <summary>
        /// Filled only by LoadAsync and exposed as LightContentList, so a bound view sees each item
        /// as it is added.
        /// </summary>
        private readonly ObservableCollection<ContentViewModel> _lightContentList;
        private readonly ICommand _backCommand;
        private readonly LightContentCategory _lightContentCategory;
        private readonly IDialogService2 _lightContentService;
        private readonly IMessenger _messenger;
        private readonly ControlContext _app;
        /// <summary>
        /// Fixed at construction; decides whether a selection is pushed to the control context and
        /// is passed on to every detail view model.
        /// </summary>
        private readonly ColorDirectorViewModel.ColorDirectorModes _mode;
        /// <summary>
        /// True shows the list; false shows ContentDetailVM.
        /// </summary>
        private bool _inMasterMode;
        private ContentDetailViewModel _contentDetailVm;
        private string _title;
        #endregion

        #region Public Delegates
        // ReSharper disable once MemberCanBePrivate.Global
        public event Action BackRequested;
        #endregion

        #region Protected Methods
        // ReSharper disable once MemberCanBePrivate.Global
        protected virtual void OnBackRequested()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            var handler = BackRequested;
            if (handler != null)
                handler();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Items are appended without clearing the list, so each call adds another full set.
        /// </summary>
        public async Task LoadAsync()
        {
            var lc = _lightContentCategory.LightContent;
            // Sorted ascending by DisplayOrder; the items are awaited one at a time, so the list
            // keeps that order.
            var lightContentList = lc.OrderBy(p => p.DisplayOrder);
            foreach (var light in lightContentList)
            {
                var vm = await _lightContentService.CreateContentViewModel();
                vm.LightContent = light;

                vm.Selected += LightContentSelected;
                vm.MoreInfoRequested += ShowContentDetail;
                // Because && binds tighter than ||, a Scene is always marked supported, while a
                // DimmingCurve is marked supported only when the location has a matrix; every
                // other content type is unsupported.
                if (light.ContentType == LightContent.ContentTypes.Scene || light.ContentType == LightContent.ContentTypes.DimmingCurve && LocationRules.HasMatrix(_app.Location))
                    vm.SupportedByFW = true;
                else
                    vm.SupportedByFW = false;
                _lightContentList.Add(vm);
            }
        }

        #endregion

        #region Constructor
        public CategoryDetailViewModel(IMessenger messenger, IDialogService2 lightContentService, LightContentCategory lightContentCategory, ControlContext app, ColorDirectorViewModel.ColorDirectorModes mode)
        {
            _mode = mode;
            _messenger = messenger;
            _lightContentService = lightContentService;
            _lightContentCategory = lightContentCategory;
            _app = app;
            _lightContentList = new ObservableCollection<ContentViewModel>();
            _title = lightContentCategory.Title;
            // The command parameter is ignored; executing it only raises BackRequested.
            _backCommand = new RelayCommand(o => Back());
            // Starts on the list, with no detail shown.
            IsInMasterMode = true;
        }
        #endregion

        #region Public Properties
        public string Title
        {
            get { return _title; }
        }

        public ContentDetailViewModel ContentDetailVM
        {
            get { return _contentDetailVm; }
            set
            {
                _contentDetailVm = value;
                RaisePropertyChanged(() => ContentDetailVM);
            }
        }

        public bool IsInMasterMode
        {
            get { return _inMasterMode; }
            set
            {
                _inMasterMode = value;
                RaisePropertyChanged(() => IsInMasterMode);
            }
        }

        public ObservableCollection<ContentViewModel> LightContentList
        {
            get { return _lightContentList; }
        }

        public ICommand BackCommand
        {
            get { return _backCommand; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs as an event handler, so it returns at the await and the pane switches only after
        /// the service has built the detail.
        /// </summary>
        async void ShowContentDetail(ContentViewModel vm)
        {
            var detail = await _lightContentService.CreateContentDetailAsync(vm.LightContent, _app, _mode);
            // Unhooks the previous detail first, so a close from an older detail can no longer
            // flip the view back to the list.
            if (ContentDetailVM != null)
                ContentDetailVM.CloseRequested -= LightContentDirectorClosedRequested;
            ContentDetailVM = detail;
            ContentDetailVM.CloseRequested += LightContentDirectorClosedRequested;
            // Set after the new detail is assigned, so the detail pane is shown with its content
            // already in place.
            IsInMasterMode = false;
        }

        void LightContentSelected(ContentViewModel vm)
        {
            var light = vm.LightContent;
            // Switched on in every mode, even where it is not made current below.
            light.IsOn = true;
            var type = light.ContentType;
            if (type == LightContent.ContentTypes.DimmingCurve)
                light.Intensity = 100;

            if (_mode == ColorDirectorViewModel.ColorDirectorModes.Edit)
            {
                _app.SetCurrentLightContent(light);
            }
            else
            {
                // Group, Zone and Room, like Edit, push the content to the context; in any other
                // mode only IsOn and Intensity change.
                if (_mode == ColorDirectorViewModel.ColorDirectorModes.Group || _mode == ColorDirectorViewModel.ColorDirectorModes.Zone || _mode == ColorDirectorViewModel.ColorDirectorModes.Room)
                {
                    _app.SetCurrentLightContent(light);
                }
            }
        }

        void LightContentDirectorClosedRequested()
        {
            // The detail reference is kept after unhooking, so a later ShowContentDetail finds it
            // and unhooks again, which is harmless.
            if (ContentDetailVM != null)
                ContentDetailVM.CloseRequested -= LightContentDirectorClosedRequested;
            IsInMasterMode = true;

        }
        void Back()
        {
            OnBackRequested();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Only the item handlers are removed; the items stay in the list.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            foreach (var vm in _lightContentList)
            {
                vm.Selected -= LightContentSelected;
                vm.MoreInfoRequested -= ShowContentDetail;
            }
        }
        #endregion
    }
}
