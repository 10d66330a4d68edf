/*
 * An options page shown before a multiplayer match. It has five rows, each tied to one setting:
 * up/down moves the shared selection, and left/right steps the selected setting with wrap-around.
 * The chosen values live in public fields, and a helper for each setting rewrites that row's text
 * to match. Initalize resets every setting to its default. Update polls each input index in turn,
 * then updates every item once.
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
    public class cMultiplayerOptionsPage : cMenuScreen
    {
        /// <summary>
        /// The enum values are explicit because Update's wrap checks compare against the raw
        /// numbers (for example, &gt; 2 for difficulty and &gt; 3 for bat type). Adding a member
        /// means changing those bounds as well.
        /// </summary>
        public enum TEAM_LAYOUT
        {
            TL_DEFENSIVE = 0,
            TL_OFFENSIVE = 1,
        }

        public enum AI_DIFFICULTY
        {
            AD_EASY = 0,
            AD_MEDIUM = 1,
            AD_HARD = 2,
        }

        public enum YES_NO
        {
            YN_YES = 0,
            YN_NO = 1,
        }

        public enum BATTYPES
        {
            BT_NORMAL = 0,
            BT_CURVED = 1,
            BT_RHOMBUS = 2,
            BT_TRIANGLE = 3,
        }

        /// <summary>
        /// Row indexes into Items, also used as the case labels in Update. Their order matches the
        /// rows from top to bottom.
        /// </summary>
        private const int               AI = 0, SC = 1, BS = 2, MB = 3, AL = 4;

        public TEAM_LAYOUT              eTeamLayout;
        public AI_DIFFICULTY            eAIDifficulty;
        public int                      iWinScore;
        public YES_NO                   eMultiball;
        public YES_NO                   eAliens;
        public BATTYPES                 eBatTypes;

        public cMultiplayerOptionsPage()
        {
            // Rows sit at x=620, 50 px apart starting at y=290. Every row uses the same event
            // pair: start the multiplayer game, or go back to the join page.
            cMenuItem cmiAI = new cMenuItem("AI Difficulty", new Vector2(620, 290), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2);
            cMenuItem cmiSC = new cMenuItem("Win Score", new Vector2(620, 340), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2);
            cMenuItem cmiBS = new cMenuItem("Bat Shape", new Vector2(620, 390), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2);
            cMenuItem cmiMB = new cMenuItem("Multiball", new Vector2(620, 440), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2);
            cMenuItem cmiAL = new cMenuItem("Aliens", new Vector2(620, 490), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2);

            Items = new cMenuItem[5];
            Items[AI] = cmiAI;
            Items[SC] = cmiSC;
            Items[BS] = cmiBS;
            Items[MB] = cmiMB;
            Items[AL] = cmiAL;
            
            sTitleText = "Multiplayer Options";
            // Centres the title: half the screen width minus half the measured text width.
            vTitlePosition.X = Game1.SCREEN_WIDTH / 2 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }

        public override void Initalize()
        {
            // Defaults are applied on every Initalize, so earlier choices do not carry over. Row
            // labels are space-padded so the values start in the same character column.
            base.Initalize();
            sButtonHelp4 = "Change Value";

            eAIDifficulty = AI_DIFFICULTY.AD_EASY;
            Items[AI].Text = "AI Difficulty  Easy";
            iWinScore = 1;
            Items[SC].Text = "Win Score      " + iWinScore;
            eBatTypes = BATTYPES.BT_NORMAL;
            Items[BS].Text = "Bat Shape      Normal";
            eMultiball = YES_NO.YN_YES;
            Items[MB].Text = "Multiball      Yes";
            eAliens = YES_NO.YN_YES;
            Items[AL].Text = "Aliens         Yes";
        }

        public override void Update(float _fTimeDelta)
        {
            // The selection is shared by all input indices, so two players pressing down in the
            // same frame move it two rows.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {

                // Selection starts from the current row; the Deselect/Select calls and the sound
                // happen only if the row actually changes.
                int iNext = iCurrentSelection;
                bool bDownPressed = false;
                bool bUpPressed = false;

                if (i == 0)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.Down) && !Game1.OldKeyInput.IsKeyDown(Keys.Down))
                        bDownPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.Up) && !Game1.OldKeyInput.IsKeyDown(Keys.Up))
                        bUpPressed = true;
                }
                else if (i == 1)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.S) && !Game1.OldKeyInput.IsKeyDown(Keys.S))
                        bDownPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.W) && !Game1.OldKeyInput.IsKeyDown(Keys.W))
                        bUpPressed = true;
                }

                // Like the keys, a stick push counts only when the previous Y was near zero (below
                // 0.001). Down wraps from the last row back to row 0.
                if ((Game1.PadInput[i].DPad.Down == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Down != ButtonState.Pressed) || (Game1.PadInput[i].ThumbSticks.Left.Y < 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.Y) < 0.001f) || bDownPressed)
                {
                    ++iNext;
                    if (iNext == Items.Length)
                        iNext = 0;
                }
                else if ((Game1.PadInput[i].DPad.Up == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Up != ButtonState.Pressed) || (Game1.PadInput[i].ThumbSticks.Left.Y > 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.Y) < 0.001f) || bUpPressed)
                {
                    // Up wraps from row 0 to row 4.
                    --iNext;
                    if (iNext < 0)
                        iNext = Items.Length - 1;
                }

                if (iNext != iCurrentSelection)
                {
                    Items[iCurrentSelection].Deselect();
                    Items[iNext].Select();

                    Sound.PlayCue(Sounds.MENU_POP);

                    iCurrentSelection = iNext;
                }

                bool bLeftPressed = false;
                bool bRightPressed = false;
                if (i == 0)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.Right) && !Game1.OldKeyInput.IsKeyDown(Keys.Right))
                        bRightPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.Left) && !Game1.OldKeyInput.IsKeyDown(Keys.Left))
                        bLeftPressed = true;
                }
                else if (i == 1)
                {
                    if (Game1.KeyInput.IsKeyDown(Keys.D) && !Game1.OldKeyInput.IsKeyDown(Keys.D))
                        bRightPressed = true;
                    if (Game1.KeyInput.IsKeyDown(Keys.A) && !Game1.OldKeyInput.IsKeyDown(Keys.A))
                        bLeftPressed = true;
                }

                // Decrementing an enum below its first member gives -1, which the int cast
                // catches: Easy (0) becomes -1 and wraps to Hard.
                if ((Game1.PadInput[i].DPad.Left == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Left != ButtonState.Pressed) || (Game1.PadInput[i].ThumbSticks.Left.X < 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.001f) || bLeftPressed)
                {
                    switch (iCurrentSelection)
                    {
                        case AI:
                            eAIDifficulty--;
                            if ((int)eAIDifficulty < 0)
                                eAIDifficulty = AI_DIFFICULTY.AD_HARD;

                            AIDifficultyChange();
                            break;
                        case SC:
                            // Win score stays within 1 to 10, so 1 minus one wraps to 10.
                            iWinScore--;
                            if (iWinScore < 1)
                                iWinScore = 10;

                            WinScoreChange();
                            break;
                        case BS:
                            eBatTypes--;
                            if ((int)eBatTypes < 0)
                                eBatTypes = BATTYPES.BT_TRIANGLE;

                            BatTypesChange();

                            break;
                        case MB:
                            eMultiball--;
                            if ((int)eMultiball < 0)
                                eMultiball = YES_NO.YN_NO;

                            MultiballChange();
                            break;
                        case AL:
                            eAliens--;
                            if ((int)eAliens < 0)
                                eAliens = YES_NO.YN_NO;

                            AliensChange();
                            break;

                    }

                    // The cue plays for any value change, since every row index has a case.
                    Sound.PlayCue(Sounds.MENU_POP);
                }

                else if ((Game1.PadInput[i].DPad.Right == ButtonState.Pressed && Game1.OldPadInput[i].DPad.Right != ButtonState.Pressed) || (Game1.PadInput[i].ThumbSticks.Left.X > 0.0f && Math.Abs(Game1.OldPadInput[i].ThumbSticks.Left.X) < 0.001f) || bRightPressed)
                {
                    switch (iCurrentSelection)
                    {
                        case AI:
                            // Incrementing past the last member wraps around: Hard (2) becomes 3
                            // and resets to Easy.
                            eAIDifficulty++;
                            if ((int)eAIDifficulty > 2)
                                eAIDifficulty = AI_DIFFICULTY.AD_EASY;

                            AIDifficultyChange();
                            break;
                        case SC:
                            // 10 plus one wraps to 1.
                            iWinScore++;
                            if (iWinScore > 10)
                                iWinScore = 1;

                            WinScoreChange();
                            break;
                        case BS:
                            eBatTypes++;
                            if ((int)eBatTypes > 3)
                                eBatTypes = BATTYPES.BT_NORMAL;

                            BatTypesChange();
                            break;
                        case MB:
                            eMultiball++;
                            if ((int)eMultiball > 1)
                                eMultiball = YES_NO.YN_YES;

                            MultiballChange();
                            break;
                        case AL:
                            eAliens++;
                            if ((int)eAliens > 1)
                                eAliens = YES_NO.YN_YES;

                            AliensChange();
                            break;
                    }

                    Sound.PlayCue(Sounds.MENU_POP);
                }
            }
            // Items are updated once per frame, after every input index has been handled.
            foreach (cMenuItem i in Items)
            {
                i.Update(_fTimeDelta);
            }   
        }

        /// <summary>
        /// Keeps the row text in step with the field after every change. Initalize writes the same
        /// strings directly, so a label edit must be made in both places.
        /// </summary>
        private void AIDifficultyChange()
        {
            if (eAIDifficulty == AI_DIFFICULTY.AD_EASY)
                Items[AI].Text = "AI Difficulty  Easy";
            else if (eAIDifficulty == AI_DIFFICULTY.AD_MEDIUM)
                Items[AI].Text = "AI Difficulty  Medium";
            else if (eAIDifficulty == AI_DIFFICULTY.AD_HARD)
                Items[AI].Text = "AI Difficulty  Hard";
        }

        private void WinScoreChange()
        {
            // The number is appended after padding, so "Win Score      10" has one more character
            // than the single-digit values.
            Items[SC].Text = "Win Score      " + iWinScore;
        }

        private void MultiballChange()
        {
            if (eMultiball == YES_NO.YN_NO)
                Items[MB].Text = "Multiball      No";
            else if (eMultiball == YES_NO.YN_YES)
                Items[MB].Text = "Multiball      Yes";
        }

        private void AliensChange()
        {
            if (eAliens == YES_NO.YN_NO)
                Items[AL].Text = "Aliens         No";
            else if (eAliens == YES_NO.YN_YES)
                Items[AL].Text = "Aliens         Yes";
        }

        /// <summary>
        /// Any value outside the four members leaves the text unchanged.
        /// </summary>
        private void BatTypesChange()
        {
            if (eBatTypes == BATTYPES.BT_NORMAL)
                Items[BS].Text = "Bat Shape      Normal";
            else if (eBatTypes == BATTYPES.BT_CURVED)
                Items[BS].Text = "Bat Shape      Curved";
            else if (eBatTypes == BATTYPES.BT_RHOMBUS)
                Items[BS].Text = "Bat Shape      Rhombus";
            else if (eBatTypes == BATTYPES.BT_TRIANGLE)
                Items[BS].Text = "Bat Shape      Triangle";
        }
    }
}
