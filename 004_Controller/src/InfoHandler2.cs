public class InfoHandler2 : ResponseHandler
{
    private mnpsnfkchm info;


    public mnpsnfkchm Info
    {
        get { return info; }
        private set { info = value; }
    }

    public InfoHandler2()
    {
        Info = new mnpsnfkchm();
    }

    /// <summary>
    /// Each reply replaces the stored info; the last one received wins.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, mnpsnfkchm response)
    {
        Info = response;
        this.UpdateStatus(unnshajbiv.Success);
    }
}
