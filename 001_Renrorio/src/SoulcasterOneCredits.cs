/*
 * Credits screen. Focus starts the credits music after the base focus logic. BuildCreditsList
 * returns the entries, and Draw follows their list order by index. Draw paints each entry at an
 * offset made from the scroll value and the matching _creditStartPositions element.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.GameModes;
using Renrorio.MapData;

namespace Renrorio
{
    public class SoulcasterOneCredits : CreditsMode
    {
        public override void Focus()
        {
            base.Focus();

            // Called after base.Focus, so the credits theme is the last music request made here.
            SoundPlayer.PlayMusic(Songs.CreditsTheme);
        }

        protected override List<GameCredit> BuildCreditsList()
        {
            List<GameCredit> credits = new List<GameCredit>();

            credits.Add(new GameCredit(new string[] { "Design, Programming,", "Graphics and Sound" }, new String[] { "Dana Whitfield" }));

            // This entry is added only in browser builds, so the entry count and every later index
            // shift by one between platforms.
            if (SoulcasterGame.IsBrowser)
            {
                credits.Add(new GameCredit(new string[] { "HTML5 Port Development" },
                    new String[] { "Morgan Ellery" }));
            }

            credits.Add(new GameCredit(new string[] { "General Counsel", "Chief Design Advisor" }, new String[] { "Casey Brennan" }));
            credits.Add(new GameCredit(new string[] { "Alliance of", "Design Advisors" }, new String[] { "Jordan Pike", "Taylor Quist", "Riley Vance", "Avery Lund" }));
            credits.Add(new GameCredit(new string[] { "Character Concepts and", "Cover Artwork" }, new String[] { "Sam Orton" }));

            credits.Add(new GameCredit(new string[] { "Playtesting", "(Console Version)" }, new String[]
            { 
                "Alex Farr",
                "Jamie Holt",
                "Robin Kade",
                "Drew Mallory",
                "Quinn Parrish",
                "Reese Tolland",
                "Skyler Wynn"
            }));
            // The names for this entry come from a list held by SoulcasterGame rather than written
            // here.
            credits.Add(new GameCredit(new string[] { "Playtesting and Special Thanks", "(PC Version)" }, SoulcasterGame.CreditsSharedPCVersion));
            credits.Add(new GameCredit(new string[] { "EasyStorage", "by" }, new string[] { "Lee Harmon" }));

            // Passes an empty name array, so this entry has heading text only.
            credits.Add(new GameCredit(new string[] { "For Jess" }, new string[] {  }));

            credits.Add(new GameCredit(new string[] { "Copyright (C) 2010-2012" }, new string[] { "ExampleGameStudio" }));
            return credits;
        }
        public override void Draw()
        {
            SpriteBatch.GraphicsDevice.Clear(Color.Black); //XNA is retarded about Game.Window.BeginScreenDeviceChange()not erasing the damn screen, so we have to clear it ourselves.

            for (int i = 0; i < _credits.Count; i++)
            {
                // The cast applies to _scroll alone: with _scroll 10.7 and a start position of 3,
                // the offset is 10 + 48 = 58.
                _credits[i].Draw(SpriteBatch, (int)_scroll + _creditStartPositions[i] * 16);
            }

            _fader.Draw(SpriteBatch);
            base.Draw();
        }
    }
}
