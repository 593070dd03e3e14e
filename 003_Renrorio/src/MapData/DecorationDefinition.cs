using System.Xml;

namespace Renrorio.MapData
{
    /// <summary>
    /// A floor tile that animates over Frames tiles of the floor's sheet.
    /// </summary>
    public class DecorationDefinition : ThingDefinition
    {
        public AnimationSpeeds AnimationSpeed;
        public int Frames = 1;

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString("AnimationSpeed", AnimationSpeed.ToString());
            writer.WriteAttributeString("Frames", Frames.ToString());
            writer.WriteEndElement();
        }
    }
}
