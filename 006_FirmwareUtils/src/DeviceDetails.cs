/// <summary>
/// Holds one device's identity: name, model, firmware version, product id, revision and serial
/// number. Each is a plain get/set property over its own private field with no checks, so any value
/// can be stored, including null strings.
/// </summary>
public class DeviceDetails
{
    private string name;
    private string model;
    private string firmwareVersion;
    private int productId;
    private int revision;
    private ulong serialNumber;
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    public string Model
    {
        get { return this.model; }
        set { this.model = value; }
    }
    public string FirmwareVersion
    {
        get { return this.firmwareVersion; }
        set { this.firmwareVersion = value; }
    }
    public int ProductId
    {
        get { return this.productId; }
        set { this.productId = value; }
    }
    public int Revision
    {
        get { return this.revision; }
        set { this.revision = value; }
    }
    public ulong SerialNumber
    {
        get { return this.serialNumber; }
        set { this.serialNumber = value; }
    }
}
