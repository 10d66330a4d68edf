/*
 * Runs the high-score screen and keeps the game's persistent data: a ten-entry score table whose
 * first five entries also carry awards, best level, rumble, difficulty and both volumes. The
 * screen lists the table and returns to the main menu on a fresh Space or B press once a short
 * delay has passed. Saving and loading are requested through static flags and carried out by
 * SaveUpdateLoop, which must be called repeatedly as it steps through the Guide's asynchronous
 * device and message-box dialogs. Once a connected device is available it calls DoSaveGame or
 * DoLoadGame, which write or read the whole table as one XML file.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Diagnostics;

namespace Pong
{
    public class cHSState : cState
    {
        /// <summary>
        /// Number of Update calls that must pass after Initalize before a press is accepted.
        /// </summary>
        private const int TIMER_INITIAL = 30;
        private String sTitle;
        private String sMsg1;
        const int NUM_HIGHSCORE_ENTRIES = 10;
        /// <summary>
        /// Part of the save file name and checked in entry 0 on load; a file written under another
        /// value has a different name and is never read.
        /// </summary>
        const int SAVE_VERSION_ID = 4;


        public cHSState.sHSTABLE[] HighScoreTable;
        /// <summary>
        /// Receives the deserialized table so it can be checked before it replaces HighScoreTable;
        /// it starts out as an all-zero table.
        /// </summary>
        public cHSState.sHSTABLE[] Test_HighScoreTable;
        private cInGameState InGameState;
        public Texture2D Background;
        private int iTimer;
        private cMenuScreen ButtonHelp;

        //Storage
        public static bool GameSaveRequested = false;
        /// <summary>
        /// Request flags polled by SaveUpdateLoop; each is cleared just before its save or load
        /// runs, and a failed save sets GameSaveRequested again.
        /// </summary>
        public static bool GameLoadRequested = false;
        public static StorageDevice TitleDevice = null;
        public static StorageDevice[] PlayerDevice = new StorageDevice[Game1.MAX_GAMERS];
        public static int CurPlayerDeviceRequest = -1;
        /// <summary>
        /// Set when the user declines to pick a new device or cancels the selector; from then on
        /// SaveUpdateLoop does nothing, and nothing in this class clears it.
        /// </summary>
        private bool bNoSaveFlag;
        /// <summary>
        /// Pending Guide operation, used both for the storage-device selector and for the
        /// disconnected-device message box.
        /// </summary>
        private IAsyncResult result;
        /// <summary>
        /// Set when the device selector is opened and cleared once the device has been used or the
        /// user asks to choose again, so each request opens the selector only once.
        /// </summary>
        private bool bGSRFlag;

        private String[] sHighScoreResetNames = { "Rook Runner", 
                                            "Pixel Drift", 
                                            "Arcade Kid", 
                                            "Marlo", 
                                            "Tobin",
                                            "Wren",
                                            "Jory",
                                            "Nell",
                                            "Abe",
                                            "Kip" };

        public enum HSMODE
        {
            SINGLEPLAYER,
            MULTIPLAYER,
        }

        /// <summary>
        /// XmlSerializer writes these public fields. Entry 0 holds the save version in iSaveID
        /// along with iAwards and iBestLevel; entries 1 to 4 hold rumble, difficulty, music volume
        /// and effects volume in iSaveID.
        /// </summary>
        [Serializable]
        public struct sHSTABLE
        {
            public int iScore;
            public int iStage;
            public String sGamertag;
            public int iSaveID;
            public int iAwards;
            public int iBestLevel;
        }
                                            
        //Here's our constructor:
        public cHSState()
        {
            Background = Program.game.Content.Load<Texture2D>("backgrounds/bg3");
            CleanSetupOfHSTable();

            ///All about the ButtonHelp
            ButtonHelp = new cButtonHelpPage();
        }

        public void CleanSetupOfHSTable()
        {
            // Both arrays are new, so every settings field in them starts at zero.
            HighScoreTable = new sHSTABLE[NUM_HIGHSCORE_ENTRIES];
            Test_HighScoreTable = new sHSTABLE[NUM_HIGHSCORE_ENTRIES];

            for (int i = 0; i < NUM_HIGHSCORE_ENTRIES; i++)
            {
                // Placeholder entry i gets (10 − i) × 10000 points and stage (10 − i) × 10, so
                // scores run from 100000 down to 10000 and stages from 100 down to 10.
                HighScoreTable[i].iScore = (NUM_HIGHSCORE_ENTRIES - i) * 10000;
                HighScoreTable[i].iStage = (NUM_HIGHSCORE_ENTRIES - i) * 10;
                HighScoreTable[i].sGamertag = sHighScoreResetNames[i];
            }
        }

        public override void Initalize()
        {
            base.Initalize();
            sTitle = "High Score Screen";
            sMsg1 = "Position     Score    Stage      Gamertag";
            InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            iTimer = TIMER_INITIAL;
            ///Initalizing bottom left of Text Box for ButtonHelp
            ButtonHelp.Initalize();
            ButtonHelp.sButtonHelp2 = "";
            ButtonHelp.sButtonHelp4 = "";
        }

        public override void Update(float _fTimeDelta)
        {
            bool bButtonPressed = false;

            ButtonHelp.Update(_fTimeDelta);

            base.Update(_fTimeDelta);
            // Pre-decrement means input is first read on the 30th call after Initalize; once the
            // timer reaches zero every later call checks input.
            if (--iTimer <= 0)
            {
                //check for any key
                for (int i = 0; i < Game1.MAX_GAMERS; i++)
                {
                    // The keyboard test does not depend on i, so it is repeated for each gamer;
                    // both this test and the B test fire only on the frame the key or button goes
                    // down.
                    if (Game1.KeyInput.IsKeyDown(Keys.Space) && !Game1.OldKeyInput.IsKeyDown(Keys.Space))
                    {
                        bButtonPressed = true;
                    }
                    GamePadButtons Buttons = Game1.PadInput[i].Buttons;
                    if (Buttons.B == ButtonState.Pressed)
                    {
                        if (Game1.OldPadInput[i].Buttons.B != ButtonState.Pressed)
                        {
                            bButtonPressed = true;
                        }
                    }
                }

                if (bButtonPressed == true)
                {
                    // A qualifying press from any gamer returns to the main menu.
                    Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                }
            }

        }

        public override void Draw(SpriteBatch _Drawer)
        {
            //Base stuff
            base.Draw(_Drawer);

            //Local Stuff
            Vector2 Position = Vector2.Zero;
            String sOutput = " ";
            Vector4 vCol = new Vector4();

            //Draw Background
            Color cCol = new Color();
            Vector2 vZero = new Vector2(0, 0);
            vCol = Game1.ColDefs[0].ToVector4();
            cCol = new Color(vCol);
            _Drawer.Draw(Background, vZero, cCol);


            //Draw Text
            vCol = Game1.ColDefs[2].ToVector4();

            Color cTextCol = new Color();
            cTextCol = new Color(vCol);

            Position.X = 100;
            Position.Y = 60;

            // Centres the title on X 640 by subtracting half its measured width; Y stays at 60.
            Position.X = 640 - Program.game.Menu.Font0.MeasureString(sTitle).X / 2;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, sTitle, Position, cCol,
                            0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            Position.X = 360;
            // The column header sits at Y 164 and each row adds 30 below it, so row 1 is at 194
            // and row 10 at 464.
            Position.Y += 104;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sMsg1, Position, cTextCol,
                            0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            for (int i = 0; i < NUM_HIGHSCORE_ENTRIES; i++)
            {
                Position.Y += 30;
                
                /// Output Position
                Position.X = 400;
                sOutput = (i + 1).ToString() + ".";
                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sOutput, Position, cTextCol,
                                0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);


                /// Output Score
                Position.X = 500;
                sOutput = HighScoreTable[i].iScore.ToString();
                // Scores are right-aligned to X 600, and stages below to X 700, by subtracting the
                // measured text width; gamertags are left-aligned at 800.
                Position.X = 600 - Program.game.Menu.Font1.MeasureString(sOutput).X;

                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sOutput, Position, cTextCol,
                                0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

                /// Output Stage
                Position.X = 700;
                sOutput = HighScoreTable[i].iStage.ToString();
                Position.X = 700 - Program.game.Menu.Font1.MeasureString(sOutput).X;

                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sOutput, Position, cTextCol,
                                0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

                /// Output Gamertag
                Position.X = 800;
                sOutput = HighScoreTable[i].sGamertag;

                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sOutput, Position, cTextCol,
                                0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }

            ///Draw Button Help Text At Bottom Left
            ButtonHelp.Draw(_Drawer);

        }
        /// <summary>
        /// The table is kept in descending order. The new score goes in front of the first entry it
        /// strictly beats, so a tie ranks below the existing entry; the method returns false if it
        /// beats none.
        /// </summary>
        public bool PutMeInHighScoreTable(int _iScore, int _iStage, String _Gamertag)
        {
            for (int i = 0; i < NUM_HIGHSCORE_ENTRIES; i++)
            {
                if (_iScore > HighScoreTable[i].iScore)
                {
                    //worthy!

                    //move down other scores 
                    for (int j = NUM_HIGHSCORE_ENTRIES - 1; j > i; j--)
                    {
                        // Shifting from the bottom up copies each struct one place down and drops
                        // the old last entry; e.g. inserting at 2 moves 8 to 9, 7 to 8, and so on
                        // down to 2 to 3.
                        HighScoreTable[j] = HighScoreTable[j - 1];
                    }

                    //put this into highscore table
                    HighScoreTable[i].iScore = _iScore;
                    HighScoreTable[i].iStage = _iStage;
                    HighScoreTable[i].sGamertag = _Gamertag;

                    return true;
                }
            }
            //else nothing 
            return false;
        }

        public override void CleanUp()
        {
            //Base Stuff
            base.CleanUp();
        }

        public override void Unload()
        {

            ButtonHelp.Unload();
        }


        public void SaveUpdateLoop()
        {
            // If the user is currently using a trial version of the game, don't allow them to save.
            if (Guide.IsTrialMode)
            {
                return;
            }
            if (bNoSaveFlag == true)
            {
                return;
            }
            if (GameSaveRequested || GameLoadRequested)
            {
                // The chosen storage device was disconnected. Ask the user what to do.
                if (TitleDevice != null && !TitleDevice.IsConnected)
                {
                    // The box is opened once; while its answer is pending the branch below reads it.
                    if (Guide.IsVisible == false && result == null)
                    {

                        // Get first avail controller
                        PlayerIndex PromptIndex = PlayerIndex.One;
                        // Prompts the pad that started the game if it is known, otherwise starts
                        // from player one, then scans upward to the first connected pad. Example:
                        // start index 2, with pad 2 unplugged and pad 3 connected, prompts player
                        // three.
                        if (cComicState.iStartPlayerIndex > -1)
                        {
                            PromptIndex = (PlayerIndex)(cComicState.iStartPlayerIndex);
                        }

                        for (; (int)PromptIndex < Game1.MAX_GAMERS; PromptIndex++)
                        {
                            if (Game1.PadInput[(int)PromptIndex].IsConnected == true)
                            {
                                break;
                            }
                        }
                        // No connected pad from the starting index onward, so the prompt goes to
                        // player one.
                        if ((int)PromptIndex > 3)
                        {
                            PromptIndex = PlayerIndex.One;
                        }
                        // The method returns while the box is open; later calls poll result in the
                        // branch below.
                        result = Guide.BeginShowMessageBox(PromptIndex,
                                                                "Storage Device Disconnected",
                                                                "An active storage device has been disconnected. Would you like to select a new storage device?",
                                                                new string[] { "Yes. Select new device.",
                                                                               "No. Continue without device." },
                                                                0,
                                                                MessageBoxIcon.None,
                                                                null,
                                                                null);
                        return;
                    }
                    else if( result != null  )
                    {
                        if (result.IsCompleted == true)
                        {
                            // Answer 0 is the first button, to select a new device: clearing
                            // TitleDevice and bGSRFlag lets the next call reach the
                            // device-selector branch. Any other answer, including null when the
                            // box is cancelled, turns saving off.
                            int? iAnswer = Guide.EndShowMessageBox(result);
                            if (iAnswer == 0)
                            {
                                TitleDevice = null;
                                bGSRFlag = false;
                                result = null; 
                                return;
                            }
                            else
                            {
                                bNoSaveFlag = true;
                            }
                        }
                    }
                    return;
                }
                else if (TitleDevice == null || !TitleDevice.IsConnected)
                {
                    // Start the process of asking for a storage device.
                    if (Guide.IsVisible == false && bGSRFlag == false)
                    {
                        // Keeps the selector from being reopened while its result is still
                        // pending.
                        bGSRFlag = true;
                        result = Guide.BeginShowStorageDeviceSelector(null, null);
                    }
                }
                if (result != null)
                {
                    if (result.IsCompleted == true)
                    {
                        if (TitleDevice == null)
                        {
                            // A null device means the user cancelled the selector, which turns
                            // saving and loading off.
                            TitleDevice = Guide.EndShowStorageDeviceSelector(result);
                            result = null;

                            if (TitleDevice == null)
                            {
                                bNoSaveFlag = true;
                            }
                        }
                    }
                }

                if (TitleDevice != null)
                {
                    if (TitleDevice.IsConnected)
                    {
                        // A pending save runs before a pending load, so when both are requested
                        // the file just written is the one read back.
                        if (GameSaveRequested)
                        {
                            GameSaveRequested = false;
                            DoSaveGame(TitleDevice);
                        }
                        if (GameLoadRequested)
                        {
                            GameLoadRequested = false;
                            DoLoadGame(TitleDevice);
                        }
                        bGSRFlag = false;
                    }
                    else
                    {
                        TitleDevice = null;
                    }
                }
            }
        }


        public void ProfileLoadSaveGetDevice(int _iIndex, bool _bSave)
        {
        }

        //This method is called as part of the Update loop (whenever the GameSaveRequested flag is set
        public void DoSaveGame(StorageDevice device)
        {
            try
            {
                using StorageContainer container = device.OpenContainer("Almeren");
                // The file name embeds the version, giving stuff4.sav for version 4.
                string filename = Path.Combine(container.Path, "stuff" + SAVE_VERSION_ID + ".sav");

                using FileStream fs = File.Open(filename, FileMode.Create);
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(sHSTABLE[]));

                // Entry 0 carries the version tag that DoLoadGame checks, plus the award flags and
                // the best start level.
                HighScoreTable[0].iSaveID = SAVE_VERSION_ID;

                //save
                cAwardsState Award = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);
                HighScoreTable[0].iAwards = Award.iAwardFlags;

                HighScoreTable[0].iBestLevel = cLevel.iMaxStartLevel;

                // Entries 1 to 4 reuse iSaveID for settings: rumble as 1 or 0, then difficulty,
                // music volume and effects volume.
                HighScoreTable[1].iSaveID = Program.game.bRumble ? 1 : 0;

                HighScoreTable[2].iSaveID = Program.game.iDifficulty;

                HighScoreTable[3].iSaveID = Sound.MusicVol;

                HighScoreTable[4].iSaveID = Sound.SFXVol;

                // The whole ten-entry array is written as XML; FileMode.Create replaces any
                // earlier file.
                serializer.Serialize(fs, HighScoreTable);
                fs.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            catch (Exception e)
            {
                Exception inner = e.InnerException ?? e;
                Trace.WriteLine(string.Format("---------------------------------------------"));
                Trace.WriteLine(string.Format("Message: {0}", inner.Message));
                Trace.WriteLine(string.Format("Exception Type: {0}", inner.GetType().FullName));
                Trace.WriteLine(string.Format("StrackTrace: {0}", inner.StackTrace));
                Trace.WriteLine(string.Format("---------------------------------------------"));
                // Setting the request again lets SaveUpdateLoop retry the save on a later call.
                GameSaveRequested = true;
            }
        }

        public void DoLoadGame(StorageDevice device)
        {


            try
            {
                using StorageContainer container = device.OpenContainer("Almeren");
                string filename = Path.Combine(container.Path, "stuff" + SAVE_VERSION_ID + ".sav");

                // With no save file, the current table and settings stay as they are.
                if (!File.Exists(filename))
                {
                    // If the file doesn't exist, don't even try to open it
                    return;
                }

                using Stream file = new FileStream(filename, FileMode.Open);
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(sHSTABLE[]));
                try
                {
                    // On a parse failure the error is logged and Test_HighScoreTable keeps its
                    // previous contents for the checks below; the initial all-zero table fails the
                    // version check because its iSaveID is 0.
                    Test_HighScoreTable = (sHSTABLE[])serializer.Deserialize(file);
                }
                catch (Exception e)
                {
                    Exception inner = e.InnerException ?? e;
                    Trace.WriteLine(string.Format("---------------------------------------------"));
                    Trace.WriteLine(string.Format("Message: {0}", inner.Message));
                    Trace.WriteLine(string.Format("Exception Type: {0}", inner.GetType().FullName));
                    Trace.WriteLine(string.Format("StrackTrace: {0}", inner.StackTrace));
                    Trace.WriteLine(string.Format("---------------------------------------------"));
                }

                // Applied only if the table is whole and the version matches, otherwise the current
                // table and settings are kept.
                if (Test_HighScoreTable.Length == NUM_HIGHSCORE_ENTRIES && Test_HighScoreTable[0].iSaveID == SAVE_VERSION_ID)
                {
                    // From here both fields refer to the same array.
                    HighScoreTable = Test_HighScoreTable;

                    cAwardsState Award = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);
                    Award.iAwardFlags = HighScoreTable[0].iAwards;

                    cLevel.iMaxStartLevel = HighScoreTable[0].iBestLevel;

                    // Any stored value other than 1 turns rumble off.
                    if (HighScoreTable[1].iSaveID == 1)
                    {
                        Program.game.bRumble = true;
                    }
                    else
                    {
                        Program.game.bRumble = false;
                    }

                    Program.game.iDifficulty = HighScoreTable[2].iSaveID;

                    Sound.MusicVol = HighScoreTable[3].iSaveID;

                    Sound.SFXVol = HighScoreTable[4].iSaveID;

                    // Difficulty and both volumes all at zero are treated as unset and replaced by
                    // defaults: difficulty 1, both volumes 50 and rumble on.
                    if (Program.game.iDifficulty == 0 && Sound.MusicVol == 0 && Sound.SFXVol == 0)
                    {
                        Program.game.iDifficulty = 1;
                        Sound.MusicVol = 50;
                        Sound.SFXVol = 50;
                        Program.game.bRumble = true;
                    }
                    // Applies the loaded volumes at once, effects first; 50 maps to a category
                    // volume of 1.0.
                    Sound.SetVolumes(Sound.SFXVol, Sound.MusicVol);
                }

                file.Close();
                container.Dispose();
            }
            catch (Exception e)
            {
                // Any failure to open the container or file is only logged; unlike saving, no
                // retry is requested.
                Trace.WriteLine(string.Format("Load failed: {0}", e));
            }
        }
    }
}
