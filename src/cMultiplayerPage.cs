using Microsoft.Xna.Framework;

namespace Pong
{
    public class cMultiplayerPage : cMenuScreen
    {
        public cMultiplayerPage()
        {
            Items = new cMenuItem[1] { new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0) };
            sTitleText = "Multiplayer";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }
    }
}
