/*
 * Lists all light content categories of the control context, in DisplayOrder, as CategoryViewModel
 * items and passes on a category's selection through its own CategorySelected event. LoadAsync
 * must run before the list is read, because the collection exists only once it has been loaded.
 * Cleanup later unhooks the handlers that LoadAsync attached.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Service;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class CategoryOverviewViewModel : ViewModelBase, IViewModel
    {
        #region Private Fields
        /// <summary>
        /// Null until LoadAsync creates it.
        /// </summary>
        private ObservableCollection<CategoryViewModel> _lightContentCategories;
        private readonly IDialogService2 _lightContentService;
        private readonly ControlContext _app;
        #endregion

        #region Public Delegates

        /// <summary>
        /// Raised with the child view model that was chosen, not with the category entity.
        /// </summary>
        public event Action<CategoryViewModel> CategorySelected;
        #endregion

        #region Public Methods
        public CategoryOverviewViewModel(IDialogService2 service, ControlContext context)
        {
            _app = context;
            _lightContentService = service;
        }

        public async Task LoadAsync()
        {
            // A new collection is made on each call and raises a property change, so repeated
            // loads replace the list rather than append to it.
            LightContentCategories = new ObservableCollection<CategoryViewModel>();
            var categories = from c in _app.LightContentCategories
                             orderby c.DisplayOrder
                             select c;
            foreach (var category in categories)
            {
                // Created one at a time, so the list keeps the sort order.
                var vm = await _lightContentService.CreateCategoryAsync(category);
                vm.Selected += OnCategorySelected;
                LightContentCategories.Add(vm);
            }
        }
        #endregion

        #region Public Properties
        public ObservableCollection<CategoryViewModel> LightContentCategories
        {
            get { return _lightContentCategories; }
            set
            {
                _lightContentCategories = value;
                RaisePropertyChanged(() => LightContentCategories);
            }
        }
        #endregion

        #region Private Methods
        void OnCategorySelected(CategoryViewModel category)
        {
            RaiseCategorySelected(category);
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            base.Cleanup();
            // Iterates whichever collection the last LoadAsync created.
            foreach (var vm in LightContentCategories)
            {
                vm.Selected -= OnCategorySelected;
            }
        }
        #endregion

        #region Protected Methods
        // ReSharper disable once MemberCanBePrivate.Global
        protected virtual void RaiseCategorySelected(CategoryViewModel category)
        {
            // Copied to a local so the null check and the call use the same handler list.
            var handler = CategorySelected;
            if (handler != null)
                handler(category);
        }
        #endregion
    }
}
