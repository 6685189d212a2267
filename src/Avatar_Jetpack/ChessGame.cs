using Microsoft.Xna.Framework.Net;

namespace Avatar_Jetpack
{
    /// <summary>
    /// The board game's state that the menu resets; the play itself is not part of this code.
    /// </summary>
    public class ChessGame
    {
        public static NetworkSession networkSession;
        public static bool OnlineMode = false;
        public NetworkSessionProperties sessionProperties = new NetworkSessionProperties();

        public void TotallyResetGame()
        {
            sessionProperties = new NetworkSessionProperties();
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }
        }
    }
}
