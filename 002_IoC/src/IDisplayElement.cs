/*
 * Declares layout properties for displayed items: IDisplayItem holds size, scale, UInt16 row and
 * column, selection and z-order, and IDisplayElement extends it with a caption, an id, spacing,
 * highlight, opacity and elevation.
 */
using System;
using System.ComponentModel;
using com.oblania.IoC;

public enum Orientation
{
	Horizontal,
	Vertical
}

public interface IDisplayItem : INamedItem, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	Orientation Direction { get; }

	Int32 Rows { get; set; }

	Double Width { get; set; }

	Double Height { get; set; }

	Double Scale { get; set; }

	UInt16 Column { get; set; }

	UInt16 Row { get; set; }

	Boolean IsSelected { get; set; }

	Int32 ZIndex { get; set; }
}

public interface IDisplayElement : IDisplayItem, INamedItem, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	String Caption { get; }

	Guid ElementId { get; }

	ExecutionMode Priority { get; set; }

	Int32 Margin { get; set; }

	Int32 Padding { get; set; }

	Boolean IsHighlighted { get; set; }

	RepeatKind Status { get; set; }

	Double Opacity { get; set; }

	Int32 Elevation { get; set; }
}
