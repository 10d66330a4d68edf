/*
 * Shows a 4 by 8 grid of 32 animated award icons, drawing the ones whose bit is set in iAwardFlags
 * in full colour and fading the rest, with the selected award's name and description below. The
 * constructor loads all textures once. Initalize runs on each entry: it resets the input delay
 * timer and turns the earned count into the score line. Update steps the shared animation
 * counters, moves the selection with pad or keyboard input, and leaves for the main menu on Back.
 * Draw renders from the same index and flags. GiveAward sets one bit per award and hands that
 * award's index and a 180 count to the app state.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace Pong
{
    public class cAwardsState : cState
    {
        /// <summary>
        /// Frame count of each award's animation strip, one entry per award index. Update wraps the
        /// matching CurAnimFrames entry back to 0 once it reaches this count.
        /// </summary>
        static int[] NumAnimFrames = { 24, 24, 24, 24, 24, 24, 24, 24, 30, 30, 30, 30, 30, 30, 30, 30, 20, 20, 20, 24, 24, 24, 24, 24, 24, 24, 24, 24, 24, 24, 24, 24 };       
        /// <summary>
        /// Current frame of each award, kept as a float and advanced by 0.25 per Update, so the
        /// shown frame changes every fourth update. The starting values 0 to 7 along each row put
        /// neighbouring icons out of step. Because the array is static, positions carry over
        /// between visits to this screen.
        /// </summary>
        static float[] CurAnimFrames = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };       

        public Texture2D pBackground;
        public Texture2D pAwardHighlight;
        /// <summary>
        /// Icon sheets in award order. pAwards[i], sAwardNames[i], sAwardDesc[i] and bit i of
        /// iAwardFlags all describe the same award.
        /// </summary>
        public Texture2D[] pAwards;
        int iScore;
        /// <summary>
        /// Counts down once per Update from the value Initalize sets. Input is read only after it
        /// drops below zero.
        /// </summary>
        int iTimer;
        /// <summary>
        /// Bit i set means award i has been earned. GiveAward sets bits, and only the constructor
        /// resets the mask to zero.
        /// </summary>
        public int iAwardFlags;
        /// <summary>
        /// Selected cell, 0 to 31, laid out row-major: row is index / 8 and column is index % 8.
        /// </summary>
        int iSelectIndex;
        cMenuScreen ButtonHelp;
        cInGameState InGameState;

        string sMsg1;
        string sMsg4;
        
        string sMsg2;
        string sMsg3;
        /// <summary>
        /// Display names indexed like pAwards, with 32 entries to match the 32 flag bits.
        /// </summary>
        public static string[] sAwardNames = { "Launched", "Calm Waters", "Sailing", "Rough Waters", "Poop Deck", "Land Ahoy", "The Plank", "Disembark!",
        "Baby", "Teething", "Infant", "kid", "Youth", "Adult", "Professional", "SuperHero",
        "Green with Envy", "Purple Thang", "Sunny Side Up", "Protection Rocks", "Ammolicious", "Packed to the Gills", "The Power", "Zoom zoom", 
        "Splat!", "Smashed!", "Blasted!", "Scrambled!", "Destroyed!", "Mangled!", "Demolished!", "The Full Deck" };

        /// <summary>
        /// Text shown under the grid for the selected award, in the same index order as
        /// sAwardNames.
        /// </summary>
        public static string[] sAwardDesc = { "Complete Level 1 to get this Award", "Finish Level 5 to get this Award", "Complete Level 10 to get this Award", "Finish Level 20 to get this Award",
        "Complete Level 35 to get this Award", "Finish Level 50 to get this Award", "Complete Level 75 to get this Award", "Finish Level 100 to get this Award",
        "Score 10,000 points to recieve this Award", "Get a Score of 30,000 points to recieve this Award", "Score 50,000 points to recieve this Award", "Get a Score of 100,000 points to recieve this Award",
        "Score 300,000 points to recieve this Award", "Get a Score of 500,000 points to recieve this Award", "Score 1,000,000 points to recieve this Award", "Get the amazing Score of 10,000,000 points to recieve this Award",
        "Collect a Green Gem to grab this Award", "Collect a Purple Gem to grab this Award", "Collect a Yellow Gem to grab this Award", "Collect a Shield bonus to grab this Award",
        "Collect some Ammo to grab this Award", "Collect a Full Ammo bonus to grab this Award", "Collect a Bullet Powerup to grab this Award", "Collect a Bullet Speedup to grab this Award",
        "Squash a Wasp droid to earn this Award", "Smash a Hunter to pieces to earn this Award", "Blast a Missile to earn this Award", "Scramble a Squid-spiker to bits too earn this Award",
        "Destroy a Boomba to earn this Award", "Mangle a Sawblade to earn this Award", "Demolish a Sky-Fortress to earn this Award", "Given for Obtaining all of the Awards" };        

      

        #region Constructors

        public cAwardsState()
        {
            String s = "backgrounds/backg_comic";
            pBackground = Program.game.Content.Load<Texture2D>(s);

             s = "awards/awardhighlight";
            pAwardHighlight = Program.game.Content.Load<Texture2D>(s);

            s = "awards/award01";
           
            pAwards = new Texture2D[32];

            // Texture names are 1-based and two-digit: i = 0 loads award01, i = 8 loads award09, i
            // = 9 loads award10, and so on up to award32.
            for (int i = 0; i < 32; i++)
            {                
                if (i < 9)
                    s = "awards/award0" + (i+1);
                else
                    s = "awards/award" + (i +1);
               
               pAwards[i] = Program.game.Content.Load<Texture2D>(s);
            }
            
            

            ButtonHelp = new cButtonHelpPage();

            iAwardFlags = 0;
            iSelectIndex = 0;

           
        }

        public override void Initalize()
        {            
            base.Initalize();
        

            InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            ButtonHelp.Initalize();
            ButtonHelp.sButtonHelp1 = "Back";
            ButtonHelp.sButtonHelp2 = "";
            ButtonHelp.sButtonHelp4 = "Select";
            sMsg1 = "Pellmell Awards Library";
            sMsg2 = " ";
            sMsg3 = " ";
             sMsg4 = " ";

            // Update ignores input for its first 21 calls after entry, until the decrement takes
            // this below zero.
            iTimer = 20;
            iScore = 0;
            // Score is 10 points per earned award, so 5 bits set gives 50. Bit 31 counts as well:
            // 1 << 31 is the int sign bit, and the AND still isolates it.
            for (int i = 0; i < 32; i++)
            {
                 if ((iAwardFlags & (1 << i)) != 0)
                    {
                        iScore+=10;
                    }                 
            }
            
            sMsg4 = "Current Score is " + iScore;
        }
        #endregion

        public override void Update(float _fTimeDelta)
        {
            bool bSelectPress = false;
            bool bBackPress = false;
            bool bLPress = false;
            bool bRPress = false;
            bool bDPress = false;
            bool bUPress = false;

            ButtonHelp.Update(_fTimeDelta);
            base.Update(_fTimeDelta);
            
            for (int i = 0; i < 32; i++)
            {               
                // At 0.25 per call each frame lasts four updates, so a 24-frame award cycles in 96
                // updates.
                CurAnimFrames[i] += 0.25f ;
                if (CurAnimFrames[i] >= NumAnimFrames[i])
                   CurAnimFrames[i] = 0;
                 
             }       

            // Set before input is handled, so a move made below shows its new description on the
            // next update.
            sMsg3 = sAwardDesc[iSelectIndex];
            // Pre-decrement: starting from 20, the body first runs on the 21st call.
            if (--iTimer < 0)
            {
                // Every pad from 0 to 3 is polled, and any of them can drive the menu. The
                // keyboard checks sit in the same loop; that does no harm, because they only set
                // flags.
                for(int i = 0; i < 4; i++)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.Space) && !Game1.OldKeyInput.IsKeyDown(Keys.Space))
                    {
                        bSelectPress = true;
                    }  
                    // Each test requires the button to be down now and up last update, so a held
                    // button acts once rather than every update.
                    if (Game1.PadInput[i].Buttons.A == ButtonState.Pressed && Game1.OldPadInput[i].Buttons.A != ButtonState.Pressed)
                    {
                        bSelectPress = true;
                    }
                    if (Game1.PadInput[i].Buttons.B == ButtonState.Pressed )
                        if (Game1.OldPadInput[i].Buttons.B != ButtonState.Pressed)
                    {
                       bBackPress = true;
                    }   
                    // The stick counts as a left press when X crosses below -0.3 from above it, so
                    // holding the stick over does not repeat.
                    if ((Game1.PadInput[i].DPad.Left == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Left != ButtonState.Pressed) ||
                        (Game1.PadInput[i].ThumbSticks.Left.X < -.3f && Game1.OldPadInput[i].ThumbSticks.Left.X > -.3f)
                        
                        )
                        {
                           bLPress = true;
                        }
                        // The keyboard arrow keys count on the update they go down, like the pad.
                        if (Game1.KeyInput.IsKeyDown(Keys.Left) && !Game1.OldKeyInput.IsKeyDown(Keys.Left))
                        {
                            bLPress = true;
                        }

                    // Unlike left, a right stick press needs the previous X to be within 0.3 of
                    // centre. Sweeping straight from far left to far right therefore does not
                    // count.
                    if ((Game1.PadInput[i].DPad.Right == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Right != ButtonState.Pressed) ||
                        (Game1.PadInput[i].ThumbSticks.Left.X > .3f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < .3f)
                        
                        )
                        {
                           bRPress = true;
                        }                    
                        if (Game1.KeyInput.IsKeyDown(Keys.Right) && !Game1.OldKeyInput.IsKeyDown(Keys.Right))
                        {
                            bRPress = true;
                        }
                     
                    if ((Game1.PadInput[i].DPad.Down == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Down != ButtonState.Pressed) ||
                        (Game1.PadInput[i].ThumbSticks.Left.Y < -.3f && Game1.OldPadInput[i].ThumbSticks.Left.Y > -.3f)
                        
                        )
                        {
                           bDPress = true;
                        }
                       if (Game1.KeyInput.IsKeyDown(Keys.Down) && !Game1.OldKeyInput.IsKeyDown(Keys.Down))
                        {
                            
                            bDPress = true;
                        }
                      if ((Game1.PadInput[i].DPad.Up == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Up != ButtonState.Pressed) ||
                        (Game1.PadInput[i].ThumbSticks.Left.Y > .3f && Game1.OldPadInput[i].ThumbSticks.Left.Y < .3f)
                        
                        )
                        {
                           bUPress = true;
                        }
                       if (Game1.KeyInput.IsKeyDown(Keys.Up) && !Game1.OldKeyInput.IsKeyDown(Keys.Up))
                        {
                            
                            bUPress = true;
                        }
                }
                
                // Only one action is taken per update, in the order select, back, left, right, up,
                // down. Select returns without acting, so it also blocks any move pressed on the
                // same update.
                if (bSelectPress == true)
                {
                    return;
                }
                else
                if (bBackPress == true)
                {
                    Sound.PlayCue(Sounds.MENU_POP);
                    cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;
                    Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                    
                }
                else
                if (bLPress == true)
                {
                     Sound.PlayCue(Sounds.MENU_POP);
                     // Left and right wrap within the row. From a first column (0, 8, 16, 24),
                     // left goes to that row's last cell (7, 15, 23, 31); from any other cell it
                     // steps one back.
                     if (iSelectIndex == 0)
                     {
                         iSelectIndex = 7;
                     }
                     else
                     if (iSelectIndex == 8)
                     {
                         iSelectIndex = 15;
                     }
                     else
                     if (iSelectIndex == 16)
                     {
                         iSelectIndex = 23;
                     }
                     else
                     if (iSelectIndex == 24)
                     {
                         iSelectIndex = 31;
                     }
                     else
                     iSelectIndex--;
                    
                }
                else
                if (bRPress == true)
                {
                    Sound.PlayCue(Sounds.MENU_POP);
                    // Mirror of left: from 15, a right press returns to 8.
                    if (iSelectIndex == 7)
                     {
                         iSelectIndex = 0;
                     }
                     else
                     if (iSelectIndex == 15)
                     {
                         iSelectIndex = 8;
                     }
                     else
                     if (iSelectIndex == 23)
                     {
                         iSelectIndex =16;
                     }
                     else
                     if (iSelectIndex == 31)
                     {
                         iSelectIndex = 24;
                     }
                     else               
                    iSelectIndex++;
                    
                }
                else
                if (bUPress == true)
                {            
                    Sound.PlayCue(Sounds.MENU_POP);             
                    // Up from the top row jumps to the bottom row, so 3 becomes 27. Otherwise it
                    // moves one row up, so 19 becomes 11.
                    if (iSelectIndex < 8)
                    {
                        iSelectIndex += 3 * 8;
                    }
                    else
                    iSelectIndex -= 1 * 8;
                    
                }
                else
                if (bDPress == true)
                {
                     Sound.PlayCue(Sounds.MENU_POP);
                     // Down from the bottom row wraps to the top, so 29 becomes 5. Otherwise it
                     // moves one row down, so 5 becomes 13.
                     if (iSelectIndex >= 3 * 8)
                     {
                         iSelectIndex -= 3 * 8;
                     }
                     else
                   iSelectIndex += 1 * 8;                    
                }
            }
            return;

        }

       
        public override void Draw(SpriteBatch _Drawer)
        {

            Vector2 vPos = Vector2.Zero;
            base.Draw(_Drawer);

            // Earned icons and all text use ColDefs[0]. Unearned icons use ColDefs[6] with alpha
            // set to 0.5, so they draw faded.
            Vector4 col = Game1.ColDefs[0].ToVector4();
            Color cCol2 = new Color(col);
            Color cCol = new Color(col);
            col = Game1.ColDefs[6].ToVector4();
            col.W = 0.5f;
            Color cColHidden = new Color(col);
            vPos.X = 0;
            vPos.Y = 0;
            _Drawer.Draw(pBackground, vPos, cCol);

            // Only Y = 44 is kept; X is replaced by the centring below.
            vPos.X = 100;
            vPos.Y = 44;
            
            // The title is centred on x 640 by subtracting half its measured width, so a
            // 400-pixel-wide string gets X = 440.
            vPos.X = 640 - Program.game.Menu.Font0.MeasureString(sMsg1).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0,
                                        sMsg1, vPos, cCol);                        
            vPos.Y += 64;


            vPos.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg4).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1,
                                        sMsg4, vPos, Color.Yellow);
                 
            vPos.Y = 150;
            Rectangle rPos;
            Rectangle rHighlight;
            // The grid starts at (300, 150). Cells step 92 across (an 80-pixel icon plus a
            // 12-pixel gap) and 84 down (80 plus 4), so the bottom-right icon sits at (944, 402).
            for (int l = 0; l < 4; l++)
            {               
                vPos.X = 300;
                for (int i = 0; i < 8; i++)
                {
                    // The highlight is drawn first and 6 pixels larger on each side (92 by 92,
                    // stretched from the 80 by 80 source). The icon drawn next covers its middle,
                    // so it shows as a frame.
                    if (iSelectIndex == (i + (l * 8)))
                    {
                        rPos = new Rectangle((int)vPos.X - 6, (int)vPos.Y -6, 80 +12, 80 +12);
                        rHighlight = new Rectangle(0, 0, 80, 80);
                        _Drawer.Draw(pAwardHighlight, rPos, rHighlight, cCol);
                    }
                        // The float frame is truncated to an int and passed to
                        // cPlayer.FindAnimFrameOffsets. The returned position becomes the origin
                        // of an 80 by 80 source rectangle in this award's sheet.
                        Vector2 AnimPos = cPlayer.FindAnimFrameOffsets((int)(CurAnimFrames[i + (l * 8)]), 80, 80);
                        rPos = new Rectangle((int)AnimPos.X, (int)AnimPos.Y, 80, 80);
                        if ((iAwardFlags & (1 << (i + (l * 8)))) != 0)
                        {
                            _Drawer.Draw(pAwards[i + (l * 8)], vPos, rPos, cCol2);
                        }
                        else
                        {
                            _Drawer.Draw(pAwards[i + (l * 8)], vPos, rPos, cColHidden);
                        }
                        vPos.X += 80 + 12;
                }

                vPos.Y += 80 + 4;
            }

            // The name at y 500 and the description at y 540 sit below the grid's last row, whose
            // icons end at y 482.
            DrawAwardName(_Drawer, iSelectIndex, 0);
            vPos.Y = 540;
            vPos.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg3).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1,
                                         sMsg3, vPos, cCol);

            // Drawn last so the button help sits over everything else.
            ButtonHelp.Draw(_Drawer);

                  
        }

        /// <summary>
        /// _ind must be 0 to 31 to index sAwardNames, and _col must be a valid ColDefs index. The
        /// drawn name is also left in sMsg2.
        /// </summary>
        public void DrawAwardName(SpriteBatch _Drawer, int _ind, int _col)
        {
            Vector4 col = Game1.ColDefs[_col].ToVector4();
            Color cCol = new Color(col);
           sMsg2 = sAwardNames[_ind];
            Vector2 vPos = Vector2.Zero;

            vPos.Y = 500;

            vPos.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg2).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1,
                                        sMsg2, vPos, cCol);
        }

       
        #region Misc Functions
      
        public override void CleanUp()
        {
            base.CleanUp();
        }

        /// <summary>
        /// Only the button help page is unloaded here; the textures loaded in the constructor are
        /// not released by this method.
        /// </summary>
        public override void Unload()
        {
            ButtonHelp.Unload();
           
        }

        #endregion

        /// <summary>
        /// _which is expected to be a single-bit Awards value. A new award sets its bit, sets
        /// iAwardTimer to 180 and stores its bit index in iAwardValue (1 &lt;&lt; 5 gives 5). A
        /// repeat changes nothing but still runs the completion check. A value with more than one
        /// bit matches no index, so iAwardValue keeps its old value.
        /// </summary>
        public void GiveAward(Awards _which)
        {
            if((iAwardFlags & (int)_which) == 0)
            {
                iAwardFlags |= (int)_which;
                Program.game.AppState.iAwardTimer = 180;
                for(int i = 0; i < 32; i++)
                {
                    if ((1<<i) == (int)_which )
                    {
                        Program.game.AppState.iAwardValue = i;
                    }
                }
            }

            // When the flags hold exactly every bit outside Awards.ALL, the ALL bits are added
            // too. This path does not set iAwardTimer or iAwardValue.
            if (iAwardFlags == ~(int)Awards.ALL)
            {
                iAwardFlags |= (int)Awards.ALL;
            }
        }

    }
}
