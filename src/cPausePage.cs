/*
 * Pause menu with three centred choices (resume, exit to the title page, quit) under a Paused
 * title, each item carrying the event its choice raises.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace Pong
{
    public class cPausePage : cMenuScreen
    {

        public cPausePage()
            : base()
        {
            // Items are all at x 640 and 80 pixels apart, at y 410, 490 and 570.
            cMenuItem SelectA= new cMenuItem("Resume", new Vector2(640, 410), cMenuItem.MENUEVENT.ME_RESUMEGAME, cMenuItem.MENUEVENT.ME_NONE, 0);
            cMenuItem SelectB = new cMenuItem("Exit To Menu", new Vector2(640, 490), cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_NONE, 0);
            cMenuItem SelectC = new cMenuItem("Quit To Dashboard", new Vector2(640, 570), cMenuItem.MENUEVENT.ME_QUIT2XNA, cMenuItem.MENUEVENT.ME_NONE, 0);

            Items = new cMenuItem[3] {SelectA, SelectB, SelectC };
            sTitleText = "Paused";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 194;
            
        }

        public override void Initalize()
        {   
            
            base.Initalize();
            // Set after base.Initalize, so any value the base assigns to this label is replaced
            // and the first help slot shows no text.
            sButtonHelp1 = "";        

        }
       
    }
}
