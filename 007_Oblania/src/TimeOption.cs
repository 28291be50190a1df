/// <summary>
/// One entry of the loop editor's drop-down lists (MinuteOption, HourOption): the value written to
/// the trigger, its label, and its position in the list that Next/Previous step through.
/// </summary>
public interface TimeOption
{
    int Value { get; set; }

    string Display { get; }

    int Index { get; set; }
}
