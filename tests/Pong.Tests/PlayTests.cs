/*
 * Plays the game itself through the shared Game1. The helpers open the start comic from the title
 * page, start a level, and press or idle frame by frame until a target app state is reached, with
 * caps of 400 and 600 frames so that a hang becomes an assertion failure. The tests cover level
 * choice, fade-up and player moves, end-of-level and game-over routing through comics, the tally,
 * the trial upsell, pausing, aliens and pickups, and rebuilding objects after an unload. Static
 * state such as the trial simulation, the single-player flag, the high-score table and the save
 * request is reset by the tests that change it, since later tests reuse the same game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Pong;
using Xunit;
using static Pong.Tests.Drive;
using AS = Pong.cAppState.APP_STATES;
using CE = Pong.cComicState.COMIC_EVENTS;
using GS = Pong.cGameMenu.GAMESTATE;
using K = Microsoft.Xna.Framework.Input.Keys;
using LF = Pong.cLevel.LEVELFINISHED;

namespace Pong.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        /// <summary>
        /// The state is fetched from the app each time it is used.
        /// </summary>
        private static cInGameState InGame { get { return (cInGameState)App.GetState(AS.AS_INGAME); } }

        /// <summary>"Arcade Mode" (or "Trial Mode") from the title page, on to its start comic.</summary>
        private static void OpenStartComic(int _iStartLevel)
        {
            MainMenu();
            // Setting iStartLevel before Enter preselects the level the comic opens on. The 31
            // idle frames are waited before any press is sent to the comic.
            cComicState.iStartLevel = _iStartLevel;
            Keys(K.Enter);
            Assert.Equal(AS.AS_COMIC, App.eCurrentState);
            Idle(31);
        }

        private static void StartGame(int _iStartLevel)
        {
            OpenStartComic(_iStartLevel);
            // Space on the comic starts the chosen level.
            Keys(K.Space);
            Assert.Equal(AS.AS_INGAME, App.eCurrentState);
        }

        /// <summary>Presses a key on fresh frames until the game reaches a state.</summary>
        private static void PressUntil(K _Key, AS _eState)
        {
            // Keys always leaves the previous frame empty, so each loop step is a fresh press.
            // After at most 400 presses the assertion reports the state the game stopped in.
            for (int i = 0; i < 400 && App.eCurrentState != _eState; i++)
                Keys(_Key);
            Assert.Equal(_eState, App.eCurrentState);
        }

        private static void IdleUntil(AS _eState)
        {
            // The cap is 600 idle frames, ten seconds of game time.
            for (int i = 0; i < 600 && App.eCurrentState != _eState; i++)
                Idle(1);
            Assert.Equal(_eState, App.eCurrentState);
        }

        [Fact]
        public void StartComicShowsTheLevelsAndKeepsTheChoiceInRange()
        {
            OpenStartComic(0);
            cComicState Comic = (cComicState)App.GetState(AS.AS_COMIC);
            Assert.Equal(3, cLevel.iMaxStartLevel);
            // With a maximum start level of 3, the message shows that number as it is.
            Assert.Equal("Maximum Start Level available = 3", Field<string>(Comic, "sMsg2"));

            // Left at choice 0 stays at 0, so the choice does not wrap below zero.
            Keys(K.Left);
            Assert.Equal(0, cComicState.iStartLevel);
            Keys(K.Right);
            Assert.Equal(1, cComicState.iStartLevel);
            Idle(1);
            // The choice is zero-based. Choice 1 is shown one frame later as level 2.
            Assert.Equal("Chosen Starting Level = 2", Field<string>(Comic, "sMsg1"));
            // Down also raises the choice, from 1 to 2.
            Keys(K.Down);
            Assert.Equal(2, cComicState.iStartLevel);
            // Right at 2 stays at 2, the top index when the maximum is 3.
            Keys(K.Right);
            Assert.Equal(2, cComicState.iStartLevel);
            // Up is expected to take the choice from 2 straight to 0, not one step down.
            Keys(K.Up);
            Assert.Equal(0, cComicState.iStartLevel);

            // A held arrow is not a new press.
            Keys(K.Right);
            // Right moves 0 to 1. Held repeats Right as the previous frame too, so the choice
            // stays at 1.
            Held(K.Right);
            Assert.Equal(1, cComicState.iStartLevel);
        }

        [Fact]
        public void EveryOfferedTrialLevelStartsWithItsCaption()
        {
            // Only indices below iMaxStartLevel are started, that is 0, 1 and 2 for a maximum of
            // 3.
            for (int iLevel = 0; iLevel < cLevel.iMaxStartLevel; iLevel++)
            {
                StartGame(iLevel);
                Assert.Equal(iLevel, cLevel.iLevel);
                // The product iLevel * iDifficulty * 2 is an integer before the float division.
                // For example, level 2 with a difficulty of 60 gives 1 + 240 / 240f = 2.
                Assert.Equal(1 + iLevel * TheGame.iDifficulty * 2 / 240f, cLevel.fDifficultyVal);
                // The stage number shown is one-based. The caption is taken from the trial
                // start-text table at the same index.
                Assert.Equal("Stage " + (iLevel + 1), Field<string>(InGame.GameMenu, "sStageText"));
                Assert.Equal(cLevel.sTrialLevelStartText[iLevel], Field<string>(InGame.GameMenu, "sCaptionText"));
            }
        }

        [Fact]
        public void ALevelFadesUpAndThePlayerRunsInMovesJumpsAndFires()
        {
            StartGame(0);
            cPlayer Player = InGame.Player[0];
            // A level opens in fade-up, which IsPlaying already counts as playing.
            Assert.Equal(GS.GS_FADEUP, InGame.GameMenu.eState);
            Assert.True(InGame.GameMenu.IsPlaying());
            Idle(30);
            // After 30 frames the alpha is about halfway, and the player has already moved right
            // of x 0.
            Assert.InRange(TheGame.fAlpha[0], 0.4f, 0.6f);
            Assert.True(Player.vPosition.X > 0);
            Idle(40);
            // By 70 frames the fade has ended: the state is playing and all three alpha entries
            // are full.
            Assert.Equal(GS.GS_PLAYING, InGame.GameMenu.eState);
            Assert.Equal(new[] { 1f, 1f, 1f }, TheGame.fAlpha);

            float fX = Player.vPosition.X;
            // Each of the 120 frames is a new Right press. Together they move the player, scroll
            // the level and add score.
            for (int i = 0; i < 120; i++)
                Keys(K.Right);
            Assert.True(Player.vPosition.X > fX);
            Assert.True(InGame.fScrollPos > 0);
            Assert.True(Player.iScore > 0);

            // Ammo is added first so a shot is possible. Enter then uses one round and activates a
            // bullet.
            Player.AddAmmo(10);
            int iAmmo = Player.iAmmoCount;
            Keys(K.Enter);
            Assert.Equal(iAmmo - 1, Player.iAmmoCount);
            Assert.Contains(InGame.BulletManager.Bullet, b => b.bActive);

            Keys(K.RightShift);
            // Right Shift starts a jump.
            Assert.True(Player.iJumping > 0);
        }

        [Fact]
        public void TheLevelsKeyLeadsThroughTheEndComicAndTallyToTheNextLevel()
        {
            StartGame(0);
            Idle(70);
            // Finishing the level turns IsPlaying false at once.
            cLevel.SetFinishedTheLevel();
            Assert.False(InGame.GameMenu.IsPlaying());
            IdleUntil(AS.AS_COMIC);
            Assert.Equal(CE.CS_ENDOFLEVEL, cComicState.iEvent);
            // The end-of-level comic numbers the stage from one.
            Assert.Equal("completing stage 1", Field<string>(App.GetState(AS.AS_COMIC), "sMsg2"));

            PressUntil(K.Space, AS.AS_EOL);
            Idle(20);
            // The tally's iStage is still 0 after 20 frames and is 1 after 31 frames, so its first
            // step advances between those two points.
            Assert.Equal(0, Field<int>(App.GetState(AS.AS_EOL), "iStage"));
            Idle(11);
            Assert.Equal(1, Field<int>(App.GetState(AS.AS_EOL), "iStage"));
            int iScore = InGame.Player[0].iScore;
            // Pressing Space through the tally adds to the score and starts level 1 with its
            // fade-up and trial caption.
            PressUntil(K.Space, AS.AS_INGAME);
            Assert.Equal(1, cLevel.iLevel);
            Assert.True(InGame.Player[0].iScore > iScore);
            Assert.Equal(GS.GS_FADEUP, InGame.GameMenu.eState);
            Assert.Equal(cLevel.sTrialLevelStartText[1], Field<string>(InGame.GameMenu, "sCaptionText"));
        }

        [Fact]
        public void WhenEveryPlayerIsDeadTheGameOverComicRecordsTheScores()
        {
            cHSState HS = (cHSState)App.GetState(AS.AS_HS);
            StartGame(0);
            Idle(70);
            // The score is set just before 1000 damage, which is expected to end the single-player
            // game.
            InGame.Player[0].iScore = 150000;
            InGame.Player[0].TakeDamage(Vector2.Zero, 1000);
            IdleUntil(AS.AS_COMIC);

            Assert.Equal(CE.CS_GAMEOVER, cComicState.iEvent);
            Assert.Equal(150000, HS.HighScoreTable[0].iScore);
            // The score is expected at the top of the table under the gamertag "Player #0", and a
            // save is expected to be requested.
            Assert.Equal("Player #0", HS.HighScoreTable[0].sGamertag);
            Assert.True(cHSState.GameSaveRequested);
            PressUntil(K.Space, AS.AS_MAINMENU);

            // The table and the save request are reset so this result does not reach later tests.
            HS.CleanSetupOfHSTable();
            cHSState.GameSaveRequested = false;
        }

        [Fact]
        public void EscapeInPlayPausesAndResumeContinuesWhereItWas()
        {
            StartGame(0);
            Idle(70);
            Keys(K.Escape);
            Assert.Equal(AS.AS_PAUSED, App.eCurrentState);
            // Escape during play pauses with popup 0.
            Assert.Equal(0, Field<int>(App.GetState(AS.AS_PAUSED), "iPopUp"));

            float fScroll = InGame.fScrollPos;
            int iScore = InGame.Player[0].iScore;
            // The scroll and score are taken at pause time, and 30 paused frames must change
            // neither. Enter then resumes into the playing state.
            Idle(30);
            Keys(K.Enter);
            Assert.Equal(AS.AS_INGAME, App.eCurrentState);
            Assert.Equal(GS.GS_PLAYING, InGame.GameMenu.eState);
            Assert.Equal(fScroll, InGame.fScrollPos);
            Assert.Equal(iScore, InGame.Player[0].iScore);

            Pad(0, Buttons.Start);
            Assert.Equal(AS.AS_PAUSED, App.eCurrentState);
            Keys(K.Down);
            // Start on pad 0 also pauses. The popup's second entry leads to the main menu.
            Keys(K.Enter);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
        }

        [Fact]
        public void FinishingTheLastTrialLevelLeadsToTheUpsellAndOnToTheMenu()
        {
            cHSState HS = (cHSState)App.GetState(AS.AS_HS);
            StartGame(2);
            cLevel.SetFinishedTheLevel();
            IdleUntil(AS.AS_COMIC);
            PressUntil(K.Space, AS.AS_EOL);
            PressUntil(K.Space, AS.AS_INGAME);
            // Finishing level 2 leads through the comic and the tally to index 3, beyond the three
            // offered start levels, with its own trial caption.
            Assert.Equal(3, cLevel.iLevel);
            Assert.Equal("Trial level - Frantic", Field<string>(InGame.GameMenu, "sCaptionText"));

            cLevel.SetFinishedTheLevel();
            // Finishing level 3 in trial ends at the upsell state instead of a comic.
            IdleUntil(AS.AS_UPSELL);
            Idle(21);
            Pad(1, Buttons.Y);
            // After the 21-frame wait, Y on pad 1 starts the 180-frame error overlay. The timer is
            // cleared so the overlay stays out of later tests.
            Assert.Equal(180, Field<int>(TheGame, "iErrorTimer"));
            SetField(TheGame, "iErrorTimer", 0);

            // This score is recorded when Space leaves the upsell, so the top table entry holds
            // 200000 once the promotional state is reached.
            InGame.Player[0].iScore = 200000;
            Keys(K.Space);
            Assert.Equal(AS.AS_XMARK, App.eCurrentState);
            Assert.Equal(200000, HS.HighScoreTable[0].iScore);
            Idle(21);
            Keys(K.Space);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            HS.CleanSetupOfHSTable();
        }

        [Fact]
        public void ASpikerSteersTowardThePlayerAfterTheLevelHasScrolled()
        {
            StartGame(0);
            Idle(70);
            // The player's level position is 5000 + 600 = 5600, to the right of the spiker at
            // 5200. Steering toward the player therefore means a positive x velocity after one
            // update.
            InGame.fScrollPos = 5000;
            InGame.Player[0].vPosition = new Vector2(600, 300);
            // Array.Find takes the first inactive alien slot, and the slot is deactivated at the
            // end to give it back.
            cAlien Spiker = System.Array.Find(InGame.AlienManager.Alien, a => !a.bActive);
            Spiker.Init(new Vector2(5200, 300), (int)cAlien.ALIEN_TYPE.AT_SPIKER, 4);
            Spiker.Update();
            Assert.True(Field<Vector2>(Spiker, "vVelocity").X > 0);
            Spiker.bActive = false;
        }

        [Fact]
        public void APickupPlacedWhileTheEffectPoolWasFullIsCollected()
        {
            StartGame(0);
            Idle(70);
            cPlayer Player = InGame.Player[0];
            // Every effect is marked active so the effect pool is full when the pickup is
            // initialised. StopAllEffects then empties the pool again before the collision.
            foreach (cEffect e in InGame.EffectManager.Effect)
                e.bActive = true;
            cAlien Pickup = System.Array.Find(InGame.AlienManager.Alien, a => !a.bActive);
            Pickup.Init(Vector2.Zero, 7, 0);
            InGame.EffectManager.StopAllEffects();
            // The scroll position is added to the player's position. This centres the pickup 40
            // pixels right of and below the player in level coordinates.
            Pickup.vPosition = Player.vPosition + new Vector2(InGame.fScrollPos + 40 - Pickup.iWidth / 2, 40 - Pickup.iHeight / 2);
            int iScore = Player.iScore;

            Pickup.CollideWithPlayer(0);
            // The collision removes the pickup and adds 100 points.
            Assert.False(Pickup.bActive);
            Assert.Equal(iScore + 100, Player.iScore);
        }

        [Fact]
        public void PlayersAndManagersBuiltAgainAfterAnUnloadHaveLiveTextures()
        {
            // After Unload, players and managers built again must still get undisposed textures.
            // The check covers the static effect and alien tables, the bullet manager and player
            // 0's first model.
            InGame.Unload();
            for (int i = 0; i < 4; i++)
                InGame.Player[i] = new cPlayer();
            InGame.EffectManager = new cEffectManager();
            InGame.AlienManager = new cAlienManager();
            InGame.BulletManager = new cBulletManager();
            Assert.False(cEffectManager.Effects[0].pTexture.IsDisposed);
            Assert.False(cAlienManager.Aliens[7].pTexture.IsDisposed);
            Assert.False(InGame.BulletManager.pTexture.IsDisposed);
            Assert.False(Field<Microsoft.Xna.Framework.Graphics.Texture2D[]>(InGame.Player[0], "Models")[0].IsDisposed);
        }

        /// <summary>
        /// Among these rows, the upsell is reached only when level 3 ends with trial on. Failing at
        /// level 3 still gives game over, and with trial off the end of level 3 gives the
        /// multiplayer end-of-level comic.
        /// </summary>
        [Theory]
        [InlineData(LF.LF_FAILED, true, true, 0, AS.AS_COMIC, CE.CS_GAMEOVER)]
        [InlineData(LF.LF_FAILED, false, true, 0, AS.AS_COMIC, CE.CS_GAMEOVER_MULTI)]
        [InlineData(LF.LF_FAILED, true, true, 3, AS.AS_COMIC, CE.CS_GAMEOVER)]
        [InlineData(LF.LF_ENDLEVEL, true, true, 0, AS.AS_COMIC, CE.CS_ENDOFLEVEL)]
        [InlineData(LF.LF_ENDSUPER, false, true, 2, AS.AS_COMIC, CE.CS_ENDOFLEVEL_MULTI)]
        [InlineData(LF.LF_ENDLEVEL, true, true, 3, AS.AS_UPSELL, CE.CS_STARTGAME_SINGLE)]
        [InlineData(LF.LF_ENDLEVEL, false, false, 3, AS.AS_COMIC, CE.CS_ENDOFLEVEL_MULTI)]
        public void TheFadeDownRoutesByFinishTypePlayersAndTrial(LF _eFinish, bool _bSingle, bool _bTrial, int _iLevel, AS _eState, CE _eEvent)
        {
            cHSState HS = (cHSState)App.GetState(AS.AS_HS);
            App.SwitchState(AS.AS_INGAME);
            // 61 idle frames pass in play before the fade-down is forced.
            Idle(61);
            // The event starts as the single-player start, so the upsell row, which leaves the
            // event as it was, expects CS_STARTGAME_SINGLE.
            cComicState.SetEvent(CE.CS_STARTGAME_SINGLE);
            try
            {
                Guide.SimulateTrialMode = _bTrial;
                cLevel.bSinglePlayerGame = _bSingle;
                cLevel.iLevel = _iLevel;
                cLevel.LevelFinishType = _eFinish;
                InGame.GameMenu.SwitchState(GS.GS_FADEDOWN);
                Idle(30);
                // The game is still in play after 30 frames of fade-down. The loop then allows up
                // to 40 more frames for the switch.
                Assert.Equal(AS.AS_INGAME, App.eCurrentState);
                for (int i = 0; i < 40 && App.eCurrentState == AS.AS_INGAME; i++)
                    Idle(1);
                Assert.Equal(_eState, App.eCurrentState);
                Assert.Equal(_eEvent, cComicState.iEvent);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                cLevel.bSinglePlayerGame = true;
                // Game-over rows record scores and request saves, so both are reset here along
                // with the flags.
                HS.CleanSetupOfHSTable();
                cHSState.GameSaveRequested = false;
            }
        }
    }
}
