using System;

/// <summary>
/// Level
/// </summary>
public enum Level : Int32
{
    First = 0,
    Second = 1,
    Third = 2
}

/// <summary>
/// Stage
/// </summary>
public enum Stage : Int32
{
    Initial = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
    Final = 4
}

/// <summary>
/// Mode of an indexed source
/// </summary>
public enum Mode : Int32
{
    Default = 0,
}

/// <summary>
/// Indexed Source Interface
/// </summary>
public interface IIndexedSource
{
    /// <summary>
    /// The meaning and range of the count are left to implementers.
    /// </summary>
    int GetCount();
    Mode GetMode();
}

/// <summary>
/// Typed Value Container Interface
/// </summary>
/// <typeparam name="TValue"></typeparam>
public interface IValueContainer<TValue> : IIndexedSource
{
    TValue Value { get; }
}
