/*
 * Backs a detail view for one light content item, showing its XY point, derived colour
 * temperature, intensity, title and description, and offering back, bookmark, play and delete
 * commands. The constructor copies the displayed values from the LightContent and adjusts them for
 * dimming curves, which show full intensity and no XY point. Back raises CloseRequested for
 * whoever hosts the view, and delete goes through a confirmation dialog published over the
 * messenger. Bookmark, delete and play all act through the shared ControlContext, and play also
 * depends on the colour mode given at construction.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.Utils.ColorUtility;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class ContentDetailViewModel : ViewModelBase, IViewModel
    {
        private readonly LightContent _lightContent;
        /// <summary>
        /// These values are read once in the constructor, so later edits to the LightContent do not
        /// change what the view shows.
        /// </summary>
        private readonly Point _XYPoint;
        private readonly double _intensity;
        private readonly string _title;
        private readonly string _description;
        private bool _isXYVisible;
        private bool _isIntensityVisible;

        private readonly IMessenger _messanger;
        private readonly IDialogService2 _dialogService;

        private readonly ICommand _backCommand;
        private readonly ICommand _bookmarkCommand;
        private readonly ICommand _playContentCommand;
        private readonly ICommand _deleteBookmarkCommand;
        private readonly ControlContext _controlContext;
        /// <summary>
        /// PlayContent checks this mode to decide whether the content gets selected.
        /// </summary>
        private ColorDirectorViewModel.ColorDirectorModes _colorMode;

        public event Action CloseRequested;

        protected virtual void RaiseCloseRequested()
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            Action handler = this.CloseRequested;
            if (handler != null)
            {
                handler();
            }
        }

        public ContentDetailViewModel(LightContent lightContent, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes colorMode, IMessenger messenger, IDialogService2 dialogService)
        {
            _dialogService = dialogService;
            _messanger = messenger;
            _colorMode = colorMode;
            _lightContent = lightContent;
            _controlContext = controlContext;
            _XYPoint = new Point(lightContent.XValue, lightContent.YValue);
            // A dimming curve always shows 100 here whatever its stored intensity, and its XY
            // point is hidden below.
            if (lightContent.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                _intensity = 100;
            }
            else
            {
                _intensity = lightContent.Intensity;
            }
            _title = lightContent.Title;
            _description = lightContent.Description;
            if (lightContent.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                _isXYVisible = false;
            }
            else
            {
                _isXYVisible = true;
            }
            _isIntensityVisible = true;


            _backCommand = new RelayCommand(p => Back());
            _bookmarkCommand = new RelayCommand(p => Bookmark());
            _playContentCommand = new RelayCommand(p => PlayContent());
            _deleteBookmarkCommand = new RelayCommand(p => ConfirmDelete());
        }

        public async Task ProcessAsync()
        {
            await Task.FromResult(0);
        }

        public LightContent LightContent => _lightContent;
        public ICommand BackCommand => _backCommand;
        public ICommand BookmarkCommand => _bookmarkCommand;
        public ICommand PlayContentCommand => _playContentCommand;
        public ICommand DeleteBookmarkCommand => _deleteBookmarkCommand;
        public Point XYPoint => _XYPoint;
        /// <summary>
        /// Recomputed from the XY point on every read; it is not cached.
        /// </summary>
        public int CCT => LuminanceConverter.ColortempforXY(XYPoint);
        public double Intensity => _intensity;
        public string Title => _title;
        public string Description => _description;
        /// <summary>
        /// The visibility setters store the value without raising PropertyChanged.
        /// </summary>
        public bool IsXYVisible
        {
            get { return _isXYVisible; }
            set { _isXYVisible = value; }
        }
        public bool IsIntensityVisible
        {
            get { return _isIntensityVisible; }
            set { _isIntensityVisible = value; }
        }

        private async void ConfirmDelete()
        {
            // The dialog view model is sent over the messenger so a listener can display it;
            // ConfirmAsync then waits for the user's choice.
            DestructiveConfirmationViewModel vm = await _dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "Are you sure you want to delete this color preset?", "Cancel", "Delete", false);
            _messanger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = vm });

            var vmResult = await vm.ConfirmAsync();
            if (vmResult == ConfirmationResult.Confirmed)
            {
                await DeleteContentAsync();
            }

            // Sent whether or not the user confirmed, and only after any deletion has finished.
            _messanger.Send(new MessageDefinitions.FlagMessage());
        }

        private async Task DeleteContentAsync()
        {
            await _controlContext.DeleteContentAsync(_lightContent);
        }

        private async void Bookmark()
        {
            await _controlContext.SaveBookmarkAsync(_lightContent, true);
        }

        private void Back()
        {
            RaiseCloseRequested();
        }

        private void PlayContent()
        {
            // Dimming curves are dropped silently when the location's rules don't support them.
            if (_lightContent.ContentType == LightContent.ContentTypes.DimmingCurve && !LocationRules.SupportsDimmingCurve(_controlContext.Location))
            {
                return;
            }
            LightContent content = _lightContent;
            if (content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                content.Intensity = 100;
            }
            // The enum's default mode and the Group, Zone and Room modes select the content; any
            // other mode leaves PlayContent with no effect.
            if (_colorMode == default(ColorDirectorViewModel.ColorDirectorModes))
            {
                _controlContext.SelectContent(content);
                return;
            }
            if (_colorMode == ColorDirectorViewModel.ColorDirectorModes.Group || _colorMode == ColorDirectorViewModel.ColorDirectorModes.Zone || _colorMode == ColorDirectorViewModel.ColorDirectorModes.Room)
            {
                _controlContext.SelectContent(content);
            }
        }
    }
}
