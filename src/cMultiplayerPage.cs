using Microsoft.Xna.Framework;

namespace Pong
{
    /// <summary>
    /// The multiplayer page: its one item goes on to the multiplayer sign-in page, and back
    /// returns to the title page.
    /// </summary>
    public class cMultiplayerPage : cMenuScreen
    {
        public cMultiplayerPage()
        {
            Items = new cMenuItem[1] { new cMenuItem("Sign In", new Vector2(640, 360), cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0) };
            sTitleText = "Multiplayer";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }
    }
}
