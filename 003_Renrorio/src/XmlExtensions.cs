using System.Xml;

namespace Renrorio
{
	public static class XmlExtensions
	{
		/// <summary>
		/// Leaving an end element takes one read; otherwise skips to the next element or end
		/// element and reads past it, or stops at the end of input.
		/// </summary>
		public static void SeekToNext(this XmlReader reader)
		{
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				reader.Read();
				return;
			}
			while (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
				if (!reader.Read())
					return;
			reader.Read();
		}

		public static bool SeekToStartElement(this XmlReader reader, string name)
		{
			// Returns false when the document ends before a matching element is found.
			while (reader.NodeType != XmlNodeType.Element || reader.LocalName != name)
				if (!reader.Read())
					return false;
			return reader.NodeType == XmlNodeType.Element && reader.LocalName == name;
		}

		public static bool SeekToAndReadStartElement(this XmlReader reader, string name)
		{
			if (SeekToStartElement(reader, name))
			{
				// Must be checked before ReadStartElement, which moves the reader off the element.
				bool empty = reader.IsEmptyElement;
				reader.ReadStartElement(name);
				// True only when the element has content to read.
				return !empty;
			}
			return false;
		}
	}
}
