/*
 * Declares two serializable enums: server endpoint choice and network usage modes.
 */
using System;

namespace Oblania.Data
{
    [Serializable]
    public enum Endpoint
    {
        Local,
        Test,
        Production,
    }

    [Serializable]
    public enum NetworkUsage
    {
        Default,
        Private,
        AssumedPrivate,
        UsesTemplate,
    }
}
