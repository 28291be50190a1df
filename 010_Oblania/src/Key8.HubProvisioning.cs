/// <summary>The key's bytes under the name 008's SatelliteCloudPublisher reads them by.</summary>
public partial class Key8
{
	public byte[] nwmrcymlxd {
		get {
			return Bytes;
		}
	}
}
