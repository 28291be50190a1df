using System.Collections.Generic;
using System.IO;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
///     Utility class for export of the data as a CSV record.
/// </summary>
public class LocationValidator
{
    /// <summary>
    ///     The new line delemit
    /// </summary>
    private const string newLineDelimit = "\n\n";
    /// <summary>
    ///     Exports the csv.
    /// </summary>
    /// <param name="location">The location.</param>
    /// <param name="outputFile">The output file.</param>
    /// <returns></returns>
    public bool Validate(Location location, string outputFile)
    {
        var toReturn = true;

        try
        {
            // A failed open or write caught as IOException returns false; other exceptions
            // propagate. Sections are written in a fixed order, each only when its collection is
            // non-null.
            using (var outputFileStream = new StreamWriter(outputFile))
            {
                // Add Satellite Clouds:
                if (location.IsMultipanCapable)
                {
                    var allSatelliteCloudsUsed =
                        location.SatelliteClouds.Where(device => device.IsProvisioned).ToList();
                    WriteOutData(new SatelliteCloudSection(allSatelliteCloudsUsed), outputFileStream);
                }

                // Add Lamps:
                if (location.Lamps != null)
                {
                    // get all lamps and lamps with addresses
                    var allLampsUsed = location.Lamps.Where(device => device.IsProvisioned).ToList();
                    
                    // Two lamp sections are written from the same provisioned lamps, with the flag
                    // false and then true.
                    WriteOutData(new LampReport(allLampsUsed,false), outputFileStream);
                    var allLampsWithAddressesUsed = location.Lamps.Where(device => device.IsProvisioned).ToList();
                    WriteOutData(new LampReport(allLampsWithAddressesUsed,true), outputFileStream);
                }

                // Add Groups:
                if (location.Groups != null)
                {
                    // Groups are written as the root followed by its descendants, even though only
                    // Groups is checked for null.
                    List<Group> allGroupsUsed = new List<Group>();
                    allGroupsUsed.Add(location.RootGroup);
                    allGroupsUsed.AddRange(location.RootGroup.Descendants);
                    WriteOutData(new GroupSection(allGroupsUsed), outputFileStream);
                }

                // Add Scenes:
                if (location.Scenes != null)
                {
                    // Streaming scenes are left out of the report.
                    WriteOutData(new SceneReport(location.Scenes.Where(scene=>scene.SceneType != Scene.SceneTypes.Streaming)), outputFileStream);
                }

                // Add Time Triggers:
                if (location.TimeTriggerEntries != null)
                {
                    WriteOutData(new TimeTriggerReport(location.TimeTriggerEntries), outputFileStream);
                }

                // Add Keypads:
                if (location.Keypads != null)
                {
                    var allKeypadsUsed = location.Keypads.Where(device => device.IsProvisioned).ToList();
                    WriteOutData(new KeypadReport(allKeypadsUsed), outputFileStream);
                }

                // Add Distributed Controllers:
                if (location.DistributedControllers != null)
                {
                    var allDistributedControllersUsed =
                        location.DistributedControllers.Where(device => device.IsProvisioned).ToList();
                    WriteOutData(new DistributedControllerSection(allDistributedControllersUsed), outputFileStream);
                }

                // Add Satellites:
                if (location.Satellites != null)
                {
                    var allSatellitesUsed =
                        location.Satellites.Where(device => device.IsProvisioned).ToList();
                    WriteOutData(new DmxReport(allSatellitesUsed), outputFileStream);
                    var allSatellitesWithChannelsUsed = location.Satellites.Where(device => device.IsProvisioned).ToList();

                    WriteOutData(new SatelliteReport(allSatellitesWithChannelsUsed), outputFileStream);
                }

                if (null != location.Dimmers)
                {
                    // Dimmers are filtered by their owning device's provisioned state.
                    WriteOutData(new DimmerSection(location.Dimmers.Where(dimmer => dimmer.Device.IsProvisioned).ToList()), outputFileStream);
                }

                outputFileStream.Close();
            }
        }
        catch (IOException)
        {
            toReturn = false;
        }

        return toReturn;
    }

    /// <summary>
    ///     Writes the out data.
    /// </summary>
    /// <param name="outputData">The output data.</param>
    /// <param name="outputFileStream">The output file stream.</param>
    private void WriteOutData(ITreeNodeLinks outputData, StreamWriter outputFileStream)
    {
        // Each section is written as parent, root, then each child table, followed by two newlines
        // to separate sections.
        outputFileStream.Write(outputData.Parent.ToString());

        outputFileStream.Write(outputData.Root.ToString());
        foreach (ReportTable data in outputData.Children)
        {
            outputFileStream.Write(data.ToString());
        }

        outputFileStream.Write(newLineDelimit);
    }
}
