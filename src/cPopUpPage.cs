/*
 * Builds the pause screen as a menu page: Resume and Quit To Dashboard items, placed 80 units
 * apart below the screen centre, under a Paused title positioned from its measured width.
 */
#region using statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Pong
{
    // --------------------------------------------------------------------------------------------
    public class cPopUpPage : cMenuScreen
    {
        // --------------------------------------------------------------------------------------------
        public cPopUpPage()
        {
            cMenuItem MENUITEM_RESUMEGAME = new cMenuItem("Resume", new Vector2(GlobalVars.GAME_DEFAULT_WIDTH / 2, GlobalVars.GAME_DEFAULT_HEIGHT / 2 + 50), cMenuItem.MENUEVENT.ME_RESUMEGAME, cMenuItem.MENUEVENT.ME_NONE, 0);
            cMenuItem MENUITEM_QUIT2XNA = new cMenuItem("Quit To Dashboard", new Vector2(GlobalVars.GAME_DEFAULT_WIDTH / 2, GlobalVars.GAME_DEFAULT_HEIGHT / 2 + 130), cMenuItem.MENUEVENT.ME_QUIT2XNA, cMenuItem.MENUEVENT.ME_NONE, 0);

            Items = new cMenuItem[2] { MENUITEM_RESUMEGAME, MENUITEM_QUIT2XNA };

            sTitleText = "Paused";
            // Subtracts half the measured string width from the screen centre, so
            // Program.game.Menu.Font0 must already be loaded when this page is constructed.
            vTitlePosition.X = (GlobalVars.GAME_DEFAULT_WIDTH / 2) - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2f;
            vTitlePosition.Y = 194f;
        }

        public override void Initalize()
        {
            base.Initalize();
            // Set after base.Initalize, so this page keeps an empty help line whatever the base
            // call assigned.
            sButtonHelp1 = "";
        }
    }
}
