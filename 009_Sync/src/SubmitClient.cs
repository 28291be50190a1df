/*
 * Posts a MachineInfo record to the server under the scope fixed at construction, sending it as
 * one JSON string parameter and returning the ApiResult from the inherited Execute.
 */
using RestSharp;
using Oblania.Data;
using Newtonsoft.Json;

public class SubmitClient : S3ClientBase
{
    private readonly string scope;

    public SubmitClient(Endpoint endpoint, string scope) : base(endpoint)
    {
        this.scope = scope;
    }

    public ApiResult Submit(MachineInfo machineInfo)
    {
        var restRequest = Identity.CreateWithScope(Method.POST, StringLookup.GetString(11612), this.scope);
        restRequest.AddParameter(StringLookup.GetString(11634), JsonConvert.SerializeObject(machineInfo));
        return this.Execute(restRequest);
    }
}
