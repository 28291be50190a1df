// settings describing a connection
public class ConnectionSettings
{
    /// <summary>
    /// Plain settable properties with no checks; each string stays null until it is assigned.
    /// </summary>
    public string Address { get; set; }
    public string Token { get; set; }
    public string Label { get; set; }
    public bool Enabled { get; set; }
    public string Secret { get; set; }
    public string Tag { get; set; }
}
