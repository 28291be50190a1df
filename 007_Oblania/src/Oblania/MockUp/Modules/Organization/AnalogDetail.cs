/*
 * Three Detail subclasses decide whether they apply to a selection of tree items, and each fills
 * Value with text for its label. Every override clears Value first, so a detail that declines
 * leaves an empty string. The profile detail accepts one analog output or one DMX fixture. The
 * channels detail accepts one DMX fixture and shows the channel span its profile uses. The
 * sub-items detail accepts one group and lists its children's display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.MockUp.Modules.Common;
using Oblania.Data.Entities;
using Oblania.Controller.Helpers;
using Oblania.MockUp.UI;

namespace Oblania.MockUp.Modules.Organization
{

    public class ProfileDetail : Detail
    {
        public ProfileDetail()
			: base("Profile:")
        {
        }

        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            Value = ""; // by default we print an empty string.
            if (items != null && items.Any())
            {
                // Multi-item selections are rejected even when every item is of an accepted type.
                if (items.Any(sw => !(sw is AnalogOutputTreeItem) &&
                                    !(sw is DmxOutFixtureTreeItem)) || items.Count() > 1)
                {
                    return false;
                }
                else
                {
                    FilterableTreeItem firstItem = items.First();
                    // Analog outputs show the description text of their profile enum, while DMX
                    // fixtures show the label their profile supplies.
                    Value = firstItem is AnalogOutputTreeItem ? EnumDescriptionConverter.GetDescription((Enum)(firstItem as AnalogOutputTreeItem).AnalogOutput.AnalogProfile)
                        : (firstItem as DmxOutFixtureTreeItem).DmxOutFixture.Profile.GetLabel();
                    return true;
                }
            }
            return false;
        }
    }

    public class ChannelsDetail : Detail
    {
        public ChannelsDetail()
			: base("Channel(s):")
        {
        }

        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            Value = ""; // by default we print an empty string.
            if (items != null && items.Any())
            {
                // Only a single DMX fixture qualifies, because channel numbers belong to one
                // fixture.
                if (items.Any(sx => !(sx is DmxOutFixtureTreeItem)) || items.Count() > 1)
                {
                    return false;
                }
                else
                {
                    DmxOutFixture fixture = (items.First() as DmxOutFixtureTreeItem).DmxOutFixture;

                    int startChannel = fixture.DMXSlot;
                    int num = fixture.Profile.GetNumberChannelsConsumed();
                    if (num == 1)
                    {
                        Value = startChannel.ToString();
                    }
                    else
                    {
                        // The span is inclusive, so a fixture at slot 10 whose profile uses 4
                        // channels shows "10 - 13".
                        Value = $"{startChannel} - {startChannel + num - 1}";
                    }
                    return true;
                }
            }
            return false;
        }
    }

    public class SubItemsDetail : Detail
    {
        public SubItemsDetail()
			: base("SubItems:")
        {
        }

        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            Value = ""; // by default we print an empty string.
            // A group with no children still returns true, and Value is then the empty string that
            // string.Join gives for no names.
            if (items != null && items.Count() == 1 && items.First() is GroupTreeItem)
            {
                IEnumerable<string> names = items.FirstOrDefault().Children.Select(sy => sy.DisplayName);
                Value = string.Join(", ", names);
                return true;
            }
            return false;
        }
    }
}
