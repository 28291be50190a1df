/*
 * Declares display settings and menu shapes: IDisplayOptions picks labels, grid, theme, font, a
 * MenuLayout and an Alignment; IMenuSection orders titled groups of IMenuItemLayout entries;
 * IChecksummed adds a UInt64 Checksum. IDeviceClient.GetMenuSectionsAsync returns IMenuSection
 * sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using com.oblania.IoC;

public interface IDisplayOptions : IFormat, ILayout, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	Boolean ShowLabels { get; set; }

	Boolean ShowGrid { get; set; }

	String Theme { get; set; }

	MenuLayout Layout { get; set; }

	Alignment TextAlignment { get; set; }

	String FontName { get; set; }
}

public enum MenuLayout
{
	Left,
	Right,
	Top,
	Bottom,
	Center,
	Fill
}

public enum Alignment
{
	Start,
	Middle,
	End
}

public interface IMenuSection
{
	String Title { get; }

	Int32 Order { get; }

	IEnumerable<IMenuItemLayout> Items { get; }
}

public interface IMenuItemLayout
{
	MenuLayout Layout { get; }

	Alignment ItemAlignment { get; }
}

public interface IChecksummed : ILayout, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	UInt64 Checksum { get; }
}
