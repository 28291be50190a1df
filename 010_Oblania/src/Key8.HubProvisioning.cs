/// <summary>The key's bytes (an alias of Bytes).</summary>
public partial class Key8
{
	public byte[] nwmrcymlxd {
		get {
			return Bytes;
		}
	}
}
