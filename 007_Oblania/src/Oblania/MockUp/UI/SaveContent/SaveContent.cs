/*
 * Templated dialog body with a name text box and Save and Cancel buttons that hands the work to
 * bound commands. After the template is applied, it wires both buttons, focuses the text box, and
 * clears the text each time the control becomes visible. Save passes the typed name as the command
 * parameter; Cancel clears the name and passes null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblania.MockUp.UI.SaveContent
{
    [TemplatePart(Name = PART_CancelButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_SaveButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_LightContentName, Type = typeof(TextBox))]
    public class SaveContent : Control
    {
        private const string PART_CancelButton = "PART_CancelButton";
        private const string PART_SaveButton = "PART_SaveButton";
        private const string PART_LightContentName = "PART_LightContentName";

        private Button cancelButton;
        private Button saveButton;
        private TextBox contentNameTextBox;

        public static readonly DependencyProperty CancelCommandProperty;
        public static readonly DependencyProperty SaveCommandProperty;

        static SaveContent()
        {
            CancelCommandProperty = DependencyProperty.Register(
                "CancelCommand", typeof(ICommand),
                typeof(SaveContent));

            SaveCommandProperty = DependencyProperty.Register(
                "SaveCommand", typeof(ICommand),
                typeof(SaveContent));


            // Looks up the default style by this type, so the template that supplies the three
            // named parts comes from theme resources.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SaveContent), new FrameworkPropertyMetadata(typeof(SaveContent)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.IsVisibleChanged -= OnVisibleChanged;
            this.IsVisibleChanged += OnVisibleChanged;

            // Each call unhooks the handler from any button kept from an earlier template before
            // fetching the new part, so re-templating never doubles clicks.
            AttachUIEvent(ref cancelButton, PART_CancelButton, CancelButton_Clicked);
            AttachUIEvent(ref saveButton, PART_SaveButton, SaveButton_Clicked);

            contentNameTextBox = GetTemplateChild(PART_LightContentName) as TextBox;
            if (contentNameTextBox != null)
            {
                contentNameTextBox.Focus();
            }
        }

        /// <summary>
        /// The ref parameter lets the helper replace the caller's field with the newly found
        /// button, or with null when the template lacks that part.
        /// </summary>
        private void AttachUIEvent(ref Button uiElement, string elementName, RoutedEventHandler clickedEvent)
        {
            if (uiElement != null)
            {
                uiElement.Click -= clickedEvent;
            }
            uiElement = GetTemplateChild(elementName) as Button;
            if (uiElement == null)
            {
                return;
            }
            uiElement.Click += clickedEvent;
        }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            bool visible = (bool)eventArgs.NewValue;
            if (visible)
            {
                // Gives a blank name each time the dialog is shown again.
                contentNameTextBox.Text = "";
            }
        }

        #region Public Properties

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public ICommand SaveCommand
        {
            get { return (ICommand)GetValue(SaveCommandProperty); }
            set { SetValue(SaveCommandProperty, value); }
        }

        #endregion

        #region Events

        private void CancelButton_Clicked(object sender, RoutedEventArgs eventArgs)
        {
            // Cleared before the command runs, so the next showing starts empty even if the
            // control stays visible.
            contentNameTextBox.Text = "";
            if (CancelCommand != null)
            {
                CancelCommand.Execute(null);
            }
        }

        private void SaveButton_Clicked(object sender, RoutedEventArgs eventArgs)
        {
            if (SaveCommand != null)
            {
                // The current text, possibly empty, goes to the command as its parameter; nothing
                // here checks or trims it.
                SaveCommand.Execute(contentNameTextBox.Text);
            }
        }

        #endregion
    }
}
