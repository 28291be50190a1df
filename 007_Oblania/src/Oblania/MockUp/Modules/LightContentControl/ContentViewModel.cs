/*
 * Wraps one LightContent entity as a bindable item. Setting LightContent copies its intensity, XY
 * point, white spectrum, title and description into notifying properties, and reading LightContent
 * writes the edited values back into the stored entity. Three commands route UI actions: select
 * raises Selected only while SupportedByFW is true, more-info raises MoreInfoRequested, and
 * bookmark sends a non-public copy of the entity over the messenger. SupportedByFW follows
 * LocationChangedMessage, which the constructor registers for, so selection stays blocked until
 * such a message reports platform compliance.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using com.oblania.API.Interfaces;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.LightContentControl
{
    public class ContentViewModel : ViewModelBase,
                                    IViewModel
    {
        #region Events
        /// <summary>
        /// Both events pass the raising view model, so a parent that holds many items can tell
        /// which one fired.
        /// </summary>
        public event Action<ContentViewModel> Selected;
        public event Action<ContentViewModel> MoreInfoRequested;

        protected virtual void OnSelected(ContentViewModel contentViewModel)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null invocation.
            Action<ContentViewModel> handler = this.Selected;
            if (handler != null)
                handler(contentViewModel);
        }

        protected virtual void OnMoreInfoRequested(ContentViewModel contentViewModel)
        {
            var handler = this.MoreInfoRequested;
            if (handler != null)
                handler(contentViewModel);
        }
        #endregion

        #region Fields
        //The light content corresponding to this view model
        private LightContent lightContent;

        //Holds the XYPoint
        private Point xyPoint;

        //Holds the intensity
        private double intensity;

        //Holds the white spectrum value
        private int whiteSpectrum;

        //Title and description
        private string title;
        private string description;

        //Holds whether the lighting effect is compatible with the lamp fw
        private bool fwComplianceSupport;

        /// <summary>
        /// The commands are built once in the constructor and exposed through read-only properties,
        /// so bindings see the same instances for the item's lifetime.
        /// </summary>
        private readonly ICommand BookmarkCommandField;
        private readonly ICommand MoreInfoCommandField;

        private readonly ICommand SelectedCommandField;

        //Holds messenger interface for communicating with backend
        private readonly IMessenger messenger;
        #endregion



        /// <summary>
        /// The messenger must not be null, because the constructor registers on it straight away; a
        /// fresh LightContent and the "Manual Control" title give the item defaults before any
        /// content is assigned.
        /// </summary>
        public ContentViewModel(IMessenger messenger)
        {
            this.messenger = messenger;

            this.lightContent = new LightContent();

            this.title = "Manual Control";
            
            // Each relay command ignores its parameter and calls the matching private method.
            this.BookmarkCommandField = new RelayCommand(p => BookmarkLightContent());
            this.MoreInfoCommandField = new RelayCommand(p => OnMoreInfoSelected());
            this.SelectedCommandField = new RelayCommand(p => OnSelected());

            //Register routines for messages
            this.messenger.Register<MessageDefinitions.LocationChangedMessage>(this, CheckFwCompliance);
        }

        public async Task InitializeAsync()
        {

        }

        #region Properties
        public LightContent LightContent
        {
            // Reading this property has a side effect: the bound intensity, XY point, white
            // spectrum and title are first written into the stored entity, so callers get the
            // edited state rather than the values last assigned.
            get 
            {
                ViewModelToLightContent(lightContent);
                return this.lightContent;
            }
            set
            {
                // Stores the given entity, then pushes its values into the bindable properties,
                // each raising its own change notification before LightContent does.
                this.lightContent = value;
                LightContentToViewModel(lightContent);
                RaisePropertyChanged(() => LightContent);
            }
        }

        public ICommand SelectedCommand
        {
            get { return this.SelectedCommandField; }
        }

        public ICommand BookmarkCommand
        {
            get { return this.BookmarkCommandField; }
        }

        public ICommand MoreInfoCommand
        {
            get { return this.MoreInfoCommandField; }
        }

        public string Title 
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public Point XYPoint
        {
            get { return this.xyPoint; }
            set
            {
                this.xyPoint = value;
                RaisePropertyChanged(() => XYPoint);
            }
        }

        public double Intensity
        {
            get { return this.intensity; }
            set
            {
                this.intensity = value;
                RaisePropertyChanged(() => Intensity);
            }
        }

        public int WhiteSpectrum
        {
            get { return this.whiteSpectrum; }
            set
            {
                this.whiteSpectrum = value;
                RaisePropertyChanged(() => WhiteSpectrum);
            }
        }

        /// <summary>
        /// False until a location message arrives, since a bool field starts out false; while it is
        /// false, SelectedCommand does nothing.
        /// </summary>
        public bool SupportedByFW 
        {
            get
            {
                return this.fwComplianceSupport;
            }
            set
            {
                this.fwComplianceSupport = value;
                RaisePropertyChanged(() => SupportedByFW);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the platform compliance of the reported location straight onto SupportedByFW, whose
        /// setter also notifies the view.
        /// </summary>
        private void CheckFwCompliance(MessageDefinitions.LocationChangedMessage msgInfo)
        {
            if (LocationRules.ComplianceByPlatform(msgInfo.Location))
            {
                SupportedByFW = true;
            }
            else
            {
                SupportedByFW = false;
            }
        }

        private void OnSelected()
        {
            // A selection made while the content is unsupported is dropped, not queued, so no
            // Selected handler runs for it.
            if (this.SupportedByFW)
                OnSelected(this);
        }

   

        /// <summary>
        /// Sends a LightContentSelectedMessage to whatever recipients registered for it on the same
        /// messenger; the message carries the new object built here, marked non-public as personal
        /// content, not the held entity.
        /// </summary>
        private void BookmarkLightContent()
        {
            //Make a clone of the light content
            LightContent clonedLightContent = new LightContent(this.lightContent);

            //Set flag to Personal Content
            clonedLightContent.IsPublic = false;

            //Dispatch the cloned light content through the messenger
            this.messenger.Send(new MessageDefinitions.LightContentSelectedMessage()
            {
                LightContent = clonedLightContent
            });
        }

        private void OnMoreInfoSelected()
        {
            OnMoreInfoRequested(this);
        }   

        /// <summary>
        /// An entity counts as valid only when its Id is not Guid.Empty; this decides whether its
        /// title and description are shown.
        /// </summary>
        private bool IsLightContentValid(LightContent lightContent)
        {
            return (lightContent.Id != Guid.Empty);
        }

        //Translate a LightContent into the view model
        private void LightContentToViewModel(LightContent lightContent)
        {
            Intensity = lightContent.Intensity;
            // X and Y are combined into one Point, so the view binds a single XYPoint value.
            XYPoint = new Point(lightContent.XValue, lightContent.YValue);
            WhiteSpectrum = lightContent.WhiteSpectrum;
            
            // Example: an entity with Id Guid.Empty and title "Sunset" yields Title "Manual
            // Control" and an empty Description; with a non-empty Id, both values come from the
            // entity.
            Title = IsLightContentValid(lightContent) ? lightContent.Title : "Manual Control";
            Description = IsLightContentValid(lightContent) ? lightContent.Description : "";
        }

        //Translate the view model into a LightContent
        private void ViewModelToLightContent(LightContent lightContent)
        {
            // Updates the given entity in place from the bindable properties, splitting XYPoint
            // back into XValue and YValue.
            lightContent.Intensity = this.Intensity;
            lightContent.XValue = XYPoint.X;
            lightContent.YValue = XYPoint.Y;
            lightContent.WhiteSpectrum = this.WhiteSpectrum;
            lightContent.Title = this.Title;
        }
        #endregion
    }
}
