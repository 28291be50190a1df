/// <summary>
/// Keeps the record collection given at construction in a private field.
/// </summary>
public class ServiceContext
{
    private IRecordCollection records;

    public ServiceContext(IRecordCollection records)
    {
        this.records = records;
    }
}
