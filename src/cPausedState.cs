/*
 * Draws a pause or pop-up overlay on top of whichever state was active before it. Initalize
 * selects the pause page after in-game play and the pop-up page after the main menu; coming from
 * any other state, iPopUp keeps its last value. Update and Draw forward only to the selected page,
 * while Unload releases both pages.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;


namespace Pong
{
    public class cPausedState : cState
    {
        public Texture2D pBackground;

        private cMenuScreen[] PopUps;
        private int iPopUp;
        

        public cPausedState()
        {
            // Index 0 is the pause page and 1 the pop-up page; iPopUp selects between them.
            PopUps = new cMenuScreen[] { new cPausePage(), new cPopUpPage() };
            pBackground = Program.game.Content.Load<Texture2D>("backgrounds/backg_pause");

        }

        public override void Initalize()
        {
            base.Initalize();
            if( Program.game.AppState.ePreviousState == cAppState.APP_STATES.AS_INGAME )
            {
                iPopUp = 0;
            }
            if( Program.game.AppState.ePreviousState == cAppState.APP_STATES.AS_MAINMENU )
            {
                iPopUp = 1;
            }
            //Init current popup
            PopUps[iPopUp].Initalize();
        }

        public override void Update(float _fTimeDelta)
        {

            PopUps[iPopUp].Update(_fTimeDelta);

            //Finish with base
            base.Update(_fTimeDelta);
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            //Base stuff
            base.Draw(_Drawer);

            //Draw the game behind the pause
            Program.game.AppState.GetState(Program.game.AppState.ePreviousState).Draw(_Drawer);

            //Draw the Pause Background Spiffy!
            Vector4 PausedColor = Game1.ColDefs[0].ToVector4();
            // The background is tinted to 75% opacity so the previous screen, drawn just before
            // it, stays visible underneath.
            PausedColor.W = 0.75f;
            Color SpiffyBackgroundColour = new Color(PausedColor);
            _Drawer.Draw(pBackground, Vector2.Zero, SpiffyBackgroundColour);

            //Draw current popup
            PopUps[iPopUp].Draw(_Drawer);
        }

        public override void CleanUp()
        {
            //Uninit base
            base.CleanUp();
        }

        public override void Unload()
        {
            //Uninit ALL popups
            for (int i = 0; i < PopUps.Length; i++)
            {
                PopUps[i].Unload();
            }
        }
    }
}
