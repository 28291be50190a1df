/// <summary>
/// The keypads' lighting as the lighting screen hands it on (LightContentNotifier, the lighting screen itself): a
/// type with no members.
/// </summary>
public interface IKeypadLighting
{
}
