/*
 * Declares the shared entity contracts: the identified ones raise INotifyPropertyChanged, and many
 * add PersistAsync and ReloadAsync through ISynchronizable. Documents, named items, folders,
 * sections and trees refer to one another through typed properties. Through these, a graph can be
 * walked from a document to its pages, from an item to its container folder, or from a tree to its
 * root and nodes. Plain enums and interfaces such as IStatus, IReport and ISession carry flags and
 * state without an identity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace com.oblania.IoC;

/// <summary>
/// Only Id has a setter; OriginalId is exposed read-only beside it.
/// </summary>
public interface IIdentified: INotifyPropertyChanged {
    Guid OriginalId { get; }
    Guid Id { get; set; }
}

/// <summary>
/// Both calls take an optional token that defaults to default(CancellationToken), which equals
/// CancellationToken.None, so callers may omit it.
/// </summary>
public interface ISynchronizable: IIdentified, INotifyPropertyChanged {
    Task PersistAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task ReloadAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
}

/// <summary>
/// Relisting inherited interfaces adds no members; the new ones here add a title, description,
/// enabled flag and an owning IDocument.
/// </summary>
public interface IEntry: ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Title { get; set; }
    string Description { get; set; }
    bool IsEnabled { get; set; }
    IDocument Owner { get; set; }
}

public interface IRecord: IEntry, ISynchronizable, IIdentified, INotifyPropertyChanged {
    ItemState Status { get; set; }
    string Name { get; set; }
    string Address { get; set; }
    string City { get; set; }
    /// <summary>
    /// Tags has only a getter, so callers change tags by editing the returned list rather than
    /// assigning a new one.
    /// </summary>
    System.Collections.Generic.IList<string> Tags { get; }
    bool IsActive { get; set; }
    string Email { get; set; }
    string Phone { get; set; }
}

public interface IBitmapHolder: ISynchronizable, IIdentified, INotifyPropertyChanged {
    /// <summary>
    /// Each pixel is a ushort, so values range from 0 to 65535.
    /// </summary>
    ushort[] Pixels { get; set; }
}

public interface IMeasurement: ISynchronizable, IIdentified, INotifyPropertyChanged {
    /// <summary>
    /// Key is a settable Guid separate from the inherited Id and OriginalId, while the size members
    /// and IsValid are read-only.
    /// </summary>
    Guid Key { get; set; }
    int Width { get; }
    int Height { get; }
    bool IsValid { get; }
    int Depth { get; }
}

public interface ILabeled: ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Label { get; set; }
    int Count { get; }
    string Prefix { get; }
    string Suffix { get; }
    int Width { get; }
}

public interface IHasRoot {
    IRemoteSession Root { get; }
}

/// <summary>
/// A pair holds two documents and, through IHasRoot, an IRemoteSession root.
/// </summary>
public interface IPair: IHasRoot {
    IDocument First { get; }
    IDocument Second { get; }
}

/// <summary>
/// A child item points back to its ISection parent and gives its Index within it.
/// </summary>
public interface IChildItem {
    ISection Parent { get; }
    int Index { get; }
}

public interface IFlagSet {
    bool IsReady { get; }
    bool IsClosed { get; }
    bool IsHidden { get; }
    int Priority { get; }
    int Weight { get; }
    int Rank { get; }
    int Level { get; }
    /// <summary>
    /// Children is a get-only List, so callers can still add or remove entries in place.
    /// </summary>
    System.Collections.Generic.List<IChildItem> Children { get; }
}

public interface IJsonReadable {
    /// <summary>
    /// Reads through Newtonsoft.Json's JsonReader and JsonSerializer and yields an IDeviceProfile,
    /// the type IValidator.ValidateAsync checks.
    /// </summary>
    IDeviceProfile ReadFromJson(Newtonsoft.Json.JsonReader reader, Newtonsoft.Json.JsonSerializer serializer);
}

/// <summary>
/// A document lists its pages as INamedItem and belongs to an IFolder container; AddChildAsync
/// returns an INamedItem, and its operation argument defaults to null.
/// </summary>
public interface IDocument: IEntity, ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Title { get; set; }
    int Position { get; }
    bool IsLocked { get; }
    int Revision { get; }
    bool IsVisible { get; set; }
    int Zoom { get; set; }
    bool IsSelected { get; set; }
    IFolder Container { get; set; }
    System.Collections.Generic.IEnumerable<INamedItem> Pages { get; }
    Task<INamedItem> AddChildAsync(INamedItem item, IOperation operation = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task RemoveChildAsync(INamedItem item, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task ResetAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// The target is a ushort, so it ranges from 0 to 65535 and cannot be negative, while the
    /// Position property reads back as int.
    /// </summary>
    Task MoveToAsync(ushort position, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task CommitAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task<IPair> FindPairAsync(IDocument other, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
}

public interface IDataBlock: IDocument, IEntity, ISynchronizable, IIdentified, INotifyPropertyChanged {
    /// <summary>
    /// Data and Checksum are settable byte lists added on top of every IDocument member.
    /// </summary>
    System.Collections.Generic.List<byte> Data { get; set; }
    System.Collections.Generic.List<byte> Checksum { get; set; }
}

/// <summary>
/// Every value is nullable, so an unset statistic stays distinct from zero. Next lets instances
/// chain one after another, and Count, as ushort?, tops out at 65535.
/// </summary>
public interface IStatistics: IMetricBase {
    double? Average { get; set; }
    bool? Valid { get; set; }
    double? Min { get; set; }
    double? Max { get; set; }
    double? Sum { get; set; }
    ushort? Count { get; set; }
    uint? Version { get; set; }
    IStatistics Next { get; set; }
}

public interface INamedItem: ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Title { get; set; }
    string Description { get; set; }
    bool IsEmpty { get; }
    bool IsOpen { get; set; }
    bool IsDirty { get; set; }
    IEnumerable<string> Names { get; }
    /// <summary>
    /// Owner is an IOperation here, while IEntry.Owner is an IDocument and IFolder.Owner is an
    /// INamedItem, so the same name reaches different types.
    /// </summary>
    IOperation Owner { get; set; }
    INamedItem Parent { get; }
    IFolder Container { get; set; }
}

public interface IGroup: INamedItem, ISynchronizable, IIdentified, INotifyPropertyChanged {
    IEnumerable<INamedItem> Children { get; }
}

public interface IRange: ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Title { get; set; }
    IDocument Source { get; set; }
    IDocument Target { get; set; }
    bool IsEnabled { get; set; }
}

/// <summary>
/// Adds an IExtendedTree Kind and int Minimum and Maximum to a range between Source and Target
/// documents.
/// </summary>
public interface IBoundedRange: IRange, IEntity, ISynchronizable, IIdentified, INotifyPropertyChanged {
    IExtendedTree Kind { get; set; }
    int Minimum { get; set; }
    int Maximum { get; set; }
}

public interface IOperation: ISynchronizable, IIdentified, INotifyPropertyChanged {
    IMetricBase Context { get; }
    /// <summary>
    /// Context is read-only; ExecuteAsync receives its IMetricBase as an argument, with an optional
    /// token.
    /// </summary>
    Task ExecuteAsync(IMetricBase context, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
}

public interface ISection: IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Code { get; }
    int Number { get; }
    string Title { get; set; }
    string Label { get; set; }
    int Level { get; }
    int Order { get; }
    IEnumerable<IDiagnostic> Items { get; }
    IEnumerable<ILayout> Links { get; }
    IEnumerable<IContainerNode> Entries { get; }
    ILayout Primary { get; }
    /// <summary>
    /// The level is passed as a ushort, from 0 to 65535, while Level reads back as int.
    /// </summary>
    Task SetLevelAsync(ushort level, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task InitializeAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
}

/// <summary>
/// Off and Disabled are 0, so default SwitchState and Toggle values are Off and Disabled.
/// </summary>
public enum SwitchState {
    Off = 0,
    On = 1
}

public enum Toggle {
    Disabled = 0,
    Enabled = 1
}

public interface ITokenInfo {
    System.Guid Token { get; }
    Toggle Mode { get; }
}

public interface IStatus {
    bool IsPending { get; }
    bool IsComplete { get; }
    /// <summary>
    /// Tokens and Children are get-only lists that callers can mutate in place.
    /// </summary>
    System.Collections.Generic.List<ITokenInfo> Tokens { get; }
    System.Collections.Generic.List<IChildItem> Children { get; }
}

public interface ITimedEvent: ISynchronizable, IIdentified, INotifyPropertyChanged {
    ISlotSet Schedule { get; }
    System.DateTime StartTime { get; }
    System.DateTime EndTime { get; }
    double Cost { get; }
    double Weight { get; }
    double Rate { get; }
}

public interface IDetail: IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    int Level { get; }
    int Index { get; }
    ISlotSet Info { get; }
}

public interface ILayout: ISynchronizable, IIdentified, INotifyPropertyChanged {
    IEnumerable<ISection> Sections { get; }
    ISection Header { get; }
}

public interface IFormat: ILayout, ISynchronizable, IIdentified, INotifyPropertyChanged {
    FormatKind Style { get; set; }
    string Pattern { get; set; }
    string Prefix { get; set; }
    string Suffix { get; set; }
    string Separator { get; set; }
}

/// <summary>
/// Mode, ModeTime, ModeCount and ModeValue parallel Phase, PhaseTime, PhaseCount and PhaseValue,
/// with Repeat and Type as their RepeatKind counterparts.
/// </summary>
public interface ISchedule: IRange, ISynchronizable, IIdentified, INotifyPropertyChanged {
    System.DateTime StartTime { get; set; }
    System.DateTime EndTime { get; set; }
    ShiftKind Shift { get; set; }
    ExecutionMode Mode { get; set; }
    System.DateTime ModeTime { get; set; }
    RepeatKind Repeat { get; set; }
    int ModeCount { get; set; }
    double ModeValue { get; set; }
    ExecutionMode Phase { get; set; }
    System.DateTime PhaseTime { get; set; }
    RepeatKind Type { get; set; }
    int PhaseCount { get; set; }
    double PhaseValue { get; set; }
    int Maximum { get; set; }
}

public enum ShiftKind {
    Day = 0,
    Night = 1
}

public enum ExecutionMode {
    Manual = 0,
    Automatic = 1
}

public enum RepeatKind {
    Once = 0,
    Repeating = 1
}

/// <summary>
/// Values rise from Info 0 to Error 2, so severities can be compared with numeric operators.
/// </summary>
public enum Severity {
    Info = 0,
    Warning = 1,
    Error = 2
}

public interface IDiagnostic: IIdentified, INotifyPropertyChanged {
    string Message { get; }
    int Line { get; }
    int Column { get; }
    int Length { get; }
    Severity Severity { get; }
}

/// <summary>
/// A span gives Start and End offsets plus a numeric Code, where IDiagnostic gives Line, Column and
/// Length.
/// </summary>
public interface IDiagnosticSpan {
    int Start { get; }
    Severity Severity { get; }
    int End { get; }
    int Code { get; }
}

public interface IReport {
    bool IsValid { get; }
    bool IsStrict { get; }
    bool IsReadOnly { get; }
    int LineCount { get; }
    int ColumnCount { get; }
    int Position { get; }
    Severity Severity { get; }
    int Depth { get; }
    System.Collections.Generic.List<IDiagnosticSpan> Spans { get; }
    string ToText();
}

public interface IFolder: IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    string Name { get; set; }
    int Count { get; }
    bool IsEmpty { get; }
    ushort[] Bytes { get; set; }
    bool IsCompressed { get; set; }
    /// <summary>
    /// Width and Height are settable here, unlike the read-only ones on IMeasurement.
    /// </summary>
    int Width { get; set; }
    int Height { get; set; }
    System.Collections.Generic.IEnumerable<IOperation> Children { get; }
    /// <summary>
    /// The Obsolete attribute marks only the member declared directly after it.
    /// </summary>
    [System.Obsolete]
    System.Collections.Generic.IEnumerable<IFolder> LegacyChildren { get; }
    [System.Obsolete]
    Task AddLegacy(IOperation operation, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task RemoveLegacy(IOperation operation, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    INamedItem Owner { get; }
}

public interface ITree: IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    IContainerNode Root { get; }
    IEnumerable<ITreeNode> Nodes { get; }
    int Depth { get; }
}

/// <summary>
/// Redeclaring Nodes hides ITree.Nodes with the same type, so one public property in an
/// implementation satisfies both.
/// </summary>
public interface IExtendedTree: ITree, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    IEnumerable<ITreeNode> Nodes { get; }
}

public interface ITreeNode: ISynchronizable, IIdentified, INotifyPropertyChanged {
    IEntity Parent { get; set; }
    ITree Tree { get; }
    int Position { get; }
    bool IsLeaf { get; }
    bool IsRoot { get; }
    /// <summary>
    /// Both overloads default recursive to true; a call passing only a bool picks this first
    /// overload, since a bool does not convert to the int index.
    /// </summary>
    Task ResetAsync(bool recursive = true, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task ResetAsync(int index, bool recursive = true, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    Task FlushAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
}

public interface IContainerNode: ISynchronizable, IIdentified, INotifyPropertyChanged {
    ISection Header { get; }
    IEnumerable<ITree> Items { get; }
    IFolder Container { get; set; }
    /// <summary>
    /// Next links container nodes one after another.
    /// </summary>
    IContainerNode Next { get; set; }
    N4Definitions.StyleInfo Style { get; set; }
}

public enum FormatKind {
    Plain = 0,
    Rich = 1
}

public interface ISlotSet: ISection, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged {
    IEnumerable<IDetail> Slots { get; }
    /// <summary>
    /// Values is a settable ushort array reported beside a read-only Capacity.
    /// </summary>
    ushort[] Values { get; set; }
    int Capacity { get; }
}

public interface ISession {
    Guid Token { get; }
    string Label { get; }
    DateTime Created { get; }
    DateTime Expires { get; }
    bool IsActive { get; }
    bool IsRevoked { get; }
}

/// <summary>
/// An upload result carries a WriteMode along with an int StatusCode and an IsSuccess flag.
/// </summary>
public interface IUploadResult {
    WriteMode Mode { get; }
    int StatusCode { get; }
    bool IsSuccess { get; }
}
