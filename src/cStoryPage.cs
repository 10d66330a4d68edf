/*
 * Shows a scrollable story screen: a fixed title above a column of text lines that the player
 * scrolls with the D-pad or left stick. Update moves a shared scroll offset and keeps it within
 * its limits. Draw lays the lines out from that offset and fades each line in and out at the top
 * and bottom of a window, so only a band of text shows at a time. The single menu item sends both
 * of its events to the title page, and the button-help strings decide which prompts appear.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;

namespace Pong
{
    public class cStoryPage : cMenuScreen
    {
        /// <summary>
        /// One entry per drawn line, 26 pixels apart; single-space entries act as blank lines
        /// between paragraphs.
        /// </summary>
        private static String[] sStoryText=
                  {"Biff Branigen was ecstatic.",
" ",
"He sat the last 6 months in a classroom, being ",
"torchured by subjects like Dodging Boulders,",
"Jumping Lava Flows and Avoiding Large Unfriendly ",
"Elementals. Today, he was finally getting to the ",
"physical portion of his training. Yes, a fun time",
"was ahead...or so he believed.",
" ",
"Being stuck in a classroom was a speed bump on the ",
"way to fulfilling his dreams. Biff knew he had what ",
"it takes to be a great miner, possibly even the ",
"best. Maybe someday, Biff could be the most famous",
"miner the company had ever trained. The physical ",
"training was a step up from the classroom but it ",
"was by no means what he longed for. Biff longed for",
"the day he could pilot the mining ships with those ",
"dual plasma lasers. Huge, beautiful, green... and ",
"DEADLY.",
" ",
"'Attention! STAND TO!' boomed a loud voice from ",
"nearby.",
" ",
"It was the gray mustachioed sergeant. This was it,",
"fun time at last! Biff hustled around the corner",
"and lined up with the other trainees in front of ",
"the sergeant. The sergeant scrutinized him with a",
"look of disdain.  The sergeant approached Biff and",
"stood an inch from his face.",
" ",
"'BRANIGEEEEEN' he shouted. 'WHAT DO YOU THINK YOU ",
"ARE DOING?'",
" ",
"Biff stood frozen. 'Was it a test?' he thought.",
" ",
"'WELL, MAGGOT?' shouted the sergeant once more, ",
"obviously expecting an intelligent reply.",
" ",
"Biff glanced quickly to the side. Like a smack on",
"the head, Biff realized something fairly important.",
"He had neglected to dress in his TGAS, his ",
"Training Ground Activity Suit. Biff began to ",
"stuttered a response.",
" ",
"'YOU HAVE EXACTLY 45 SECONDS TO GET THAT SUIT ON",
"AND GET BACK HERE!' shouted the sergeant. Biff ran.",
" ",
"Although cumbersome, the TGAs did a remarkably good",
"job of protecting the wearer from damage. While ",
"hastily equiping himself, his mind wandered.  He ",
"thought of the remote planets where the old ",
"Evilstars roam. He dreamed of the powerful energy",
"crystals he'd mine for the company...and himself. ",
"He'd be rich, and along the way, he could maybe ",
"learn how to take down an Evilstar. He would become ",
"famous! There had to be a way to destroy them. ",
"MAYBE there was a moment or a time. A place in which",
"it might be the slightest bit vulnerable.",
" ",
"'ARE YOU MESSING WITH ME TRAINEE?!' shouted the ",
"sergeant.  Biff snaped back to the present to find ",
"himself wearing his TGA backwards. He began to",
"correct the situation.",
" ",
"Piloting was a ways into the future.  First, he had",
"to complete a Tour of duty as a lower rank. A rank",
"he hadn't even earned yet. But Biff knew his ",
"destiny was great. He put his suit on correctly and",
"lumbered back to stand with the other recruits.",
" ",
"Biff stood at attention. He was passed by one of ",
"the other trainees being stretchered away with a ",
"slightly bemused look on his face.",
" ",
"'Sure hope I fare better than that guy!' thought ",
"Biff.",
" ",
"'BIFF! DOOR ONE! MOVE IT! MOVE IT! MOVE IT!' ",
"bellowed the sergeant.",
" ",
"Biff eyes opened wide. There was no more time to ",
"dream of the future. It was more important to focus ",
"on merely surviving the present.",
" ",
" ",
" ",
" ",
" ",
"Now the story continues as you play the part of",
"                     Biff Branigen",
                  };



        /// <summary>
        /// Static, so every instance shares it; the constructor resets it to 0 so each new page
        /// opens at the top.
        /// </summary>
        static float fTextScrollPos = 0;


        public cStoryPage()
        {
            // The only item; both of its events go to the title page.
            Items = new cMenuItem[1] {
                new cMenuItem("",Vector2.Zero, 
                cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 
                cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE,0)
             };

            sTitleText = "Story";

            // Centres the title on X 640 by subtracting half its measured width.
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X/2;
            vTitlePosition.Y = 72;
            
            fTextScrollPos = 0;
        }


        public override void Update(float _fTimeDelta)
        {

            // Every pad is polled, so two pads held down scroll twice as fast; a stick tilt beyond
            // 0.2 counts as a press.
            for (int i = 0; i < Game1.MAX_GAMERS; ++i)
            {
                if (Game1.PadInput[i].DPad.Down ==  ButtonState.Pressed
                || Game1.PadInput[i].ThumbSticks.Left.Y < -0.2f )
                {
                    // Scrolls 2 pixels per update and stops at 2110; scrolling up stops at 0.
                    fTextScrollPos += 2;

                    if (fTextScrollPos > 2110)
                    {
                        fTextScrollPos  = 2110;
                    }
                }
                else if (Game1.PadInput[i].DPad.Up == ButtonState.Pressed
                || Game1.PadInput[i].ThumbSticks.Left.Y > 0.2f)
                {
                    fTextScrollPos -= 2;
                    if (fTextScrollPos < 0)
                    {
                        fTextScrollPos = 0;
                    }
                }
            }

            // Set on each update so the scroll prompt is drawn in Draw.
            sButtonHelp4 = "Scroll Up/Down";

            foreach (cMenuItem mi in Items)
            {
                mi.Update(_fTimeDelta);
            }
        }

        public override void Draw(SpriteBatch _Drawer)
        {
              Vector4 vCol = Game1.ColDefs[0].ToVector4();
            vCol.W = 1;
            Color col = new Color(vCol  );


            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0,
                                   sTitleText, vTitlePosition, Color.White, 0,
                                                         Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            Vector2 vPos = Vector2.Zero;
            vPos.X = 250;
            // Text starts at Y 170 and moves up as the scroll offset grows.
            vPos.Y = 170 - fTextScrollPos;

            foreach (String s in sStoryText)
            {
                  // Alpha follows position: at Y 165 it is 0.5 and at 170 it is 1. From 540 to 550
                  // it falls from 1 to 0, so a line at 545 gets 0.5.
                  vCol.W = (vPos.Y - 160) / 10.0f ;
                  if (vPos.Y >= 540)
                  {
                      vCol.W = (550 - vPos.Y) / 10.0f;
                  }
                col = new Color(vCol);
                // Only lines between Y 150 and 550 are drawn; the others are skipped but still
                // move the layout down.
                if (vPos.Y >= 150 && vPos.Y < 550)
                {

                    Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, s, vPos,
                      col,
                      0,
                      Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                }
                vPos.Y += 26;
            }



            // Each help prompt, sprite and text, is drawn only when its string is non-empty.
            if (sButtonHelp1 != "")
            {
                _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
                _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp1, vButtonHelp1Pos,
                    Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }

            if (sButtonHelp4 != "")
            {
                _Drawer.Draw(ButtonHelp4Sprite, vButtonHelp4SpritePos, Color.White);
                _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp4, vButtonHelp4Pos,
                    Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }


        }






    }

}
