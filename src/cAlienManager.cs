/*
 * Keeps a fixed pool of 200 enemy and pickup objects, plus one static table of 31 per-type
 * templates whose sprites are loaded when the manager is built. Each Update first runs the spawn
 * logic, then updates every pool slot and recounts the active ones. The spawn logic compares the
 * in-game scroll position with per-type distance thresholds and also runs a frame countdown for
 * wasps. New objects go into the first inactive slot through CreateAndPlaceAlien. The constructor
 * pairs sprite names and templates by index, and the timer arrays are sized to the template count,
 * so those lists must keep the same order and length.
 */
#region using statements

using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Pong
{
    // --------------------------------------------------------------------------------------------
    public class cAlienManager
    {
        /// <summary>
        /// Size of the object pool; at most this many objects can be live at once, and Update, Draw
        /// and StopAllAliens walk every slot on each call.
        /// </summary>
        public const int MAX_ALIENS = 200;
        public const int ALIENS_LEFT_LIMIT = 0;
        /// <summary>
        /// Wasps are placed at this X plus the current scroll position, rather than at the screen
        /// width like most other spawns.
        /// </summary>
        public const int ALIENS_RIGHT_LIMIT = 1480;
        public const int ALIENS_TOP_LIMIT = 140;
        /// <summary>
        /// SpawnMeStuff uses this minus 100 (460) as the height of the random vertical band for
        /// pickups, e.g. Y = 130 + 460 * r runs from 130 up to just under 590.
        /// </summary>
        public const int ALIENS_BOTTOM_LIMIT = 560;

        // ------ movement types ------
        public const int MT_NONE = 0;
        /// <summary>
        /// Movement types pass unchanged through CreateAndPlaceAlien to cAlien.Init as its third
        /// argument; each case in SpawnMeStuff picks the pairing of object type and movement type.
        /// </summary>
        public const int MT_WASP = 1;
        public const int MT_PONG = 2;
        public const int MT_BOOMBA = 3;
        public const int MT_SLOWHOME = 4;
        public const int MT_BIRD = 5;
        public const int MT_FIGHTER = 6;
        public const int MT_HUNTER = 7;
        public const int MT_BOMB = 8;
        public const int MT_FIGHTER2 = 9;
        public const int MT_BOOMBA2 = 10;

        // ------ main class variables ------
        public int iNumActiveAliens = 0;
        /// <summary>
        /// Fixed pool: the constructor creates each slot once with its own index, and slots are
        /// reused by reactivating them instead of allocating new objects.
        /// </summary>
        public cAlien[] Alien = new cAlien[MAX_ALIENS];
        /// <summary>
        /// Counts the textures loaded by the constructor and doubles as the write index, so it ends
        /// equal to the template count (31).
        /// </summary>
        public int iNumLoaded;

        // ------ spawn vars -------
        public int iSpawn_WaspSpecialTimer;
        /// <summary>
        /// Set when the first key spawns; while it is true the ammo, gem, multiplier and powerup
        /// spawns are skipped, and nothing in this class sets it back to false.
        /// </summary>
        public bool bSpawn_NoMoreBonuses;
        /// <summary>
        /// Indexed by template index. For the wasp entry it is a frame countdown; for each index
        /// the spawn loop checks, it is the scroll position after which that type next spawns.
        /// </summary>
        public int[] iSpawn_Timers;
        /// <summary>
        /// Scroll position after which a type stops spawning; a type spawns only while its
        /// threshold is below the scroll position and this value is above it.
        /// </summary>
        public int[] iEndit_Timers;
        /// <summary>
        /// Step added to a threshold after each spawn, or the interval in frames for wasps; with a
        /// step of 0 the threshold never moves and the type spawns on every frame inside its
        /// window.
        /// </summary>
        public int[] iSpawn_Reset_Timers;

        /// <summary>
        /// Scroll position at which the next teleport (key) is placed, with the step added after
        /// each one; the bonus, multiplier, powerup and ammo pairs below follow the same scheme.
        /// </summary>
        public int iSpawn_KeyDistance;
        public int iSpawnReset_KeyDistance;

        public int iSpawn_BonusDistance;
        public int iSpawnReset_BonusDistance;

        public int iSpawn_MultiDistance;
        public int iSpawnReset_MultiDistance;

        public int iSpawn_PowerupDistance;
        public int iSpawnReset_PowerupDistance;

        public int iSpawn_AmmoDistance;
        public int iSpawnReset_AmmoDistance;

        //filenames
        public string[] sNAMES = new string[]{	"teleport", "wallshad", "wallshadbot", "telshadow", "bungeetrack",		//0-4
											    "bomb", "fx_roilingsmoke",															//5-6
											    "gem1", "gem2", "gem3","ammo", "ammofull", "health",								//7-12
											    "multi2", "multi3", "multi10", "shield", "bpower", "bspeed",						//13-18
											    "wasp", "bungee", "rock", "PitA", "wall", "Spiker", "bird", "fighters",				//19-26
											    "boomba", "hunter", "fighters_big", "boomba"										//27-30
											    };


        //------------------------------------------------------------------------------
        public struct sALIENS
        {
            /// <summary>
            /// Each Aliens entry is its own copy of the struct, so the constructor's texture writes
            /// go into the array elements and the Alien_xx statics keep a null texture.
            /// </summary>
            public Texture2D pTexture;
            public int iSpawnType;
            public int iCollideType;
            public int iWidth;
            public int iHeight;
            public int iNumFrames;
            public int iAnimSpeed;
            public int iRadius;
            public bool bPing;
            public bool bRockhard;

            public int iHealth;
            public int iDepth;

            //----------------------------------------------------------------
            public sALIENS(int _iSpawnType, int _iCollideType, int _iWidth, int _iHeight,
                            int _iNumFrames, int _iAnimSpeed, int _iRadius,
                            bool _bPing, bool _bRockhard, int _iHealth,int _iDepth)
            {
                // A struct constructor must assign every field before it returns, so the texture
                // is set to null explicitly and the rest are copied from the arguments.
                pTexture = null;
                iSpawnType = _iSpawnType;
                iCollideType = _iCollideType;
                iWidth = _iWidth;
                iHeight = _iHeight;
                iNumFrames = _iNumFrames;
                iAnimSpeed = _iAnimSpeed;
                iRadius = _iRadius;
                bPing = _bPing;
                bRockhard = _bRockhard;
                iHealth = _iHealth;
                iDepth = _iDepth;
            }
        }

        /// <summary>
        /// The order of the Aliens array, not the number in each name, sets the type index;
        /// Alien_03 lands at index 0, matching the first name in sNAMES.
        /// </summary>
        static sALIENS Alien_03 = new sALIENS(1, 0, 100, 100, 10, 2, 40,
                                                                    false, false, 0, 0);
        static sALIENS Alien_22 = new sALIENS(0, 2, 236, 720, 0, 0, 0,
                                                                    false, false, 0, 0);
        static sALIENS Alien_23 = new sALIENS(0, 2, 288, 294, 0, 0, 0,
                                                                    false, false, 0, 0);
        static sALIENS Alien_24 = new sALIENS(0, 2, 100, 100, 0, 0, 0,
                                                                    false, false, 0, 0);
        static sALIENS Alien_20 = new sALIENS(1, 2, 24, 600, 0, 0, 0,
                                                                    false, false, 0, 0);
        static sALIENS Alien_28 = new sALIENS(0, 3, 32, 32, 12, 1, 22,
                                                                    false, false, 0, 2);
        static sALIENS Alien_29 = new sALIENS(0, 3, 80, 80, 96, 1, 70,
                                                                    true, false, 0, 2);
        //------------------------------------------------------------------------------
        static sALIENS Alien_02 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_25 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_26 = new sALIENS(1, 0, 32, 32, 8, 2, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_05 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_13 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_09 = new sALIENS(1, 0, 48, 48, 25, 1, 20,
                    false, false, 0, 1);
        static sALIENS Alien_08 = new sALIENS(1, 0, 48, 48, 16, 5, 20,
                                                                    false, false, 0, 1);
        //------------------------------------------------------------------------------
        static sALIENS Alien_11 = new sALIENS(1, 0, 48, 48, 16, 3, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_12 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_07 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_14 = new sALIENS(1, 0, 48, 48, 15, 1, 20,
                                                                    false, false, 0, 1);
        static sALIENS Alien_15 = new sALIENS(1, 0, 48, 48, 16, 1, 20,
                                                                    false, false, 0, 1);
        //------------------------------------------------------------------------------
        static sALIENS Alien_01 = new sALIENS(0, 1, 64, 64, 3, 1, 30,
                                                                    false, false, 40, 1);
        static sALIENS Alien_04 = new sALIENS(0, 2, 72, 72, 3, 2, 36,
                                                                    false, true, 0, 0);
        static sALIENS Alien_06 = new sALIENS(0, 1, 256, 256, 0, 1, 128,
                                                                    false, true, 0, 0);
        static sALIENS Alien_10 = new sALIENS(1, 2, 256, 320, 6, 1, 225,
                                                                    false, false, 0, 0);
        static sALIENS Alien_16 = new sALIENS(1, 2, 64, 720, 0, 1, 32,
                                                                    false, false, 0, 0);
        static sALIENS Alien_17 = new sALIENS(0, 1, 100, 100, 39, 1, 32,
                                                                    false, false, 80, 1);
        static sALIENS Alien_18 = new sALIENS(0, 1, 100, 100, 12, 8, 45,
                                                                    false, false, 150, 1);
        static sALIENS Alien_19 = new sALIENS(0, 1, 48, 48, 0, 0, 22,
                                                                    false, false, 10, 1);
        static sALIENS Alien_21 = new sALIENS(0, 1, 128, 160, 4, 5, 60,
                                                                    true, false, 260, 1);
        static sALIENS Alien_27 = new sALIENS(0, 1, 40, 40, 1, 1, 22,
                                                                    false, false, 10, 1);

        static sALIENS Alien_30 = new sALIENS(0, 1, 72, 72, 0, 0, 34,
                                                                    false, false, 30, 1);
        static sALIENS Alien_31 = new sALIENS(0, 1, 128, 160, 4, 9, 120,
                                                                    true, false, 1110, 1);

        /// <summary>
        /// Static, so every manager shares these templates and their textures; the 31 entries line
        /// up one-to-one with sNAMES, e.g. index 7 is Alien_02 with gem1 and index 27 is Alien_21
        /// with boomba.
        /// </summary>
        public static sALIENS[] Aliens = new sALIENS[]
													    {Alien_03,
													    Alien_22,Alien_23,Alien_24,Alien_20,Alien_28,Alien_29,
													    Alien_02, Alien_25, Alien_26, Alien_05, Alien_13, Alien_09, Alien_08, 
													    Alien_11, Alien_12, Alien_07, Alien_14, Alien_15, 
													    Alien_01, Alien_04, Alien_06, Alien_10, Alien_16, Alien_17, Alien_18, Alien_19, 
													    Alien_21, Alien_27, Alien_30, Alien_31
													    };


        //------------------------------------------------------------------------------
        public cAlienManager()
        {
            // Every slot is filled up front, so the rest of the class indexes Alien without null
            // checks.
            for (int n = 0; n < MAX_ALIENS; n++)
            {
                Alien[n] = new cAlien(n);
            }

            // spawn timers
            iSpawn_Timers = new int[Aliens.Count()];
            iEndit_Timers = new int[Aliens.Count()];
            iSpawn_Reset_Timers = new int[Aliens.Count()];



            iNumLoaded = 0;
            // Loads one texture per template through Program.game.Content, so the game's content
            // manager must exist before this manager is constructed.
            for (int i = 0; i < Aliens.Count(); i++)
            {
                string _assetName = "sprites/" + sNAMES[i];
                // iNumLoaded and i advance together, so each texture lands on the template with
                // the same index as its name.
                Aliens[iNumLoaded++].pTexture = Program.game.Content.Load<Texture2D>(_assetName);
            }
        }

        //------------------------------------------------------------------------------
        public void Unload()
        {
            // Unloads by each texture's asset name and clears the reference; the constructor's
            // loading must have run, since a null texture would throw when .Name is read.
            for (int i = 0; i < Aliens.Count(); i++)
            {
                Program.game.Content.UnloadAsset(Aliens[i].pTexture.Name);
                Aliens[i].pTexture = null;
            }

        }

        //------------------------------------------------------------------------------
        public void Update()
        {
            // Spawning runs before the pool update, so objects created this frame get their first
            // Update in the same call.
            SpawnMeStuff();

            // Any slot's Update can change its state, so the count is rebuilt from bActive after
            // each slot updates.
            iNumActiveAliens = 0;
            for (int n = 0; n < MAX_ALIENS; n++)
            {
                Alien[n].Update();
                if (Alien[n].bActive)
                    iNumActiveAliens++;
            }
        }

        //------------------------------------------------------------------------------
        public void Draw(SpriteBatch _Drawer, int _depth)
        {
            for (int n = 0; n < MAX_ALIENS; n++)
            {
                // Every slot gets the call, active or not, with the same depth value.
                Alien[n].Draw(_Drawer, _depth);
            }
        }

        //------------------------------------------------------------------------------
        public void StopAllAliens()
        {
            for (int n = 0; n < MAX_ALIENS; n++)
            {
                // Only the active flag is cleared; other slot state stays until Init reuses the
                // slot.
                Alien[n].bActive = false;
            }
            iNumActiveAliens = 0;
        }

        //------------------------------------------------------------------------------
        public void CreateAndPlaceAlien(Vector2 _pos, int _which, int _movetype)
        {
            // Linear search for the first inactive slot, so the cost grows with how many lower
            // slots are in use.
            for (int n = 0; n < MAX_ALIENS; n++)
            {
                if ((!Alien[n].bActive))
                {
                    // Init's result decides whether the count goes up or down, but the method
                    // returns after the first free slot either way and tries no other.
                    if (Alien[n].Init(_pos, _which, _movetype))
                        iNumActiveAliens++;
                    else
                        iNumActiveAliens--;
                    return;
                }
            }
            // Reached only when all 200 slots are active: nothing is created and the count drops
            // by one until Update recounts it.
            iNumActiveAliens--;
        }

        //------------------------------------------------------------------------------
        private void SpawnMeStuff()
        {
            // Shared by every spawn below; cases that do not set it pass on whatever an earlier
            // spawn in this call left there, or (0,0) if none has.
            Vector2 _pos = new Vector2();
            // The in-game state supplies the scroll position that every distance threshold is
            // compared with, and the player position used by the aimed spawns.
            cInGameState IGS = ((cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME));

            // Starts just after AT_WASP, so neither the wasp nor any lower index is driven by this
            // scroll check.
            for (int i = (int)cAlien.ALIEN_TYPE.AT_WASP + 1; i < Aliens.Count(); i++)
            {
                // The threshold moves by one step per pass, so each type spawns at most one object
                // per frame; indices with no case below still advance their threshold without
                // spawning.
                if (iSpawn_Timers[i] < (int)IGS.fScrollPos && iEndit_Timers[i] > (int)IGS.fScrollPos)
                {
                    iSpawn_Timers[i] += iSpawn_Reset_Timers[i];
                    switch (i)
                    {

                        // The AT_BUNGEE timers produce a bungee track, placed at the right screen
                        // edge plus the scroll position and at half the screen height.
                        case (int)cAlien.ALIEN_TYPE.AT_BUNGEE:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            _pos.Y = GlobalVars.GAME_DEFAULT_HEIGHT / 2;
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_BUNGEETRACK, MT_NONE);

                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_PITA:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            // NextDouble is in [0,1), so this gives 0, 1 or 2 and the pit sits at
                            // Y 0, 200 or 400.
                            int ChanceForPit = (int)(3 * (float)Program.game.Rand.NextDouble());
                            _pos.Y = ChanceForPit * 200;

                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_PITA, MT_NONE);
                            Sound.PlayCue(Sounds.ALIEN_PITA);
                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_WALL:

                            // Three rows: with screen height H, ChanceForWall 0, 1 or 2 gives Y of
                            // -H/2, 0 or H/2.
                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos + 389;
                            int ChanceForWall = (int)(3 * (float)Program.game.Rand.NextDouble());
                            _pos.Y = (-GlobalVars.GAME_DEFAULT_HEIGHT / 2) + ChanceForWall * (GlobalVars.GAME_DEFAULT_HEIGHT / 2);

                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_WALL, MT_NONE);
                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_SPIKER:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            // Uniform Y from 100 up to just under 620.
                            _pos.Y = 100 + 520 * (float)Program.game.Rand.NextDouble();
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_SPIKER, MT_SLOWHOME);
                            Sound.PlayCue(Sounds.ALIEN_SPIKER);
                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_BIRD:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            _pos.Y = 100 + 520 * (float)Program.game.Rand.NextDouble();
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_BIRD, MT_BIRD);
                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_FIGHTER1:

                            if (cLevel.iLevel < 30)
                            {
                                CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_FIGHTER1, MT_FIGHTER);
                            }
                            else
                            {
                                // The boss appears only when 100 * difficulty * r reaches 100,
                                // i.e. difficulty * r >= 1; at difficulty 1 or less that never
                                // happens, while at 2 it happens for r >= 0.5, about half the
                                // time.
                                int ChanceForBoss = (int)(100 * cLevel.fDifficultyVal * (float)Program.game.Rand.NextDouble());
                                if (ChanceForBoss < 100)
                                {
                                    CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_FIGHTER1, MT_FIGHTER);
                                }
                                else
                                {
                                    CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_FIGHTERBOSS, MT_FIGHTER2);
                                }
                            }
                            break;
                        case (int)cAlien.ALIEN_TYPE.AT_HUNTER:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            // Enters at the right edge but at the first player's current height
                            // less 40.
                            _pos.Y = IGS.Player[0].vPosition.Y - 40f;
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_HUNTER, MT_BOOMBA);

                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_SENTRY:

                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_SENTRY, MT_HUNTER);

                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_HELLMINE:

                            _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                            // Like the hunter, aimed at the first player's height, here 60 above
                            // it.
                            _pos.Y = IGS.Player[0].vPosition.Y - 60f;
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_HELLMINE, MT_BOOMBA2);

                            break;

                        case (int)cAlien.ALIEN_TYPE.AT_FIGHTERBOSS:

                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_FIGHTERBOSS, MT_FIGHTER2);
                            break;
                    }
                }
            }

            // Decremented on every call and fires at 0 or below, so the key spawn's reset to 0
            // makes a wasp appear on the very next call.
            if ((--iSpawn_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP]) <= 0)
            {
                // Each key collected cuts the wasp interval by a further 10 frames, and the
                // interval never drops below 10 frames.
                iSpawn_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP] = iSpawn_Reset_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP] - iSpawn_WaspSpecialTimer;
                // Example: a reset of 60 with four keys (special 40) gives 20 frames; with six
                // keys the result 0 is raised to 10.
                if (iSpawn_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP] < 10)
                    iSpawn_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP] = 10;
                _pos.X = ALIENS_RIGHT_LIMIT + IGS.fScrollPos;
                _pos.Y = 100 + 520 * (float)Program.game.Rand.NextDouble();
                CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_WASP, MT_WASP);
                Sound.PlayCue(Sounds.ALIEN_WASP);
            }

            // The key check runs every frame, whatever the bonus flag says.
            if (iSpawn_KeyDistance < (int)IGS.fScrollPos)
            {
                bSpawn_NoMoreBonuses = true;
                iSpawn_KeyDistance += iSpawnReset_KeyDistance;
                _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + 300 + IGS.fScrollPos;
                // 130 - 50 + 460 * r gives Y from 80 up to just under 540.
                _pos.Y = 130f + (ALIENS_BOTTOM_LIMIT - 100) * (float)Program.game.Rand.NextDouble() - 50;
                CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_TELEPORT, MT_NONE);
                // Zeroing the countdown forces a wasp on the next call; then wasps come 10 frames
                // sooner and the fighter step shrinks by 40, down to a floor of 40.
                iSpawn_Timers[(int)cAlien.ALIEN_TYPE.AT_WASP] = 0;
                iSpawn_WaspSpecialTimer += 10;
                iSpawn_Reset_Timers[(int)cAlien.ALIEN_TYPE.AT_FIGHTER1] -= 40;
                if (iSpawn_Reset_Timers[(int)cAlien.ALIEN_TYPE.AT_FIGHTER1] < 40)
                {
                    iSpawn_Reset_Timers[(int)cAlien.ALIEN_TYPE.AT_FIGHTER1] = 40;
                }
            }

            if (bSpawn_NoMoreBonuses == false)
            {
                // The ammo, multiplier, bonus and powerup checks are independent, so several can
                // spawn in one frame, each at its own random height.
                if (iSpawn_AmmoDistance < (int)IGS.fScrollPos)
                {
                    // If this gate fails the distance is not advanced, so the check repeats every
                    // frame until it opens; the first spawn then adds only one step, which may
                    // still leave the threshold behind the scroll position.
                    if (Guide.IsTrialMode || cLevel.iLevel >= 3)
                    {
                        iSpawn_AmmoDistance += iSpawnReset_AmmoDistance;
                        _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                        _pos.Y = 130f + (ALIENS_BOTTOM_LIMIT - 100) * (float)Program.game.Rand.NextDouble();
                        int ChanceForType = (int)(100 * (float)Program.game.Rand.NextDouble());
                        if (ChanceForType < 2) // 2% chance to spawn this one
                        {
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_AMMO, MT_NONE);
                        }
                        else if (ChanceForType < 80)// 78% chance to spawn this one
                        {
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_HEALTH, MT_NONE);
                        }
                        else // 20% chance to spawn this one
                            CreateAndPlaceAlien(_pos, (int)cAlien.ALIEN_TYPE.AT_AMMOFULL, MT_NONE);
                    }
                }
                if (iSpawn_MultiDistance < (int)IGS.fScrollPos)
                {
                    iSpawn_MultiDistance += iSpawnReset_MultiDistance;
                    _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                    // Y from 106 up to just under 566; the bonus and powerup spawns use the same
                    // band.
                    _pos.Y = 130f + (ALIENS_BOTTOM_LIMIT - 100) * (float)Program.game.Rand.NextDouble() - 24;
                    // Picks template index 13, 14 or 15, the multi2, multi3 and multi10 entries in
                    // sNAMES.
                    int ChanceForGem = 13 + (int)(3 * (float)Program.game.Rand.NextDouble());
                    CreateAndPlaceAlien(_pos, ChanceForGem, MT_NONE);
                }
                if (iSpawn_BonusDistance < (int)IGS.fScrollPos)
                {
                    // Levels 0-9 give 1 (gem1 only), levels 10-19 give 2 (gem1 or gem2), and level
                    // 20 and above are capped at 3 (all three gems).
                    int Range = (cLevel.iLevel / 10) + 1;
                    if (Range > 3)
                        Range = 3;
                    iSpawn_BonusDistance += iSpawnReset_BonusDistance;
                    _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                    _pos.Y = 130f + (ALIENS_BOTTOM_LIMIT - 100) * (float)Program.game.Rand.NextDouble() - 24;
                    int ChanceForGem = 7 + (int)(Range * (float)Program.game.Rand.NextDouble());   //bonus items are listed in sequential order together
                    CreateAndPlaceAlien(_pos, ChanceForGem, MT_NONE);
                }
                if (iSpawn_PowerupDistance < (int)IGS.fScrollPos)
                {
                    // Same gating as ammo: below level 5 the distance stays put and the check
                    // repeats every frame.
                    if (cLevel.iLevel >= 5)
                    {
                        iSpawn_PowerupDistance += iSpawnReset_PowerupDistance;
                        _pos.X = GlobalVars.GAME_DEFAULT_WIDTH + IGS.fScrollPos;
                        _pos.Y = 130f + (ALIENS_BOTTOM_LIMIT - 100) * (float)Program.game.Rand.NextDouble() - 24;
                        // Index 16, 17 or 18: the shield, bpower and bspeed entries.
                        int ChanceForGem = 16 + (int)(3 * (float)Program.game.Rand.NextDouble());
                        CreateAndPlaceAlien(_pos, ChanceForGem, MT_NONE);
                    }
                }
            }
        }
    }
}
