/*
 * Shows a full-screen comic panel with two lines of text between game phases: at game start (where
 * the player also picks a starting level), at the end of a level, and at game over. The caller
 * sets the static iEvent through SetEvent, and Initalize then reads it to choose music, messages
 * and help labels; at game over it also writes every player's score to the high-score state. Each
 * Update waits out a short input delay, then either gathers edge-triggered pad and keyboard input
 * or, once the end-of-level comic is confirmed, runs a border-grow animation before switching
 * state. Draw reads the border size and animation counter that Update changes.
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
    public class cComicState : cState
    {
        /// <summary>
        /// Each value is used as an index into pComics and iEventPic, so the order here must match
        /// the six textures loaded in the constructor.
        /// </summary>
        public enum COMIC_EVENTS {
             CS_STARTGAME_SINGLE,
             CS_STARTGAME_MULTI,
             CS_ENDOFLEVEL ,
             CS_ENDOFLEVEL_MULTI ,
             CS_GAMEOVER,
             CS_GAMEOVER_MULTI
        };

        public Texture2D Background;
        /// <summary>
        /// Number of Update frames the end-of-level animation runs before switching state; Draw
        /// also uses it as the length of the picture's fade.
        /// </summary>
        public const float BORDER_GROW_TIME = 70.0f;
        /// <summary>
        /// Upper limits for the growing border, reached before the animation ends: X grows 3 per
        /// frame from 644 (32 frames) and Y grows 2 per frame from 394 (23 frames).
        /// </summary>
        public const int MAX_BORDER_X_SIZE = 740;
        public const int MAX_BORDER_Y_SIZE = 440;
        public Texture2D Border;
        public Texture2D[] pComics;
        /// <summary>
        /// Identity mapping from event to picture slot, read only by Draw.
        /// </summary>
        int[] iEventPic = { 0, 1, 2, 3, 4, 5 };
        /// <summary>
        /// Static so it can be set before this state is entered; Initalize and Update both branch
        /// on it, so it must be set before Initalize runs.
        /// </summary>
        public static COMIC_EVENTS iEvent;
        /// <summary>
        /// In the single-player start comic, only the pad with this index is read; with the default
        /// -1 no pad passes the check, and neither does the keyboard.
        /// </summary>
        public static int iStartPlayerIndex = -1;

        /// <summary>
        /// Frames of input lock-out after Initalize; it is set to 30, so input is first read on the
        /// 31st Update, when it drops below zero.
        /// </summary>
        private int iTimer;
        private cMenuScreen ButtonHelp;
        private cInGameState InGameState;
        private float fBorderXSize;
        private float fBorderYSize;
        private string sMsg1;
        private string sMsg2;
        /// <summary>
        /// 0 while the comic waits for input; once set to 1 by a select on an end-of-level comic,
        /// it counts the frames of the border-grow animation.
        /// </summary>
        private int iGoingToEOLState;
        /// <summary>
        /// Zero-based chosen starting level, shown to the player as one-based; it stays within 0 to
        /// cLevel.iMaxStartLevel - 1 through the clamps in Update.
        /// </summary>
        public static int iStartLevel;

        /// <summary>
        /// Loads the background, the border and one comic per event into the slots named by the
        /// enum, then resets the event and starting level.
        /// </summary>
        public cComicState()
        {
            Background = Program.game.Content.Load<Texture2D>("backgrounds/backg_comic");
            Border = Program.game.Content.Load<Texture2D>("comics/border");

            pComics = new Texture2D[6];
            pComics[(int)COMIC_EVENTS.CS_STARTGAME_SINGLE] = Program.game.Content.Load<Texture2D>("comics/start_single");
            pComics[(int)COMIC_EVENTS.CS_STARTGAME_MULTI] = Program.game.Content.Load<Texture2D>("comics/start_multi");
            pComics[(int)COMIC_EVENTS.CS_ENDOFLEVEL] = Program.game.Content.Load<Texture2D>("comics/eol_single");
            pComics[(int)COMIC_EVENTS.CS_ENDOFLEVEL_MULTI] = Program.game.Content.Load<Texture2D>("comics/eol_multi");
            pComics[(int)COMIC_EVENTS.CS_GAMEOVER] = Program.game.Content.Load<Texture2D>("comics/dead_single");
            pComics[(int)COMIC_EVENTS.CS_GAMEOVER_MULTI] = Program.game.Content.Load<Texture2D>("comics/dead_multi");

            iEvent = COMIC_EVENTS.CS_STARTGAME_SINGLE;

            iStartLevel = 0;
            ButtonHelp = new cButtonHelpPage();
        }

        /// <summary>
        /// Resets the per-visit state each time the comic is entered: help labels, input delay,
        /// animation counter, border size and messages, then picks music and text for the current
        /// iEvent.
        /// </summary>
        public override void Initalize()
        {
            base.Initalize();
            // Kept so that Initalize and Draw can read the players' scores and gamertags.
            InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            ButtonHelp.Initalize();
            // Both labels are cleared first so that a previous visit's labels never carry over;
            // only the start events put a label back.
            ButtonHelp.sButtonHelp1 = "";
            ButtonHelp.sButtonHelp4 = ""; 
            if( iEvent == COMIC_EVENTS.CS_STARTGAME_SINGLE ||
                iEvent == COMIC_EVENTS.CS_STARTGAME_MULTI )
            {
                ButtonHelp.sButtonHelp4 = "Change Level";
            }

            iTimer = 30;
            iGoingToEOLState = 0;
            sMsg1 = " ";
            sMsg2 = " ";
            // Starting border of 644 by 394, which Update grows towards MAX_BORDER_X_SIZE and
            // MAX_BORDER_Y_SIZE.
            fBorderXSize = 640 + 4;
            fBorderYSize = 360 + 34;

            switch (iEvent)
            {
                case COMIC_EVENTS.CS_STARTGAME_SINGLE:
                    Sound.PlayMusic(Sounds.MUSIC_TITLE);
                    // Shown one-based, so iStartLevel 0 reads as level 1; Update rebuilds this
                    // line each frame as the level changes.
                    sMsg1 = "Chosen Starting Level = " + (iStartLevel+1);
                    sMsg2 = "Maximum Start Level available = " + cLevel.iMaxStartLevel;
                    ButtonHelp.sButtonHelp1 = "Back";
                    // In trial mode the label stays empty, and because Update only accepts Back
                    // while this label reads "Back", going back is disabled.
                    if (Guide.IsTrialMode)
                    {
                        ButtonHelp.sButtonHelp1 = "";
                    }
                    break;
                case COMIC_EVENTS.CS_STARTGAME_MULTI:
                    Sound.PlayMusic(Sounds.MUSIC_TITLE);
                    sMsg1 = "Chosen Starting Level = " + (iStartLevel + 1);
                    sMsg2 = "Maximum Start Level available = " + cLevel.iMaxStartLevel;
                    ButtonHelp.sButtonHelp1 = "Back";
                    if (Guide.IsTrialMode)
                    {
                        ButtonHelp.sButtonHelp1 = "";
                    }
                    break;
                case COMIC_EVENTS.CS_ENDOFLEVEL:
                case COMIC_EVENTS.CS_ENDOFLEVEL_MULTI:
                    Sound.PlayMusic(Sounds.MUSIC_EOL);
                    sMsg1 = "Congratulations";
                    // cLevel.iLevel is shown plus one, so stage index 2 is shown as stage 3.
                    sMsg2 = "completing stage "+System.Convert.ToString(cLevel.iLevel +1);
                    break;
                case COMIC_EVENTS.CS_GAMEOVER:
                case COMIC_EVENTS.CS_GAMEOVER_MULTI:
                    sMsg1 = "Game Over";
                    sMsg2 = "on Stage " + System.Convert.ToString(cLevel.iLevel+1);
                    Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
                    // Offers every slot up to Game1.MAX_GAMERS to the high-score table, not only
                    // slots with a controller, using the stage number shown on screen.
                    cHSState hs = (cHSState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_HS);
                    for (int i = 0; i < Game1.MAX_GAMERS; i++)
                    {
                        hs.PutMeInHighScoreTable(InGameState.Player[i].iScore, cLevel.iLevel +1,InGameState.Player[i].sGamertag );
                    }
                    // Flags the high-score state to save the updated table.
                    cHSState.GameSaveRequested = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Must be called before the comic state is initialised, because Initalize chooses music,
        /// text and labels from iEvent.
        /// </summary>
        public static void SetEvent( COMIC_EVENTS _event)
        {
            iEvent = _event;
        }

        /// <summary>
        /// Steps in order: update the help bar and base state, handle the trial Buy button, stop
        /// for the frame if CheckBoughtStatus returns true, refresh the level text, then either run
        /// the grow animation or read input once the delay is over.
        /// </summary>
        public override void Update( float _fTimeDelta )
        {
            bool bLeft=false;
            bool bRight=false;
            bool bUp=false;
            bool bDown=false;
            bool bSelect=false;
            bool bBack=false;
           

            cInGameState ig = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            ButtonHelp.Update(_fTimeDelta);
            base.Update(_fTimeDelta);

            // In trial mode each pad's Y press, on the frame it goes down, opens the marketplace
            // for that pad, and the level-change label is hidden.
            if (Guide.IsTrialMode)
            {
                ButtonHelp.sButtonHelp3 = "Buy";
                ButtonHelp.sButtonHelp4 = "";
                for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                {
                    if (Game1.PadInput[i].Buttons.Y == ButtonState.Pressed)
                    {
                        if (Game1.OldPadInput[i].Buttons.Y != ButtonState.Pressed)
                        {
                            Program.game.MarketplaceShow(i);
                        }
                    }
                }
            }
            else
            {
                ButtonHelp.sButtonHelp3 = "";
            }

            // has the app been bought ?
            if (Program.game.CheckBoughtStatus() != false)
            {
                return;
            }


            // Rebuilds the level line every frame so left, right, up and down changes appear at
            // once.
            switch (iEvent)
            {
                case COMIC_EVENTS.CS_STARTGAME_SINGLE:
                    sMsg1 = "Chosen Starting Level = " + (iStartLevel + 1);
                    break;
                case COMIC_EVENTS.CS_STARTGAME_MULTI:
                    sMsg1 = "Chosen Starting Level = " + (iStartLevel + 1);
                    break;
                case COMIC_EVENTS.CS_ENDOFLEVEL:
                case COMIC_EVENTS.CS_ENDOFLEVEL_MULTI:
                case COMIC_EVENTS.CS_GAMEOVER:
                case COMIC_EVENTS.CS_GAMEOVER_MULTI:
                default:
                    break;
            };

            // Keeps counting down after passing zero; only its sign is tested below.
            iTimer--;
            if (iTimer < 0)
            {
                // While the animation runs, input is not read at all; each frame grows the border,
                // and after the counter passes BORDER_GROW_TIME (from 1 to 71, so 70 frames) the
                // end-of-level state takes over.
                if (iGoingToEOLState > 0)
                {
                    iGoingToEOLState++;
                    fBorderXSize += 3.0f;
                    if (fBorderXSize > MAX_BORDER_X_SIZE)
                    {
                        fBorderXSize = MAX_BORDER_X_SIZE;
                    }
                    fBorderYSize += 2;
                    if (fBorderYSize > MAX_BORDER_Y_SIZE)
                    {
                        fBorderYSize = MAX_BORDER_Y_SIZE;
                    }
                    
                    if (iGoingToEOLState > BORDER_GROW_TIME)
                    {
                        Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_EOL);
                    }
                }
                else
                {
                    // Input from all allowed pads is ORed into one set of flags, so any pad can
                    // act; the keyboard checks sit inside the loop, so they only count when at
                    // least one pad slot passes the filter.
                    for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                    {
                        // Skips every pad except iStartPlayerIndex when the event is the
                        // single-player start; for all other events every pad is read.
                        if ( !(iEvent == COMIC_EVENTS.CS_STARTGAME_SINGLE && iStartPlayerIndex != i) )
                        {
                            // Space (select) and Escape (back) are read on their press edge.
                            if (Game1.KeyInput.IsKeyDown(Keys.Space) && Game1.OldKeyInput.IsKeyDown(Keys.Space) == false)
                            {
                                bSelect = true;
                            }
                            if (Game1.PadInput[i].Buttons.A == ButtonState.Pressed)
                            {
                                if (Game1.OldPadInput[i].Buttons.A != ButtonState.Pressed)
                                {
                                    bSelect = true;
                                }
                            }
                            // A stick counts as a new press only when it leaves the centre: for
                            // example, an old X of 0.1 and a new X of -0.5 gives left, but an old
                            // X of -0.4 and a new X of -0.6 does not, so holding the stick does
                            // not repeat.
                            if (Game1.PadInput[i].DPad.Left == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Left != ButtonState.Pressed ||
                                Game1.PadInput[i].ThumbSticks.Left.X < -0.3f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.3f)
                            {
                                bLeft = true;
                            }
                            // The arrow keys count on the frame they go down, like the D-pad.
                            if (Game1.KeyInput.IsKeyDown(Keys.Left) && !Game1.OldKeyInput.IsKeyDown(Keys.Left))
                            {
                                bLeft = true;
                            }
                            if (Game1.PadInput[i].DPad.Up == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Up != ButtonState.Pressed ||
                                Game1.PadInput[i].ThumbSticks.Left.Y > 0.3f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.Y) < 0.3f)
                            {
                                bUp = true;
                            }
                            if (Game1.KeyInput.IsKeyDown(Keys.Up) && !Game1.OldKeyInput.IsKeyDown(Keys.Up))
                            {
                                bUp = true;
                            }
                            if (Game1.PadInput[i].DPad.Right == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Right != ButtonState.Pressed ||
                                Game1.PadInput[i].ThumbSticks.Left.X > 0.3f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.3f)
                            {
                                bRight = true;
                            }
                            if (Game1.KeyInput.IsKeyDown(Keys.Right) && !Game1.OldKeyInput.IsKeyDown(Keys.Right))
                            {
                                bRight = true;
                            }
                            if (Game1.PadInput[i].DPad.Down == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Down != ButtonState.Pressed ||
                                Game1.PadInput[i].ThumbSticks.Left.Y < -0.3f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.Y) < 0.3f)
                            {
                                bDown = true;
                            }
                            if (Game1.KeyInput.IsKeyDown(Keys.Down) && !Game1.OldKeyInput.IsKeyDown(Keys.Down))
                            {
                                bDown = true;
                            }
                            if (Game1.KeyInput.IsKeyDown(Keys.Escape) && Game1.OldKeyInput.IsKeyDown(Keys.Escape) == false)
                            {
                                bBack = true;
                            }
                            if (Game1.PadInput[i].Buttons.B == ButtonState.Pressed)
                            {
                                if (Game1.OldPadInput[i].Buttons.B != ButtonState.Pressed)
                                {
                                    bBack = true;
                                }
                            }
                        }
                    }

                    // Only one action is taken per frame, in this order: select, then left or
                    // right, then up or down, then back.
                    if (bSelect)
                    {
                        Sound.PlayCue(Sounds.MENU_POP);
                        switch (iEvent)
                        {
                            case COMIC_EVENTS.CS_STARTGAME_SINGLE:
                                Sound.PlayCue(Sounds.MENU_LETSGO);
                                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_INGAME);
                                // SetupMode is called on the in-game state after the switch, and
                                // the music choice below reads cLevel.iLevel as it stands after
                                // that call.
                                ig.SetupMode(cInGameState.GAMEMODE.GM_SINGLEPLAYER, iStartPlayerIndex);
                                // Every fifth stage gets its own track: for example, iLevel 4
                                // gives (4 + 1) % 5 == 0, so MUSIC_5THLEVELS plays.
                                if ((cLevel.iLevel+1) % 5 != 0 )
                                {
                                    Sound.PlayMusic(Sounds.MUSIC_LEVELS);
                                }
                                else
                                {
                                    Sound.PlayMusic(Sounds.MUSIC_5THLEVELS);
                                }
                                break;
                            case COMIC_EVENTS.CS_STARTGAME_MULTI:
                                Sound.PlayCue(Sounds.MENU_LETSGO);
                                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_INGAME);
                                ig.SetupMode(cInGameState.GAMEMODE.GM_MULTIPLAYER, 0);
                                if ((cLevel.iLevel + 1) % 5 != 0)
                                {
                                    Sound.PlayMusic(Sounds.MUSIC_LEVELS);
                                }
                                else
                                {
                                    Sound.PlayMusic(Sounds.MUSIC_5THLEVELS);
                                }
                                break;
                            case COMIC_EVENTS.CS_ENDOFLEVEL:
                            case COMIC_EVENTS.CS_ENDOFLEVEL_MULTI:
                                // Only starts the grow animation; the switch to the end-of-level
                                // state happens later in the timer branch.
                                iGoingToEOLState = 1;
                                break;
                            case COMIC_EVENTS.CS_GAMEOVER:
                            case COMIC_EVENTS.CS_GAMEOVER_MULTI:
                                // Marks the level as failed before going back to the main menu.
                                cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;
                                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                                break;
                            default:
                                break;
                        };
                    }
                    else if (bLeft || bRight)
                    {
                        Sound.PlayCue(Sounds.MENU_POP);
                        switch (iEvent)
                        {
                            case COMIC_EVENTS.CS_STARTGAME_SINGLE:
                            case COMIC_EVENTS.CS_STARTGAME_MULTI:
                                if (bLeft)
                                {
                                    // Left and right step by one within 0 to iMaxStartLevel - 1;
                                    // for example, with iMaxStartLevel 12 and iStartLevel 11,
                                    // right gives 12, which is clamped back to 11.
                                    --iStartLevel;
                                    if (iStartLevel < 0)
                                        iStartLevel = 0;
                                }
                                else if (bRight)
                                {
                                    ++iStartLevel;
                                    if (iStartLevel >= cLevel.iMaxStartLevel)
                                        iStartLevel = cLevel.iMaxStartLevel-1;
                                }
                                break;
                            case COMIC_EVENTS.CS_ENDOFLEVEL:
                            case COMIC_EVENTS.CS_ENDOFLEVEL_MULTI:
                            case COMIC_EVENTS.CS_GAMEOVER:
                            default:
                                break;
                        };
                    }
                    else if (bUp || bDown)
                    {
                        Sound.PlayCue(Sounds.MENU_POP);
                        switch (iEvent)
                        {
                            case COMIC_EVENTS.CS_STARTGAME_SINGLE:
                            case COMIC_EVENTS.CS_STARTGAME_MULTI:
                                if (bUp)
                                {
                                    // Up and down jump by ten with the same clamps: from 3, up
                                    // gives -7, which becomes 0; with iMaxStartLevel 25, down from
                                    // 18 gives 28, which becomes 24.
                                    iStartLevel-=10;
                                    if (iStartLevel < 0)
                                        iStartLevel = 0;
                                }
                                else if (bDown)
                                {
                                    iStartLevel+=10;
                                    if (iStartLevel >= cLevel.iMaxStartLevel)
                                        iStartLevel = cLevel.iMaxStartLevel-1;
                                }
                                break;
                            case COMIC_EVENTS.CS_ENDOFLEVEL:
                            case COMIC_EVENTS.CS_ENDOFLEVEL_MULTI:
                            case COMIC_EVENTS.CS_GAMEOVER:
                            default:
                                break;
                        };
                    }
                    else if (ButtonHelp.sButtonHelp1 == "Back")
                    {
                        if (bBack == true)
                        {
                            Sound.PlayCue(Sounds.MENU_POP);
                            Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Draws in layers: background, centred border, two centred text lines, the fading comic
        /// picture, player scores at game over, and last the help bar unless the animation is
        /// running.
        /// </summary>
        public override void Draw(SpriteBatch _Drawer)
        {
            base.Draw(_Drawer);
            
            Vector2 v2Pos= new Vector2(100.0f,64.0f);
            Vector2 v2PicPos;
            string sScoreText =" ";
            Rectangle rect;
            Vector4 col = Game1.ColDefs[0].ToVector4();
            Color cCol = new Color(col);
            // The picture's alpha is (70 - 2n) / 70 for animation counter n: 1 when idle, 0.5 at n
            // = 17.5, and 0 at n = 35, half the grow time.
            col.W = (BORDER_GROW_TIME - (iGoingToEOLState * 2)) / BORDER_GROW_TIME;// fade out the comic picture
            Color vBorderCol = new Color(col);

            // draw background
            v2PicPos = Vector2.Zero;
            _Drawer.Draw(Background, v2PicPos, cCol);

            // scaled border for mode selection
            v2PicPos.X = (Game1.SCREEN_WIDTH - fBorderXSize) / 2;
            // Centres the border on the screen, so as it grows it spreads evenly on all sides; for
            // example, a 644-wide border on a 1280-wide screen would start at x 318.
            v2PicPos.Y = (Game1.SCREEN_HEIGHT - fBorderYSize) / 2;
            rect = new Rectangle((int)v2PicPos.X, (int)v2PicPos.Y, (int)fBorderXSize, (int)fBorderYSize);
            _Drawer.Draw(Border, rect, cCol);

            // draw text lines
            v2Pos.X = 100.0f;
            v2Pos.Y = 64.0f;

            // Each line is centred on x 640 by subtracting half its measured width.
            v2Pos.X = 640 - Program.game.Menu.Font0.MeasureString(sMsg1).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, sMsg1, v2Pos, cCol, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            v2Pos.Y += 40;
            v2Pos.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg2).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sMsg2, v2Pos, cCol, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // draw associated drawing
            v2PicPos.X = 340;
            v2PicPos.Y = 180;
            // The picture is drawn at a fixed position with the fading colour, so only the picture
            // fades and the border and text stay opaque.
            _Drawer.Draw(pComics[iEventPic[(int)iEvent]], v2PicPos, vBorderCol);

            // draw score on bottom of screen
            if (iEvent == COMIC_EVENTS.CS_GAMEOVER ||
                iEvent == COMIC_EVENTS.CS_GAMEOVER_MULTI)
            {
                // Score lines start 200 below the second message, 44 apart, one for each slot with
                // a controller index other than -1, each in that slot's colour.
                v2Pos.Y += 200;
                for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                {
                    if (cPlayer.iControllerIndex[i] != -1)
                    {
                        col = Game1.ColDefs[i].ToVector4();
                        cCol = new Color(col);
                        sScoreText = InGameState.Player[i].sGamertag + " Score: " + InGameState.Player[i].iScore;
                        v2Pos.X = 640 - Program.game.Menu.Font0.MeasureString(sScoreText).X / 2;
                        Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, sScoreText, v2Pos, cCol, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                        v2Pos.Y += 44;
                    }
                }
            }

            // The help bar is hidden once the grow animation has started.
            if (iGoingToEOLState == 0)
            {
                // its in the way therefore dont draw it
                ButtonHelp.Draw(_Drawer);
                
            }

        }

        /// <summary>
        /// Adds nothing to the base clean-up; ButtonHelp is released only in Unload.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
        /// <summary>
        /// Releases only the help page; the textures loaded in the constructor are not handled
        /// here.
        /// </summary>
        public override void Unload()
        {
            ButtonHelp.Unload();
        }
    }
}
