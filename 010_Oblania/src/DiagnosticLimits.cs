/// <summary>
/// Holds a single default timeout constant of 60 and no instance state.
/// </summary>
public class DiagnosticLimits {

    public const int DefaultTimeout = 60;


    public DiagnosticLimits() {
    }
}
