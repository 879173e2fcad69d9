/*
 * NPC definitions read from the npcs XML; GetTemplateById returns the first NPC with a matching
 * npc_id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("npcs")]
public class ParseNpcs
{
    [XmlElement("npc")]
    public List<NPCTemplate> Npcs = new List<NPCTemplate>();

    public NPCTemplate GetTemplateById(int id)
    {
        return Npcs.Find(n => n.npc_id == id);
    }
}
