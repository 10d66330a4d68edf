/*
 * Tests for how the game saves and loads its high-score table, awards and settings to a storage
 * device, how it handles a lost device, how trial mode turns saving off, and how it plays sound
 * cues. The constructor turns the trial off, clears the request flags and the device, and deletes
 * any save file. Dispose restores trial mode and the default settings, because the "Game"
 * collection runs these tests against one shared game. Tests drive the game either a whole frame
 * at a time or by calling HS.SaveUpdateLoop directly, and they read and write the game's fields by
 * name through Field and SetField.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Pong;
using Xunit;
using static Pong.Tests.Drive;
using AS = Pong.cAppState.APP_STATES;
using CE = Pong.cComicState.COMIC_EVENTS;

namespace Pong.Tests
{
    /// <summary>
    /// Saving and loading run only outside trial mode, so these tests switch the trial off by their
    /// own call and back on when done; the game itself never does.
    /// </summary>
    [Collection("Game")]
    public class SaveTests : IDisposable
    {
        private readonly GameFixture Fixture;
        /// <summary>
        /// State objects taken from App's state lookup, so the tests read and change the values
        /// those states hold.
        /// </summary>
        private readonly cHSState HS = (cHSState)App.GetState(AS.AS_HS);
        private readonly cAwardsState Awards = (cAwardsState)App.GetState(AS.AS_AWARDS);
        private readonly string SaveFile;

        public SaveTests(GameFixture _Fixture)
        {
            Fixture = _Fixture;
            // Test 1 treats "Almeren" as the container folder and stuff4.sav as the file inside
            // it.
            SaveFile = Path.Combine(Fixture.SaveRoot, "Almeren", "stuff4.sav");
            Guide.SimulateTrialMode = false;
            // With bBoughtYet left false, the first frame out of trial mode would count as a
            // purchase and wipe the awards and the table, as the trial-ending test shows.
            TheGame.bBoughtYet = true;
            cHSState.GameLoadRequested = false;
            cHSState.GameSaveRequested = false;
            cHSState.TitleDevice = null;
            // Each test starts with no save file, so its File.Exists checks only see what that
            // test wrote.
            if (File.Exists(SaveFile))
                File.Delete(SaveFile);
        }

        public void Dispose()
        {
            Guide.SimulateTrialMode = true;
            TheGame.bBoughtYet = false;
            cHSState.GameLoadRequested = false;
            cHSState.GameSaveRequested = false;
            // bNoSaveFlag is what the answer "No" leaves set, so clearing it lets later tests save
            // again; clearing result drops any pending message box.
            SetField(HS, "bNoSaveFlag", false);
            SetField(HS, "result", null);
            HS.CleanSetupOfHSTable();
            Awards.iAwardFlags = 0;
            cLevel.iMaxStartLevel = 3;
            TheGame.iDifficulty = 1;
            TheGame.bRumble = true;
            Sound.MusicVol = Sound.SFXVol = 50;
            // Setting MusicVol and SFXVol alone does not change the category volumes, so
            // SetVolumes is called as well.
            Sound.SetVolumes(50, 50);
        }

        /// <summary>
        /// Finds the named AudioCategory field on Sound and returns the first entry of its
        /// "_volume" array, where 50 reads as 1.0.
        /// </summary>
        private static float CategoryVolume(string _sField)
        {
            AudioCategory Category = Field<AudioCategory>(typeof(Sound), _sField);
            return Field<float[]>(Category, "_volume")[0];
        }

        /// <summary>A game over with this score, through the game's own comic.</summary>
        private static void GameOverWith(int _iScore)
        {
            cInGameState InGame = (cInGameState)App.GetState(AS.AS_INGAME);
            InGame.Player[0].iScore = _iScore;
            cComicState.SetEvent(CE.CS_GAMEOVER);
            // The switch to the comic is the step that raises GameSaveRequested, which SaveAGame
            // asserts right after.
            App.SwitchState(AS.AS_COMIC);
        }

        /// <summary>A game over with these settings, and the updates that follow it.</summary>
        private void SaveAGame()
        {
            // 0x11 is 17, the value test 1 expects in iAwards.
            Awards.iAwardFlags = 0x11;
            cLevel.iMaxStartLevel = 9;
            TheGame.iDifficulty = 2;
            TheGame.bRumble = false;
            Sound.MusicVol = 30;
            Sound.SFXVol = 70;
            GameOverWith(250000);
            Assert.True(cHSState.GameSaveRequested);
            // Runs at most three frames and stops once the request clears, so a save that never
            // finishes cannot hang the test.
            for (int i = 0; i < 3 && cHSState.GameSaveRequested; i++)
                TheGame.RunOneFrame();
        }

        /// <summary>Saves once, then loses the device with a save pending: the question is asked.</summary>
        private void LoseTheDeviceWithASavePending()
        {
            cHSState.GameSaveRequested = true;
            // The first save picks a device and writes the file; deleting the file afterwards
            // means any later file must come from a new save.
            HS.SaveUpdateLoop();
            File.Delete(SaveFile);

            cHSState.TitleDevice.IsConnected = false;
            cHSState.GameSaveRequested = true;
            // A save with the device disconnected opens a message box, and its pending result is
            // stored in "result".
            HS.SaveUpdateLoop();
            Assert.NotNull(Field<IAsyncResult>(HS, "result"));
        }

        [Fact]
        public void AGameOverSavesTheTableAwardsAndSettingsToTheContainerFolder()
        {
            SaveAGame();
            Assert.False(cHSState.GameSaveRequested);
            Assert.NotNull(cHSState.TitleDevice);
            string sSaved = File.ReadAllText(SaveFile);
            // The score comes from GameOverWith, and the awards and best level come from the
            // values set in SaveAGame.
            Assert.Contains("<iScore>250000</iScore>", sSaved);
            Assert.Contains("<iAwards>17</iAwards>", sSaved);
            Assert.Contains("<iBestLevel>9</iBestLevel>", sSaved);
        }

        [Fact]
        public void ANewStartLoadsTheSaveAndAppliesItsSettings()
        {
            SaveAGame();

            // What a new start has before it loads.
            HS.CleanSetupOfHSTable();
            Awards.iAwardFlags = 0;
            cLevel.iMaxStartLevel = 3;
            TheGame.iDifficulty = 1;
            TheGame.bRumble = true;
            Sound.MusicVol = Sound.SFXVol = 50;
            Sound.SetVolumes(50, 50);
            cHSState.TitleDevice = null;
            cHSState.GameLoadRequested = true;
            TheGame.RunOneFrame();

            Assert.False(cHSState.GameLoadRequested);
            Assert.Equal(250000, HS.HighScoreTable[0].iScore);
            Assert.Equal(0x11, Awards.iAwardFlags);
            Assert.Equal(9, cLevel.iMaxStartLevel);
            Assert.Equal(2, TheGame.iDifficulty);
            Assert.False(TheGame.bRumble);
            Assert.Equal(new[] { 30, 70 }, new[] { Sound.MusicVol, Sound.SFXVol });
            // 30 / 50 is 0.6 for music and 70 / 50 is 1.4 for effects, checked to three decimal
            // places.
            Assert.Equal(30 / 50f, CategoryVolume("musicCategory"), 3);
            Assert.Equal(70 / 50f, CategoryVolume("sfxCategory"), 3);
        }

        /// <summary>
        /// The cases are no file, a table with another iSaveID, text that is not XML, and a table
        /// with too few entries.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("<?xml version=\"1.0\"?><ArrayOfSHSTABLE><sHSTABLE><iScore>999999</iScore><iSaveID>3</iSaveID></sHSTABLE></ArrayOfSHSTABLE>")]
        [InlineData("not a save")]
        [InlineData("<?xml version=\"1.0\"?><ArrayOfSHSTABLE><sHSTABLE><iScore>999999</iScore><iSaveID>4</iSaveID></sHSTABLE><sHSTABLE /><sHSTABLE><iSaveID>2</iSaveID></sHSTABLE></ArrayOfSHSTABLE>")]
        public void AMissingOtherVersionUnreadableOrShortFileLeavesTheTable(string _sFile)
        {
            HS.CleanSetupOfHSTable();
            if (_sFile != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
                File.WriteAllText(SaveFile, _sFile);
            }
            cHSState.GameLoadRequested = true;
            HS.SaveUpdateLoop();

            Assert.False(cHSState.GameLoadRequested);
            // The default table, with 100000 by "Rook Runner" on top, stays in place in every
            // case.
            Assert.Equal(100000, HS.HighScoreTable[0].iScore);
            Assert.Equal("Rook Runner", HS.HighScoreTable[0].sGamertag);
            Assert.Equal(1, TheGame.iDifficulty);
        }

        [Fact]
        public void ALostDeviceAsksWhetherToChooseAnotherAndSavesToIt()
        {
            LoseTheDeviceWithASavePending();
            // The default answer "Yes" drops the lost device, and no file is written in this step.
            HS.SaveUpdateLoop();
            Assert.Null(cHSState.TitleDevice);
            Assert.False(File.Exists(SaveFile));

            // The next step chooses a connected device and completes the pending save to it.
            HS.SaveUpdateLoop();
            Assert.True(cHSState.TitleDevice.IsConnected);
            Assert.True(File.Exists(SaveFile));
        }

        [Fact]
        public void ALostDeviceAnsweredNoStopsSavingForTheSession()
        {
            LoseTheDeviceWithASavePending();
            // The player picks "No. Continue without device." instead of the focused "Yes".
            SetField(HS, "result", Guide.BeginShowMessageBox(PlayerIndex.One, "", "", new[] { "Yes", "No" }, 1, MessageBoxIcon.None, null, null));
            HS.SaveUpdateLoop();
            cHSState.TitleDevice.IsConnected = true;
            // Even with the device reconnected, two more steps write nothing, and the request
            // stays raised.
            HS.SaveUpdateLoop();
            HS.SaveUpdateLoop();

            Assert.True(cHSState.GameSaveRequested);
            Assert.False(File.Exists(SaveFile));
        }

        [Fact]
        public void SavingIsOffInTrialMode()
        {
            Guide.SimulateTrialMode = true;
            cHSState.GameSaveRequested = true;
            HS.SaveUpdateLoop();
            // In trial mode no device is chosen, so no file appears.
            Assert.Null(cHSState.TitleDevice);
            Assert.False(File.Exists(SaveFile));
        }

        [Fact]
        public void TheTrialEndingIsSeenOnceAndResetsAwardsTableAndLabels()
        {
            Guide.SimulateTrialMode = true;
            TheGame.bBoughtYet = false;
            MainMenu();
            // While the trial is on and the game is not bought, the first menu item reads "Trial
            // Mode".
            Assert.Equal("Trial Mode", TheGame.Menu.Screens[0].Items[0].Text);
            Awards.iAwardFlags = 0x7;
            HS.PutMeInHighScoreTable(500000, 3, "Tester");
            App.SwitchState(AS.AS_HS);

            Guide.SimulateTrialMode = false;
            // A single frame with the trial off marks the game bought, returns to the main menu
            // and clears the awards and the table.
            TheGame.RunOneFrame();
            Assert.True(TheGame.bBoughtYet);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            Assert.Equal(0, Awards.iAwardFlags);
            Assert.Equal(100000, HS.HighScoreTable[0].iScore);
            // The menu label changes only after a frame of idling.
            Idle(1);
            Assert.Equal("Arcade Mode", TheGame.Menu.Screens[0].Items[0].Text);
            // The purchase is reported only once, so later checks return false.
            Assert.False(TheGame.CheckBoughtStatus());
        }

        [Fact]
        public void SoundsPlayKeepOneMusicCueAndSetTheCategoryVolumes()
        {
            foreach (Sounds s in Enum.GetValues(typeof(Sounds)))
                Assert.Null(Record.Exception(() => Sound.PlayCue(s)));
            Cue Pop = Sound.Play(Sounds.MENU_POP);
            Assert.Equal("menu_inputclick", Pop.Name);
            Assert.True(Pop.IsPlaying);

            Sound.PlayMusic(Sounds.MUSIC_EOL);
            Cue Music = Sound.MusicCue;
            Assert.Equal("music_eol", Music.Name);
            Sound.PlayMusic(Sounds.MUSIC_EOL);
            // Asking again for the track that is already playing keeps the same cue instead of
            // starting a new one.
            Assert.Same(Music, Sound.MusicCue);
            Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
            // Switching to another track stops the previous cue.
            Assert.True(Music.IsStopped);
            Music = Sound.MusicCue;
            Sound.StopMusic();
            Assert.Null(Sound.MusicCue);
            Assert.True(Music.IsStopped);
            // The stopped track starts again, and so does the track of a bank built anew.
            Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
            Assert.True(Sound.MusicCue.IsPlaying);
            Sound.ResetSoundBank();
            Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
            Assert.True(Sound.MusicCue.IsPlaying);

            Sound.SetVolumes(100, 0);
            Assert.Equal(0f, CategoryVolume("musicCategory"));
            // With SetVolumes(100, 0), the test expects the music category at 0 and the effects
            // category at 100 / 50 = 2.
            Assert.Equal(2f, CategoryVolume("sfxCategory"));
        }
    }
}
