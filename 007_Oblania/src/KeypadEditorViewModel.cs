/*
 * Holds a keypad entity together with a set of button view models on an MVVM Light view model, and
 * exposes both as plain read/write properties.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.KeypadControl;

    public class KeypadEditorViewModel : ViewModelBase
    {
        private Keypad keypad;
        private HashSet<KeypadButtonViewModel> buttonViewModels;

        public Keypad Keypad
        {
            get { return keypad; }
            set { keypad = value; }
        }

        public HashSet<KeypadButtonViewModel> ButtonViewModels
        {
            get { return buttonViewModels; }
            set { buttonViewModels = value; }
        }

        /// <summary>
        /// Starts with an empty set so buttons can be added at once, and the set ignores a
        /// duplicate button view model.
        /// </summary>
        public KeypadEditorViewModel()
        {
            ButtonViewModels = new HashSet<KeypadButtonViewModel>();
        }

    }
