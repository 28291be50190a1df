/*
 * Wraps one light content category for display and turns its select command into a Selected event
 * that carries this view model. Title and Description are read from the category on each access,
 * so no change notification is raised for them.
 */
using System;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class CategoryViewModel : ViewModelBase, IViewModel
    {
        #region Private Fields

        private readonly LightContentCategory _lightContentCategory;
        private readonly ICommand _selectCategoryCommand;
        #endregion

        #region Public Delegates
        /// <summary>
        /// Passes the view model itself, so a listener such as the overview can forward it without
        /// a lookup.
        /// </summary>
        public event Action<CategoryViewModel> Selected;
        #endregion

        #region Protected Methods

        // ReSharper disable once MemberCanBePrivate.Global
        protected virtual void OnSelected(CategoryViewModel category)
        {
            var handler = Selected;
            if (handler != null)
                handler(category);
        }
        #endregion

        #region Constructors
        public CategoryViewModel(LightContentCategory lightContentCategory)
        {
            _lightContentCategory = lightContentCategory;
            // The command parameter is ignored by SelectCategory.
            _selectCategoryCommand = new RelayCommand(SelectCategory);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Has no body, so the returned task is already complete when it returns.
        /// </summary>
        public async Task LoadAsync()
        {
        }
        #endregion

        #region Public Properties
        public LightContentCategory Category
        {
            get { return _lightContentCategory; }
        }

        public ICommand SelectCategoryCommand
        {
            get { return _selectCategoryCommand; }
        }

        public string Title
        {
            get { return _lightContentCategory.Title; }
        }

        public string Description
        {
            get { return _lightContentCategory.Description; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Any command parameter is ignored; the event always reports this instance.
        /// </summary>
        void SelectCategory(object parameter)
        {
            OnSelected(this);
        }
        #endregion
    }
}
