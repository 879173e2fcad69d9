/// <summary>
/// Pairs a resource tag with its action, as read from XML.
/// </summary>
public class ResourcesTemplate
{
    public string tag;
    public ResourcesAction Action;
}
