/*
 * Runs a fixed pool of 1500 cEffect objects over a static table of 25 effect types. The
 * constructor fills the pool and loads one texture per type into the shared table. Update and Draw
 * pass the frame call to every pooled effect, and CreateAndPlaceEffect hands a position and type
 * index to the first inactive effect. The type constants, sNAMES and the Effects table are
 * parallel lists that must stay in the same order, since one index selects an entry in each.
 * Textures live in the static table, so every manager instance and every pooled effect shares
 * them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
#region Outside Definitions
#endregion

namespace Pong
{
    public class cEffectManager
    {
        /// <summary>
        /// Hard cap on simultaneous effects; once all 1500 are active, new requests are refused
        /// rather than replacing old ones.
        /// </summary>
        public const int MAX_EFFECTS = 1500;
        public int iNumLoaded;
        /// <summary>
        /// The field initializer only allocates 1500 null slots; the constructor fills each slot
        /// with a cEffect that is given its own index.
        /// </summary>
        public cEffect[] Effect = new cEffect[MAX_EFFECTS];
        // Enum-like constants
        public const int EFFECTS_EXPLOSION = 0;
        public const int EFFECTS_BIGEXPLOSION = 1;
        public const int EFFECTS_100POINTS = 2;
        public const int EFFECTS_200POINTS = 3;
        public const int EFFECTS_500POINTS = 4;
        public const int EFFECTS_1000POINTS = 5;
        public const int EFFECTS_DUST = 6;
        public const int EFFECTS_DUST2 = 7;
        public const int EFFECTS_SMOKETRAIL = 8;
        public const int EFFECTS_SPARKS = 9;
        public const int EFFECTS_JERREXPLOSION = 10;
        public const int EFFECTS_COLLECTION = 11;
        public const int EFFECTS_BLACKSMOKE = 12;
        public const int EFFECTS_YELLOWEXPLOSION = 13;
        public const int EFFECTS_ROILINGSMOKE = 14;
        public const int EFFECTS_GUNFLASH = 15;
        public const int EFFECTS_OUCH = 16;
        public const int EFFECTS_SHIELD = 17;
        public const int EFFECTS_BPOWER = 18;
        public const int EFFECTS_BSPEED = 19;
        public const int EFFECTS_TWINKLE = 20;
        public const int EFFECTS_BOMBFLASH = 21;
        public const int EFFECTS_GROUNDBOMBFLASH = 22;
        public const int EFFECTS_TELE = 23;
        public const int EFFECTS_SPRANG = 24;
        /// <summary>
        /// The constructor and Unload loop up to this value, so the Effects table must hold at
        /// least this many entries.
        /// </summary>
        public const int EFFECTS_NUM = 25;
        /// <summary>
        /// Recounted at the end of each Update and zeroed by StopAllEffects; effects created
        /// between Updates are not counted until the next Update.
        /// </summary>
        public int iNumActiveEffects;

        /// <summary>
        /// Asset names under sprites/, one per type index. The array is sized by EFFECTS_NUM, so
        /// the compiler rejects an initializer with any other count. Some names repeat (indices 0
        /// and 1, 7 and 8, and 13, 21 and 22); ContentManager caches by asset name, so those types
        /// receive the same Texture2D.
        /// </summary>
        public string[] sNAMES = new string[EFFECTS_NUM] { "fx_explo1", 
        "fx_explo1", 
        "points100",
        "points200",
        "points500",
        "points1000",
        "fx_dust",
        "fx_smoketrail",
        "fx_smoketrail",
        "fx_sparks",
        "fx_explosion",
        "fx_collect",
        "fx_blacksmoke",
        "fx_yellowexplosion",
        "fx_roilingsmoke",
        "gunflash",
        "fx_ouch",
        "fx_shield",
        "fx_bpower",
        "fx_bspeed",
        "fx_twinkle",
        "fx_yellowexplosion",
        "fx_yellowexplosion",
        "fx_tele",
        "fx_sprang"};
        // EFFECTS structure to store effect prime values.
        public struct sEFFECTS
        {
            /// <summary>
            /// Left null by the struct constructor and filled in by the cEffectManager constructor
            /// through the Effects table.
            /// </summary>
            public Texture2D pTexture;
            public int iWidth;
            public int iHeight;
            public int iDrawWidth;
            public int iDrawHeight;
            public int iNumFrames;
            public int iAnimSpeed;
            public bool bPing;
            public int iColorIndex;
            public bool bFade;
            public int iFadeTimer;
            public float fXVelocity;
            public float fYVelocity;
            public bool bAccumulativeVelocity;
            public int iDepth;
            public bool bExpand;
            public float fExpandSpeed;

            /// <summary>
            /// Copies each argument into the matching field and sets pTexture to null, since the
            /// texture is assigned later, per table entry.
            /// </summary>
            public sEFFECTS(int _iWidth, int _iHeight, int _iNumFrames, int _iAnimSpeed, bool _bPing, int _iDrawWidth, int _iDrawHeight, int _iColorIndex, bool _fade, int _iFadeTimer, float _fXVelocity, float _fYVelocity, bool _bAccumulativeVelocity, int _iDepth, bool _bExpand, float _fExpandSpeed)
            {
                this.pTexture = null;
                this.iWidth = _iWidth;
                this.iHeight = _iHeight;
                this.iNumFrames = _iNumFrames;
                this.iAnimSpeed = _iAnimSpeed;
                this.bPing = _bPing;
                this.iDrawWidth = _iDrawWidth;
                this.iDrawHeight = _iDrawHeight;
                this.iColorIndex = _iColorIndex;
                this.bFade = _fade;
                this.iFadeTimer = _iFadeTimer;
                this.fXVelocity = _fXVelocity;
                this.fYVelocity = _fYVelocity;
                this.bAccumulativeVelocity = _bAccumulativeVelocity;
                this.iDepth = _iDepth;
                this.bExpand = _bExpand;
                this.fExpandSpeed = _fExpandSpeed;
            }
        }

        // Initialized Data
        private static sEFFECTS Effect_00 = new sEFFECTS(48,          // int _iWidth;
                                              48,                     // int _iHeight;
                                              10,                     // int _iNumFrames;
                                               4,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              48,                     // int _iDrawWidth;
                                              48,                     // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                               0.0f,                  // float _fYVelocity;
                                               false,                 // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
               
        /// <summary>
        /// Same texture name and 48 × 48 frames as Effect_00; it differs only in animation speed (5
        /// against 4) and draw size (96 against 48).
        /// </summary>
        private static sEFFECTS Effect_01 = new sEFFECTS( 48,         // int _iWidth;
                                              48,                     // int _iHeight;
                                              10,                     // int _iNumFrames;
                                               5,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              96,                     // int _iDrawWidth;
                                              96,                     // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                               0.0f,                  // float _fYVelocity;
                                               false,                 // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
        /// <summary>
        /// 16 * 4 and 10 * 4 are 64 and 40, giving 64 × 40 frames drawn at the same size; this type
        /// and the next three share every value and differ only in the texture each index loads.
        /// </summary>
        private static sEFFECTS Effect_02 = new sEFFECTS(16 * 4,      // int _iWidth;
                                             10 * 4,                  // int _iHeight;
                                              16,                     // int _iNumFrames;
                                               4,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              16 * 4,                 // int _iDrawWidth;
                                              10 * 4,                 // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                              -0.04f,                 // float _fYVelocity;
                                               true,                  // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
        private static sEFFECTS Effect_03 = new sEFFECTS(16 * 4,      // int _iWidth;
                                             10 * 4,                  // int _iHeight;
                                              16,                     // int _iNumFrames;
                                               4,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              16 * 4,                 // int _iDrawWidth;
                                              10 * 4,                 // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                              -0.04f,                 // float _fYVelocity;
                                               true,                  // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
        private static sEFFECTS Effect_04 = new sEFFECTS(16 * 4,      // int _iWidth;
                                             10 * 4,                  // int _iHeight;
                                              16,                     // int _iNumFrames;
                                               4,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              16 * 4,                 // int _iDrawWidth;
                                              10 * 4,                 // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                              -0.04f,                 // float _fYVelocity;
                                               true,                  // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
        private static sEFFECTS Effect_05 = new sEFFECTS(16 * 4,      // int _iWidth;
                                             10 * 4,                  // int _iHeight;
                                              16,                     // int _iNumFrames;
                                               4,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                              16 * 4,                 // int _iDrawWidth;
                                              10 * 4,                 // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                               0,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                              -0.04f,                 // float _fYVelocity;
                                               true,                  // bool _bAccumulativeVelocity;
                                               2,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;
            );
        /// <summary>
        /// Passes the integer 0 for the float y velocity, which C# converts implicitly to 0.0f. Its
        /// draw size of 124 is larger than its 64 × 64 frame size, and its fade timer is 120.
        /// </summary>
        private static sEFFECTS Effect_06 = new sEFFECTS(64,          // int _iWidth;
                                              64,                     // int _iHeight;
                                               6,                     // int _iNumFrames;
                                               3,                     // int _iAnimSpeed;
                                           false,                     // bool _bPing;
                                             124,                     // int _iDrawWidth;
                                             124,                     // int _iDrawHeight;
                                               0,                     // int _iColorIndex;
                                           false,                     // bool _fade;
                                             120,                     // int _iFadeTimer;
                                               0.0f,                  // float _fXVelocity;
                                               0,                     // float _fYVelocity;
                                              false,                  // bool _bAccumulativeVelocity;
                                               0,                     // int _iDepth;
                                             false,                   // bool _bExpand;
                                             0.0f                     // float _fExpandSpeed;

            );

        /// <summary>
        /// From here the arguments follow the constructor's order: width, height, frame count,
        /// animation speed, ping, draw width, draw height, colour index, fade, fade timer, x
        /// velocity, y velocity, accumulative velocity, depth, expand, expand speed. Read that way,
        /// this type has 60 frames of 80 × 80 at speed 1, a 50 × 50 draw size, colour index 8 and a
        /// fade timer of 60.
        /// </summary>
        private static sEFFECTS Effect_07 = new sEFFECTS(80, 80, 60, 1, false, 50, 50, 8, false, 60, 0, 0, false, 0, false, 0);
        /// <summary>
        /// Shares the texture of Effect_07 through the repeated name in sNAMES but has its own
        /// values: 34 frames at speed 5, drawn at 80 × 80 with colour index 0.
        /// </summary>
        private static sEFFECTS Effect_08 = new sEFFECTS(80, 80, 34, 5, false, 80, 80, 0, false, 0, 0, 0, false, 0, false, 0);
        private static sEFFECTS Effect_09 = new sEFFECTS(64, 64, 6, 2, false, 64, 64, 0, false, 0, 0, 0, false, 0, false, 0);
        /// <summary>
        /// The table uses only depths 0 and 2; this type, like Effect_00 to Effect_05, uses 2.
        /// </summary>
        private static sEFFECTS Effect_10 = new sEFFECTS(80, 80, 50, 2, false, 80, 80, 0, false, 0, 0, 0, false, 2, false, 0);

        private static sEFFECTS Effect_11 = new sEFFECTS(100, 100, 56, 1, false, 166, 166, 0, false, 0, 0, 0, false, 2, false, 0);
        /// <summary>
        /// Fade is set here and in Effect_15, Effect_21 and Effect_22; expand is set only here,
        /// with a speed of 0.02.
        /// </summary>
        private static sEFFECTS Effect_12 = new sEFFECTS(80, 80, 17, 1, false, 80, 80, 0, true, 0, 0, 0, false, 0, true, 0.02f);
        private static sEFFECTS Effect_13 = new sEFFECTS(80, 80, 95, 1, false, 100, 100, 0, false, 0, 0, 0, false, 0, false, 0);
        /// <summary>
        /// 96 frames, the most of any type, drawn at 154 × 154 from 80 × 80 frames.
        /// </summary>
        private static sEFFECTS Effect_14 = new sEFFECTS(80, 80, 96, 1, false, 154, 154, 0, false, 0, 0, 0, false, 0, false, 0);

        /// <summary>
        /// A single-frame type: frame count 1, animation speed 0, fade set with a timer of 5, drawn
        /// at 64 × 64 from a 32 × 32 frame.
        /// </summary>
        private static sEFFECTS Effect_15 = new sEFFECTS(32, 32, 1, 0, false, 64, 64, 0, true, 5, 0, 0, false, 2, false, .1f);
        /// <summary>
        /// Effect_16 to Effect_20 and Effect_23 are the only types with ping set.
        /// </summary>
        private static sEFFECTS Effect_16 = new sEFFECTS(80, 80, 30, 1, true, 80, 80, 0, false, 0, 0, 0, false, 2, false, 0);
        private static sEFFECTS Effect_17 = new sEFFECTS(100, 100, 6, 2, true, 100, 100, 0, false, 0, 0, 0, false, 2, false, 0);
        private static sEFFECTS Effect_18 = new sEFFECTS(100, 100, 24, 1, true, 100, 100, 0, false, 0, 0, 0, false, 2, false, 0);
        private static sEFFECTS Effect_19 = new sEFFECTS(100, 100, 5, 2, true, 100, 100, 0, false, 0, 0, 0, false, 2, false, 0);
        private static sEFFECTS Effect_20 = new sEFFECTS(48, 48, 8, 3, true, 80, 80, 0, false, 0, 0, 0, false, 2, false, 0);
        /// <summary>
        /// Effect_21 and Effect_22 load the same texture and differ only in depth, 2 against 0.
        /// </summary>
        private static sEFFECTS Effect_21 = new sEFFECTS(80, 80, 24, 1, false, 48, 48, 0, true, 0, 0, 0, false, 2, false, 0);
        private static sEFFECTS Effect_22 = new sEFFECTS(80, 80, 24, 1, false, 48, 48, 0, true, 0, 0, 0, false, 0, false, 0);
        /// <summary>
        /// The largest frames in the table, 256 × 256.
        /// </summary>
        private static sEFFECTS Effect_23 = new sEFFECTS(256, 256, 48, 1, true, 256, 256, 0, false, 0, 0, 0, false, 2, false, 0);
        /// <summary>
        /// Static fields initialize in textual order, so every Effect_XX value must stay declared
        /// above the Effects table; if they were moved below it, the table would copy default,
        /// all-zero structs.
        /// </summary>
        private static sEFFECTS Effect_24 = new sEFFECTS(72, 72, 74, 1, false, 72, 72, 0, false, 0, 0, 0, false, 0, false, 0);
        // Table of possible effects (indexed by EFFECTS_XXX)
        public static sEFFECTS[] Effects = new sEFFECTS[]{
                                                Effect_00,
                                                Effect_01,
                                                Effect_02,
                                                Effect_03,
                                                Effect_04,
                                                Effect_05,
                                                Effect_06,
                                                Effect_07,
                                                Effect_08,
                                                Effect_09,

                                                Effect_10,
                                                Effect_11,
                                                Effect_12,
                                                Effect_13,
                                                Effect_14,
                                                Effect_15,
                                                Effect_16,
                                                Effect_17,
                                                Effect_18,
                                                Effect_19,
                                                Effect_20,

                                                Effect_21,
                                                Effect_22,
                                                Effect_23,
                                                Effect_24

                                                                  };

        // Description: Cosntructor for the EffectsManager.
        public cEffectManager()
        {
            // Every slot is filled before any effect can be created, so the scans below never meet
            // a null entry.
            for (int i = 0; i < MAX_EFFECTS; i++) // Initialize all the effects
                Effect[i] = new cEffect(i);
            iNumLoaded = 0;
            {  // Load all texture effect graphics.
                string sName;
                // Loads into the static table, so constructing a second manager reloads every
                // entry, and ContentManager returns its cached textures for names it already
                // holds. Program.game.Content must be ready before this constructor runs.
                for (int j = 0; j < EFFECTS_NUM; j++)
                {
                    sName = "sprites/" + sNAMES[j];
                    // Effects[j] is an array element, so this assignment changes the struct stored
                    // in the table; the Effect_XX fields hold separate copies made when the table
                    // was built, and their pTexture stays null.
                    Effects[j].pTexture = Program.game.Content.Load<Texture2D> (sName);
                }
            }
            iNumActiveEffects = 0;
        }

        // Description: Unload the EffectsManager.
        public void Unload()
        {
            for (int i = 0; i < EFFECTS_NUM; i++)  // Unload all effect gfx
            {
                // Disposes the shared static textures and drops them from the content cache, and
                // every type's texture is then set to null. A manager must be constructed again
                // before effects can draw; it loads the textures afresh.
                Program.game.Content.UnloadAsset(Effects[i].pTexture.Name);
                Effects[i].pTexture = null;
            }
        }

        // Description: Update all elements in the EffectsManager.
        public void Update()
        {
            iNumActiveEffects = 0;
            for (int i = 0; i < MAX_EFFECTS; i++) // Update all active effects
            {
                // Every slot is updated, active or not, and is counted after its own Update, so an
                // effect that ends during this call is not counted.
                Effect[i].Update();
                if (Effect[i].bActive == true)
                    iNumActiveEffects++;
            }
        }

        // Description: Draw all elements in the EffectsManager.
        public void Draw(SpriteBatch _Drawer, int _depth)
        {
            // Visits all 1500 slots with the same depth argument; whether an inactive effect, or
            // one of another depth, draws anything is left to cEffect.Draw.
            for (int i = 0; i < MAX_EFFECTS; i++) // Draw all active effects
                Effect[i].Draw(_Drawer, _depth);
        }

        // Description: Create an effect in the free index without color.
        public int CreateAndPlaceEffect(Vector2 _pos, int _which)
        {
            // First-fit scan from index 0, so low slots are reused first and a full pool costs
            // 1500 checks per call.
            for (int i = 0; i < MAX_EFFECTS; i++)  // Find a free one
                if (Effect[i].bActive == false)
                {
                    // This overload passes colour index 0.
                    Effect[i].Init(_pos, _which, 0);
                    return i;
                }
            // -1 means all 1500 slots are active and nothing was created; callers that store the
            // index must check for it.
            return (-1);
        }

        // Description: Create an effect in the free index.
        public void CreateAndPlaceEffect(Vector2 _pos, int _which, int _color)
        {
            // Same first-fit scan, but nothing is returned, so a request made while the pool is
            // full is dropped without notice.
            for (int i = 0; i < MAX_EFFECTS; i++)  // Find a free one
                if (Effect[i].bActive == false)
                {
                    Effect[i].Init(_pos, _which, _color);
                    break;
                }
        }

        // Description: Stop all effects.
        public void StopAllEffects()
        {
            // Only bActive is cleared; each effect's other fields stay as they were until Init
            // reuses the slot.
            for (int i = 0; i < MAX_EFFECTS; i++)  // Stop all
                Effect[i].bActive = false;
            iNumActiveEffects = 0;
        }
    }
}
