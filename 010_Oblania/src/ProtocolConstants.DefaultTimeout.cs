/* using statements */

/* type definitions */

public class ProtocolConstants
{
  public const int DefaultTimeoutSeconds = 60;
};
