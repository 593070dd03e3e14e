using System.Xml;

namespace Renrorio.MapData
{
    /// <summary>
    /// A way off the floor, to the named floor or, when the name is empty, to the next floor of
    /// the list.
    /// </summary>
    public class ExitDefinition : ThingDefinition
    {
        public string ExitToFloorName = string.Empty;

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString("ExitToFloorName", ExitToFloorName ?? string.Empty);
            writer.WriteEndElement();
        }
    }
}
