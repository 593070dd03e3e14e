using System.Xml;

namespace Renrorio.MapData
{
    /// <summary>
    /// The merchant's spot: stepping on it opens the shop.
    /// </summary>
    public class ShopDefinition : ThingDefinition
    {
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteEndElement();
        }
    }
}
