/*
 * Holds the instructions menu page and enums shared across the game. The page draws each line of a
 * static text table under its title, stepping 26 pixels down per line. The enums number aliens,
 * specials, animations and sounds by declaration order or explicit values, while Awards defines
 * single-bit flags meant to be combined.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
    /// <summary>
    /// Instructions page: the controls and the pickups; its one item returns to the title page.
    /// </summary>
    public class cInsPage : cMenuScreen
    {
        /// <summary>
        /// Entries of a single space act as blank spacer rows; the 14 lines run from y = 170 to y =
        /// 170 + 13 × 26 = 508, so each added line pushes the bottom down 26 pixels.
        /// </summary>
        private static string[] sInsText =
        {
            "Move:  left stick or D-pad   (keyboard: arrow keys)",
            "Jump:  A   (keyboard: Right Shift)",
            "Fire:  X or B   (keyboard: Enter)",
            "Pause:  Start   (keyboard: Escape)",
            "Second keyboard player:  W A S D to move, C to jump, F to fire",
            " ",
            "Gems score 100, 200 or 500 points",
            "Ammo gives 20 rounds, Full Ammo fills the gun",
            "Oxygen restores 20 health",
            "x2, x3 and x10 multiply your score for a while",
            "Shield keeps you from harm for a while",
            "Bullet Power and Bullet Speed upgrade your shots",
            " ",
            "Reach the key at the end of each stage to finish it"
        };

        public cInsPage()
        {
            Items = new cMenuItem[1] { new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0) };
            sTitleText = "Instructions";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }

        public override void Initalize()
        {
            base.Initalize();
            // Cleared after base.Initalize so the empty value is the one that remains for this
            // page.
            sButtonHelp2 = "";
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            base.Draw(_Drawer);
            Vector2 vPos = new Vector2(250, 170);
            foreach (string s in sInsText)
            {
                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, s, vPos, Color.White);
                vPos.Y += 26;
            }
        }
    }

    /// <summary>
    /// Values follow declaration order, from KEY = 0 to NUM = 31, which is the count of the members
    /// before it; inserting a member shifts every later value.
    /// </summary>
    internal enum ALIEN_IDS
    {
        KEY,
        WALLSHADOW,
        WALLSHADOWBOT,
        TELEPORTSHADOW,
        BUNGEETRACK,

        BOMB,
        GAS,
        GEM,
        GEM1,
        GEM2,

        AMMO,
        AMMOFULL,
        HEALTH,

        MULTIX2,
        MULTIX3,
        MULTIX10,

        SHIELD,
        BPOWER,
        BSPEED,

        WASP,
        BUNGEE,
        ROCK,
        PITA,
        WALL,
        SPIKER,

        BIRD,
        FIGHTER,
        BOOMBA,
        HUNTER,
        FIGHTER2,
        BOOMBA2,
        NUM
    }

		/*
    Awards defined as bits/masks
    with appropriate reserved slots*/
    public enum Awards
    {
        /// <summary>
        /// Each member is one bit, in four groups: LEVEL bits 0–7, SCORE bits 8–15, PICKUP bits
        /// 16–23 and ALIEN bits 24–30, so several awards fit in one int and are tested with &amp;.
        /// </summary>
        LEVEL_0=1,
        LEVEL_1=2,
        LEVEL_2=4,
        LEVEL_3=8,
        LEVEL_4=16,
        LEVEL_5=32,
        LEVEL_6=64,
        LEVEL_7=128,

        SCORE_0=256,
        SCORE_1=512,
        SCORE_2=1024,
        SCORE_3=2048,
        SCORE_4=4096,
        SCORE_5=8192,
        SCORE_6=16384,
        SCORE_7=32768,

        PICKUP_0=65536,
        PICKUP_1=131072,
        PICKUP_2=262144,
        PICKUP_3=524288,
        PICKUP_4=1048576,
        PICKUP_5=2097152,
        PICKUP_6=4194304,
        PICKUP_7=8388608,

        ALIEN_0=16777216,
        ALIEN_1=33554432,
        ALIEN_2=67108864,
        ALIEN_3=134217728,
        ALIEN_4=268435456,
        ALIEN_5=536870912,
        ALIEN_6=1073741824,

		/// <summary>
		/// Bit 31 on its own, not the OR of the other members; 0x80000000 is outside int range, so
		/// unchecked is needed to store it, and the value is negative (int.MinValue).
		/// </summary>
		ALL=unchecked((int)0x80000000),
    }

    /*
    Player animation listing */
    internal enum PLAYER_AL
    {
        RUN = 0,
        RUNGUN = 2,
        JUMP = 4,
        PICKUP = 6,
        OUCH = 8,
        NUM = 9
    }

    /*
    special types for pickups */
    internal enum SPECIAL_ID
    {
        /// <summary>
        /// Its order differs from ALIEN_IDS, so the same name has different values in the two
        /// enums: SHIELD is 0 here and 16 there.
        /// </summary>
        SHIELD,
        BPOWER,
        BSPEED,
        MULTIX2,
        MULTIX3,
        MULTIX10,
        NUM_SPECIALS
    }

    public enum Sounds
    {
        /// <summary>
        /// Numbered by declaration order; the values are passed to Sound.PlayCue and
        /// Sound.PlayMusic.
        /// </summary>
        MENU_POP2,
        MENU_POP,
		MENU_BONUSCOUNT,
		MENU_BONUSPULSE,
        MENU_LOGO,
        MENU_LETSGO,
        COLLECT_BONUS,
        COLLECT_EOL,
        COLLECT_POWERUP,
        COLLECT_BPOWER,
        COLLECT_BSPEED,
        COLLECT_OXYGEN,
        COLLECT_SHIELD,
        COLLECT_AMMO,

        PLAYER_JUMP,
        PLAYER_OUCH,
        PLAYER_SHOOT,
        PLAYER_DEAD,
        PLAYER_ALLDEAD,

        EXPLOSION_SML,
        EXPLOSION_MED,
        EXPLOSION_LGE,
        ALIEN_BOOMBA,
		ALIEN_EOL,
        ALIEN_MISSILE,
        ALIEN_PITA,
        ALIEN_SPIKER,
        ALIEN_WASP,
        ALIEN_BUNGEE,
        MUSIC,
		MUSIC_TITLE,
        MUSIC_LEVELS,
        MUSIC_5THLEVELS,
        MUSIC_EOL,
        MUSIC_GAMEOVER
    }

}
