/*
 * Describes what a gate group's script triggers: a song, a sound effect, a tutorial tip and an
 * optional story sequence. It is saved to and loaded from XML as a Script element. WriteXml writes
 * four enum attributes and nests the story; FromXml parses them back without regard to case. All
 * four attributes must be present, since Enum.Parse throws on a missing value.
 */
using System;
using System.Xml;

namespace Renrorio.MapData
{
	public class ScriptDefinition
	{
		public readonly GateGroups GateGroup;
		public Songs ActivatedSong;
		/// <summary>
		/// Stays StoneGateOpen unless it is set or loaded.
		/// </summary>
		public ScriptSoundEffects ActivatedSoundEffect = ScriptSoundEffects.StoneGateOpen;
		public StorySequence StorySequence;
		public TutorialToolTips ActivatedTutorial;

		public ScriptDefinition(GateGroups group)
		{
			GateGroup = group;
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Script");
			writer.WriteAttributeString("GateGroup", GateGroup.ToString());
			writer.WriteAttributeString("ActivatedSoundEffect", ActivatedSoundEffect.ToString());
			writer.WriteAttributeString("ActivatedSong", ActivatedSong.ToString());
			writer.WriteAttributeString("ActivatedTutorial", ActivatedTutorial.ToString());
			// A null story writes nothing here, and StorySequence.WriteXml writes nothing when its
			// portrait is None, so the Script element can close with no children.
			if (StorySequence != null) StorySequence.WriteXml(writer);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return "[" + GateGroup + "]";
		}

		public static ScriptDefinition FromXml(XmlReader reader)
		{
			reader.MoveToContent();
			ScriptDefinition sd = new ScriptDefinition((GateGroups)Enum.Parse(typeof(GateGroups), reader["GateGroup"], true));
			sd.ActivatedSong = (Songs)Enum.Parse(typeof(Songs), reader["ActivatedSong"], true);
			sd.ActivatedSoundEffect = (ScriptSoundEffects)Enum.Parse(typeof(ScriptSoundEffects), reader["ActivatedSoundEffect"], true);
			sd.ActivatedTutorial = (TutorialToolTips)Enum.Parse(typeof(TutorialToolTips), reader["ActivatedTutorial"], true);

			// A self-closing Script element has no story. Otherwise ReadStartElement steps inside,
			// so StorySequence.FromXml starts on its own element; the Script end tag is left for
			// the caller.
			if (!reader.IsEmptyElement)
			{
				reader.ReadStartElement();
				sd.StorySequence = StorySequence.FromXml(reader);
			}

			return sd;
		}
	}
}
