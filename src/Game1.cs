/*
 * Runs the game loop. The constructor and Initialize set up a 1280x720 back buffer and gamer
 * services, and LoadContent builds the sound system, bloom, menu and state manager. Each Update
 * copies the keyboard and four gamepads into static current/previous pairs, then gives the active
 * state a fixed 1/60 second step. Draw lets the current state render inside one sprite batch,
 * overlays a timed purchase-error message, then applies bloom. MarketplaceShow checks a pad's
 * profile before opening the marketplace, and CheckBoughtStatus, polled every Update, resets
 * awards and high scores and returns to the main menu when trial mode ends.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Pong
{
    /// <summary>
    /// This is the main type for your game
    /// I used a state machine for the majority of this project
    /// Not every game needs this but i use it to make games more versatile
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //----backbuffer things
        public const int SCREEN_WIDTH = 1280;
        public const int SCREEN_HEIGHT = 720;

        //----field boundaries things
        public const int PLAYFIELD_WIDTH = 1280;	//1280
        public const int PLAYFIELD_HEIGHT = 650;	//720-(35+35)=650
        /// <summary>
        /// Top edge of the playfield; with PLAYFIELD_HEIGHT the field spans y 35 to 685 of the
        /// 720-pixel screen.
        /// </summary>
        public const int PLAYFIELD_OFFSET_Y = 35;

        /// <summary>
        /// Sizes the input, rumble and controller-index arrays; indices 0 to 3 are cast straight to
        /// PlayerIndex, so this must not exceed the number of PlayerIndex values.
        /// </summary>
        public const int MAX_GAMERS = 4;

        public const int NUM_LOGICALS_PER_FRAME = 1;

        //----ambient color transitions
        public float[] fAlpha = new float[] { 1f, 1f, 1f };
        /// <summary>
        /// Indices into fAlpha, one per stage, each entry starting fully opaque at 1.
        /// </summary>
        public const int STAGE_1_ALPHA = 0;
        public const int STAGE_2_ALPHA = 1;
        public const int STAGE_3_ALPHA = 2;

        //----GLOBAL: random number generator
        public Random Rand = new Random(0);

        //----import content from an content builder
        public GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and disposed in UnloadContent; Draw uses it for one Begin/End
        /// pass per frame.
        /// </summary>
        SpriteBatch spriteBatch;

        //----global game objects
        public cMenu Menu;
        /// <summary>
        /// Both are created in Load, which runs from inside base.Initialize, so Initialize may only
        /// touch AppState after that base call.
        /// </summary>
        public cAppState AppState;

        //----global color pallette
        private static Color Col_White       = new Color(244, 244, 244, 255);
        private static Color Col_Green       = new Color(155, 255, 160, 255);
        private static Color Col_Yellow      = new Color(255, 255, 109, 255);
        private static Color Col_Cyan        = new Color(122, 255, 255, 255);
        private static Color Col_Red         = new Color(255,   0,   0, 255);
        private static Color Col_Blue        = new Color( 40,  40, 255, 255);

        private static Color Col_Black       = new Color(  0,   0,   0, 255);
        private static Color Col_LtGrey      = new Color(220, 220, 220, 255);
        private static Color Col_MidGrey     = new Color(190, 190, 190, 255);
        private static Color Col_DarkGrey    = new Color(160, 160, 160, 255);
        private static Color Col_BrightYellow= new Color(255, 255, 180, 255);

        private static Color Col_BarGreen    = new Color(0, 255, 33, 255);
        private static Color Col_BarYellow   = new Color(255, 216, 0, 255);
        private static Color Col_BarOrange   = new Color(255, 106, 0, 255);
        private static Color Col_BarRed      = new Color(255, 0, 0, 255);

        /// <summary>
        /// Array order sets each colour's index: 0 is Col_White, 6 is Col_Black, and 11 to 14 run
        /// from Col_BarGreen to Col_BarRed.
        /// </summary>
        public static Color[] ColDefs =
        {
            Col_White, Col_Green, Col_Yellow, Col_Cyan, Col_Red, Col_Blue, Col_Black, Col_LtGrey,
            Col_MidGrey, Col_DarkGrey, Col_BrightYellow, Col_BarGreen, Col_BarYellow, Col_BarOrange,
            Col_BarRed
        };

        //----global controller input
        public static GamePadState[] PadInput;
        /// <summary>
        /// Previous-frame copies; a button counts as pressed only when it is down now and was not
        /// down here, so holding it triggers once.
        /// </summary>
        public static GamePadState[] OldPadInput;

        //----global keyboard input
        public static KeyboardState KeyInput;
        /// <summary>
        /// Shifted from KeyInput each Update before the new read, for the same press detection as
        /// the pad arrays.
        /// </summary>
        public static KeyboardState OldKeyInput;

        //----global bloom effect
        BloomComponent Bloom;

        //----global vibration status
        private float[] fRumbleTimer = new float[MAX_GAMERS];
        /// <summary>
        /// When false, SetVibration does nothing, though timers already running still count down
        /// and stop their motors.
        /// </summary>
        public bool bRumble = true;

        public int iDifficulty = 1; // easy, medium, hard
        //----Marketplace Information
        public bool bBoughtYet = true;
        /// <summary>
        /// Counts Draw calls left for the purchase error message; 180 shows it for about three
        /// seconds at 60 draws a second.
        /// </summary>
        private int iErrorTimer;
        /// <summary>
        /// 0, 1 or 2 selects the message in Draw; any other value falls to the default, the same
        /// text as 0.
        /// </summary>
        private int iErrorType;

        //-------------------------------------------
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";

            // Guide and Gamer, used by the trial and purchase code, need this component
            // registered.
            Components.Add(new GamerServicesComponent(this));

            // Allocated here so Update can copy between the arrays from its first frame.
            PadInput    = new GamePadState[MAX_GAMERS];
            OldPadInput = new GamePadState[MAX_GAMERS];
        }

        //-------------------------------------------------
        protected override void Initialize()
        {
            graphics.PreferredBackBufferWidth = SCREEN_WIDTH;
            graphics.PreferredBackBufferHeight = SCREEN_HEIGHT;
            graphics.ApplyChanges();

            // base.Initialize calls LoadContent, whose Load creates AppState and Menu; the calls
            // below depend on this order.
            base.Initialize();

            AppState.Initalize();

            AppState.SwitchState(cAppState.APP_STATES.AS_LOADING);

            // bBoughtYet starts true, so only a trial run leaves CheckBoughtStatus with a purchase
            // to watch for.
            if (Guide.IsTrialMode)
            {
                bBoughtYet = false;
                // The trial has four levels: start no later than the third, as on finishing one.
                cLevel.iMaxStartLevel = 3;
            }
        }

        //-------------------------------------------------
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Load();

            cHSState.GameLoadRequested = true;
        }

        //------------------------------------------------
        protected override void UnloadContent()
        {
            AppState.Unload();

            if (spriteBatch != null)
            {
                spriteBatch.Dispose();
                spriteBatch = null;
            }
        }

        //-----------------------------------------------
        protected override void Update(GameTime gameTime)
        {
            cHSState HSState;
            float fTimeDelta;
            int iIndex;

            // Every Update advances a fixed 1/60 second whatever gameTime says, so state timers
            // and rumble countdowns assume 60 updates a second.
            fTimeDelta = 1.0f / 60.0f;

            base.Update(gameTime);

            //always set the passed to the old pass these are GLOBAL
            Sound.Update();

            // The previous state is saved before the new read; reversing the two would make old
            // and new equal and lose every press.
            OldKeyInput = KeyInput;
            KeyInput = Keyboard.GetState();

            for (iIndex = 0; iIndex < MAX_GAMERS; iIndex++)
            {
                OldPadInput[iIndex] = PadInput[iIndex];
                PadInput[iIndex] = GamePad.GetState((PlayerIndex)iIndex);
            }
            // True means the game has just left trial mode and has already switched to the main
            // menu, so the rest of this frame is skipped.
            if (Program.game.CheckBoughtStatus() == true)
            {
                return;
            }
            HSState = (cHSState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_HS);
            // High-score saving and rumble timing run even when the window is inactive; only the
            // state logic below pauses.
            HSState.SaveUpdateLoop();

            UpdateVibration(fTimeDelta);

            if (!IsActive)
            {
                return;
            }
            AppState.Update(fTimeDelta);
        }

        //--------------------------------------------------
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            graphics.GraphicsDevice.Clear(Color.Black);

            // NonPremultiplied blending treats sprite colours as straight alpha.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            AppState.Draw(spriteBatch);
            if (iErrorTimer > 0)
            {
                string ErrorString;
                Vector2 ErrorPos;
                Vector2 ErrorDropShadowPos;

                switch (iErrorType)
                {
                    default:
                    case 0:
                        ErrorString = "Not Available in Trial Mode (Sign in to Purchase)";
                        break;
                    case 1:
                        ErrorString = "Only The Signed in Xbox Live Profile can Purchase the Game";
                        break;
                    case 2:
                        ErrorString = "Signed in Xbox Live Profile does not have Buying Privilages";
                        break;
                }
                ErrorPos = Vector2.Zero;
                ErrorDropShadowPos = Vector2.Zero;

                // Centres the message horizontally: for a 400-pixel-wide string X is 640 - 200 =
                // 440; Y is the screen middle.
                ErrorPos.X = Game1.SCREEN_WIDTH / 2 - Menu.Font1.MeasureString(ErrorString).X / 2;
                ErrorPos.Y = Game1.SCREEN_HEIGHT / 2;

                // Four black copies offset 3 pixels diagonally in each direction form an outline,
                // and the white text drawn last sits on top.
                ErrorDropShadowPos.X = ErrorPos.X + 3;
                ErrorDropShadowPos.Y = ErrorPos.Y + 3;
                 spriteBatch.DrawString(Menu.Font1, ErrorString, ErrorDropShadowPos, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                //drop shadow 
                ErrorDropShadowPos.X = ErrorPos.X - 3;
                ErrorDropShadowPos.Y = ErrorPos.Y - 3;
                spriteBatch.DrawString(Menu.Font1, ErrorString, ErrorDropShadowPos, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                 
                  ErrorDropShadowPos.X = ErrorPos.X + 3;
                 ErrorDropShadowPos.Y = ErrorPos.Y - 3;
                spriteBatch.DrawString(Menu.Font1, ErrorString, ErrorDropShadowPos, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                
                  ErrorDropShadowPos.X = ErrorPos.X - 3;
                 ErrorDropShadowPos.Y = ErrorPos.Y + 3;
                spriteBatch.DrawString(Menu.Font1, ErrorString, ErrorDropShadowPos, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(Menu.Font1, ErrorString, ErrorPos, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                iErrorTimer--;
            }
            spriteBatch.End();

            // Bloom is applied after the sprite batch has ended, over everything drawn this frame.
            Bloom.Draw(gameTime);
        }

        //---------------------------------------------------
        public void textPlusShadowDraw(SpriteBatch _Drawer, SpriteFont _SFont, string _String, Vector2 _Pos, Color _Col, float _Rot, Vector2 _Orig, float _Scale, SpriteEffects _SEffects, float _Depth)
        {
            Vector2 WPos;

            // The shadow sits 2 pixels left and 3 down in black and is drawn first so the coloured
            // text covers it.
            WPos = _Pos;
            WPos.X = WPos.X - 2;
            WPos.Y = WPos.Y + 3;
            _Drawer.DrawString(_SFont, _String, WPos, Color.Black,  _Rot, _Orig, _Scale, _SEffects,_Depth);
            _Drawer.DrawString(_SFont, _String, _Pos,  _Col,        _Rot, _Orig, _Scale, _SEffects, _Depth);
        }

        //---------------------------------------------------
        public void textPlusShadowDraw(SpriteBatch _Drawer, SpriteFont _SFont, string _String, Vector2 _Pos, Color _Col)
        {
            // Short form with no rotation, origin at zero, scale 1 and no effects.
            textPlusShadowDraw(_Drawer, _SFont, _String, _Pos, _Col, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
        }

        //---------------------------------------------------
        public void InitGlobals()
        {
            int iIndex;

            for (iIndex = 0; iIndex < MAX_GAMERS; iIndex++)
            {
                // -1 marks a slot with no controller; SetVibration ignores that index.
                cPlayer.iControllerIndex[iIndex] = -1;
            }
            iErrorTimer = 0;
        }

        //---------------------------------------------------
        private void Load()
        {
            //xact system load
            Sound.Initialize();

            //setup bloomeffect
            Bloom = new BloomComponent(this);
            // Visible is cleared, and Draw calls Bloom.Draw itself after the sprite batch ends.
            Components.Add(Bloom);
            Bloom.Settings = BloomSettings.PresetSettings[0];
            Bloom.Initialize();
            Bloom.Visible = false;

            //menu loads
            Menu = new cMenu();

            //setup game manager
            AppState = new cAppState();

            //menu loads
            Menu.LoadScreens();

            // Resets controller slots and clears any pending error message.
            InitGlobals();
        }

        //---------------------------------------------------
        public void SetVibration(int _iIndex, float _fTime, float _fLargeMotor, float _fSmallMotor)
        {

            // -1 is an unassigned controller; any other index must be 0 to 3 to address
            // fRumbleTimer and PlayerIndex.
            if (bRumble == false || _iIndex == -1)
            {
                return;
            }
            // Overwrites any running timer, so a new call restarts the countdown and replaces the
            // motor speeds.
            fRumbleTimer[_iIndex] = _fTime;
            GamePad.SetVibration((PlayerIndex)_iIndex, _fLargeMotor, _fSmallMotor);
        }

        //---------------------------------------------------
        private void UpdateVibration(float _fTimeDelta)
        {
            int iIndex;

            for (iIndex = 0; iIndex < MAX_GAMERS; iIndex++)
            {
                // Idle pads are skipped, so each pad's motors are stopped once, when its timer
                // first reaches zero.
                if (fRumbleTimer[iIndex] <= 0)
                {
                    continue;
                }
                // For a 0.5 second rumble the timer reaches zero after about 30 updates of 1/60,
                // and then both motors are switched off.
                fRumbleTimer[iIndex] = fRumbleTimer[iIndex] - _fTimeDelta;
                if (fRumbleTimer[iIndex] <= 0)
                {
                    GamePad.SetVibration((PlayerIndex)iIndex, 0, 0);
                }
            }
        }
        public void MarketplaceShow(int _iIndex)
        {
            PlayerIndex Index;

            Index = (PlayerIndex)_iIndex;
            SignedInGamer CurrentGamer = Gamer.SignedInGamers[Index];

            // A pad with no profile, or a profile not on Live, cannot buy: type 1 if some other
            // profile is signed in, otherwise type 0.
            if (CurrentGamer == null || CurrentGamer.IsSignedInToLive == false)
            {
                iErrorTimer = 180;
                if (Gamer.SignedInGamers.Count > 0)
                {
                    iErrorType = 1;
                }
                else
                {
                    iErrorType = 0;
                }
                return;
            }
            if (CurrentGamer.Privileges.AllowPurchaseContent == false)
            {
                iErrorType = 2;
                iErrorTimer = 180;
                return;
            }
            // Update repeats this check every frame, so a purchase finished later in the
            // marketplace is still picked up.
            Guide.ShowMarketplace(Index);
            CheckBoughtStatus();
        }
        public bool CheckBoughtStatus()
        {
            cAwardsState AwardsState;

            // Acts only once: after the first switch from trial to full, bBoughtYet stays true and
            // every later call returns false.
            if (bBoughtYet == false)
            {
                if (Guide.IsTrialMode == false)
                {
                    bBoughtYet = true;

                    AwardsState = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);
                    // Award flags and the high score table are reset, so progress made in the
                    // trial does not carry into the full game.
                    AwardsState.iAwardFlags = 0;

                    cHSState HSState;
                    HSState = (cHSState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_HS);
                    HSState.CleanSetupOfHSTable();

                    Sound.PlayCue(Sounds.MENU_POP);
                    cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;
                    Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                    return true;
                }
            }
            return false;
        }
    }
}
