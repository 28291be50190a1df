public class ParameterHandler : ResponseHandler
{
    private mnpsnfkchn parameters;

    public mnpsnfkchn Parameters
    {
        get { return parameters; }
        private set { parameters = value; }
    }

    /// <summary>
    /// Parameters is never null; each reply replaces it.
    /// </summary>
    public ParameterHandler()
    {
        Parameters = new mnpsnfkchn();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkchn response)
    {
        Parameters = response;
        this.UpdateStatus(unnshajbiv.Success);
    }
}
