/*
 * Shows a fixed screen with a background image, a title, a short text and button help labelled
 * Done, plus Buy while in trial mode. Initalize sets the help labels and starts a short input
 * delay. Update then reads Game1's global keyboard and pad snapshots for new presses. Space, or A
 * or B on any pad, plays a sound, marks the level as failed and returns to the main menu. Y in
 * trial mode opens the marketplace for that pad. A purchase found by CheckBoughtStatus ends the
 * update early, because that call has already moved to the main menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Pong
{
    public class cXMarkState : cState
    {
        private static string sXMarkText = "Other XBLIG titles\n\nwww.SelveVel.com.";

        public Texture2D pBackground;
        private int iTimer;
        cMenuScreen ButtonHelp;
        cInGameState InGameState;
        //---------------------------------------------
        public cXMarkState()
        {
            // Loaded through the game's content manager, so Program.game must already exist when
            // this state is constructed.
            pBackground = Program.game.Content.Load<Texture2D>("backgrounds/xmarketing");

            ButtonHelp = new cButtonHelpPage();
        }
        //---------------------------------------------
        public override void Initalize()
        {
            base.Initalize();

            InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            ButtonHelp.Initalize();
            ButtonHelp.sButtonHelp1 = "";
            // Only slot 2 is fixed; slot 3 is rewritten by every Update according to trial mode.
            ButtonHelp.sButtonHelp2 = "Done";
            ButtonHelp.sButtonHelp3 = "";
            ButtonHelp.sButtonHelp4 = "";

            //delay so you dont skip straight back to the main menu
            iTimer = 20;
        }
        //---------------------------------------------
        public override void Update(float _fTimeDelta)
        {
            int iIndex;
            bool bEnterButtonPressed;
            bool bBackButtonPressed;

            bEnterButtonPressed = false;
            bBackButtonPressed = false;

            ButtonHelp.Update(_fTimeDelta);

            base.Update(_fTimeDelta);

            // The pre-decrement from 20 means 20 updates pass without reading input; the 21st
            // update is the first that can act.
            if (--iTimer < 0)
            {
                for (iIndex = 0; iIndex < Game1.MAX_GAMERS; iIndex++)
                {
                    // The keyboard check sits inside the pad loop, so a Space press is found on
                    // every pass; setting the same flag again changes nothing.
                    if (Game1.KeyInput.IsKeyDown(Keys.Space) == true && Game1.OldKeyInput.IsKeyDown(Keys.Space) == false)
                    {
                        bEnterButtonPressed = true;
                    }
                    if (Game1.PadInput[iIndex].Buttons.A == ButtonState.Pressed)
                    {
                        if (Game1.OldPadInput[iIndex].Buttons.A != ButtonState.Pressed)
                        {
                            bEnterButtonPressed = true;
                        }
                    }
                    if (Game1.PadInput[iIndex].Buttons.B == ButtonState.Pressed)
                    {
                        if (Game1.OldPadInput[iIndex].Buttons.B != ButtonState.Pressed)
                        {
                            bBackButtonPressed = true;
                        }
                    }
                    // Labels are refreshed every frame, so the Buy hint disappears once the game
                    // is no longer in trial.
                    if (Guide.IsTrialMode)
                    {
                        ButtonHelp.sButtonHelp3 = "Buy";
                        ButtonHelp.sButtonHelp4 = "";
                        if (Game1.PadInput[iIndex].Buttons.Y == ButtonState.Pressed)
                        {
                            if (Game1.OldPadInput[iIndex].Buttons.Y != ButtonState.Pressed)
                            {
                                // The index of the pad that pressed Y is passed, so the purchase
                                // check uses that pad's profile.
                                Program.game.MarketplaceShow(iIndex);
                            }
                        }
                    }
                    else
                    {
                        ButtonHelp.sButtonHelp3 = "";
                    }
                }
                // Runs after all pads are read; if a purchase switched to the main menu, the
                // button handling below is skipped.
                if (Program.game.CheckBoughtStatus())
                {
                    return;
                }
                if (bEnterButtonPressed == true || bBackButtonPressed == true)
                {
                    Sound.PlayCue(Sounds.MENU_POP);
                    cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;
                    Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                }
            }
        }
        //---------------------------------------------
        public override void Draw(SpriteBatch _Drawer)
        {
            Vector2 WPos;

            base.Draw(_Drawer);

            WPos = Vector2.Zero;
            WPos.X = 0;
            WPos.Y = 0;
            // Color.Silver tints the image slightly darker than its own colours.
            _Drawer.Draw(pBackground, WPos, Color.Silver);

            // The title goes at (250, 64) and the body text 60 pixels lower, at (250, 124).
            WPos.Y += +64;
            WPos.X = 250;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, "SELVEVEL", WPos, Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            WPos.Y += 60;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sXMarkText, WPos, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            ButtonHelp.Draw(_Drawer);
        }
        //---------------------------------------------
        public override void CleanUp()
        {
            base.CleanUp();
        }
        //---------------------------------------------
        public override void Unload()
        {
            // Releases only the button help; the background texture stays with the content
            // manager.
            ButtonHelp.Unload();
        }
    }
}
