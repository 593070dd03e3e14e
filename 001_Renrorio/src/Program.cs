/*
 * Entry point: runs the game and, if any exception escapes it, starts a crash game built from that
 * exception.
 */
#region Using Statements
using System;

#endregion

namespace Renrorio
{
    static class Program
    {
        static SoulcasterOne game;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                using (game = new SoulcasterOne())
                {
                    game.Run();
                }
            }
            catch (Exception e)
            {
                // By the time this runs, the main game has already been disposed by its using
                // block.
                using (CrashDebugGame crash = new CrashDebugGame(e))
                {
                    crash.Run();
                }
            }
        }
    }
}
