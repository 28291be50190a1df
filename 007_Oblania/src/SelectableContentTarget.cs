/*
 * Pairs a content target entity with a selection flag so each target carries its own check state;
 * only IsSelected raises change notifications.
 */
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;

    public class SelectableContentTarget : ViewModelBase
    {
        private bool isSelected;
        private ContentTarget group;

        public ContentTarget Group
        {
            get { return group; }
            set { group = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public SelectableContentTarget(ContentTarget group, bool selected)
        {
            Group = group;
            // Goes through the IsSelected setter, so a PropertyChanged event is raised during
            // construction too.
            IsSelected = selected;
        }
    }
