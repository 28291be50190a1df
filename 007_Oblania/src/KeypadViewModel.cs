/*
 * Presents a Keypad entity as a list entry, turning its link state into the IsLinked and
 * IsCascaded flags and the State text. Refresh re-notifies those bindings and copies the entity's
 * name into DisplayName.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;

public class KeypadViewModel : BaseEntryViewModel, IViewModel
{
    private readonly Keypad _Keypad;

    public Keypad Keypad => _Keypad;

    /// <summary>
    /// Any link state other than None counts as linked, so a cascaded keypad is linked too.
    /// </summary>
    public override bool IsLinked => _Keypad.LinkState != Keypad.KeypadLinkState.None;

    public override string State => _Keypad.LinkState.ToString();

    public bool IsCascaded => _Keypad.LinkState == Keypad.KeypadLinkState.Cascaded;

    public KeypadViewModel(Keypad keypad) : base(false)
    {
        _Keypad = keypad;
        displayLabel = keypad.Name;
    }

    public async Task ProcessAsync()
    {
        await Task.FromResult(0);
    }

    public void Refresh(Keypad keypad)
    {
        base.Refresh();
        RaisePropertyChanged(() => IsLinked);
        RaisePropertyChanged(() => State);
        if (_Keypad.Name != DisplayName)
        {
            DisplayName = _Keypad.Name;
        }
    }

    public override void Rename(string name)
    {
        // Only the entity's name changes here; the shown name catches up on the next Refresh.
        _Keypad.Name = name;
    }
}
