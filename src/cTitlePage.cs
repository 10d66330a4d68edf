/*
 * Runs the main title menu: nine items stacked 40 pixels apart from y 260, a Start or Escape check
 * that opens the pause screen, trial-mode relabelling with a buy prompt, and an animated logo.
 * Update moves the logo's scale, horizontal position and alpha through a loop: slow growth, a fast
 * slide to the right while shrinking, then a snap back to x 650 and a fade in. Draw only reads
 * those fields.
 */
using System;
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
    /// Summary description for cTitlePage.
    /// </summary>
    public class cTitlePage : cMenuScreen
    {
		/// <summary>
		/// The items are placed relative to this value, so changing it moves the whole list: the
		/// first item sits at 260 and the last at 580.
		/// </summary>
		const int ypos = 270;
		
		bool bScaleDir = true;
		float fScale = 1;
		float alpha;
		int iCounter = 0;
		int xpos = 720;
		Texture2D pLogoTexture;
        public cTitlePage ()
        {
			Items = new cMenuItem[]{new cMenuItem ("Arcade Mode", new Vector2 (640, ypos - 10), cMenuItem.MENUEVENT.ME_STARTSINGLEPLAYERGAME, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Cooperative", new Vector2 (640, ypos+30), cMenuItem.MENUEVENT.ME_GOTOJOINCOOPERATIVEPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("High Scores", new Vector2 (640, ypos+70), cMenuItem.MENUEVENT.ME_GOTOHSPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Awards", new Vector2 (640, ypos+110), cMenuItem.MENUEVENT.ME_GOTOAWARDSPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Story", new Vector2 (640, ypos+150), cMenuItem.MENUEVENT.ME_GOTOSTORYPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Options", new Vector2 (640, ypos+190), cMenuItem.MENUEVENT.ME_GOTOOPTIONSPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Instructions", new Vector2 (640, ypos+230), cMenuItem.MENUEVENT.ME_GOTOINSPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Bluefinch Studio", new Vector2 (640, ypos+270), cMenuItem.MENUEVENT.ME_GOTOCREDITSPAGE, cMenuItem.MENUEVENT.ME_NONE,0),
				new cMenuItem ("Quit", new Vector2 (640, ypos+310), cMenuItem.MENUEVENT.ME_QUIT2XNA,cMenuItem.MENUEVENT.ME_NONE,0)

			};
            sTitleText = " ";
			pLogoTexture = Program.game.Content.Load<Texture2D>("sprites/logo");

        }
        
        // Description: Initalize this State.
        public override void Initalize()
        {
            base.Initalize();
			sButtonHelp1 = "";
			// Only the slide counter and alpha are reset; scale, direction and xpos carry over
			// from the last visit.
			iCounter = 0;
			alpha = 1;
			return;
        }

        // Description: Update this State.
        public override void Update(float _fTimeDelta)
        {
            base.Update(_fTimeDelta);
			// A new press of Start on any pad, or Escape, opens the pause popup over the menu.
			if (cGameMenu.PausePressed())
			{
				Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_PAUSED);
				// Returning here skips the trial labels and the logo animation for this frame.
				return;
			}
			if (Guide.IsTrialMode)
            {
                Items[0].Text = "Trial Mode";
                Items[1].Text = "Trial Cooperative";
                sButtonHelp3 = "Buy";
                // Only a new Y press counts, so holding Y opens the marketplace once, for the pad
                // that pressed it.
                for (int i = 0; i < Game1.MAX_GAMERS; i++)
                    if (Game1.PadInput[i].Buttons.Y == ButtonState.Pressed)
                        if (Game1.OldPadInput[i].Buttons.Y != ButtonState.Pressed)
                        {
                            Program.game.MarketplaceShow(i);
                        }
            }
            else
            {
                Items[0].Text = "Arcade Mode";
                Items[1].Text = "Cooperative";
                sButtonHelp3 = "";
            }
			if(bScaleDir == true)
			{
				fScale += 0.0001f;
				// At 0.0001 per Update, the logo takes about 2000 updates to grow from 1.0 past
				// 1.2.
				if(fScale > 1.2f)
				{
					bScaleDir = false;
					iCounter = 1;
				}
			}
			else
			{
				fScale -= 0.04f;
				// The flip waits for the slide to end; by then the scale is about -1.6, which is
				// under 0.01, so it resets to 1 and alpha drops to 0.01 to start the fade-in.
				if(iCounter == 0 && fScale < 1.0f)
				{
					bScaleDir = true;
					if(fScale < 0.01f)
					{
						fScale = 1;
						alpha = .01f;
					}
				}
			}
			if(iCounter > 0)
			{
				// iCounter runs from 2 to 72, so the slide lasts 71 updates and moves xpos right
				// by 7 × (2 + … + 72) = 18389 pixels, while the branch above shrinks the scale by
				// 0.04 per update.
				iCounter += 1;
				xpos += iCounter*7;
				if(iCounter >= 72)
					iCounter = 0;
			}
			else
			{
				xpos = 650;
				// Fades back in at 0.01 per update, taking about 99 updates to go from 0.01 to 1.
				alpha += 0.01f;
				if(alpha > 1)
					alpha = 1;
			}
            return;
        }

        // Description: Draw this State.
        public override void Draw(SpriteBatch _Drawer)
        {
            base.Draw(_Drawer);
			
			Vector4 TempColor = Game1.ColDefs[0].ToVector4();
			TempColor.W = alpha;
			Color TempColor2 = new Color(TempColor);

			Rectangle logoRec = new Rectangle(0, 0, 674, 117);
			int sw = (int)(674*fScale);
			int sh = 117;
			// Simplifies to x = xpos - sw/2, centring the logo on xpos; only the width scales.
			// With xpos 650 and scale 1, sw is 674 and x is 313; y is 70 + 90 - 58 = 102.
			Rectangle recRealPosition = new Rectangle(xpos-674 + (674-sw/2), 70 + (90-sh/2) , sw,sh);
            _Drawer.Draw(pLogoTexture, recRealPosition, logoRec,TempColor2);
			
			
            return;
        }
        
    }
}
