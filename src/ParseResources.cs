/*
 * Resource definitions read from the resources XML and found by tag. GetResourceAction hands out a
 * shallow copy of the matching action, so the copy still shares the original's arrays and despawn
 * object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("resources")]
public class ParseResources
{
    [XmlElement("resource")]
    public List<ResourcesTemplate> Templates = new List<ResourcesTemplate>();

    public ResourcesTemplate GetResource(string tag)
    {
        return Templates.Find(r => r.tag == tag);
    }

    public ResourcesAction GetResourceAction(string tag)
    {
        return GetResource(tag).Action.Copy();
    }
}
