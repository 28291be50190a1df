/*
 * Turns an item update into a messenger broadcast, chosen by the item's exact runtime type.
 */
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data;
using Oblania.Data.Entities;

public static class KeypadNavigation
{
    public static void DispatchItemUpdate(IMessenger messenger, UpdatableItem item, object source)
    {
        // Exact type comparison means subclasses of Keypad or Satellite, and any other item, send
        // nothing.
        if (item.GetType() == typeof(Keypad)) messenger.Send(new MessageDefinitions.ReadyMessage { Source = item, Tag = source });
        else if (item.GetType() == typeof(Satellite)) messenger.Send(new MessageDefinitions.WaitMessage { Source = item, Tag = source });
    }
}
