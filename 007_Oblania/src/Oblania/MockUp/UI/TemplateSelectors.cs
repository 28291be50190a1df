using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Oblania.Data;
using Oblania.Data.Entities;

namespace Oblania.MockUp.UI
{
    /// <summary>
    /// values[0] is the flag and values[1] must be a Group; any other count or type collapses the
    /// element.
    /// </summary>
    public class FadeRateVisibilityConverter : System.Windows.Data.IMultiValueConverter
    {

        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            if (values.Length == 2 && values[0] is bool && values[1] is Group && (bool)values[0])
            {
                result = Visibility.Visible;
            }

            return result;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}


/// <summary>
/// Falls back to the base selector for anything that is neither a Group nor an
/// AnalogIoConfiguration.
/// </summary>
public class GroupTemplateSelector : DataTemplateSelector
{

    #region Public Properties

    /// <summary>
    /// Gets or sets the template for a Group
    /// </summary>
    public DataTemplate GroupTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for an analog I/O configuration
    /// </summary>
    public DataTemplate AnalogIoTemplate { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Selects the template based on the type of the item
    /// </summary>
    /// <param name="item">The content being templated</param>
    /// <param name="container">The document in which the control will be displayed</param>
    /// <returns>The template to use for the given item</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        DataTemplate result = null;

        // Order matters only if one type derives from the other; Group is tested first.
        if (item is Group)
        {
            result = GroupTemplate;
        }
        else if (item is AnalogIoConfiguration)
        {
            result = AnalogIoTemplate;
        }
        else
        {
            result = base.SelectTemplate(item, container);
        }

        return result;
    }

    #endregion
}

public class GroupTypeHeaderConverter : System.Windows.Data.IValueConverter
{

    /// <summary>
    /// Converts a group type to its header text
    /// </summary>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        string result = "";

        //if the value isn't null, get the header text
        if (value != null)
        {
            // A non-null value that is not a GroupType throws InvalidCastException here.
            GroupType currentGroupType = (GroupType)value;
            switch (currentGroupType)
            {
                case GroupType.Emitter:
                    result = "Groups";
                    break;
                case GroupType.Port:
                    result = "Analog I/O Outputs";
                    break;
                case GroupType.DMXOut:
                    result = "DMX Output Fixtures";
                    break;
                case GroupType.Dimmer:
                    result = "Dimmers";
                    break;
                // Unlisted group types get an empty header, the same as a null value.
                default:
                    result = "";
                    break;
            }
        }

        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Returns MatchResult when any keypad button's scene has a state targeting the group, otherwise
/// DefaultResult.
/// </summary>
public class KeypadGroupUsageConverter : System.Windows.Data.IMultiValueConverter
{

    #region Properties
    /// <summary>
    /// Gets or sets the value to return if the group is not used by a keypad button scene
    /// </summary>
    public object DefaultResult { get; set; }

    /// <summary>
    /// Gets or sets the value to return if the group is used by a keypad button scene
    /// </summary>
    public object MatchResult { get; set; }
    #endregion

    #region Constructors

    public KeypadGroupUsageConverter()
    {
        // With DefaultResult left at Binding.DoNothing, an unused group leaves the target property
        // unchanged rather than resetting it.
        DefaultResult = Binding.DoNothing;
    }

    #endregion

    #region Public Methods



    /// <summary>
    /// Evaluates whether the group is used in the scene of a keypad button.
    /// </summary>
    /// <param name="values">
    /// [0] = The group to check if it is scene controlled
    /// [1] = The ControlKeypadsViewModel holding the keypad buttons
    /// </param>
    public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        object result = DefaultResult;

        // Wrong value count or types, including the unset values WPF passes before bindings
        // resolve, yield DefaultResult.
        if (values.Length == 2
         && values[0] is Group
            && values[1] is Oblania.MockUp.Modules.KeypadControl.ControlKeypadsViewModel)
        {

            Group currentGroup = (Group)values[0];

            Oblania.MockUp.Modules.KeypadControl.ControlKeypadsViewModel moreInformationViewModel =
              (Oblania.MockUp.Modules.KeypadControl.ControlKeypadsViewModel)values[1];

            foreach (Oblania.MockUp.Modules.KeypadControl.KeypadButtonViewModel keypadButtonViewModel in
                moreInformationViewModel.KeypadButtons)
            {
                // Buttons without a scene are skipped; the target is compared by reference, and
                // the first match ends the search.
                if (keypadButtonViewModel.SceneBuilder.Scene != null
                    && keypadButtonViewModel.SceneBuilder.Scene.SceneStates.Any(sceneState => sceneState.Target == currentGroup))
                {
                    result = MatchResult;
                    break;
                }
            }
        }

        //Return the result
        return result;
    }

    public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
    #endregion
}

namespace Oblania.MockUp.UI
{
    /// <summary>
    /// Note the inverted naming: PositiveResult means the target is free, NegativeResult means it
    /// is already in the list.
    /// </summary>
    public class GroupUseConverter : System.Windows.Data.IMultiValueConverter
    {

        #region Properties
        /// <summary>
        /// Gets or sets the value to return if the target is not in the list
        /// </summary>
        public object PositiveResult { get; set; }

        /// <summary>
        /// Gets or sets the value to return if the target is in the list
        /// </summary>
        public object NegativeResult { get; set; }
        #endregion

        #region Constructors

        public GroupUseConverter()
        {
            // Both results default to Binding.DoNothing, so unless set in markup the target
            // property is never changed.
            PositiveResult = Binding.DoNothing;
            NegativeResult = Binding.DoNothing;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Evaluates whether the content target is already used.
        /// </summary>
        /// <param name="values">
        /// [0] = The content target to check
        /// [1] = The list of content targets in use
        /// </param>
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = PositiveResult;

            if (values.Length == 2
                && values[0] is ContentTarget
                && values[1] is IList<ContentTarget>)
            {
                ContentTarget currentTarget = values[0] as ContentTarget;

                IList<ContentTarget> usedTargets = values[1] as IList<ContentTarget>;

                // Contains uses the list's equality, which is reference equality unless
                // ContentTarget overrides Equals.
                result = usedTargets.Contains(currentTarget) ? NegativeResult : PositiveResult;
            }

            return result;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}

/// <summary>
/// Only values[1] is checked; values[0] is ignored, but exactly two values are still required.
/// </summary>
public class DmxFixtureVisibilityConverter : System.Windows.Data.IMultiValueConverter
{

    public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        Visibility result = Visibility.Collapsed;

        if (values.Length == 2 && values[1] is DmxOutFixture)
        {
            result = Visibility.Visible;
        }

        return result;
    }

    public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
