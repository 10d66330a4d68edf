/*
 * Builds a menu screen with a blank title and one blank item at (640, 410) that triggers no event,
 * so in practice only its button-help labels show. Initalize sets labels one, two and four after
 * the base setup and leaves label three as the base set it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    /// <summary>
    /// Summary description for cButtonHelpPage.
    /// </summary>
    public class cButtonHelpPage : cMenuScreen
    {
        public cButtonHelpPage ()
        {
            Items = new cMenuItem[]{
            new cMenuItem (" ", new Vector2 (640, 410), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_NONE,0)

			};
            sTitleText = " ";
        }

		// Description: Initalize this State.
		public override void Initalize ()
		{
			base.Initalize ();
			sButtonHelp1 = "Back";
			sButtonHelp2 = "Go";
			sButtonHelp4 = "Change Level";
			return;
		}
    }
}
