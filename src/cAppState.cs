/*
 * Keeps one instance of every game screen state in an array indexed by the APP_STATES value and
 * forwards each Update and Draw call to whichever state is current. SwitchState records the
 * outgoing state, cleans it up and initializes the incoming one. ResumeState goes back to the
 * recorded state without either call, so that state carries on with its data intact. It also owns
 * a short award banner: while iAwardTimer is above zero, Draw overlays a flashing notice and asks
 * the awards state to draw the award chosen by iAwardValue.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Pong
{
    /// <summary>
    /// The Application State functions here.
    /// </summary>
    public class cAppState
    {
	    // Description: State to switch to.
        public enum APP_STATES
        {
            AS_LOADING,
            AS_MAINMENU,
            AS_INGAME,
            AS_PAUSED,
            AS_EOL,
            AS_COMIC,
            AS_HS,
            AS_AWARDS,
            AS_UPSELL,
            AS_XMARK
        }
        /// <summary>
        /// Order must match APP_STATES, because every lookup casts the enum to an index: AS_LOADING
        /// is 0 and AS_XMARK is 9, giving the ten entries.
        /// </summary>
        public cState[]	States;

        /// <summary>
        /// Starts as AS_LOADING, the enum's zero value, since nothing assigns it before the first
        /// SwitchState.
        /// </summary>
        public APP_STATES	eCurrentState;
        public APP_STATES	ePreviousState;

        public int iAwardValue;
        /// <summary>
        /// Counts down once per Update call, not by elapsed time, so a value of 120 shows the
        /// banner for 120 updates.
        /// </summary>
        public int iAwardTimer;

        public cAppState()
        {
            cLoadingState tempLoadingState = new cLoadingState ();
            cMainMenuState tempMainMenuState = new cMainMenuState ();
            cInGameState tempInGameState = new cInGameState ();
            cPausedState tempPausedState = new cPausedState ();
            cEOLState tempEOLState = new cEOLState ();
            cComicState tempComicState = new cComicState ();
            cHSState tempHSState = new cHSState ();
            cAwardsState tempAwardsState = new cAwardsState ();
            cUpsellState tempUpsellState = new cUpsellState ();
            cXMarkState tempXMarkState = new cXMarkState ();
            States = new cState[10]
            {
                tempLoadingState,
                tempMainMenuState,
                tempInGameState,
                tempPausedState,
                tempEOLState,
                tempComicState,
                tempHSState,
				tempAwardsState, 
                tempUpsellState,
                tempXMarkState
            };
            iAwardValue = 0;
        }

        public void Initalize()
        {

        }

		// Description: Update this State.
		public void	Update(float _fTimeDelta)
		{
            States [(int)eCurrentState].Update (_fTimeDelta);
            if (iAwardTimer > 0)
            {
                iAwardTimer--;
            }
		}

		// Description: Draw this State.
		public void	Draw(SpriteBatch _Drawer)
		{
			States[(int)eCurrentState].Draw(_Drawer);
			if(iAwardTimer > 0)
			{
				string sTempText;
				Vector2 vTextPos = Vector2.Zero;
				// Picks a colour index from 0 to 4 again on every Draw, so the banner flickers;
				// NextDouble is below 1, so 0.73, for example, gives 3.65, which truncates to 3.
				int iCol = (int)(5f * (float)Program.game.Rand.NextDouble());
				Color cTemp = new Color(Game1.ColDefs [iCol].ToVector4());
				sTempText = "AWARD RECIEVED";
				vTextPos.Y = 480;
				// Centres the text on x = 640: a string 300 pixels wide starts at 490.
				vTextPos.X = 640  - Program.game.Menu.Font1.MeasureString (sTempText).X /2 ;
				_Drawer.DrawString(Program.game.Menu.Font1,sTempText, vTextPos, cTemp);
                cAwardsState AwardsState = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);
				AwardsState.DrawAwardName(_Drawer, iAwardValue, iCol);
			}
		}

        // Description: Clean upthis State.
        public void CleanUp()
        {
			for(int i = 0; i < this.States.Length; i++)
			{
				States[i].CleanUp();
			}
        }

        // Description: Unload this State.
        public void Unload()
        {
			for(int i = 0; i < this.States.Length; i++)
			{
				States[i].Unload();
			}
		}
		
		// Description: Switch to anther State.
		public void	SwitchState(APP_STATES _eNextState)
		{
			// Store the state we are switching from.
			ePreviousState = eCurrentState;
			// Update the new state.
			eCurrentState = _eNextState;
			// Cleanup the old state.
			States[(int)ePreviousState].CleanUp();
			// Start up the new state.
			States[(int)eCurrentState].Initalize();
		}

        /// <summary>
        /// Restores the state saved by the last SwitchState without calling CleanUp or Initalize,
        /// so a state left for the pause screen picks up where it stopped; ePreviousState is left
        /// as is, so a second call changes nothing.
        /// </summary>
        public void ResumeState()
        {
            eCurrentState = ePreviousState;
        }

		// Description: Get reference to this State stored inside the State array.
		public cState GetState(APP_STATES _eState)
		{
			return States[(int)_eState];
		}
    }
}
