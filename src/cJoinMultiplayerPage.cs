/*
 * A sign-in screen where each input index claims a player slot, gives it up, or flips its team.
 * Gamepad i and, for indices 0 and 1, a keyboard key set are read as the same input. The screen
 * shares the static arrays cPlayer.iControllerIndex and cPlayer.iMultiPlayerTeam and keeps its own
 * per-slot labels in sPlayer. Initalize empties every slot, Update changes slots on fresh button
 * or key presses, and Draw shows each slot's label in its team colour along with the help prompts.
 * Confirming with a controller that has already joined moves to screen 6, and backing out with one
 * that hasn't returns to screen 2.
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
    public class cJoinMultiplayerPage : cMenuScreen
    {
        /* Private members */
        private string[]            sPlayer = new string[Game1.MAX_GAMERS];

        /* Methods */
        public cJoinMultiplayerPage()
        {
            // The page has no selectable entries, so a single blank item with no events fills
            // Items.
            cMenuItem cmi_Blank = new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_NONE, 0);
            Items = new cMenuItem[1];
            Items[0] = cmi_Blank;

            sTitleText = "Sign In";
            // Centres the title: half the screen width minus half the measured text width.
            vTitlePosition.X = Game1.SCREEN_WIDTH / 2 - Program.game.Menu.Font0.MeasureString (sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }

        /// <summary>
        /// Every slot is emptied before base.Initalize runs. The Change Team prompt text and its
        /// position are set after that call.
        /// </summary>
        public override void Initalize()
        {
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                cPlayer.iControllerIndex[i] = -1;
                sPlayer[i] = "Waiting for Player";
                cPlayer.iMultiPlayerTeam[i] = -1;
            }

            base.Initalize ();
            sButtonHelp4 = "Change Team";

            vButtonHelp4Pos.X -= 10;
            // The sprite sits 80 px left of the shifted text.
            vButtonHelp4SpritePos.X = vButtonHelp4Pos.X - 80;
        }

        /// <summary>
        /// Each key flag is set only on a fresh press, meaning the key is down now and was up on
        /// the previous frame. Index 0 uses Enter, Escape and Left/Right; index 1 uses E, Q and
        /// A/D. The else-if chain below allows at most one action per input index per frame: join,
        /// leave, or team change.
        /// </summary>
        public override void Update(float _fTimeDelta)
        {
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                bool bEPressed = false;
                bool bQPressed = false;
                bool bQEPressed = false;
                if (i == 0)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.Enter) && !Game1.OldKeyInput.IsKeyDown(Keys.Enter)) bEPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.Escape) && !Game1.OldKeyInput.IsKeyDown(Keys.Escape)) bQPressed = true;
                    if ((Game1.KeyInput.IsKeyDown(Keys.Left) && !Game1.OldKeyInput.IsKeyDown(Keys.Left)) || (Game1.KeyInput.IsKeyDown(Keys.Right) && !Game1.OldKeyInput.IsKeyDown(Keys.Right)))
                        bQEPressed = true;
                }
                else if (i == 1)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.E) && !Game1.OldKeyInput.IsKeyDown(Keys.E)) bEPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.Q) && !Game1.OldKeyInput.IsKeyDown(Keys.Q)) bQPressed = true;
                    if ((Game1.KeyInput.IsKeyDown(Keys.A) && !Game1.OldKeyInput.IsKeyDown(Keys.A)) || (Game1.KeyInput.IsKeyDown(Keys.D) && !Game1.OldKeyInput.IsKeyDown(Keys.D)))
                        bQEPressed = true;

                }

                // If this controller already owns a slot, pressing confirm again moves to screen 6
                // and returns, so later input indices are not processed this frame.
                if ((Game1.PadInput[i].Buttons.A == ButtonState.Pressed && Game1.OldPadInput[i].Buttons.A != ButtonState.Pressed) || bEPressed)
                {
                    bool bControllerUsed = false;
                    for (int j = 0; j < Game1.MAX_GAMERS; j++)
                    {
                        if (cPlayer.iControllerIndex[j] == i)
                        {
                            bControllerUsed = true;
                            break;
                        }
                    }
                    if (bControllerUsed)
                    {
                        Program.game.Menu.SwitchScreen(6);
                        return;
                    }

                    // Otherwise the controller takes the first empty slot with team 0. The label
                    // uses the controller number, not the slot number: controller 1 landing in
                    // slot 0 shows "Player 2". If every slot is full, nothing changes.
                    for (int j = 0; j < Game1.MAX_GAMERS; j++)
                    {
                        if (cPlayer.iControllerIndex[j] == -1)
                        {
                            cPlayer.iControllerIndex[j] = i;
                            sPlayer[j] = "Player " + (i + 1);
                            cPlayer.iMultiPlayerTeam[j] = 0;
                            break;
                        }
                    }                   
                }
                else if ((Game1.PadInput[i].Buttons.B == ButtonState.Pressed && Game1.OldPadInput[i].Buttons.B != ButtonState.Pressed) || bQPressed)
                {
                    int iControllerPos = -1;
                    for (int j = 0; j < Game1.MAX_GAMERS; j++)
                    {
                        if (cPlayer.iControllerIndex[j] == i)
                        {
                            iControllerPos = j;
                            break;
                        }

                    }
                    // A controller that owns no slot backs out of the page to screen 2 and clears
                    // every controller index. The team array and the labels are left as they are.
                    if (iControllerPos == -1)
                    {
                        Program.game.Menu.SwitchScreen(2);
                        for (int j = 0; j < Game1.MAX_GAMERS; j++)
                        {
                            cPlayer.iControllerIndex[j] = -1;
                        }
                        return;
                    }
                    else
                    {
                        // A joined controller frees its slot, label and team together, then
                        // continue moves on to the next input index.
                        cPlayer.iControllerIndex[iControllerPos] = -1;
                        sPlayer[iControllerPos] = "Waiting for Player";
                        cPlayer.iMultiPlayerTeam[iControllerPos] = -1;
                        continue;
                    }

                }
                else if ((Game1.PadInput[i].DPad.Left == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Left != ButtonState.Pressed) || (Game1.PadInput[i].DPad.Right == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Right != ButtonState.Pressed) || (Game1.PadInput[i].ThumbSticks.Left.X < 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.001f) || (Game1.PadInput[i].ThumbSticks.Left.X > 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.001f) || bQEPressed)
                {
                    // A stick push counts only when the previous X was near zero (below 0.001), so
                    // holding the stick does not keep toggling. Team 1 becomes 0 and any other set
                    // team becomes 1. Slots with team -1 and controllers without a slot are not
                    // touched.
                    for (int j = 0; j < Game1.MAX_GAMERS; j++)
                    {
                        if (cPlayer.iControllerIndex[j] == i)
                        {
                            if (cPlayer.iMultiPlayerTeam[j] != -1)
                            {
                                if (cPlayer.iMultiPlayerTeam[j] == 1)
                                {
                                    cPlayer.iMultiPlayerTeam[j] = 0;
                                }
                                else
                                {
                                    cPlayer.iMultiPlayerTeam[j] = 1;
                                }
                            }
                        }
                    }
                }
            }
            // The confirm prompt reads Continue as soon as any slot is filled, and Join otherwise.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (cPlayer.iControllerIndex[i] != -1)
                {
                    sButtonHelp2 = "Continue";
                    return;
                }
            }
            sButtonHelp2 = "Join";
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            _Drawer.DrawString(Program.game.Menu.Font0, sTitleText, vTitlePosition, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                Vector2 vTempPos = Vector2.Zero;
                // Each label is centred horizontally, and rows are 100 px apart starting at y=200,
                // so slot 2 is drawn at y=400.
                vTempPos.X = Game1.SCREEN_WIDTH / 2 - Program.game.Menu.Font0.MeasureString(sPlayer[i]).X / 2;
                vTempPos.Y = 200 + 100 * i;
                // Empty slots are white. Joined slots take colour Game1.ColDefs[2 + team], so team
                // 0 uses index 2 and team 1 uses index 3. This depends on join and leave always
                // setting the label and team together.
                if (sPlayer[i] == "Waiting for Player")
                    _Drawer.DrawString(Program.game.Menu.Font0, sPlayer[i], vTempPos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                else
                    _Drawer.DrawString(Program.game.Menu.Font0, sPlayer[i], vTempPos, Game1.ColDefs[2+cPlayer.iMultiPlayerTeam[i]], 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }
            _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // Right-aligns the confirm prompt so it ends 8 px before x=1036, with its sprite 80 px
            // further left. This is recomputed every frame because the text switches between Join
            // and Continue, which differ in width.
            vButtonHelp2Pos.X = 1036 - Program.game.Menu.Font2.MeasureString(sButtonHelp2).X - 8;
            vButtonHelp2SpritePos.X = vButtonHelp2Pos.X - 80;
            _Drawer.Draw(ButtonHelp2Sprite, vButtonHelp2SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp2, vButtonHelp2Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // The Change Team prompt is drawn once if any slot is filled; the return stops the
            // loop at the first match.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (cPlayer.iControllerIndex[i] != -1)
                {
                    _Drawer.Draw(ButtonHelp4Sprite, vButtonHelp4SpritePos, Color.White);
                    _Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp4, vButtonHelp4Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    return;
                }
            }
        }
    }
}
