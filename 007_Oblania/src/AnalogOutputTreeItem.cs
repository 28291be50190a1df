/*
 * Wraps an analog output configuration as a device tree item. Selection, checking, identify and
 * search come from the base item, while the shown name, renaming and change notices use the
 * configuration itself. The constructor passes the configuration's Satellite to the base as its
 * device, so identify calls act on that satellite while DisplayName reads and writes the
 * configuration's Name.
 */
#region Using Directives

using GalaSoft.MvvmLight.Messaging;

using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Modules.Common;
using System;
using System.Linq;
using System.Collections.Generic;

#endregion Using Directives

#pragma warning disable 649
public class AnalogOutputTreeItem : DeviceTreeItem
{
    private AnalogIoConfiguration _analogOutput;

    public AnalogIoConfiguration AnalogOutput
    {
        get { return _analogOutput; }
    }

    public AnalogOutputTreeItem(IMessenger messenger, AnalogIoConfiguration configuration, AppContext context, FilterableTreeItem parent, bool identifyOnSelect = true, ushort identifyTimeout = 30)
    : base(messenger, configuration.Satellite, context, parent, identifyOnSelect, identifyTimeout)
    {
        _analogOutput = configuration;
    }

    public override string DisplayName
    {
        get
        {
            return _analogOutput.Name;
        }

        set
        {
            if (value != null && value != "" && value != _analogOutput.Name)
            {
                // The names of the location's other analog configurations, minus this one, are
                // what the new name is checked against. This raises AnalogIoConfigurationMessage,
                // not DeviceUpdatedMessage, so the base OnDeviceUpdated handler does not refresh
                // on it.
                _analogOutput.Name = StringHelpers.CreateAllowedNameFromTemplate(value, _analogOutput.Location.AnalogIoConfigurations.Where(other => !other.Equals(_analogOutput)).Select(other => other.Name), true);
                _messenger.Send(new MessageDefinitions.AnalogIoConfigurationMessage { Configuration = _analogOutput });
            }
        }
    }

    /// <summary>
    /// Always false, and the no-op setter discards the true that the base constructor assigns.
    /// </summary>
    public override bool IsEditable
    {
        set
        {
            // NOOP
        }
        get
        {
            return false;
        }
    }

    public override bool IsRenamable
    {
        get
        {
            return true;
        }
    }

    public override string SubHeader
    {
        // The base constructor's SubHeader assignment lands on this no-op setter, so the getter's
        // fixed text is used.
        set
        {
            // NOOP
        }
        get
        {
            return "Analog Output";
        }
    }

    public static string ShortTypeName
    {
        get { return "Analog Out"; }
    }

    public override IEnumerable<string> OwnSearchTerms
    {
        get
        {
            var terms = base.OwnSearchTerms;
            // Concat does not deduplicate, so an output name equal to the device name appears
            // twice.
            terms = terms.Concat(new List<string>() { AnalogOutput.Name });
            return terms;
        }
    }
}
