/*
 * Builds a report section that lists distributed controllers as one single-line row each, in input
 * order. Parent gives the section label and Root gives a header row, both built fresh on each
 * read.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Entities;

class DistributedControllerSection : ITreeNodeLinks
{
    List<string> headers = new List<string>
    {
            "Name", "Serial Number", "Hub", "Dimmer"
        };
    List<ReportTable> rows = new List<ReportTable>();
    public DistributedControllerSection(IList<DistributedController> controllers)
    {
        foreach (var controller in controllers)
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { controller.Name });
            row.AddColumn(new List<string> { controller.SerialNumber });

            // The hub name is walked up from the controller's ZigBee parent only for non-virtual
            // controllers at a multipan-capable location. Every other controller gets an empty
            // cell, so the row still has four columns.
            string ParentHubName = (controller.Location.IsMultipanCapable && !controller.IsVirtual ? controller.ParentZigBeeDevice.Network.ParentDevice.Name : "");
                row.AddColumn(new List<string> { ParentHubName });
            // Convert.ToString on the bool gives "True" or "False".
            row.AddColumn(new List<string>{Convert.ToString(
                controller.HasDimmer
                ) } );
            rows.Add(row);
        }
    }
    public ReportTable Parent
    {
        get
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { "X2/N2 Satellite Devices" });
            return row;
        }
    }
    public ReportTable Root
    {
        get
        {
            ReportTable row = new ReportTable();
            foreach (var header in this.headers)
            {
                row.AddColumn(new List<string> { header });
            }
            return row;
        }
    }
    public List<ReportTable> Children
    {
        get
        {
            return this.rows;
        }
    }
}
