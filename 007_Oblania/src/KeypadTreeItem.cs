/*
 * Wraps a keypad as a device entry in the tree. The keypad is handed to the base item as its
 * device, a typed reference is kept, and a fixed category string is exposed.
 */
using System;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Common;

public class KeypadTreeItem : DeviceTreeItem {
    private readonly Keypad _Keypad;

    public Keypad Keypad => _Keypad;

    public KeypadTreeItem(IMessenger messenger, Keypad keypad, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true, ushort rebootDelay = 30)
        : base(messenger, keypad, appContext, parent, registerForUpdates, rebootDelay) {
        _Keypad = keypad;
    }

    public static string KeypadCategory => "Keypads";
}
