/*
 * Holds static per-level tuning tables, plus the routines that load them into the in-game state
 * when a level starts and that record how a level ended. SetupLevel folds level numbers above 59
 * back into the last thirty table rows and picks one spawn, one endit and one reset row, from the
 * trial tables in trial mode. It writes their twelve values into alien-manager timer slots 19 to
 * 30, scaling most spawn and endit values by the level length and lowering reset values by a
 * difficulty term, then derives bonus, multi, powerup, key and ammo distances from the same index
 * and length. SetFinishedTheLevel and SetGameOver set the shared LevelFinishType before switching
 * the game menu to fade-down. Every field is static, so the values from the last SetupLevel call
 * stay in place until the next one.
 */
#region Using routines
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion


namespace Pong
{
    /// <summary>
    /// Every member is static and no instance is ever needed; SetupLevel writes the same fields
    /// that SetFinishedTheLevel later reads, so the two share state only through this class.
    /// </summary>
    public class cLevel
    {
        /// <summary>
        /// Added once to every level's bonus value in SetupLevel; it is public and not const, so a
        /// change made from outside takes effect at the next SetupLevel call.
        /// </summary>
        public static int BONUS_BASE_VALUE = 2000;
        /// <summary>
        /// Added once more for each full block of five table rows, since fBonusValue is 2000 +
        /// (iLevel / 5) * 2000 with integer division: row 10 gives 6000 and row 59 gives 24000.
        /// </summary>
        public static int BONUS_LEVEL_VALUE = 2000;
        /// <summary>
        /// Starts at 6; SetFinishedTheLevel only ever raises it to iLevel + 2, except in trial
        /// mode, where it is set to 3 even if it was higher before.
        /// </summary>
        public static int iMaxStartLevel = 6;
        public static bool bSinglePlayerGame = true;

        /// <summary>
        /// One row of twelve per-slot values; SetupLevel maps position 0 to alien-manager slot 19,
        /// position 1 to slot 20, and so on up to position 11 and slot 30.
        /// </summary>
        public class LevelData
        {
            /// <summary>
            /// Has 31 entries, the same count as the slot list below, but the constructor fills
            /// only positions 0 to 11; positions 12 to 30 keep the default zero, and SetupLevel
            /// never reads past position 11.
            /// </summary>
            public int[] iTimers;

            /// <summary>
            /// Arguments are stored in order, so _a ends up at position 0 and _l at position 11,
            /// which SetupLevel then copies into slots 19 and 30 respectively.
            /// </summary>
            public LevelData(int _a, int _b, int _c, int _d, int _e, int _f, int _g, int _h, int _i, int _j, int _k, int _l)
            {
                // A fresh array per instance, so no two rows share storage and a change to one
                // row's iTimers cannot show up in another.
                iTimers = new int[31];

                // Positions 0 to 7 are the ones SetupLevel sends to alien-manager slots 19 to 26.
                iTimers[0] = _a;
                iTimers[1] = _b;
                iTimers[2] = _c;
                iTimers[3] = _d;
                iTimers[4] = _e;
                iTimers[5] = _f;
                iTimers[6] = _g;
                iTimers[7] = _h;

                // Positions 8 to 11 go to alien-manager slots 27 to 30.
                iTimers[8] = _i;
                iTimers[9] = _j;
                iTimers[10] = _k;
                iTimers[11] = _l;
            }
        }

        // End Data for all levels defined here
        // USE || 999 || AS A REPLACEMENT FOR 1 IF NO ALIEN IS INTENDED TO SPAWN AT THAT LEVEL - TO STOP LOTS OF SCREENS FREEZING!

        //  0: blue        1: green          2: purple      3: red          4: brown
        //  5: yellow      6: orange         7: cyan
        //  8: purplejump9: greenjump       10: spiker     11: darkgreen   12: Yellow paddles
        // 13: level21line 14: yellowjump   15: Beamer     16: walls       17: Missiles
        // 18: Magnets     19: Green Wasps   20: Robin      21: Hydra       22: Blue Missiles
        // 23: Shield      24: Locked Key    25: Pie        26: Bullet Time 27: Rocketry
        // 28: Ammo Refill 29: Prize Spawn   30: Special Wasps

        private static LevelData LevelSpawn_001 = new LevelData(120, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Every endit row, both here and in the trial tables, starts with 99999; that first value
        /// is copied into slot 19 unscaled, while the 999999 entries go to slots 20 to 30 after
        /// multiplication by the level-length factor.
        /// </summary>
        private static LevelData LevelEndit_001 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Table index 0 is reached only by _iLevel 0, so iDifficultyVal is 0 here and slot 19's
        /// reset stays at 120; each other slot gets 999999 minus zero.
        /// </summary>
        private static LevelData LevelReset_001 = new LevelData(120, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 1 gives a level length of (1 * 0.4 + 10.25) * 1280 = 13632 and a factor of 136, so
        /// the 0 at position 3 gives slot 22 a spawn value of 0, while each 999999 becomes
        /// 135999864.
        /// </summary>
        private static LevelData LevelSpawn_002 = new LevelData(99999, 999999, 999999, 0, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_002 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Slot 22's reset is 650 minus iDifficultyVal; for _iLevel 1 at difficulty 2, that is 650
        /// - 4 = 646.
        /// </summary>
        private static LevelData LevelReset_002 = new LevelData(120, 999999, 999999, 650, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 2 has a length of 11.05 * 1280 = 14144 and a factor of 141, so position 3's 25
        /// becomes a slot 22 spawn value of 3525, while slot 19 keeps the raw 20.
        /// </summary>
        private static LevelData LevelSpawn_003 = new LevelData(20, 999999, 999999, 25, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_003 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_003 = new LevelData(200, 999999, 999999, 850, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 3 has a length of 14656 and a factor of 146, so its spawn values become 1460,
        /// 4380, 5840, 10220, 11680 and 13140 for slots 20, 22, 23, 25, 26 and 28; slot 19 keeps
        /// the raw 2.
        /// </summary>
        private static LevelData LevelSpawn_004 = new LevelData(2, 10, 999999, 30, 40, 999999, 70, 80, 999999, 90, 999999, 999999);
        private static LevelData LevelEndit_004 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Only slots 19 and 22 get reset values below 999999 here, though the spawn row sets seven
        /// slots; the other five of those take 999999 minus iDifficultyVal as their reset.
        /// </summary>
        private static LevelData LevelReset_004 = new LevelData(200, 999999, 999999, 600, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 4 has a factor of 151; the 0 at position 4 gives slot 23 a spawn value of 0, and
        /// slot 19 takes the raw 99999.
        /// </summary>
        private static LevelData LevelSpawn_005 = new LevelData(99999, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_005 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_005 = new LevelData(99999, 999999, 999999, 999999, 600, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_006 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_006 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_006 = new LevelData(120, 999999, 999999, 999999, 999999, 999999, 999999, 400, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_007 = new LevelData(20, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_007 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_007 = new LevelData(120, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 7 has a length of 13.05 * 1280 = 16704 and a factor of 167; position 7's 0 gives
        /// slot 26 a spawn value of 0, and the reset row gives that slot 420 minus iDifficultyVal.
        /// </summary>
        private static LevelData LevelSpawn_008 = new LevelData(100, 999999, 999999, 999999, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_008 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_008 = new LevelData(360, 999999, 999999, 999999, 999999, 999999, 999999, 420, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 8 has a factor of 172; positions 0 and 7 are 0 and position 3 is 1, so slot 19
        /// spawns at 0, slot 22 at 172 and slot 26 at 0.
        /// </summary>
        private static LevelData LevelSpawn_009 = new LevelData(0, 999999, 999999, 1, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_009 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// With difficulty 2, _iLevel 8 gives an iDifficultyVal of 32, so slots 19, 22 and 26 get
        /// reset values of 368, 868 and 348.
        /// </summary>
        private static LevelData LevelReset_009 = new LevelData(400, 999999, 999999, 900, 999999, 999999, 999999, 380, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_010 = new LevelData(200, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_010 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_010 = new LevelData(360, 999999, 999999, 999999, 500, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_011 = new LevelData(90, 999999, 999999, 999999, 999999, 0, 999999, 80, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_011 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_011 = new LevelData(350, 999999, 999999, 999999, 999999, 720, 999999, 600, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 11 has a length of 18752 and a factor of 187, so position 5's 3 and position 7's 1
        /// give slots 24 and 26 spawn values of 561 and 187.
        /// </summary>
        private static LevelData LevelSpawn_012 = new LevelData(80, 999999, 999999, 999999, 999999, 3, 999999, 1, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_012 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_012 = new LevelData(350, 999999, 999999, 999999, 999999, 1000, 999999, 880, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_013 = new LevelData(70, 999999, 999999, 999999, 999999, 25, 999999, 0, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Index 12 has a factor of 192: position 5 gives slot 24 an endit value of 89 * 192 =
        /// 17088, against a spawn value of 25 * 192 = 4800 from the row above.
        /// </summary>
        private static LevelData LevelEndit_013 = new LevelData(99999, 999999, 999999, 999999, 999999, 89, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_013 = new LevelData(260, 999999, 999999, 999999, 999999, 800, 999999, 1400, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_014 = new LevelData(0, 999999, 999999, 450, 999999, 8, 999999, 3, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_014 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_014 = new LevelData(300, 999999, 999999, 1600, 999999, 1100, 999999, 750, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 14 has a factor of 202; slot 19 takes the raw 2000, slot 23 gets 0 and slot 26
        /// gets 2 * 202 = 404.
        /// </summary>
        private static LevelData LevelSpawn_015 = new LevelData(2000, 999999, 999999, 999999, 0, 999999, 999999, 2, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_015 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_015 = new LevelData(450, 999999, 999999, 999999, 500, 999999, 999999, 460, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_016 = new LevelData(20, 999999, 999999, 999999, 999999, 999999, 1, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_016 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_016 = new LevelData(180, 999999, 999999, 999999, 999999, 999999, 900, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_017 = new LevelData(20, 999999, 999999, 999999, 999999, 999999, 10, 999999, 90, 999999, 999999, 999999);
        private static LevelData LevelEndit_017 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 80, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_017 = new LevelData(180, 999999, 999999, 999999, 999999, 999999, 1000, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_018 = new LevelData(20, 999999, 999999, 999999, 999999, 75, 10, 20, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_018 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Slot 24's reset of 5000 minus iDifficultyVal stays far above the floor of 80 for any
        /// level and difficulty a player normally reaches.
        /// </summary>
        private static LevelData LevelReset_018 = new LevelData(130, 999999, 999999, 999999, 999999, 5000, 900, 1000, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_019 = new LevelData(20, 999999, 999999, 6, 999999, 999999, 5, 7, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_019 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_019 = new LevelData(180, 999999, 999999, 1200, 999999, 999999, 750, 560, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_020 = new LevelData(99999, 999999, 999999, 999999, 0, 1, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_020 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_020 = new LevelData(99999, 999999, 999999, 999999, 500, 800, 999999, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_021 = new LevelData(20, 0, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_021 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_021 = new LevelData(100, 700, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 21 has a length of 23872 and a factor of 238, so position 1's 1 gives slot 20 a
        /// spawn value of 238, position 5's 60 gives slot 24 14280, and position 7's 0 gives slot
        /// 26 0.
        /// </summary>
        private static LevelData LevelSpawn_022 = new LevelData(1200, 1, 999999, 999999, 999999, 60, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_022 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_022 = new LevelData(150, 550, 999999, 999999, 999999, 5000, 999999, 400, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_023 = new LevelData(100, 10, 999999, 999999, 999999, 999999, 74, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_023 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_023 = new LevelData(200, 700, 999999, 999999, 999999, 999999, 2000, 420, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_024 = new LevelData(0, 5, 999999, 3, 999999, 999999, 50, 1, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_024 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_024 = new LevelData(250, 750, 999999, 900, 999999, 999999, 3500, 380, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_025 = new LevelData(1300, 999999, 999999, 999999, 0, 999999, 3, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_025 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_025 = new LevelData(350, 999999, 999999, 999999, 500, 999999, 666, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_026 = new LevelData(20, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 1, 999999, 999999);
        private static LevelData LevelEndit_026 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_026 = new LevelData(220, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 450, 999999, 999999);

        private static LevelData LevelSpawn_027 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 45, 999999, 3, 999999, 999999);
        private static LevelData LevelEndit_027 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_027 = new LevelData(120, 999999, 999999, 999999, 999999, 999999, 999999, 700, 999999, 500, 999999, 999999);

        private static LevelData LevelSpawn_028 = new LevelData(100, 8, 999999, 999999, 999999, 999999, 28, 999999, 999999, 2, 999999, 999999);
        private static LevelData LevelEndit_028 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_028 = new LevelData(360, 220, 999999, 999999, 999999, 999999, 2500, 999999, 999999, 1500, 999999, 999999);

        private static LevelData LevelSpawn_029 = new LevelData(0, 999999, 999999, 4, 999999, 70, 999999, 0, 999999, 14, 999999, 999999);
        private static LevelData LevelEndit_029 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Slot 24 resets to 9000 minus iDifficultyVal, the largest reset value in the normal
        /// tables apart from the 15000 in row index 49.
        /// </summary>
        private static LevelData LevelReset_029 = new LevelData(400, 999999, 999999, 1900, 999999, 9000, 999999, 380, 999999, 1500, 999999, 999999);

        private static LevelData LevelSpawn_030 = new LevelData(200, 999999, 999999, 999999, 0, 999999, 999999, 999999, 1, 999999, 999999, 999999);
        private static LevelData LevelEndit_030 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Slot 27's reset of 2111 is used as it is, less iDifficultyVal; like every reset value,
        /// it is not scaled by level length.
        /// </summary>
        private static LevelData LevelReset_030 = new LevelData(350, 999999, 999999, 999999, 500, 999999, 999999, 999999, 2111, 999999, 999999, 999999);

        private static LevelData LevelSpawn_031 = new LevelData(20, 10, 999999, 999999, 999999, 999999, 999999, 999999, 40, 999999, 999999, 999999);
        private static LevelData LevelEndit_031 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 80, 999999, 999999, 999999);
        private static LevelData LevelReset_031 = new LevelData(160, 750, 999999, 999999, 999999, 999999, 999999, 999999, 1400, 999999, 999999, 999999);

        private static LevelData LevelSpawn_032 = new LevelData(1800, 999999, 999999, 999999, 999999, 999999, 999999, 0, 20, 999999, 999999, 999999);
        private static LevelData LevelEndit_032 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 66, 999999, 999999, 999999);
        private static LevelData LevelReset_032 = new LevelData(170, 999999, 999999, 999999, 999999, 999999, 999999, 600, 1200, 999999, 999999, 999999);

        private static LevelData LevelSpawn_033 = new LevelData(1200, 65, 999999, 75, 999999, 999999, 999999, 0, 7, 999999, 999999, 999999);
        private static LevelData LevelEndit_033 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 55, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_033 = new LevelData(200, 700, 999999, 1400, 999999, 999999, 999999, 500, 1100, 999999, 999999, 999999);

        private static LevelData LevelSpawn_034 = new LevelData(2400, 999999, 999999, 45, 999999, 999999, 999999, 25, 5, 999999, 0, 999999);
        private static LevelData LevelEndit_034 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 65, 999999, 30, 999999);
        private static LevelData LevelReset_034 = new LevelData(321, 999999, 999999, 1400, 999999, 999999, 999999, 450, 1100, 999999, 300, 999999);

        private static LevelData LevelSpawn_035 = new LevelData(0, 999999, 999999, 999999, 0, 999999, 999999, 10, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_035 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_035 = new LevelData(220, 999999, 999999, 999999, 550, 999999, 999999, 750, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_036 = new LevelData(1800, 12, 999999, 32, 999999, 40, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_036 = new LevelData(99999, 999999, 999999, 80, 999999, 95, 999999, 50, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_036 = new LevelData(240, 900, 999999, 2700, 999999, 1200, 999999, 300, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_037 = new LevelData(0, 999999, 999999, 75, 999999, 999999, 60, 0, 50, 999999, 999999, 999999);
        private static LevelData LevelEndit_037 = new LevelData(99999, 999999, 999999, 95, 999999, 999999, 999999, 35, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_037 = new LevelData(220, 999999, 999999, 1000, 999999, 999999, 750, 380, 1100, 999999, 999999, 999999);

        private static LevelData LevelSpawn_038 = new LevelData(0, 0, 999999, 80, 999999, 999999, 0, 999999, 999999, 55, 999999, 999999);
        private static LevelData LevelEndit_038 = new LevelData(99999, 60, 999999, 999999, 999999, 999999, 80, 999999, 999999, 80, 999999, 999999);
        private static LevelData LevelReset_038 = new LevelData(200, 650, 999999, 780, 999999, 999999, 1400, 999999, 999999, 500, 999999, 999999);

        private static LevelData LevelSpawn_039 = new LevelData(99999, 60, 999999, 999999, 999999, 999999, 12, 999999, 50, 0, 999999, 999999);
        private static LevelData LevelEndit_039 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 78, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_039 = new LevelData(99999, 600, 999999, 999999, 999999, 999999, 900, 999999, 2200, 300, 999999, 999999);

        private static LevelData LevelSpawn_040 = new LevelData(120, 999999, 999999, 999999, 0, 999999, 0, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_040 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_040 = new LevelData(220, 999999, 999999, 999999, 475, 999999, 900, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Index 40 has a length of 33600 and a factor of 336, so slots 25, 27, 28 and 29 get spawn
        /// values of 1344, 17472, 0 and 22848.
        /// </summary>
        private static LevelData LevelSpawn_041 = new LevelData(2200, 999999, 999999, 999999, 999999, 999999, 4, 999999, 52, 0, 68, 999999);
        private static LevelData LevelEndit_041 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 75, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_041 = new LevelData(190, 999999, 999999, 999999, 999999, 999999, 1000, 450, 1800, 500, 280, 999999);

        /// <summary>
        /// Index 41 has a factor of 341; position 1 is 0 in the spawn row and 50 in the endit row
        /// below, so slot 20 gets a spawn value of 0 and an endit value of 17050.
        /// </summary>
        private static LevelData LevelSpawn_042 = new LevelData(0, 0, 999999, 50, 999999, 15, 8, 12, 85, 25, 45, 999999);
        private static LevelData LevelEndit_042 = new LevelData(99999, 50, 999999, 999999, 999999, 90, 90, 999999, 999999, 75, 60, 999999);
        private static LevelData LevelReset_042 = new LevelData(280, 445, 999999, 850, 999999, 2050, 1640, 375, 2000, 2190, 390, 999999);

        /// <summary>
        /// Matches the spawn row of index 41 except at positions 5, 6 and 8, which hold 10, 6 and
        /// 90 instead of 15, 8 and 85; the endit rows of the two indexes are identical.
        /// </summary>
        private static LevelData LevelSpawn_043 = new LevelData(0, 0, 999999, 50, 999999, 10, 6, 12, 90, 25, 45, 999999);
        private static LevelData LevelEndit_043 = new LevelData(99999, 50, 999999, 999999, 999999, 90, 90, 999999, 999999, 75, 60, 999999);
        private static LevelData LevelReset_043 = new LevelData(260, 405, 999999, 820, 999999, 2850, 1510, 325, 2250, 1960, 380, 999999);

        private static LevelData LevelSpawn_044 = new LevelData(0, 999999, 999999, 75, 999999, 999999, 60, 0, 50, 999999, 999999, 999999);
        private static LevelData LevelEndit_044 = new LevelData(99999, 999999, 999999, 95, 999999, 999999, 999999, 35, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_044 = new LevelData(210, 999999, 999999, 900, 999999, 999999, 740, 380, 1100, 999999, 999999, 999999);

        private static LevelData LevelSpawn_045 = new LevelData(10, 999999, 999999, 999999, 0, 20, 999999, 999999, 45, 999999, 999999, 999999);
        private static LevelData LevelEndit_045 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_045 = new LevelData(240, 999999, 999999, 999999, 450, 1111, 999999, 999999, 2000, 999999, 999999, 999999);

        private static LevelData LevelSpawn_046 = new LevelData(20, 10, 999999, 999999, 999999, 999999, 999999, 999999, 40, 999999, 999999, 999999);
        private static LevelData LevelEndit_046 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 80, 999999, 999999, 999999);
        /// <summary>
        /// The spawn and endit rows repeat those of index 30; only the reset row differs, with
        /// smaller values such as 140, 675 and 1260 against 160, 750 and 1400.
        /// </summary>
        private static LevelData LevelReset_046 = new LevelData(140, 675, 999999, 999999, 999999, 999999, 999999, 999999, 1260, 999999, 999999, 999999);

        private static LevelData LevelSpawn_047 = new LevelData(1800, 999999, 999999, 999999, 999999, 999999, 999999, 0, 20, 999999, 999999, 999999);
        private static LevelData LevelEndit_047 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 66, 999999, 999999, 999999);
        private static LevelData LevelReset_047 = new LevelData(150, 999999, 999999, 999999, 999999, 999999, 999999, 550, 1080, 999999, 999999, 999999);

        private static LevelData LevelSpawn_048 = new LevelData(1100, 65, 999999, 75, 999999, 999999, 999999, 0, 7, 999999, 999999, 999999);
        private static LevelData LevelEndit_048 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 55, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_048 = new LevelData(180, 630, 999999, 1260, 999999, 999999, 999999, 450, 990, 999999, 999999, 999999);

        private static LevelData LevelSpawn_049 = new LevelData(2400, 999999, 999999, 45, 999999, 999999, 999999, 25, 5, 999999, 0, 999999);
        private static LevelData LevelEndit_049 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 65, 999999, 30, 999999);
        private static LevelData LevelReset_049 = new LevelData(281, 999999, 999999, 1260, 999999, 999999, 999999, 400, 990, 999999, 270, 999999);

        /// <summary>
        /// The only row in the normal and trial tables whose twelfth value, for slot 30, differs
        /// from 999999; with index 49's factor of 382, it gives slot 30 a spawn value of 3820.
        /// </summary>
        private static LevelData LevelSpawn_050 = new LevelData(5, 999999, 999999, 999999, 999999, 66, 50, 2, 999999, 6, 4, 10);
        private static LevelData LevelEndit_050 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 50, 999999, 66, 55, 999999);
        /// <summary>
        /// Slot 30 resets to 15000 minus iDifficultyVal; for _iLevel 49 at difficulty 2, that is
        /// 15000 - 196 = 14804.
        /// </summary>
        private static LevelData LevelReset_050 = new LevelData(300, 999999, 999999, 999999, 999999, 600, 700, 350, 999999, 550, 350, 15000);

        private static LevelData LevelSpawn_051 = new LevelData(1800, 12, 999999, 32, 999999, 40, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_051 = new LevelData(99999, 999999, 999999, 80, 999999, 95, 999999, 50, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_051 = new LevelData(220, 810, 999999, 2430, 999999, 1080, 999999, 270, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_052 = new LevelData(0, 999999, 999999, 75, 999999, 999999, 60, 0, 50, 999999, 999999, 999999);
        private static LevelData LevelEndit_052 = new LevelData(99999, 999999, 999999, 95, 999999, 999999, 999999, 35, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_052 = new LevelData(200, 999999, 999999, 900, 999999, 999999, 700, 380, 1000, 999999, 999999, 999999);

        private static LevelData LevelSpawn_053 = new LevelData(0, 0, 999999, 80, 999999, 999999, 0, 999999, 999999, 55, 999999, 999999);
        private static LevelData LevelEndit_053 = new LevelData(99999, 60, 999999, 999999, 999999, 999999, 80, 999999, 999999, 80, 999999, 999999);
        private static LevelData LevelReset_053 = new LevelData(180, 600, 999999, 710, 999999, 999999, 1260, 999999, 999999, 450, 999999, 999999);

        private static LevelData LevelSpawn_054 = new LevelData(99999, 60, 999999, 999999, 999999, 999999, 12, 999999, 50, 0, 999999, 999999);
        private static LevelData LevelEndit_054 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 78, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_054 = new LevelData(99999, 550, 999999, 999999, 999999, 999999, 910, 999999, 2000, 270, 999999, 999999);

        private static LevelData LevelSpawn_055 = new LevelData(100, 999999, 999999, 999999, 0, 999999, 0, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_055 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_055 = new LevelData(290, 999999, 999999, 999999, 475, 999999, 900, 999999, 999999, 999999, 999999, 999999);

        private static LevelData LevelSpawn_056 = new LevelData(1950, 999999, 999999, 999999, 999999, 999999, 4, 999999, 52, 0, 68, 999999);
        private static LevelData LevelEndit_056 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 75, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelReset_056 = new LevelData(170, 999999, 999999, 999999, 999999, 999999, 1000, 400, 1620, 450, 260, 999999);

        private static LevelData LevelSpawn_057 = new LevelData(0, 0, 999999, 50, 999999, 15, 8, 12, 85, 25, 45, 999999);
        private static LevelData LevelEndit_057 = new LevelData(99999, 50, 999999, 999999, 999999, 90, 90, 999999, 999999, 75, 60, 999999);
        private static LevelData LevelReset_057 = new LevelData(250, 400, 999999, 770, 999999, 1850, 1440, 340, 1800, 1980, 350, 999999);

        private static LevelData LevelSpawn_058 = new LevelData(0, 0, 999999, 50, 999999, 10, 6, 12, 90, 25, 45, 999999);
        private static LevelData LevelEndit_058 = new LevelData(99999, 50, 999999, 999999, 999999, 90, 90, 999999, 999999, 75, 60, 999999);
        private static LevelData LevelReset_058 = new LevelData(240, 260, 999999, 770, 999999, 2550, 1310, 300, 2000, 1770, 344, 999999);

        private static LevelData LevelSpawn_059 = new LevelData(0, 999999, 999999, 75, 999999, 999999, 60, 0, 50, 999999, 999999, 999999);
        private static LevelData LevelEndit_059 = new LevelData(99999, 999999, 999999, 95, 999999, 999999, 999999, 35, 65, 999999, 999999, 999999);
        private static LevelData LevelReset_059 = new LevelData(190, 999999, 999999, 810, 999999, 999999, 700, 350, 1000, 999999, 999999, 999999);

        /// <summary>
        /// Index 59 has a length of 43328 and a factor of 433; position 4's 0 gives slot 23 a spawn
        /// value of 0, and this index also gets the fixed bonus and multi distances in SetupLevel.
        /// </summary>
        private static LevelData LevelSpawn_060 = new LevelData(99999, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData LevelEndit_060 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        /// <summary>
        /// Slot 23 resets to 666 minus iDifficultyVal; since levels above 60 keep folding back to
        /// indexes 30 to 59 and iDifficultyVal keeps growing, the floor of 80 is reached for large
        /// enough levels.
        /// </summary>
        private static LevelData LevelReset_060 = new LevelData(99999, 999999, 999999, 999999, 666, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        /// <summary>
        /// Inside SetupLevel, briefly holds the folded table index 0..59; on return it holds the
        /// unfolded level passed in, and SetFinishedTheLevel counts that value plus one as the
        /// level number.
        /// </summary>
        public static int iLevel;
        /// <summary>
        /// The level passed to SetupLevel times twice the game difficulty; it is subtracted from
        /// every reset timer and from the ammo reset distance. It is computed from the unfolded
        /// level, so it keeps growing past level 60 even though the tables repeat.
        /// </summary>
        public static int iDifficultyVal;
        /// <summary>
        /// Derived from iDifficultyVal; it reaches 2.0 when iDifficultyVal is 240, for example
        /// _iLevel 60 at difficulty 2.
        /// </summary>
        public static float fDifficultyVal;
        /// <summary>
        /// Each step of the table index adds 0.4 * 1280 = 512 to fLevelLength.
        /// </summary>
        private const float LEVEL_LENGTH_MODIFIER = 0.4f;
        /// <summary>
        /// Base term of the level-length formula: index 0 gives 10.25 * 1280 = 13120.
        /// </summary>
        private const float SPAWNDISTANCE_KEY = 10.25f;
        /// <summary>
        /// The key distance restarts from this fixed value, while the first key distance of a level
        /// is the whole level length.
        /// </summary>
        private const int SPAWNDISTANCE_KEYAGAIN = 2468;

        /// <summary>
        /// SetupLevel sets it to zero before the players are initialised, then halves several
        /// distances if it is above 2.
        /// </summary>
        public static int iNumactivePlayers;
        /// <summary>
        /// Computed from the folded index, from 13120 at index 0 up to (59 * 0.4 + 10.25) * 1280 =
        /// 43328 at index 59; most spawn and endit timers, the powerup and key distances and the
        /// bonus timer come from it.
        /// </summary>
        public static float fLevelLength;

        /// <summary>
        /// Sixty rows, in the same order as LevelEnditData, LevelResetData and LevelAmmo;
        /// SetupLevel folds levels into 0..59 and indexes all four arrays with that same value, so
        /// each needs at least sixty entries.
        /// </summary>
        private static LevelData[] LevelSpawnData =
        new LevelData[]{
            LevelSpawn_001,
            LevelSpawn_002,
            LevelSpawn_003,
            LevelSpawn_004,
            LevelSpawn_005,
            LevelSpawn_006,
            LevelSpawn_007,
            LevelSpawn_008,
            LevelSpawn_009,
            LevelSpawn_010,
            LevelSpawn_011,
            LevelSpawn_012,
            LevelSpawn_013,
            LevelSpawn_014,
            LevelSpawn_015,
            LevelSpawn_016,
            LevelSpawn_017,
            LevelSpawn_018,
            LevelSpawn_019,
            LevelSpawn_020,

            LevelSpawn_021,
            LevelSpawn_022,
            LevelSpawn_023,
            LevelSpawn_024,
            LevelSpawn_025,
            LevelSpawn_026,
            LevelSpawn_027,
            LevelSpawn_028,
            LevelSpawn_029,
            LevelSpawn_030,
            LevelSpawn_031,
            LevelSpawn_032,
            LevelSpawn_033,
            LevelSpawn_034,
            LevelSpawn_035,
            LevelSpawn_036,
            LevelSpawn_037,
            LevelSpawn_038,
            LevelSpawn_039,
            LevelSpawn_040,

            LevelSpawn_041,
            LevelSpawn_042,
            LevelSpawn_043,
            LevelSpawn_044,
            LevelSpawn_045,
            LevelSpawn_046,
            LevelSpawn_047,
            LevelSpawn_048,
            LevelSpawn_049,
            LevelSpawn_050,
            LevelSpawn_051,
            LevelSpawn_052,
            LevelSpawn_053,
            LevelSpawn_054,
            LevelSpawn_055,
            LevelSpawn_056,
            LevelSpawn_057,
            LevelSpawn_058,
            LevelSpawn_059,
            LevelSpawn_060
        };

        /// <summary>
        /// Endit rows; SetupLevel copies position 0 into slot 19 unscaled and scales the other
        /// positions by the level-length factor, the same way as spawn values.
        /// </summary>
        private static LevelData[] LevelEnditData =
        new LevelData[]{
            LevelEndit_001,
            LevelEndit_002,
            LevelEndit_003,
            LevelEndit_004,
            LevelEndit_005,
            LevelEndit_006,
            LevelEndit_007,
            LevelEndit_008,
            LevelEndit_009,
            LevelEndit_010,
            LevelEndit_011,
            LevelEndit_012,
            LevelEndit_013,
            LevelEndit_014,
            LevelEndit_015,
            LevelEndit_016,
            LevelEndit_017,
            LevelEndit_018,
            LevelEndit_019,
            LevelEndit_020,

            LevelEndit_021,
            LevelEndit_022,
            LevelEndit_023,
            LevelEndit_024,
            LevelEndit_025,
            LevelEndit_026,
            LevelEndit_027,
            LevelEndit_028,
            LevelEndit_029,
            LevelEndit_030,
            LevelEndit_031,
            LevelEndit_032,
            LevelEndit_033,
            LevelEndit_034,
            LevelEndit_035,
            LevelEndit_036,
            LevelEndit_037,
            LevelEndit_038,
            LevelEndit_039,
            LevelEndit_040,

            LevelEndit_041, 
            LevelEndit_042, 
            LevelEndit_043, 
            LevelEndit_044, 
            LevelEndit_045, 
            LevelEndit_046, 
            LevelEndit_047, 
            LevelEndit_048, 
            LevelEndit_049, 
            LevelEndit_050, 
            LevelEndit_051, 
            LevelEndit_052, 
            LevelEndit_053, 
            LevelEndit_054, 
            LevelEndit_055, 
            LevelEndit_056, 
            LevelEndit_057, 
            LevelEndit_058, 
            LevelEndit_059, 
            LevelEndit_060
       };

        /// <summary>
        /// Reset rows; each value minus iDifficultyVal, raised to 80 if lower, becomes the slot's
        /// reset timer, without any level-length scaling.
        /// </summary>
        private static LevelData[] LevelResetData =
        new LevelData[]{
            LevelReset_001,
            LevelReset_002,
            LevelReset_003,
            LevelReset_004,
            LevelReset_005,
            LevelReset_006,
            LevelReset_007,
            LevelReset_008,
            LevelReset_009,
            LevelReset_010,
            LevelReset_011,
            LevelReset_012,
            LevelReset_013,
            LevelReset_014,
            LevelReset_015,
            LevelReset_016,
            LevelReset_017,
            LevelReset_018,
            LevelReset_019,
            LevelReset_020,

            LevelReset_021,
            LevelReset_022,
            LevelReset_023,
            LevelReset_024,
            LevelReset_025,
            LevelReset_026,
            LevelReset_027,
            LevelReset_028,
            LevelReset_029,
            LevelReset_030,
            LevelReset_031,
            LevelReset_032,
            LevelReset_033,
            LevelReset_034,
            LevelReset_035,
            LevelReset_036,
            LevelReset_037,
            LevelReset_038,
            LevelReset_039,
            LevelReset_040,

            LevelReset_041, 
            LevelReset_042, 
            LevelReset_043, 
            LevelReset_044, 
            LevelReset_045, 
            LevelReset_046, 
            LevelReset_047, 
            LevelReset_048, 
            LevelReset_049, 
            LevelReset_050, 
            LevelReset_051, 
            LevelReset_052, 
            LevelReset_053, 
            LevelReset_054, 
            LevelReset_055, 
            LevelReset_056, 
            LevelReset_057, 
            LevelReset_058, 
            LevelReset_059, 
            LevelReset_060
       };

        /// <summary>
        /// Ammo base per table index. The ammo reset distance is this value minus iDifficultyVal
        /// minus 800, so index 3 at _iLevel 3 and difficulty 2 gives 5000 - 12 - 800 = 4188. From
        /// index 5 on, values fall by 100 within each group of five.
        /// </summary>
        private static int[] LevelAmmo =
           new int[]{
            3000,// = 1,
            3000,// = 2,
            3000,// = 3,
            5000,// = 4,
            5000,// = 5,

            4000,// = 6,
            3900,// = 7,
            3800,// = 8,
            3700,// = 9,
            3600,// = 10,

            4000,// = 11,
            3900,// = 12,
            3800,// = 13,
            3700,// = 14,
            3600,// = 15,

            3000,// = 16,
            2900,// = 17,
            2800,// = 18,
            2700,// = 19,
            2600,// = 20,

            3000,//   = 21,
            2900,//   = 22,
            2800,//   = 23,
            2700,//   = 24,
            2600,//   = 25,

            2900,//   = 26,
            2800,//   = 27,
            2700,//   = 28,
            2600,//   = 29,
            2500,//   = 30,

            2900,//   = 31,
            2800,//   = 32,
            2700,//   = 33,
            2600,//   = 34,
            2500,//   = 35,

            2800,//   = 36,
            2700,//   = 37,
            2600,//   = 38,
            2500,//   = 39,
            2400,//   = 40,

            2700,//   = 41,
            2600,//   = 42,
            2500,//   = 43,
            2400,//   = 44,
            2300,//   = 45,

            2600,//   = 46,
            2500,//   = 47,
            2400,//   = 48,
            2300,//   = 49,
            2200,//   = 50,

            2500,//   = 51,
            2400,//   = 52,
            2300,//   = 53,
            2200,//   = 54,
            2100,//   = 55,

            2400,//   = 56,
            2300,//   = 57,
            2200,//   = 58,
            2100,//   = 59,
            2000//    = 60
       };
        /// <summary>
        /// Holds 100 entries, one for each level number noted beside it, while the spawn tables
        /// have 60 rows; levels above 60 get their table rows through the folding in SetupLevel. A
        /// \n inside an entry breaks it onto a second line.
        /// </summary>
        public static string[] sLevelStartText =
        new string[]{
       "Training level - dodge\nUse that Joystick",             // 1,
       "Training level - Jump\nPress the A button",             // 2,
       "Training level - Jump n dodge",                         // 3,

       "Shoot to survive",                                      // 4,
       "Avoid the walls",                                       // 5,
       "Shoot the missiles",                                    // 6,
       "Shoot the wasps",                                       // 7,
       "Rock n Roll",                                           // 8,

       "Getting busier",                                        // 9,
       "Jump and gun",                                          // 10,
       "Spiker comes out to play",                              // 11,
       "Nothin to see here",                                    // 12,
       "Move along",                                            // 13,

       "No candy for Poncho",                                   // 14,
       "Can you Survive?",                                      // 15,
       "Rockin like a Robin",                                   // 16,
       "A bird in the hand",                                    // 17,
       "Squark!",                                               // 18,

       "Big droids are birds",                                  // 19,
       "So you got it do ya?",                                  // 20,
       "Sawblades ahoy!",                                       // 21,
       "Nothin Original to say",                                // 22,
       "Shoot everything",                                      // 23,

       "But they are impervious",                               // 24,
       "Ground into dust",                                      // 25,
       "Howdy Y'all",                                           // 26,
       "That wasn't it",                                        // 27,
       "Luke, I am your father",                                // 28,

       "Cheeeese Gromit",                                       // 29,
       "Pie!",                                                  // 30,
       "You go to Here!",                                       // 31,
       "Go Get'em Tiger",                                       // 32,
       "Nacho Cheese",                                          // 33,

       "Destroy all Droids",                                    // 34,
       "It could be a Wall Level",                              // 35,
       "Be Alert!",                                             // 36,
       "Be Vewwy vewwy Alert!",                                 // 37,
       "Watch out for Spiker",                                  // 38,

       "Spiker watches for You!",                               // 39,
       "All Walled out",                                        // 40,
       "Are ya Ready Kids?",                                    // 41,
       "Aye aye Cap'n",                                         // 42,
       "You are doing well",                                    // 43,

       "Go go.. do it!",                                        // 44,
       "Aceball is good",                                       // 45,
       "Nice Playin",                                           // 46,
       "Kids Rock",                                             // 47,
       "Jordan can Level",                                      // 48,

       "Can you go All the way?",                               // 49,
       "Woot, SuperBoomba is here!",                            // 50,
       "Rosie girlykins Level",                                 // 51,
       "We are what we are\nBut are you?",                      // 52,
       "You are the Dude level",                                // 53,

       "Ying is to learn",                                      // 54,
       "Yang is the proof",                                     // 55,
       "Witty is as witty does",                                // 56,
       "Max Solo dude Level",                                   // 57,
       "I love manic levels",                                   // 58,

       "Is that all ya Got ?",                                  // 59,
       "Biiiig Money!",                                         // 60,
       "Now back to work",                                      // 61,
       "Are you Joshin Level",                                  // 62,
       "Be All you can be",                                     // 63,

       "You are so good now!",                                  // 64,
       "Ray Caramba Level",                                     // 65,
       "time is of the essence",                                // 66,
       "You are still here!",                                   // 67,
       "One can be sighted and\nstill be blind",                // 68,

       "Interesting very interesting",                          // 69,
       "Bon wallage",                                           // 70,
       "Life is the 1st Wonder",                                // 71,
       "Oscar aitch Level",                                     // 72,
       "Crackin matey",                                         // 73,

       "Observe to learn",                                      // 74,
       "Nora Dolittle Level",                                   // 75,
       "Fresh air is lovely",                                   // 76,
       "99 Red Balloons",                                       // 77,
       "Learning is living",                                    // 78,

       "Adversity teaches\npatience",                           // 79,
       "What level is this?",                                   // 80,
       "Know any good Haiku?",                                  // 81,
       "To know or not to no!",                                 // 82,
       "Age is seemless",                                       // 83,

       "Tessa New Dota Level",                                  // 84,
       "A Nuvva wall level",                                    // 85,
       "People are awesome",                                    // 86,
       "Shootemups Rock!",                                      // 87,
       "Two fat ladies",                                        // 88,

       "More levels to marvel at",                              // 89,
       "Rat scratchin",                                         // 90,
       "You are doing Great",                                   // 91,
       "Dylan chat Level",                                      // 92,
       "Glad you bought me?",                                   // 93,

       "More awards please",                                    // 94,
       "A tough wall level",                                    // 95,
       "Tom isn't 10 Level",                                    // 96,
       "Amazing, simply amazing",                               // 97,
       "Your Avatar is fast",                                   // 98,

       "You are so good!",                                      // 99,
       "OMGoodness Level"                                       // 100
       };

        /// <summary>
        /// Four texts, while each trial table below has five rows.
        /// </summary>
        public static string[] sTrialLevelStartText =
        new string[]{
       "Trial level - Easy",             
       "Trial level - Medium",             
       "Trial level - Hard",                         
       "Trial level - Frantic"
       };


        /// <summary>
        /// SetupLevel uses the trial rows in place of the normal rows when Guide.IsTrialMode is
        /// true, indexing them with the same folded iLevel.
        /// </summary>
        private static LevelData TrialLevelSpawn_001 = new LevelData(10, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelEndit_001 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelReset_001 = new LevelData(130, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);

        private static LevelData TrialLevelSpawn_002 = new LevelData(700, 999999, 999999, 999999, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelEndit_002 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelReset_002 = new LevelData(200, 999999, 999999, 999999, 999999, 999999, 999999, 200, 999999, 999999, 999999, 999999);

        private static LevelData TrialLevelSpawn_003 = new LevelData(120, 20, 999999, 1, 999999, 999999, 999999, 0, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelEndit_003 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelReset_003 = new LevelData(100, 2200, 999999, 2800, 999999, 999999, 999999, 300, 999999, 999999, 999999, 999999);

        private static LevelData TrialLevelSpawn_004 = new LevelData(0, 999999, 999999, 24, 999999, 999999, 999999, 0, 44, 999999, 999999, 999999);
        private static LevelData TrialLevelEndit_004 = new LevelData(99999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999);
        private static LevelData TrialLevelReset_004 = new LevelData(80, 999999, 999999, 600, 999999, 999999, 999999, 400, 2000, 999999, 999999, 999999);

        /// <summary>
        /// The fifth entry repeats the fourth trial row, so indexes 3 and 4 set up identically; the
        /// array has five entries, so the index used for it has to stay within 0..4.
        /// </summary>
        private static LevelData[] TrialLevelSpawnData =
        new LevelData[]{
            TrialLevelSpawn_001,
            TrialLevelSpawn_002,
            TrialLevelSpawn_003,
            TrialLevelSpawn_004,
            TrialLevelSpawn_004
        };

        /// <summary>
        /// Same five-entry layout as the trial spawn array, with the fourth row repeated.
        /// </summary>
        private static LevelData[] TrialLevelEnditData =
        new LevelData[]{
            TrialLevelEndit_001,
            TrialLevelEndit_002,
            TrialLevelEndit_003,
            TrialLevelEndit_004,
            TrialLevelEndit_004
        };

        /// <summary>
        /// Same five-entry layout, so the trial spawn, endit and reset rows line up at every index.
        /// </summary>
        private static LevelData[] TrialLevelResetData =
        new LevelData[]{
            TrialLevelReset_001,
            TrialLevelReset_002,
            TrialLevelReset_003,
            TrialLevelReset_004,
            TrialLevelReset_004
        };

        /// <summary>
        /// The possible outcomes recorded in LevelFinishType; within this class, only LF_ENDLEVEL,
        /// LF_ENDSUPER and LF_FAILED are assigned.
        /// </summary>
        public enum LEVELFINISHED
        {
            LF_ENDLEVEL,
            /// <summary>
            /// Chosen by SetFinishedTheLevel when iLevel + 1 is a multiple of five.
            /// </summary>
            LF_ENDSUPER,
            LF_ENDGAME,
            LF_ENDMULTI,
            /// <summary>
            /// Set by SetGameOver.
            /// </summary>
            LF_FAILED
        };

        /// <summary>
        /// Written by SetFinishedTheLevel and SetGameOver before they call the fade-down switch, so
        /// it already holds the new outcome when that switch is made.
        /// </summary>
        public static LEVELFINISHED LevelFinishType;

        /// <summary>
        /// Records a completed level: it raises the highest start level, chooses a normal or super
        /// finish, grants a level award if the level number matches one, and only then starts the
        /// fade-down.
        /// </summary>
        public static void SetFinishedTheLevel()
        {
            // The cast throws InvalidCastException if the state registered for AS_INGAME is not a
            // cInGameState.
            cInGameState mInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // Example: finishing iLevel 7 with iMaxStartLevel at 6 raises it to 9, while finishing
            // iLevel 2 leaves it at 6, because the value is only ever raised here.
            if (iMaxStartLevel < (iLevel + 2)) 
                iMaxStartLevel = iLevel + 2;

            // Runs after the raise, so in trial mode the result is 3 whatever the raise produced.
            if (Guide.IsTrialMode)
                iMaxStartLevel = 3;

            // The code counts the level as iLevel + 1: iLevel 4 gives 5, and 5 % 5 is 0, so it
            // ends as a super level; iLevel 5 gives 6 % 5 = 1 and a normal end.
            if (((iLevel + 1) % 5) == 0)
                LevelFinishType = LEVELFINISHED.LF_ENDSUPER;
            else
                LevelFinishType = LEVELFINISHED.LF_ENDLEVEL;

            cAwardsState awards = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);
          
            // Awards match the exact level numbers 1, 5, 10, 20, 35, 50, 75 and 100; the numbers
            // differ, so at most one award is given per call.
            if ((iLevel+1) == 1) awards.GiveAward(Awards.LEVEL_0);
            if ((iLevel + 1) == 5) awards.GiveAward(Awards.LEVEL_1);
            if ((iLevel + 1) == 10) awards.GiveAward(Awards.LEVEL_2);
            if ((iLevel + 1) == 20) awards.GiveAward(Awards.LEVEL_3);
            if ((iLevel + 1) == 35) awards.GiveAward(Awards.LEVEL_4);
            if ((iLevel + 1) == 50) awards.GiveAward(Awards.LEVEL_5);
            if ((iLevel + 1) == 75) awards.GiveAward(Awards.LEVEL_6);
            if ((iLevel + 1) == 100) awards.GiveAward(Awards.LEVEL_7);

            // The fade-down comes last, after the finish type and any award are settled.
            mInGameState.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEDOWN);
        }

        /// <summary>
        /// Marks the run as failed, starts the fade-down and then the game-over music.
        /// </summary>
        public static void SetGameOver()
        {
            cInGameState mInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // Set before the state switch, so the fade-down starts with the failed outcome already
            // recorded.
            LevelFinishType = LEVELFINISHED.LF_FAILED;
            mInGameState.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEDOWN);

            // The music starts after the state switch, in the same call.
            Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
        }

        /// <summary>
        /// Resets score, health and ammo for all Game1.MAX_GAMERS player slots, whether or not they
        /// take part.
        /// </summary>
        public static void SetupStartGame()
        {
            cInGameState mInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            for (int x = 0; x < Game1.MAX_GAMERS; x++)
            {
               mInGameState.Player[x].iScore = 0;
               
               mInGameState.Player[x].fHealth = 100.0f; // with refill of ammo
               mInGameState.Player[x].iAmmoCount = 100; 
            }
        }

        /// <summary>
        /// Prepares the in-game state for level _iLevel in a fixed order: difficulty from the
        /// unfolded level, folding, player and manager resets, table choice, timers, distances, and
        /// finally restoring iLevel.
        /// </summary>
        public static void SetupLevel(int _iLevel)
        {
            // The cast throws InvalidCastException if the AS_INGAME state is not a cInGameState.
            cInGameState mInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // iDifficultyVal is _iLevel times twice the game difficulty. For example, iLevel 10 and
            // difficulty 2 give 40, and fDifficultyVal 1 + 40 / 240 ≈ 1.167. The division is done
            // in float, so small values are not lost.
            iDifficultyVal = (_iLevel*(Program.game.iDifficulty*2));
            fDifficultyVal = 1.0f + (iDifficultyVal/240.0f);

            iLevel = _iLevel;

            // Levels above 59 loop through table indexes 30..59: _iLevel 60 uses 30, 75 uses 45,
            // and 95 goes to 65 and then 35.
            while (iLevel > 59)
                iLevel -= 30;

            // Starts the active-player count from zero for this level, before the player
            // initialisation below.
            iNumactivePlayers = 0;

            // Every player slot is initialised with its own index, whether or not it is active.
            for (int x = 0; x < Game1.MAX_GAMERS; x++)
            {
                mInGameState.Player[x].Initalize(x);
            }

            // Effects and aliens from the previous level are stopped before any new timer is
            // written into the alien manager.
            mInGameState.EffectManager.StopAllEffects();
            mInGameState.AlienManager.StopAllAliens();

            // The scroll position starts again at zero, which the level length and distances below
            // are measured against.
            mInGameState.fScrollPos = 0.0f;

            // All three rows come from the same folded index, so spawn, endit and reset values
            // always belong to one level.
            LevelData currentSpawnData = LevelSpawnData[iLevel];
            LevelData currentEnditData = LevelEnditData[iLevel];
            LevelData currentResetData = LevelResetData[iLevel];

            // Trial mode overrides the rows just read; the normal lookups still run first and need
            // iLevel within 0..59.
            if (Guide.IsTrialMode)
            {
                currentSpawnData = TrialLevelSpawnData[iLevel];
                currentEnditData = TrialLevelEnditData[iLevel];
                currentResetData = TrialLevelResetData[iLevel];
            }

            // Example: index 10 gives 10 * 0.4 + 10.25 = 14.25, so fLevelLength is 14.25 * 1280 =
            // 18240.
            float fsLevelLength = (iLevel * LEVEL_LENGTH_MODIFIER) + SPAWNDISTANCE_KEY;
            fLevelLength = fsLevelLength * 1280.0f;

            // Writes only slots 19 to 30; the loop leaves slots below 19 as they were.
            for (int x = 19; x < 31; x++) // Default template for level data, can be overriden for any spawn type
            {
                // X axis is useless! y axis is frequency

                int iIndex = x - 19;

                // Slot 19's spawn and endit values are taken unscaled, so a table value of 120
                // stays 120 whatever the level length.
                if (x == 19)
                {
                    mInGameState.AlienManager.iSpawn_Timers[x] = currentSpawnData.iTimers[iIndex];
                    mInGameState.AlienManager.iEndit_Timers[x] = currentEnditData.iTimers[iIndex];
                }
                else
                {
                    // The cast happens before the multiplication: at index 10, 18240 / 100 = 182.4
                    // becomes 182, so a table value of 5 gives 910. At index 59 the factor is 433,
                    // and 999999 gives 432999567, still within int range.
                    mInGameState.AlienManager.iSpawn_Timers[x] = (int)(fLevelLength / 100.0f) * currentSpawnData.iTimers[iIndex];
                    // Endit values use the same truncated factor as spawn values, so a spawn value
                    // and an endit value from one row keep their ratio.
                    mInGameState.AlienManager.iEndit_Timers[x] = (int)(fLevelLength / 100.0f) * currentEnditData.iTimers[iIndex];
                }
                // Not scaled by level length; for example, a table value of 600 at _iLevel 3 and
                // difficulty 2 becomes 600 - 12 = 588.
                mInGameState.AlienManager.iSpawn_Reset_Timers[x] = currentResetData.iTimers[iIndex] - iDifficultyVal;

                // Lower limit of 80: a table value of 100 at _iLevel 15 and difficulty 2 gives 100
                // - 60 = 40, which is raised to 80.
                if(mInGameState.AlienManager.iSpawn_Reset_Timers[x] <= 80) mInGameState.AlienManager.iSpawn_Reset_Timers[x] = 80;
            }

            // Table index 59 gets fixed bonus and multi distances; levels 59, 89 and 119 all fold
            // to this index.
            if (iLevel == 59)
            {
                // Distance and its reset value are set together, so the first bonus and each later
                // reset use the same 72.
                mInGameState.AlienManager.iSpawn_BonusDistance = 
                    mInGameState.AlienManager.iSpawnReset_BonusDistance = 72;

                mInGameState.AlienManager.iSpawn_MultiDistance =
                    mInGameState.AlienManager.iSpawnReset_MultiDistance = 3210;
            }
            else
            {
                // Example: index 10 gives a bonus distance of 989 and a multi distance of 4200;
                // index 58 gives 941 and 5160.
                mInGameState.AlienManager.iSpawn_BonusDistance =
                    mInGameState.AlienManager.iSpawnReset_BonusDistance = 999 - iLevel;

                mInGameState.AlienManager.iSpawn_MultiDistance =
                    mInGameState.AlienManager.iSpawnReset_MultiDistance = 4000 + (iLevel * 20);
            }

            // Integer division makes the divisor step up every five rows: index 10 gives 18240 / 4
            // = 4560, and index 59 gives 43328 / 13, truncated to 3332.
            mInGameState.AlienManager.iSpawn_PowerupDistance =
                mInGameState.AlienManager.iSpawnReset_PowerupDistance = (int)(fLevelLength / ((iLevel / 5) + 2));

            // The first key distance is the whole level length, 13120 at index 0; later resets use
            // the fixed 2468.
            mInGameState.AlienManager.iSpawn_KeyDistance = (int)fLevelLength;
            mInGameState.AlienManager.iSpawnReset_KeyDistance = SPAWNDISTANCE_KEYAGAIN;

            // Uses the folded index, so _iLevel 75, at index 45, gets 2000 + 9 * 2000 = 20000.
            mInGameState.fBonusValue = BONUS_BASE_VALUE + ((iLevel / 5) * BONUS_LEVEL_VALUE); // base turns into each player - number of players active
            // The cast comes before the division, so this is integer division: 18240 / 11 = 1658
            // at index 10.
            mInGameState.iBonusTimer = (int)fLevelLength / 11;

            // Cleared for each level, so a bonus stop from the previous level does not carry over.
            mInGameState.AlienManager.bSpawn_NoMoreBonuses = false;

            // The first ammo distance is a fixed 20, far below reset values that run into the
            // thousands.
            mInGameState.AlienManager.iSpawn_AmmoDistance = 20;
            // Example: index 10 at _iLevel 10 and difficulty 2 gives 4000 - 40 - 800 = 3160.
            mInGameState.AlienManager.iSpawnReset_AmmoDistance = LevelAmmo[iLevel] - iDifficultyVal - 800;

            // The special wasp timer starts again from zero at every level.
            mInGameState.AlienManager.iSpawn_WaspSpecialTimer = 0;

            // iNumactivePlayers was set to zero earlier in this method, so any count above two
            // comes from the player initialisation calls made since then.
            if (iNumactivePlayers > 2)
            {
                // Replaces the per-level bonus distance for these games, including the 72 that
                // index 59 would otherwise use.
                mInGameState.AlienManager.iSpawn_BonusDistance =
                mInGameState.AlienManager.iSpawnReset_BonusDistance = 450;

                // Integer halving of the reset only: 3160 becomes 1580, while the first ammo
                // distance stays at 20.
                mInGameState.AlienManager.iSpawnReset_AmmoDistance /= 2;

                // Recomputes the powerup distance and halves it, so 4560 at index 10 becomes 2280.
                mInGameState.AlienManager.iSpawn_PowerupDistance =
                mInGameState.AlienManager.iSpawnReset_PowerupDistance = (int)(fLevelLength / ((iLevel / 5) + 2)) / 2;
            }

            // Restores the unfolded level, so callers and SetFinishedTheLevel see the number
            // passed in, such as 75, rather than the table index 45.
            iLevel = _iLevel;
        }
    }
}
