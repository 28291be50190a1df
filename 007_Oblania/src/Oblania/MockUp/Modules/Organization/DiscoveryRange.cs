namespace Oblania.MockUp.Modules.Organization
{
    /// <summary>
    /// How far a device discovery reaches: the number of devices asked for (Normal, Extended, Maximum) or the hubs
    /// searched (one network or all); the range selector dialogs show it as an int.
    /// </summary>
    public enum DiscoveryRange
    {
        Normal,
        Extended,
        Maximum,
        SingleNetwork,
        AllNetworks
    }
}
