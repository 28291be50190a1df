/// <summary>
/// The keypads' lighting as the lighting screen hands it on (LightContentNotifier, the lighting screen itself): the
/// callers name it only as a type.
/// </summary>
public interface IKeypadLighting
{
}
