/*
 * Shows the end-of-trial screen: a background, two heading lines, a block of feature text and a
 * button-help bar. After a short input delay, A, B or Space ends the screen. Ending it enters
 * every player's score into the high score table, marks the level failed and switches to the
 * AS_XMARK state. In trial mode, Y opens the marketplace for the pad that pressed it. Initalize
 * must run before Update, since it fetches the in-game state whose players supply the scores.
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
    /// Summary description for cUpsellState.
    /// </summary>
    public class cUpsellState : cState
    {
        public Texture2D pBackground;
        int iTimer;

        cMenuScreen ButtonHelp;
        cInGameState InGameState;


        string sMsg1;
        string sMsg2;
        static string sUpsellText = "Buy the Game now and\nPlay all of the Levels filled with Exciting Features.\n\nLike\n\u0020\u0020Over 100 LEVELS to test your skills\n\u0020\u0020HIGHSCORES recorded to show your friends\n\u0020\u0020AWARDS feature to record those great milestones\n\u0020\u0020Super Special BONUS collection level\n\u0020\u0020COOPERATIVE play (Up to 4 players can play together)\n\u0020\u0020Lots of DROID Enemies to defeat\n\u0020\u0020Ground HAZARDS to dodge or jump\n\u0020\u0020BONUSES Galore\n\u0020\u0020FIREPOWER upgrades\n\u0020\u0020SHOOT your way out of trouble\n\u0020\u0020Rumour has it there is a SUPERDROID....\n\u0020\u0020Use STRATEGIC planning to get through tough levels\n\nThese features and more await your playing pleasure.";


        public cUpsellState ()
        {
            string sImageName;
            //**********************************
            // Background
            sImageName = "backgrounds/backg_comic";
            // Loaded once when the state is constructed, not on each Initalize.
            pBackground = Program.game.Content.Load<Texture2D> (sImageName);

            ButtonHelp = new cButtonHelpPage ();
            return;
        }

        // Description: Initalize this State.
        public override void Initalize ()
        {
            base.Initalize ();

            InGameState = (cInGameState)Program.game.AppState.GetState (cAppState.APP_STATES.AS_INGAME);

            // The help page's own Initalize runs first, so the overrides below replace its Back,
            // Go and Change Level labels rather than being replaced by them.
            ButtonHelp.Initalize ();
            ButtonHelp.sButtonHelp1 = "";
            ButtonHelp.sButtonHelp2 = "Done";
            ButtonHelp.sButtonHelp3 = "Buy";
            ButtonHelp.sButtonHelp4 = "";
            sMsg1 = "Thanks for Playing the Trial of";
            sMsg2 = "PELLMELL";
            // Update decrements this before testing it against zero, so input is ignored for the
            // first 20 updates and read from the 21st.
            iTimer = 20;
            return;
        }

        // Description: Update this State.
        public override void Update (float _fTimeDelta)
        {
            bool bDone;
            bool bLevelUp;
            bDone = false;
            bLevelUp = false;
            ButtonHelp.Update (_fTimeDelta);
            base.Update (_fTimeDelta);
            if (--iTimer < 0)
            {
                // Get input
                for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                {

                    // The Space check does not depend on the pad index, so it simply repeats for
                    // each gamer; it sets the same flag as A.
                    if (Game1.KeyInput.IsKeyDown (Keys.Space) && !Game1.OldKeyInput.IsKeyDown (Keys.Space))
                    {
                        bDone = true;
                    }

                    if (Game1.PadInput [i].Buttons.A == ButtonState.Pressed)
                        if (Game1.OldPadInput [i].Buttons.A != ButtonState.Pressed)
                        {
                            bDone = true;
                        }

                    // B sets a separate flag, but the code below handles it exactly like A.
                    if (Game1.PadInput [i].Buttons.B == ButtonState.Pressed)
                        if (Game1.OldPadInput [i].Buttons.B != ButtonState.Pressed)
                        {
                            bLevelUp = true;
                        }

                }

                if (Guide.IsTrialMode)
                {
                    ButtonHelp.sButtonHelp3 = "Buy";
                    ButtonHelp.sButtonHelp4 = "";
                    for (int i = 0; i < Game1.MAX_GAMERS; i++)
                        if (Game1.PadInput [i].Buttons.Y == ButtonState.Pressed)
                            if (Game1.OldPadInput [i].Buttons.Y != ButtonState.Pressed)
                            {
                                Program.game.MarketplaceShow (i);
                            }
                }
                else
                {
                    ButtonHelp.sButtonHelp3 = "";
                }
                // When this returns true, the frame ends here, before any press is acted on.
                if (Program.game.CheckBoughtStatus ())
                {
                    return;
                }
                if (bDone || bLevelUp)
                {
                    // Every slot up to MAX_GAMERS is entered, not only joined players, each with
                    // level cLevel.iLevel + 1 and that player's gamertag.
                    cHSState HSState = (cHSState)Program.game.AppState.GetState (cAppState.APP_STATES.AS_HS);

                    // And put them in the high score table
                    for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                    {
                        // add name to top high table
                        HSState.PutMeInHighScoreTable (InGameState.Player [i].iScore, cLevel.iLevel+1, InGameState.Player [i].sGamertag);
                    }

                    Sound.PlayCue (Sounds.MENU_POP);
                    cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;
                    // SwitchState runs this state's CleanUp and then the AS_XMARK state's
                    // Initalize.
                    Program.game.AppState.SwitchState (cAppState.APP_STATES.AS_XMARK);
                }
            }
            return;
        }

        // Description: Draw this State.
        public override void Draw (SpriteBatch _Drawer)
        {
            Vector2 Pos = Vector2.Zero;
            base.Draw (_Drawer);


            Pos.X = 0;
            Pos.Y = 0;
            _Drawer.Draw (pBackground, Pos, Color.Silver);


            Pos.X = 100;
            Pos.Y = 44;
            // Each line is centred on x = 640; the headings sit at y 44 and 108, and the feature
            // text starts at 188.
            Pos.X = 640 - Program.game.Menu.Font0.MeasureString (sMsg1).X / 2;
            Program.game.textPlusShadowDraw (_Drawer, Program.game.Menu.Font0, sMsg1, Pos, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            Pos.Y += 64;
            Pos.X = 640 - Program.game.Menu.Font0.MeasureString (sMsg2).X / 2;
            Program.game.textPlusShadowDraw (_Drawer, Program.game.Menu.Font0, sMsg2, Pos, Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            Pos.Y += 80;
            // MeasureString on multi-line text gives the widest line's width, so the block is
            // placed by that line and every line starts at the same x; a 900-pixel-wide line puts
            // the block at x 190.
            Pos.X = 640 - Program.game.Menu.Font1.MeasureString (sUpsellText).X / 2;
            Program.game.textPlusShadowDraw (_Drawer, Program.game.Menu.Font1, sUpsellText, Pos, Color.Silver, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            ButtonHelp.Draw (_Drawer);
            return;
        }


        // Description: Clean upthis State.
        public override void CleanUp ()
        {
            base.CleanUp ();
            return;
        }

        // Description: Unload this State.
        public override void Unload ()
        {
            ButtonHelp.Unload ();
            return;
        }
    }
}
