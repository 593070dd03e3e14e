/*
 * Holds a portrait and the story text shown with it, and round-trips them as a StorySequence
 * element with a Portrait attribute and a StoryText child. A sequence whose portrait is None
 * counts as empty and is not written. GetFormattedText word-wraps the text for display and splits
 * it into separate blocks wherever a backslash appears.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Renrorio.MapData
{
	public class StorySequence
	{
		#region fields

		private Portraits _portrait;
		public string Header;
		public string Text = string.Empty;
		/// <summary>
		/// This is static, so one width in characters applies to every sequence's wrapping.
		/// </summary>
		public static int TextWrapColumns = 26;

		#endregion fields

		#region construction

		public StorySequence()
		{
		}

		#endregion construction

		#region properties

		public Portraits Portrait { get { return _portrait; } set { _portrait = value; } }
		public bool IsEmpty { get { return _portrait == Portraits.None; } }

		#endregion properties

		#region public methods
		public static StorySequence FromXml(XmlReader reader)
		{
			StorySequence ss = new StorySequence();
			reader.MoveToContent();
			ss._portrait = (Portraits)Enum.Parse(typeof(Portraits), reader["Portrait"], true);
			reader.ReadStartElement();
			reader.MoveToContent();
			// Non-empty StoryText is read through its end tag, then the StorySequence end tag is
			// consumed. A self-closing StoryText leaves Text empty; ReadStartElement consumes it
			// whole before StorySequence is closed.
			if (!reader.IsEmptyElement)
			{
				ss.SetText(reader.ReadElementContentAsString());
				reader.MoveToContent();
				reader.ReadEndElement();
			}
			else
			{
				reader.ReadStartElement();
				reader.MoveToContent();
				reader.ReadEndElement();
			}

			return ss;
		}

		public void WriteXml(XmlWriter writer)
		{
			// Nothing is written when the portrait is None, even if Text is set.
			if (IsEmpty) return;
			writer.WriteStartElement("StorySequence");
			writer.WriteAttributeString("Portrait", _portrait.ToString());
			writer.WriteStartElement("StoryText");
			writer.WriteString(Text);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		// Turn the text into multiple lines. Text breaks on spaces closest to TextWrapColumns.
		public List<string> GetFormattedText()
		{
			// Newlines become spaces first, so only the width limit and backslashes decide where
			// lines break.
			string text = Text.Replace(Environment.NewLine, " ");
			text = text.Replace('\n', ' ');
			List<string> lines = new List<string>();
			StringBuilder result = new StringBuilder();
			int lineLength = 0;
			int lastSplit = 0;
			int lastBreak = 0;
			for (int i = 0; i < text.Length; i++)
			{
				// lastSplit tracks the latest space or backslash, so a wrapped line ends at a word
				// boundary.
				if (text[i] == ' ' || text[i] == '\\')
					lastSplit = i;
				if (lineLength >= TextWrapColumns || text[i] == '\\')
				{
					result.AppendLine(text.Substring(lastBreak, lastSplit - lastBreak).Trim());
					// What remains counts the characters after the split, which carry over onto
					// the next line.
					lineLength -= (lastSplit - lastBreak);
					// A backslash closes the current block and skips the backslash itself. For
					// example, "ab\cd" gives two entries, "ab" and "cd", each ending in a newline.
					if (text[i] == '\\')
					{
						lastSplit++;
						lines.Add(result.ToString());
						result = new StringBuilder();
						lineLength = 0;
					}
					lastBreak = lastSplit;
				}
				else
					lineLength++;
			}
			// The rest after the last break closes the final block, so even empty Text yields one
			// entry.
			result.AppendLine(text.Substring(lastBreak, text.Length - lastBreak).Trim());
			lines.Add(result.ToString());
			return lines;
		}

		public void SetText(string text)
		{
			Text = text;
		}

		#endregion public methods

	}
}
