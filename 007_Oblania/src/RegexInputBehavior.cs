using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interactivity;

/// <summary>
/// Checks typed and pasted text against the pattern, then the length limit, then the value limit.
/// The text is rejected before it reaches the TextBox.
/// </summary>
public class RegexInputBehavior : Behavior<TextBox>
{
    /// <summary>
    /// The default ".*" matches any text. Regex.IsMatch is unanchored, so a pattern without ^ and $
    /// passes when any substring matches.
    /// </summary>
    public static readonly DependencyProperty RegularExpressionProperty = DependencyProperty.Register(nameof(RegularExpression),
                                                                                                       typeof(String),
                                                                                                       typeof(RegexInputBehavior),
                                                                                                       new FrameworkPropertyMetadata(".*"));

    public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(nameof(MaxLength),
                                                                                              typeof(int),
                                                                                              typeof(RegexInputBehavior),
                                                                                              new FrameworkPropertyMetadata(0));

    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(nameof(MaxValue),
                                                                                             typeof(int),
                                                                                             typeof(RegexInputBehavior),
                                                                                             new FrameworkPropertyMetadata(0));



    /// <summary>
    /// Validation expression.
    /// The input text must match the expression.
    /// </summary>
    public string RegularExpression
    {
        get { return (string)GetValue(RegularExpressionProperty); }
        set { SetValue(RegularExpressionProperty, value); }
    }

    /// <summary>
    /// Maximum length of the text inside the TextBox
    /// </summary>
    public int MaxLength
    {
        get { return (int)GetValue(MaxLengthProperty); }
        set { SetValue(MaxLengthProperty, value); }
    }

    /// <summary>
    /// Maximum value of the text inside the TextBox
    /// </summary>
    public int MaxValue
    {
        get { return (int)GetValue(MaxValueProperty); }
        set { SetValue(MaxValueProperty, value); }
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        // Text input
        AssociatedObject.PreviewTextInput +=
                new TextCompositionEventHandler(OnPreviewTextInput);

        // Paste handling
        DataObject.AddPastingHandler(AssociatedObject, OnPaste);
    }

    /// <summary>
    /// Respond to paste event, check pasted text, 
    /// treat it as text input
    /// </summary>
    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        // Pastes with no text format are always cancelled.
        if (e.DataObject.GetDataPresent(DataFormats.Text))
        {
            String text = Convert.ToString(e.DataObject.GetData(DataFormats.Text));

            if (!IsValidInput(text, true))
                e.CancelCommand();
        }
        else
        {
            e.CancelCommand();
        }
    }


    /// <summary>
    /// Respond to PreviewTextInput event.
    /// </summary>
    private void OnPreviewTextInput(object sender,
                                    TextCompositionEventArgs e)
    {
        // Handled = true swallows the keystroke, so invalid text never reaches the TextBox.
        e.Handled = !IsValidInput(e.Text, false);
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        // Both handlers are removed so the behaviour stops acting on the TextBox once detached.
        AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
    }

    /// <summary>
    /// Check provided text, return True is it's valid
    /// </summary>
    private bool IsValidInput(string input, bool isPasting)
    {
        // Short-circuit order: the value check is reached only by input that passed the length and
        // pattern checks.
        return !ExceedsMaxLength(input, isPasting)
               && Regex.IsMatch(input, RegularExpression)
               && !ExceedsMaxValue(input, isPasting);
    }

    /// <summary>
    /// Check if MaxLength is exceeded.
    /// </summary>
    private bool ExceedsMaxLength(string input, bool isPasting)
    {
        // Zero turns the length limit off.
        if (MaxLength == 0)
            return false;

        return GetComputedTextLength(input, isPasting) > MaxLength;
    }

    /// <summary>
    /// Check if Value of the input exceeds MaxValue.
    /// </summary>
    private bool ExceedsMaxValue(string input, bool isPasting)
    {
        // Zero turns the value limit off.
        if (MaxValue == 0)
            return false;

        return GetComputedTextValue(input, isPasting) > MaxValue;
    }

    /// <summary>
    /// Check the length of TextBox text after text input or paste triggers.
    /// </summary>
    private int GetComputedTextLength(string text, bool isPasting)
    {
        // Example: text "1234" with caret 1 and "23" selected, typing "9" gives 4 - 2 + 1 = 3.
        int selectedTextLength = AssociatedObject.SelectedText.Length;
        int caretIndex = AssociatedObject.CaretIndex;
        string textBoxContent = AssociatedObject.Text;

        // If the selected Text is only Part of our content we have to remove it
        if (selectedTextLength > 0 || isPasting)
        {
            // When pasting with no selection, nothing is removed here.
            textBoxContent = textBoxContent.Remove(caretIndex, selectedTextLength);
            return textBoxContent.Length + text.Length;
        }

        // Get if we are in Insert mode
        bool isInInsertMode = System.Windows.Input.Keyboard.IsKeyToggled(Key.Insert);

        // In Insert mode the symbol after the cursor position is replaced, so the length stays the same,
        // otherwise the length will be increased by the input text length
        if (isInInsertMode && (caretIndex < textBoxContent.Length))
            return textBoxContent.Length;
        else
            return textBoxContent.Length + text.Length;
    }

    /// <summary>
    /// Check the value of TextBox text after text input or paste triggers.
    /// </summary>
    private int GetComputedTextValue(string text, bool isPasting)
    {
        int selectedTextLength = AssociatedObject.SelectedText.Length;
        int caretIndex = AssociatedObject.CaretIndex;
        // An empty result counts as 0. For example, "" plus "5" gives "5", which is 5.
        string textBoxContent = AssociatedObject.Text;

        // If the selected Text is only Part of our content we have to remove it
        if (selectedTextLength > 0 || isPasting)
        {
            textBoxContent = textBoxContent.Remove(caretIndex, selectedTextLength);
            // The new text is inserted at the caret and parsed. For example, "12" with caret 2 plus
            // "3" gives 123.
            return ParseValue(textBoxContent.Insert(caretIndex, text));
        }

        return ParseValue(textBoxContent.Insert(caretIndex, text));
    }

    /// <summary>
    /// Text that is not a whole number in the int range counts as the largest value.
    /// </summary>
    private static int ParseValue(string value)
    {
        int result;
        if (value.Length == 0)
            return 0;
        return Int32.TryParse(value, out result) ? result : Int32.MaxValue;
    }
}
