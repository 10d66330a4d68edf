using Microsoft.Xna.Framework.Input;
using Pong;
using Xunit;
using static Pong.Tests.Drive;
using AS = Pong.cAppState.APP_STATES;
using CE = Pong.cComicState.COMIC_EVENTS;
using K = Microsoft.Xna.Framework.Input.Keys;

namespace Pong.Tests
{
    /// <summary>
    /// Tests in the "Game" collection run one at a time because they share one static game.
    /// </summary>
    [Collection("Game")]
    public class CoopTests
    {
        private static cInGameState InGame { get { return (cInGameState)App.GetState(AS.AS_INGAME); } }

        /// <summary>
        /// Counts Down presses from the first title item, then presses Enter and returns the page
        /// that opens.
        /// </summary>
        private static cMenuScreen OpenTitleItem(int _iItem)
        {
            cMenu Menu = MainMenu();
            for (int i = 0; i < _iItem; i++)
                Keys(K.Down);
            Keys(K.Enter);
            return Menu.Screens[Menu.iCurrentScreen];
        }

        [Fact]
        public void TwoKeyboardPlayersJoinStartAndPlayTogether()
        {
            cMenuScreen Join = OpenTitleItem(1);
            Assert.IsType<cJoinCooperativePage>(Join);

            // After one join the A label reads "Join". After a second join it reads "Continue".
            Keys(K.F1);
            Assert.Equal("Join", Join.sButtonHelp2);
            Keys(K.F2);
            // Each slot holds a controller index, and -1 means empty.
            Assert.Equal(new[] { 0, 1, -1, -1 }, cPlayer.iControllerIndex);
            Assert.Equal("Continue", Join.sButtonHelp2);

            // A press from a joined controller starts the game once two players are in.
            Keys(K.F1);
            Assert.Equal(AS.AS_COMIC, App.eCurrentState);
            Assert.Equal(CE.CS_STARTGAME_MULTI, cComicState.iEvent);
            Assert.False(cLevel.bSinglePlayerGame);
            Idle(31);
            Keys(K.Space);
            Assert.Equal(AS.AS_INGAME, App.eCurrentState);
            Assert.Equal(2, cLevel.iNumactivePlayers);

            // The fade-up is over by 70 frames, so movement is read after that.
            Idle(70);
            float fX0 = InGame.Player[0].vPosition.X, fX1 = InGame.Player[1].vPosition.X;
            // Right drives player 0 and D drives player 1 in the same frames.
            for (int i = 0; i < 30; i++)
                Keys(K.Right, K.D);
            Assert.True(InGame.Player[0].vPosition.X > fX0);
            Assert.True(InGame.Player[1].vPosition.X > fX1);

            // Ammo is added first so that firing has something to spend.
            InGame.Player[1].AddAmmo(5);
            int iAmmo = InGame.Player[1].iAmmoCount;
            Keys(K.F);
            Assert.Equal(iAmmo - 1, InGame.Player[1].iAmmoCount);
            Keys(K.C);
            Assert.True(InGame.Player[1].iJumping > 0);
            // Resets the shared mode flag for later tests.
            cLevel.bSinglePlayerGame = true;
        }

        [Fact]
        public void JoinTakesTheLowestFreeSlotLeaveFreesItAndTheStartNeedsTwo()
        {
            cMenuScreen Join = OpenTitleItem(1);
            // Controller 2 joins alone and takes slot 0, the lowest free slot.
            Keys(K.F3);
            Assert.Equal(2, cPlayer.iControllerIndex[0]);
            Assert.Equal("Player 3", Field<string[]>(Join, "sPlayers")[0]);

            // One player alone cannot start.
            Keys(K.F3);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            // Screen 3 is the join-cooperative page.
            Assert.Equal(3, TheGame.Menu.iCurrentScreen);

            Keys(K.F2);
            Keys(K.F7);
            // Leaving frees slot 0 without shifting slot 1 down.
            Assert.Equal(new[] { -1, 1, -1, -1 }, cPlayer.iControllerIndex);
            Assert.Equal("Waiting for Player", Field<string[]>(Join, "sPlayers")[0]);
            // Controller 0 rejoins into the freed slot 0.
            Keys(K.F1);
            Assert.Equal(new[] { 0, 1, -1, -1 }, cPlayer.iControllerIndex);

            // Leaving with a controller that has not joined clears every slot for the menu.
            Keys(K.F8);
            // Screen 0 is the title page.
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            Assert.Equal(0, TheGame.Menu.iCurrentScreen);
            Assert.Equal(new[] { -1, -1, -1, -1 }, cPlayer.iControllerIndex);
        }

        [Fact]
        public void OptionsChangeTheirValuesAtOnceWithWrapAndAskForASave()
        {
            // The settings live on the shared game and are put back in the finally block.
            int iDifficulty = TheGame.iDifficulty, iMusic = Sound.MusicVol;
            bool bRumble = TheGame.bRumble;
            cMenuScreen Options = OpenTitleItem(5);
            Assert.IsType<cOptionsPage>(Options);
            try
            {
                cHSState.GameSaveRequested = false;
                TheGame.iDifficulty = 2;
                // 2 is the top difficulty, so Right wraps it to 0 (Easy) and Left wraps it back.
                Keys(K.Right);
                Assert.Equal(0, TheGame.iDifficulty);
                Assert.Equal("Difficulty       Easy", Options.Items[0].Text);
                Assert.True(cHSState.GameSaveRequested);
                Keys(K.Left);
                Assert.Equal(2, TheGame.iDifficulty);

                Keys(K.Down);
                // The D-pad works on options as well as the arrow keys.
                Pad(0, Buttons.DPadRight);
                Assert.Equal(!bRumble, TheGame.bRumble);

                Keys(K.Down);
                // Volume 100 wraps to 0 on Right.
                Sound.MusicVol = 100;
                Keys(K.Right);
                Assert.Equal(0, Sound.MusicVol);
                Assert.Equal("Music Volume     0", Options.Items[2].Text);

                Keys(K.Escape);
                Assert.Equal(0, TheGame.Menu.iCurrentScreen);
            }
            finally
            {
                TheGame.iDifficulty = iDifficulty;
                TheGame.bRumble = bRumble;
                Sound.MusicVol = iMusic;
                // SetVolumes is called so the restored volume is applied, not only stored.
                Sound.SetVolumes(Sound.SFXVol, Sound.MusicVol);
                cHSState.GameSaveRequested = false;
            }
        }

        [Fact]
        public void RumbleOffBlocksNewVibration()
        {
            // The array is the game's own, so writes to it reach the game.
            float[] fTimers = Field<float[]>(TheGame, "fRumbleTimer");
            try
            {
                fTimers[0] = 0;
                TheGame.bRumble = false;
                // With rumble off the pad 0 timer stays 0. With rumble on the same call sets it to
                // 1.
                TheGame.SetVibration(0, 1, 1, 1);
                Assert.Equal(0, fTimers[0]);
                TheGame.bRumble = true;
                TheGame.SetVibration(0, 1, 1, 1);
                Assert.Equal(1, fTimers[0]);
            }
            finally
            {
                fTimers[0] = 0;
            }
        }

        [Fact]
        public void InstructionsReturnToTheTitlePageOnAOrB()
        {
            cMenuScreen Ins = OpenTitleItem(6);
            Assert.IsType<cInsPage>(Ins);
            Pad(0, Buttons.A);
            Assert.Equal(0, TheGame.Menu.iCurrentScreen);
            Assert.IsType<cInsPage>(OpenTitleItem(6));
            Keys(K.Escape);
            Assert.Equal(0, TheGame.Menu.iCurrentScreen);
        }

        [Fact]
        public void TheMultiplayerPagesJoinChangeTeamSetOptionsAndStartAGame()
        {
            cMenu Menu = MainMenu();
            // Enter on screen 2 opens the join-multiplayer page.
            Menu.SwitchScreen(2);
            Keys(K.Enter);
            Assert.IsType<cJoinMultiplayerPage>(Menu.Screens[Menu.iCurrentScreen]);

            // Enter joins controller 0 and E joins controller 1.
            Keys(K.Enter);
            Keys(K.E);
            Assert.Equal(new[] { 0, 1, -1, -1 }, cPlayer.iControllerIndex);
            Assert.Equal(0, cPlayer.iMultiPlayerTeam[0]);
            // Right moves player 0 to team 1, and A does the same for player 1.
            Keys(K.Right);
            Assert.Equal(1, cPlayer.iMultiPlayerTeam[0]);
            Keys(K.A);
            Assert.Equal(1, cPlayer.iMultiPlayerTeam[1]);

            Keys(K.Enter);
            cMultiplayerOptionsPage Options = Assert.IsType<cMultiplayerOptionsPage>(Menu.Screens[Menu.iCurrentScreen]);
            Keys(K.Right);
            Assert.Equal(cMultiplayerOptionsPage.AI_DIFFICULTY.AD_MEDIUM, Options.eAIDifficulty);
            Keys(K.Escape);
            Assert.IsType<cJoinMultiplayerPage>(Menu.Screens[Menu.iCurrentScreen]);

            // Three Enters from the join page reach the start comic.
            Keys(K.Enter);
            Keys(K.Enter);
            Keys(K.Enter);
            Assert.Equal(AS.AS_COMIC, App.eCurrentState);
            Assert.Equal(CE.CS_STARTGAME_MULTI, cComicState.iEvent);
            Assert.False(cLevel.bSinglePlayerGame);
            cLevel.bSinglePlayerGame = true;

            // Back with a controller that has not joined returns to the multiplayer page.
            Menu = MainMenu();
            Menu.SwitchScreen(4);
            // Q from a controller that has not joined goes back to screen 2, and Escape from there
            // goes to the title.
            Keys(K.Q);
            Assert.Equal(2, Menu.iCurrentScreen);
            Keys(K.Escape);
            Assert.Equal(0, Menu.iCurrentScreen);
        }
    }
}
