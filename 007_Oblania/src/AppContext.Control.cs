/// <summary>
/// The lamp control's controllers (LightingViewModel.Controller, an ILightingService) are the open installation's: the
/// connection hands on those of the hubs it opened last.
/// </summary>
public partial interface AppContext : ILightingService
{
    /// <summary>The hubs of the installation opened last (the control screen's hub check names them).</summary>
    System.Collections.Generic.IEnumerable<Oblania.Data.Entities.SatelliteCloud> DBRod { get; }
}
