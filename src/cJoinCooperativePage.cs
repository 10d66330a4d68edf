/*
 * Lets controllers claim player slots before a cooperative game, using pad A and B, or F1 to F4 to
 * join and F5 to F8 to leave for pads 0 to 3. Slots live in the static cPlayer.iControllerIndex,
 * where -1 means free and any other value is the index of the pad holding the slot; sPlayers keeps
 * the label drawn for each slot. A second join press from a pad that already holds a slot starts
 * the game once two or more slots are taken. A leave press from a pad without a slot frees every
 * slot and returns to the main menu. Draw shows each slot's label, replacing it with the gamertag
 * and picture when that pad has a signed-in gamer.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace Pong
{
    public class cJoinCooperativePage : cMenuScreen
    {

        /// <summary>
        /// One label per slot, not per pad: slot 0 may read Player 3 when pad 2 took it first. Draw
        /// compares entries with Waiting for Player to tell free slots from taken ones.
        /// </summary>
        string[] sPlayers;
        

        public cJoinCooperativePage()
            : base()
        {
            // The single item carries no events; joining and leaving are handled in Update below.
            cMenuItem SelectA = new cMenuItem("", new Vector2(0,0), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_NONE, 0);

            Items = new cMenuItem[1] { SelectA };
            sTitleText = "Sign In";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;

        }

        public override void Initalize()
        {
            // Slots 0 to 3 are written one by one, so Game1.MAX_GAMERS needs to be at least 4.
            sPlayers = new string[Game1.MAX_GAMERS];
            sPlayers[0] = "Waiting for Player";
            sPlayers[1] =  "Waiting for Player";
            sPlayers[2] =  "Waiting for Player";
            sPlayers[3] = "Waiting for Player";
            base.Initalize();

        }
       
        public override void Update(float _fTimeDelta)
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // Each pad index is handled on its own. Pad n also answers to key F(n+1) to join and
            // F(n+5) to leave, so pad 1 uses F2 and F6; each key counts on the update it goes
            // down.
            for (int iPad = 0; iPad < Game1.MAX_GAMERS; iPad++)
            {
                bool bJoinKey = false;
                bool bLeaveKey = false;
                if (iPad == 0)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.F1) && !Game1.OldKeyInput.IsKeyDown(Keys.F1))
                    {
                        bJoinKey = true;
                    }
                    if (Game1.KeyInput.IsKeyDown(Keys.F5) && !Game1.OldKeyInput.IsKeyDown(Keys.F5))
                    {
                        bLeaveKey = true;
                    }
                }
                else
                if (iPad == 1)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.F2) && !Game1.OldKeyInput.IsKeyDown(Keys.F2))
                    {
                        bJoinKey = true;
                    }
                    if (Game1.KeyInput.IsKeyDown(Keys.F6) && !Game1.OldKeyInput.IsKeyDown(Keys.F6))
                    {
                        bLeaveKey = true;
                    }
                }
                else
                if (iPad == 2)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.F3) && !Game1.OldKeyInput.IsKeyDown(Keys.F3))
                    {
                        bJoinKey = true;
                    }
                    if (Game1.KeyInput.IsKeyDown(Keys.F7) && !Game1.OldKeyInput.IsKeyDown(Keys.F7))
                    {
                        bLeaveKey = true;
                    }
                }
                else
                if (iPad == 3)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.F4) && !Game1.OldKeyInput.IsKeyDown(Keys.F4))
                    {
                        bJoinKey = true;
                    }
                    if (Game1.KeyInput.IsKeyDown(Keys.F8) && !Game1.OldKeyInput.IsKeyDown(Keys.F8))
                    {
                        bLeaveKey = true;
                    }
                }
                    // && binds tighter than ||, so this reads as a fresh A press or the join key.
                    // Join is checked before leave, so if both arrive for the same pad on one
                    // update, only the join is handled.
                    if (Game1.PadInput[iPad].Buttons.A == ButtonState.Pressed && Game1.OldPadInput[iPad].Buttons.A != ButtonState.Pressed ||
                        bJoinKey)
                    {
                        /*Counts the number of active players*/
                        int nPlayerCount = 0;
                        // One pass counts the taken slots and checks whether this pad already
                        // holds one.
                        bool bAlreadyJoined = false;
                        for (int i = 0; i < Game1.MAX_GAMERS; i++)
                        {
                            if (cPlayer.iControllerIndex[i] != -1)
                            {
                                nPlayerCount++;
                            }
                            if (cPlayer.iControllerIndex[i] == iPad)
                            {
                                bAlreadyJoined = true;
                            }
                        }

                        // A pad that already holds a slot pressing join again acts as the start
                        // command, but only when at least two slots are taken; with one slot taken
                        // it does nothing. Starting requests a profile device for every slot
                        // index, free ones included, then switches to the comic state with the
                        // multiplayer start event.
                        if (bAlreadyJoined && nPlayerCount >= 2)
                        {
                            cHSState HSState = (cHSState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_HS);
                            for (int i = 0; i < Game1.MAX_GAMERS; i++)
                            {
                                HSState.ProfileLoadSaveGetDevice(i, false);
                            }
                            cComicState.SetEvent(cComicState.COMIC_EVENTS.CS_STARTGAME_MULTI);
                            Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_COMIC);
                            cLevel.bSinglePlayerGame = false;
                            return;
                        }
                        else
                        if (!bAlreadyJoined)
                        {
                            // The first free slot wins, so with slots 0 and 2 taken, the next pad
                            // lands in slot 1. If every slot is taken, the loop ends without a
                            // change.
                            for (int i = 0; i < Game1.MAX_GAMERS; i++)
                            {
                                if (cPlayer.iControllerIndex[i] == -1)
                                {
                                    cPlayer.iControllerIndex[i] = iPad;
                                    // The label uses the 1-based pad number, so pad 2 shows as
                                    // Player 3 whichever slot it got.
                                    if (i == 0)
                                        sPlayers[0] = "Player " + (iPad + 1);
                                    else
                                    if (i == 1)
                                        sPlayers[1] = "Player " + (iPad + 1);
                                    else
                                    if (i == 2)
                                        sPlayers[2] = "Player " + (iPad + 1);
                                    else
                                    if (i == 3)
                                        sPlayers[3] = "Player " + (iPad + 1);

                                    cHSState HSState = (cHSState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_HS);
                                    // The profile device is requested for slot index i, not for
                                    // the pad index.
                                    HSState.ProfileLoadSaveGetDevice(i, false);
                                    
                    
                                    break;
                                }
                            }
                        }
                        
                    }
                    else
                    if (Game1.PadInput[iPad].Buttons.B == ButtonState.Pressed && Game1.OldPadInput[iPad].Buttons.B != ButtonState.Pressed ||
                        bLeaveKey)
                    {

                        // Finds the slot this pad holds, or leaves -1 if it holds none.
                        int nIndex = -1;
                        for (int i = 0; i < Game1.MAX_GAMERS; i++)
                        {
                            if (cPlayer.iControllerIndex[i] == iPad)
                            {
                                nIndex = i;
                                break;
                            }
                        }

                        // A leave press from a pad with no slot backs out of the page, and every
                        // slot is freed so the next visit starts empty.
                        if (nIndex == -1)
                        {
                            Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                            for (int i = 0; i < Game1.MAX_GAMERS; i++)
                                cPlayer.iControllerIndex[i] = -1;
                            return;
                        }
                        // Only this pad's slot is freed; the other players keep their slots and
                        // labels.
                        cPlayer.iControllerIndex[nIndex] = -1;
                        if (nIndex == 0)
                            sPlayers[0] = "Waiting for Player";
                        else
                        if (nIndex == 1)
                            sPlayers[1] = "Waiting for Player";
                        else
                        if (nIndex == 2)
                            sPlayers[2] = "Waiting for Player";
                        else
                        if (nIndex == 3)
                            sPlayers[3] = "Waiting for Player";

                        

                    }
            }

            // Continue appears once two slots are taken, whichever they are, as the start needs.
            if (cPlayer.iControllerIndex.Count(c => c != -1) >= 2)
            {
                sButtonHelp2 = "Continue";
            }
            else
                sButtonHelp2 = "Join";
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0,
                                        sTitleText, vTitlePosition, Color.White);
            Vector2 vPos = Vector2.Zero;
           
            // Slots are stacked at y 200, 300, 400 and 500, each centred on x 640 by its label
            // width.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                vPos.X = 640 - Program.game.Menu.Font0.MeasureString(sPlayers[i]).X / 2;
                vPos.Y = 200 + (i * 100);
                if (sPlayers[i] == "Waiting for Player")
                {
                    Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0,
                                        sPlayers[i], vPos, Color.White);
                }
                else
                {
                    // Taken slots are coloured by slot index, so slot 0 uses ColDefs[0] whichever
                    // pad holds it.
                    Vector4 col = Game1.ColDefs[i].ToVector4();
                    Color cCol = new Color(col);

                    Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0,
                                           sPlayers[i], vPos, cCol);

                    // The stored pad index is cast to PlayerIndex to look up a signed-in gamer.
                    // With nobody signed in on that pad the result is null, and the slot keeps its
                    // Player n label.
                    PlayerIndex index = (PlayerIndex)cPlayer.iControllerIndex[i];
                    SignedInGamer gamer = Gamer.SignedInGamers[index];

                    if (gamer != null)
                    {
                        GamerProfile profile = gamer.GetProfile();
                        Texture2D photograph = profile.GamerPicture;
                        // Overwriting the label makes later frames centre on the gamertag. The
                        // picture is placed 96 pixels left of and 8 pixels above the position
                        // measured from the label this frame began with.
                        sPlayers[i] = gamer.Gamertag;

                        vPos.X -= 96;
                        vPos.Y -= 8;
                        _Drawer.Draw(photograph, vPos, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                        
                    }
                }
            }
            // Button help is drawn here directly: help 1 at its stored positions, and help 2
            // right-aligned so its text ends 8 pixels left of x 1036, with its sprite 80 pixels
            // before the text. For a 100-pixel label, the text X is 928 and the sprite X is 848.
            _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White);
            vButtonHelp2Pos.X = 1036 - Program.game.Menu.Font2.MeasureString(sButtonHelp2).X - 8;
            vButtonHelp2SpritePos.X = vButtonHelp2Pos.X - 80;
            _Drawer.Draw(ButtonHelp2Sprite, vButtonHelp2SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp2, vButtonHelp2Pos, Color.White);
        }

    }
}
