/*
 * Runs one player in a side-scrolling shooter: it loads the sprites, reads keyboard and gamepad
 * input, moves and animates the character, and draws it with its shadow, health, ammo and
 * multiplier icons. Each update, Update calls UpdateLocalInput through GetInputBasedOnType, which
 * returns a direction and also sets the action and jump flags that Update reads right after.
 * Shared static arrays tie player slots to controllers, and Update, Draw and AddToScore do nothing
 * for a slot whose controller index is -1. Timed pickups use two arrays, one for remaining
 * duration and one for displayed strength, and this class moves and retires the effect manager
 * slots that show them. Damage, pickups, scoring and the static target queries all work against
 * the shared in-game state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    /// <summary>
    /// One instance per player slot; the in-game state owns these in its Player array, and the
    /// static helpers index that array up to Game1.MAX_GAMERS.
    /// </summary>
    public class cPlayer
    {
        /// <summary>
        /// Number of same-sheet player models loaded, and also the count that Unload releases.
        /// </summary>
        private static int NUM_PLAYER_MODELS = 4;

        /// <summary>
        /// Size of one living frame in the sprite sheet; FindAnimFrameOffsets and Draw use it to
        /// cut the source rectangle.
        /// </summary>
        public const int PLAYER_WIDTH = 80;
        public const int PLAYER_HEIGHT = 80;

        /// <summary>
        /// The death sheet uses wider 120 by 80 frames, so its frames are laid out with a different
        /// number per row than the living ones.
        /// </summary>
        public const int PLAYER_DEAD_WIDTH = 120;
        public const int PLAYER_DEAD_HEIGHT = 80;

        public const int PLAYER_RADIUS = 36;

        public const int PLAYER_START_X = 400;

        /// <summary>
        /// Only tested as nonzero: the death animation ends when the frame passes 75, not when this
        /// count runs out.
        /// </summary>
        public const int PLAYER_DEAD_TIME = 100;
        /// <summary>
        /// After a dust puff the timer is reset to 8 and counts down to 0, so a puff spawns every 9
        /// updates while on the ground.
        /// </summary>
        public const int DUST_TIMER = 8;

        /// <summary>
        /// Frames of invulnerability after a hit; while it runs, TakeDamage returns early and Draw
        /// flashes the sprite.
        /// </summary>
        public const int TIMER_OUCH = 85;

        /// <summary>
        /// Clamp box for the player's top-left position; X spans 120 to 900, a range of 780 that
        /// the scroll speed formula divides by.
        /// </summary>
        public const int PLAYER_TOP_LIMIT = 108;
        public const int PLAYER_BOTTOM_LIMIT = 528;
        public const int PLAYER_RIGHT_LIMIT = 900;
        public const int PLAYER_LEFT_LIMIT = 120;
        public const int PLAYER_X_AREA = PLAYER_RIGHT_LIMIT - PLAYER_LEFT_LIMIT;

        public const int SCROLL_SPEED_MULTIPLIER = 9; // pixels per second default roughly speaking
        public const int SCROLL_SPEED_BASE = 2;

        /// <summary>
        /// Updates between free bullets once the level is above 4.
        /// </summary>
        public const int BULLETADD_TIMER = 40;

        public const int SPECIAL_WIDTH = 40;
        public const int SPECIAL_START_SIZE = 40;
        public const int SPECIAL_SHIELD_DURATION = 4;
        public const int SPECIAL_MULTIX2_DURATION = 5;
        public const int SPECIAL_BULLETS_DURATION = 10;

        public const int PLAYER_HEALTHBARWIDTH = 64;

        // 0 - idle 1
        // 1 - idle 2
        // 2 - shooting 1 
        // 3 - shooting 2
        // 4 - dead
        public static int[] iAnimationList = { 0, 16, 16, 16, 32, 14, 0, 1, 0, 1 };

        /// <summary>
        /// Muzzle point relative to the player's top-left, used to place new bullets.
        /// </summary>
        public static int PLAYER_BULLET_OFFX = 56;
        public static int PLAYER_BULLET_OFFY = 58;


        // jumping lookup
        public static int[] iJumpOffsets = { 0, 15, 25, 35, 45, 50, 60, 60, 50, 45, 35, 25, 15, 0 };
        /// <summary>
        /// Only the nonzero start matters, since the jump ends when the animation frame passes 46.
        /// The shadow offset table has 14 entries, one for each jump frame 32 to 45.
        /// </summary>
        public const int PLAYER_JUMP_TIMER = 90;

        // vars
        Texture2D[] Models;
        /// <summary>
        /// Shadows are drawn with the same source rectangle as the body, so these sheets share the
        /// body sheets' layout.
        /// </summary>
        private Texture2D ModelsShadow;
        private Texture2D ModelsDeadShadow;

        private Texture2D pHealthBarTexture;
        private Texture2D pHealthBarFrameTexture;

        /// <summary>
        /// Maps each player slot to a controller index; -1 marks an unused slot. Values are cast to
        /// PlayerIndex and used to index the pad arrays, so they must be 0 to 3.
        /// </summary>
        public static int[] iControllerIndex = { -1, -1, -1, -1 };
        public static int[] iMultiPlayerTeam = new int[Game1.MAX_GAMERS];
        /// <summary>
        /// The slot of this player in the shared arrays; set by Initalize.
        /// </summary>
        public int iIndex;

        // Local data.
        public static int[] iStartPositions = { 400, 125, 400, 250, 400, 375, 400, 500 };

        /// <summary>
        /// Top-left of the sprite in screen space; effects get the scroll position added before
        /// placement. The start table holds X, Y pairs, and Initalize reads the Y at odd index
        /// 2*slot+1: 125, 250, 375 or 500.
        /// </summary>
        public Vector2 vPosition;
        /// <summary>
        /// Index into the sprite sheet. Idle frames are 0 to 15, shooting 16 to 31, and jump 32 to
        /// 45; when dead, 0 to 74 in the death sheet.
        /// </summary>
        public float fCurFrame;
        /// <summary>
        /// Nonzero while a jump animation runs; the jump ends by clearing this when the frame
        /// passes the end of the jump range.
        /// </summary>
        public int iJumping;
        public int iScore;
        public float fHealth;
        public float fRadius;

        public int iAmmoCount;
        private bool bActionPressed;
        private bool bJumpPressed;

        public bool bDead;
        /// <summary>
        /// Nonzero while the death animation plays; Update sets it to 0 when the last frame is
        /// reached.
        /// </summary>
        public int iDeadTimer;
        public int iOuchTimer;
        /// <summary>
        /// Slot in the effect manager for the hit effect, or -1 when none. The shield, bullet power
        /// and bullet speed slots below follow the same rule.
        /// </summary>
        public int iOuchIndex = -1;

        /// <summary>
        /// Drives the entry slide: it starts at -40 and grows by 7 each update until it reaches
        /// PLAYER_START_X.
        /// </summary>
        public int iStartTimer;

        public string sGamertag;

        public int bulletAddTimer;

        /// <summary>
        /// iSpecial holds remaining updates for each of the six pickups, and iSpecialCount holds a
        /// 0 to 100 strength that grows while active and fades afterward. A pickup counts as in
        /// effect while either value is above zero.
        /// </summary>
        public int[] iSpecial;
        public int[] iSpecialCount;

        public int iMultix2;
        public int iMultix2Count;

        public int iShield;
        public int iShieldCount;
        public int iShieldIndex = -1;

        public int iDustTimer;

        private Texture2D[] pSpecialTexture;
        /// <summary>
        /// Index order matters: 0 shield, 1 and 2 bullet boosts with follow effects, 3 to 5 score
        /// multipliers. The same names load the icon textures.
        /// </summary>
        public string[] sSPECIALNAMES = { "shield", "bpower", "bspeed", "multi2", "multi3", "multi10" };
        public int iBPowerIndex = -1;
        public int iBSpeedIndex = -1;

        /// <summary>
        /// Loads every texture through the game's content manager. Slots 0 to 3 of Models all hold
        /// the same sheet and are told apart by tint in Draw; slot 4 holds the death sheet.
        /// </summary>
        public cPlayer()
        {
            // Load the media we declared in game1 class.
            Models = new Texture2D[NUM_PLAYER_MODELS * 2];

            int curArrayIndex = 0;
            string sFile;
            sFile = "sprites/player1_spr";
            Models[curArrayIndex++] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/player1_spr";
            Models[curArrayIndex++] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/player1_spr";
            Models[curArrayIndex++] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/player1_spr";
            Models[curArrayIndex++] = Program.game.Content.Load<Texture2D>(sFile);


            sFile = "sprites/player1_spr_death";
            Models[curArrayIndex++] = Program.game.Content.Load<Texture2D>(sFile);

            sFile = "sprites/player1_spr_shad";
            ModelsShadow = Program.game.Content.Load<Texture2D>(sFile);

            sFile = "sprites/player1_spr_death_shad";
            ModelsDeadShadow = Program.game.Content.Load<Texture2D>(sFile);

            sFile = "sprites/healthbar";
            pHealthBarTexture = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/healthbarframe";
            pHealthBarFrameTexture = Program.game.Content.Load<Texture2D>(sFile);


            // Six icon textures, one per entry in sSPECIALNAMES, in the same order.
            this.pSpecialTexture = new Texture2D[6];
            sFile = "sprites/" + this.sSPECIALNAMES[0];
            this.pSpecialTexture[0] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/" + this.sSPECIALNAMES[1];
            this.pSpecialTexture[1] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/" + this.sSPECIALNAMES[2];
            this.pSpecialTexture[2] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/" + this.sSPECIALNAMES[3];
            this.pSpecialTexture[3] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/" + this.sSPECIALNAMES[4];
            this.pSpecialTexture[4] = Program.game.Content.Load<Texture2D>(sFile);
            sFile = "sprites/" + this.sSPECIALNAMES[5];
            this.pSpecialTexture[5] = Program.game.Content.Load<Texture2D>(sFile);



            // Both pickup arrays are sized to match the six pickup names.
            this.iSpecial = new int[6];
            this.iSpecialCount = new int[6];
        }

        /// <summary>
        /// Releases the first four model assets by name and nulls their slots; the other textures
        /// stay loaded.
        /// </summary>
        public void Unload()
        {
            for (int i = 0; i < NUM_PLAYER_MODELS; i++)
            {
                Program.game.Content.UnloadAsset(Models[i].Name);
                Models[i] = null;
            }
        }

        /// <summary>
        /// Resets a slot for a new run. Only a slot with a controller is placed off screen at X =
        /// -40 on its start row and counted in cLevel.iNumactivePlayers. Score and health are not
        /// set here.
        /// </summary>
        public void Initalize(int _iIndex)
        {
            iIndex = _iIndex;
            this.sGamertag = "Player #" + iIndex;

            // For slot 2 the Y is iStartPositions[5], which is 375.
            if (iControllerIndex[iIndex] != -1)
            {
                vPosition.X = -PLAYER_WIDTH / 2;
                vPosition.Y = iStartPositions[(iIndex * 2) + 1];
                cLevel.iNumactivePlayers++;
            }

            fRadius = PLAYER_RADIUS;

            // Ammo is cleared only on the first levels, so later levels keep the count from
            // before. Trial mode then overrides this with a full 100.
            if (cLevel.iLevel < 3)
            {
                iAmmoCount = 0;
            }

            if (Guide.IsTrialMode == true)
            {
                iAmmoCount = 100;
            }

            bDead = false;
            iJumping = 0;
            iDeadTimer = 0;
            iOuchTimer = 0;

            for (int i = 0; i < 6; i++)
            {
                iSpecial[i] = 0;
                iSpecialCount[i] = 0;
            }

            fCurFrame = 0;
            // -(400 / 10) = -40, the same value as the off-screen start X, so the first update
            // moves the player to -33.
            iStartTimer = -(PLAYER_START_X / 10);
            iDustTimer = 0;

            iOuchIndex = -1;
            iShieldIndex = -1;
            iBPowerIndex = -1;
            iBSpeedIndex = -1;
        }

        /// <summary>
        /// Advances the player by one update: entry slide, movement, pushing apart from other
        /// players, shooting or jumping, scroll speed, death and hit timers, and pickup fading. The
        /// local scroll speed stays 0 unless the player is in control, which also slows the run
        /// animation during the slide.
        /// </summary>
        public void Update(float _GameTime)
        {
            cInGameState GameState;
            // Taken each call; the cast assumes the in-game state is registered under AS_INGAME.
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            float fScrollSpeed;
            fScrollSpeed = 0;

            // Update the player's position, animation, etc.
            if (iControllerIndex[iIndex] == -1)
            {
                return;
            }

            // A dead player drifts left with the last scroll speed. Once the death animation has
            // finished and iDeadTimer is 0, nothing else runs.
            if (bDead)
            {
                vPosition.X -= GameState.fLastScrollSpeed;
                if (iDeadTimer == 0)
                {
                    return;
                }
            }

            // update gamertag
            PlayerIndex pIndex = (PlayerIndex)iControllerIndex[iIndex];
            // Replaces the placeholder name with the signed-in gamer's tag when there is one.
            SignedInGamer player = SignedInGamer.SignedInGamers[pIndex];
            if (player != null)
            {
                this.sGamertag = player.Gamertag;
            }

            // From -40, the slide reaches 400 on the 63rd update, since -40 + 7 * 63 = 401. Until
            // then X follows the timer and input is not read.
            iStartTimer += 7;

            if (iStartTimer < PLAYER_START_X)
            {
                vPosition.X = iStartTimer;
            }
            else if (iDeadTimer == 0)
            {
                // Clamped so the start check above stays false from here on.
                iStartTimer = PLAYER_START_X;

                // Reading input here also sets bJumpPressed and bActionPressed for the checks
                // below. Movement is 10 pixels per unit of direction, or 7.5 while jumping.
                if (iJumping == 0)
                {
                    vPosition += 10 * GetInputBasedOnType(iIndex);
                }
                else
                {
                    vPosition += 7.5f * GetInputBasedOnType(iIndex);
                }

                Vector2 vDist = Vector2.Zero;

                // Pushes overlapping living players apart: this one moves back by 10 percent of
                // the gap and the other forward by 3 percent. For another player 50 pixels to the
                // right, this one moves 5 left and the other 1.5 right.
                for (int i = 0; i < Game1.MAX_GAMERS; i++)
                {
                    if (i != iIndex)
                    {
                        if (GameState.Player[i].bDead == false)
                        {
                            vDist = GameState.Player[i].vPosition - vPosition;
                            if (vDist.Length() < 72)
                            {
                                vPosition -= 0.1f * vDist;
                                GameState.Player[i].vPosition += 0.03f * vDist;
                            }
                        }
                    }
                }

                // The clamp comes after the push, so a push never leaves this player outside the
                // box.
                if (vPosition.X < PLAYER_LEFT_LIMIT)
                {
                    vPosition.X = PLAYER_LEFT_LIMIT;
                }
                if (vPosition.X > PLAYER_RIGHT_LIMIT)
                {
                    vPosition.X = PLAYER_RIGHT_LIMIT;
                }

                if (vPosition.Y < PLAYER_TOP_LIMIT)
                {
                    vPosition.Y = PLAYER_TOP_LIMIT;
                }
                if (vPosition.Y > PLAYER_BOTTOM_LIMIT)
                {
                    vPosition.Y = PLAYER_BOTTOM_LIMIT;
                }

                // past level 4 we add a bullet every so often
                if (cLevel.iLevel > 4)
                {
                    // bulletAddTimer starts at 0, so the first update past level 4 adds a bullet
                    // at once, then one every 40 updates. AddAmmo caps the total at 100.
                    bulletAddTimer -= 1;
                    if (bulletAddTimer <= 0)
                    {
                        AddAmmo(1);
                        bulletAddTimer = BULLETADD_TIMER;
                    }
                }

                // Jumping wins over shooting, and neither starts in mid-jump. A jump starts the
                // animation at frame 32.
                if (bJumpPressed == true && iJumping == 0)
                {
                    iJumping = PLAYER_JUMP_TIMER;
                    fCurFrame = iAnimationList[4];
                    Sound.PlayCue(Sounds.PLAYER_JUMP);
                }
                else if (bActionPressed == true && iAmmoCount > 0 && iJumping == 0)
                {
                    // Keyboard fire is read as held, so holding it fires every update, while pad
                    // buttons fire only on a new press.
                    Vector2 vBullet;
                    vBullet = vPosition;
                    vBullet.X += PLAYER_BULLET_OFFX;
                    vBullet.Y += PLAYER_BULLET_OFFY;
                    GameState.BulletManager.CreateAndPlaceBullet(vBullet, iIndex);
                    
                    // bullet smoke
                    vBullet.X += GameState.fScrollPos + GameState.fScrollSpeed + 24;
                    // The gun flash is placed with the scroll position and speed added plus 24 to
                    // the right and 32 up, while the bullet itself gets the unshifted muzzle
                    // point.
                    vBullet.Y -= 32;
                    GameState.EffectManager.CreateAndPlaceEffect(vBullet, cEffectManager.EFFECTS_GUNFLASH);
                    


                    Sound.PlayCue(Sounds.PLAYER_SHOOT);
                    iAmmoCount--;

                    // With the last bullet gone, the frame moves back 16 from the shooting range
                    // into the matching idle frame, for example 20.3 to 4.3.
                    if (iAmmoCount == 0)
                    {
                        fCurFrame -= iAnimationList[3];
                    }
                }

                // update where the player is
                fScrollSpeed = SCROLL_SPEED_BASE + SCROLL_SPEED_MULTIPLIER * ((vPosition.X - PLAYER_LEFT_LIMIT) / (PLAYER_X_AREA));
                
                // The scroll speed ranges from 2 at the left limit to 11 at the right. At the
                // start X of 400 it is 2 + 9 * (280 / 780), about 5.23. Each player can only raise
                // the shared speed, so the player furthest right sets it.
                if (fScrollSpeed > GameState.fScrollSpeed)
                {
                    GameState.fScrollSpeed = fScrollSpeed;
                }
            }

            // The death animation runs 0.45 frames per update, so it reaches 75 after 167 updates.
            // It then holds on frame 74, the last death frame.
            if (iDeadTimer > 0)
            {
                // update animation and how quickly it fades
                fCurFrame += 0.45f;

                // The count was already lowered by TakeDamage, so 0 here means every player is
                // dead and the scrolling stops.
                if (cLevel.iNumactivePlayers == 0)
                {
                    GameState.fScrollSpeed = 0;
                }

                if (fCurFrame >= 75)
                {
                    iDeadTimer = 0;
                    fCurFrame = 74;
                    // Only the last player to finish dying triggers game over and its sounds.
                    if (cLevel.iNumactivePlayers == 0)
                    {
                        cLevel.SetGameOver();
                        Sound.PlayCue(Sounds.PLAYER_ALLDEAD);

                        Sound.PlayMusic(Sounds.MUSIC_GAMEOVER);
                    }
                }
            }
            else if (bDead == false)
            {
                // Makes the hit effect and the shield and bullet boost effects follow the player,
                // converting the screen position to world space with the scroll position and
                // speed.
                if (iOuchTimer > 0 ||
                    iSpecial[0] > 0 || iSpecialCount[0] > 0 ||
                    iSpecial[1] > 0 || iSpecialCount[1] > 0 ||
                    iSpecial[2] > 0 || iSpecialCount[2] > 0)
                {
                    Vector2 vBullet;
                    vBullet = vPosition;
                    vBullet.X += GameState.fScrollPos + GameState.fScrollSpeed;
                    if (iOuchIndex >= 0)
                    {
                        GameState.EffectManager.Effect[iOuchIndex].vPosition = vBullet;
                    }
                    if (iShieldIndex >= 0)
                    {
                        // Centers a 100-pixel box around the shrinking effect. For a draw width of
                        // 60 the shift is (100 - 60 - 8) / 2 = 16 pixels.
                        vBullet.X += (100 - GameState.EffectManager.Effect[iShieldIndex].iDrawWidth - 8) / 2;
                        vBullet.Y += (100 - GameState.EffectManager.Effect[iShieldIndex].iDrawHeight - 8) / 2;
                        GameState.EffectManager.Effect[iShieldIndex].vPosition = vBullet;
                    }

                    if (iBPowerIndex >= 0)
                    {
                        vBullet.X += (100 - GameState.EffectManager.Effect[iBPowerIndex].iDrawWidth - 8) / 2;
                        vBullet.Y += (100 - GameState.EffectManager.Effect[iBPowerIndex].iDrawHeight - 8) / 2;
                        GameState.EffectManager.Effect[iBPowerIndex].vPosition = vBullet;
                    }
                    if (iBSpeedIndex >= 0)
                    {
                        vBullet.X += (100 - GameState.EffectManager.Effect[iBSpeedIndex].iDrawWidth - 8) / 2;
                        vBullet.Y += (100 - GameState.EffectManager.Effect[iBSpeedIndex].iDrawHeight - 8) / 2;
                        GameState.EffectManager.Effect[iBSpeedIndex].vPosition = vBullet;
                    }
                }
                // The jump ends when the frame reaches 32 + 14 = 46, which takes 56 updates at
                // 0.25 per update. The frame then goes back to idle 0.
                if (iJumping > 0)
                {
                    fCurFrame += 0.25f;
                    if (fCurFrame >= iAnimationList[5] + iAnimationList[4])
                    {
                        fCurFrame = 0;
                        iJumping = 0;
                    }
                }
                else if (iJumping == 0)
                {
                    // update animation
                    if (iDustTimer == 0)
                    {
                        // Dust is dropped in world space just below the feet with a random Y
                        // jitter of 8 to 23 pixels and faint alpha.
                        iDustTimer = DUST_TIMER;
                        Vector2 vPos = vPosition;
                        vPos.X += 8 + GameState.fScrollPos;
                        vPos.Y += (8 + (int)(Program.game.Rand.NextDouble() * 16));
                        int iEffectIndex = GameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_DUST2);
                        GameState.EffectManager.Effect[iEffectIndex].fBaseAlpha = 0.2f;
                    }
                    else
                    {
                        iDustTimer--;
                    }
                    // With ammo the run cycle loops within frames 16 to 31, otherwise within 0 to
                    // 15. It steps faster as the scroll speed rises: at speed 5 each update adds
                    // 0.35.
                    if (iAmmoCount > 0)
                    {
                        fCurFrame += 0.2f + fScrollSpeed * 0.03f;
                        if (fCurFrame < iAnimationList[2])
                        {
                            fCurFrame = iAnimationList[2];
                        }
                        if (fCurFrame >= iAnimationList[3] + iAnimationList[2])
                        {
                            fCurFrame -= iAnimationList[3];
                        }
                    }
                    else
                    {
                        fCurFrame += 0.2f + fScrollSpeed * 0.03f;
                        if (fCurFrame >= iAnimationList[1])
                        {
                            fCurFrame -= iAnimationList[1];
                        }
                    }
                }
            }

            // When the hit window runs out, the hit effect is switched off and its slot is
            // released.
            if (iOuchTimer > 0)
            {
                iOuchTimer--;
                if (iOuchTimer <= 0)
                {
                    if (iOuchIndex != -1)
                    {
                        GameState.EffectManager.Effect[iOuchIndex].bActive = false;
                        iOuchIndex = -1;
                    }
                }
            }

            // Ages every pickup: while its duration lasts, strength rises by 1 per update up to
            // 100; afterward strength drops by 8 per update and the matching effect shrinks by 4
            // pixels per update.
            for (int i = 0; i < 6; i++)
            {
                if (iSpecial[i] > 0)
                {
                    iSpecial[i]--;
                    iSpecialCount[i]++;
                    if (iSpecialCount[i] > 100)
                    {
                        iSpecialCount[i] = 100;
                    }
                }
                else
                {
                    // A strength of 100 fades out in 13 updates: after 12 it is 4, and the next
                    // drop goes below 0.
                    iSpecialCount[i] -= 8;

                    if (i == 0 && iShieldIndex > -1)
                    {
                        GameState.EffectManager.Effect[iShieldIndex].iDrawWidth -= 4;
                        GameState.EffectManager.Effect[iShieldIndex].iDrawHeight -= 4;
                    }
                    if (i == 1 && iBPowerIndex > -1)
                    {
                        GameState.EffectManager.Effect[iBPowerIndex].iDrawWidth -= 4;
                        GameState.EffectManager.Effect[iBPowerIndex].iDrawHeight -= 4;
                    }
                    if (i == 2 && iBSpeedIndex > -1)
                    {
                        GameState.EffectManager.Effect[iBSpeedIndex].iDrawWidth -= 4;
                        GameState.EffectManager.Effect[iBSpeedIndex].iDrawHeight -= 4;
                    }

                    // Strength is clamped to 0, and the follow effect is switched off and its slot
                    // released.
                    if (iSpecialCount[i] < 0)
                    {
                        iSpecialCount[i] = 0;
                        if (i == 0 && iShieldIndex > -1)
                        {
                            GameState.EffectManager.Effect[iShieldIndex].bActive = false;
                            iShieldIndex = -1;
                        }
                        if (i == 1 && iBPowerIndex > -1)
                        {
                            GameState.EffectManager.Effect[iBPowerIndex].bActive = false;
                            iBPowerIndex = -1;
                        }
                        if (i == 2 && iBSpeedIndex > -1)
                        {
                            GameState.EffectManager.Effect[iBSpeedIndex].bActive = false;
                            iBSpeedIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the gamertag, the body and shadow, then the health and ammo bars and the
        /// multiplier icons. A dead player gets only the death frame, and a player still sliding in
        /// gets no bars. Every color takes the STAGE_3_ALPHA fade value.
        /// </summary>
        public void Draw(SpriteBatch _Drawer)
        {
            // Draw the player.
            if (iControllerIndex[iIndex] == -1)
            {
                return;
            }

            Vector4 vColor;

            // During the hit window the tint swaps to color 4 in blocks of 5 updates. With a timer
            // of 80 to 84, 16 is even and the swap applies; at 75 to 79 it does not.
            if (iOuchTimer > 0 && ((iOuchTimer / 5) & 1) == 0)
            {
                vColor = Game1.ColDefs[4].ToVector4();
            }
            else
            {
                vColor = Game1.ColDefs[iIndex].ToVector4();
            }

            vColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            Color col = new Color(vColor);

            vColor = Game1.ColDefs[0].ToVector4();
            vColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            Color darkcol = new Color(vColor);

            vColor = Game1.ColDefs[0].ToVector4();
            vColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            Color shadcol = new Color(vColor);


            Color gamertagcolor = Color.Silver;
            gamertagcolor.A = (byte)(Program.game.fAlpha[Game1.STAGE_3_ALPHA] * 255);
            // The name is drawn at the sprite's top-left in silver, with alpha from the same fade
            // value.
            _Drawer.DrawString(Program.game.Menu.Font1, sGamertag, vPosition, gamertagcolor, 0, Vector2.Zero, 1, SpriteEffects.None, 0);


            Vector2 vOffset;
            if (bDead == false && iDeadTimer == 0)
            {
                // not dead

                vOffset = FindAnimFrameOffsets((int)fCurFrame, PLAYER_WIDTH, PLAYER_HEIGHT);
                // The shadow uses the same frame rectangle from its own sheet. For frame 30 this
                // is X 400 and Y 80 in the sheet.
                Rectangle RectSourceRect = new Rectangle((int)vOffset.X, (int)vOffset.Y, PLAYER_WIDTH, PLAYER_HEIGHT);

                Vector2 vShadOffset = vPosition;
                vShadOffset.X -= 20;
                vShadOffset.Y += 48;

                if (iJumping > 0)
                {
                    // During a jump the shadow drops while the body stays put. At frame 38 the
                    // table index is 6, so the shadow moves 60 pixels lower.
                    int iOff = (int)fCurFrame - iAnimationList[4];
                    vShadOffset.Y += iJumpOffsets[iOff];
                }

                _Drawer.Draw(ModelsShadow, vShadOffset, RectSourceRect, shadcol);
                _Drawer.Draw(Models[iIndex], vPosition, RectSourceRect, col);
            }
            else
            {
                // dead!
                Vector2 vDeadPosition = vPosition;
                vDeadPosition.X -= 20;

                // The death sheet is cut with 120-pixel frames and the body is drawn 20 pixels
                // left, so the wider frame stays over the same spot.
                vOffset = FindAnimFrameOffsets((int)fCurFrame, PLAYER_DEAD_WIDTH, PLAYER_DEAD_HEIGHT);
                Rectangle RectSourceRect = new Rectangle((int)vOffset.X, (int)vOffset.Y, PLAYER_DEAD_WIDTH, PLAYER_DEAD_HEIGHT);

                Vector2 vShadOffset = vPosition;
                vShadOffset.X -= 30;
                vShadOffset.Y += 48;
                _Drawer.Draw(ModelsDeadShadow, vShadOffset, RectSourceRect, shadcol);
                _Drawer.Draw(Models[4], vDeadPosition, RectSourceRect, col);

            }

            // The bars and icons are skipped for a dead player and during the entry slide.
            if (bDead)
	{
		return;
	}

            if( iStartTimer < PLAYER_START_X )
            {
                return;
            }

            Vector2 vpDrawStart;
            Rectangle pHBR;
            int iHBW;

            // The health bar sits just under the 80-pixel sprite. It is drawn on whole pixels so
            // the frame texture lines up with the fill.
            vpDrawStart = vPosition;
            vpDrawStart.Y += PLAYER_HEIGHT;

            // Color 11 is used at 75 health or more, then 12, 13 and 14 at each drop of 25.
            vColor = Game1.ColDefs[11].ToVector4();
            if (fHealth < 75 && fHealth >= 50)
            {
                vColor = Game1.ColDefs[12].ToVector4();
            }
            else if (fHealth < 50 && fHealth >= 25)
            {
                vColor = Game1.ColDefs[13].ToVector4();
            }
            else if (fHealth < 25)
            {
                vColor = Game1.ColDefs[14].ToVector4();
            }
            vColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            col = new Color(vColor);

            // The fill width scales with health: 50 health gives 64 * 0.5 = 32 pixels.
            iHBW = (int)(PLAYER_HEALTHBARWIDTH * (fHealth / 100));
            vpDrawStart.X = (int)vpDrawStart.X;vpDrawStart.Y = (int)vpDrawStart.Y;
            pHBR = new Rectangle((int)vpDrawStart.X, (int)vpDrawStart.Y, iHBW, 8);
            _Drawer.Draw(pHealthBarTexture, pHBR, col);
            _Drawer.Draw(pHealthBarFrameTexture, vpDrawStart, darkcol);

            // The ammo bar sits 10 pixels below the health bar and uses colors 0, 7, 8 and 9 with
            // the same 25-point steps.
            vpDrawStart.Y += 10;

            vColor = Game1.ColDefs[0].ToVector4();
            if (iAmmoCount < 75 && iAmmoCount >= 50)
            {
                vColor = Game1.ColDefs[7].ToVector4();
            }
            else if (iAmmoCount < 50 && iAmmoCount >= 25)
            {
                vColor = Game1.ColDefs[8].ToVector4();
            }
            else if (iAmmoCount < 25)
            {
                vColor = Game1.ColDefs[9].ToVector4();
            }
            vColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            col = new Color(vColor);

            float fAmmoPercent;
            fAmmoPercent = iAmmoCount;
            // Ammo is capped at 100 for the bar, so the fill never goes past the frame.
            if (fAmmoPercent > 100) { fAmmoPercent = 100; }
            iHBW = (int)(PLAYER_HEALTHBARWIDTH * (fAmmoPercent / 100));
            vpDrawStart.X = (int)vpDrawStart.X;vpDrawStart.Y = (int)vpDrawStart.Y;
            pHBR = new Rectangle((int)vpDrawStart.X, (int)vpDrawStart.Y, iHBW, 8);
            _Drawer.Draw(pHealthBarTexture, pHBR, col);
            _Drawer.Draw(pHealthBarFrameTexture, vpDrawStart, darkcol);

            // Only the three score multiplier icons are drawn here. The shield and bullet boosts
            // show through the effect manager instead.
            for (int i = 3; i < 6; i++)
            {
                Rectangle RectSourceRect;
                RectSourceRect = new Rectangle(0, 0, 48, 48);
                if (iSpecial[i] > 0 || iSpecialCount[i] > 0)
                {
                    vpDrawStart.X = vPosition.X;
                    vpDrawStart.Y = vPosition.Y - 10;

                    // The icon is a square that grows with strength: 100 gives 40 pixels and 50
                    // gives 20. It is centered on a point 10 pixels above the sprite's top-left.
                    iHBW = (int)(SPECIAL_WIDTH * (iSpecialCount[i] / 100f));
                    Rectangle pHBRD;
                    pHBRD = new Rectangle((int)(vpDrawStart.X - iHBW / 2), (int)vpDrawStart.Y - iHBW / 2, iHBW, iHBW);

                    _Drawer.Draw(pSpecialTexture[i], pHBRD, RectSourceRect, darkcol);
                }

            }


        }


        /// <summary>
        /// Combines keyboard and gamepad input for one controller index into a direction, and sets
        /// the action and jump flags as a side effect. Keyboard keys are read only for controllers
        /// 0 and 1, while the pad at this index is always read.
        /// </summary>
        public Vector2 UpdateLocalInput(int _iContIndex)
        {
            cInGameState GameState;
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // The flags are cleared on each call, so they hold only this update's input.
            bActionPressed = false;
            bJumpPressed = false;

            bool up, down, left, right;
            up = false; down = false; left = false; right = false;

            // Insert toggles full screen once a press, for the first keyboard player only.
            if (_iContIndex == 0 && Game1.KeyInput.IsKeyDown(Keys.Insert) == true && !Game1.OldKeyInput.IsKeyDown(Keys.Insert))
            {
                Program.game.graphics.ToggleFullScreen();
            }

            // Controller 0 uses the arrows, Enter and Right Shift, and controller 1 uses WASD, F
            // and C. These keys are checked as held, not as new presses.
            if (_iContIndex == 0)
            {
                if (Game1.KeyInput.IsKeyDown(Keys.Down))
                { down = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.Up))
                { up = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.Left))
                { left = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.Right))
                { right = true; }

                if (Game1.KeyInput.IsKeyDown(Keys.Enter))
                { bActionPressed = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.RightShift))
                { bJumpPressed = true; }
            }
            else if (_iContIndex == 1)
            {
                if (Game1.KeyInput.IsKeyDown(Keys.S))
                { down = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.W))
                { up = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.A))
                { left = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.D))
                { right = true; }

                if (Game1.KeyInput.IsKeyDown(Keys.F))
                { bActionPressed = true; }
                if (Game1.KeyInput.IsKeyDown(Keys.C))
                { bJumpPressed = true; }
            }

            {
                // The D-pad adds to the keyboard directions; down is checked before up and left
                // before right.
                if (Game1.PadInput[_iContIndex].DPad.Down == ButtonState.Pressed)
                {
                    down = true;
                }
                else if (Game1.PadInput[_iContIndex].DPad.Up == ButtonState.Pressed)
                {
                    up = true;
                }
            }

            {
                if (Game1.PadInput[_iContIndex].DPad.Left == ButtonState.Pressed)
                {
                    left = true;
                }
                else if (Game1.PadInput[_iContIndex].DPad.Right == ButtonState.Pressed)
                {
                    right = true;
                }
            }

            Vector2 vDir;
            vDir = Vector2.Zero;
            // When both directions of an axis are held, down wins over up and left wins over
            // right.
            if (down == true)
            {
                vDir.Y = 1;
            }
            else if (up == true)
            {
                vDir.Y = -1;
            }
            if (left == true)
            {
                vDir.X = -1;
            }
            else if (right == true)
            {
                vDir.X = 1;
            }

            {
                // Any nonzero stick value replaces that axis from keys or D-pad. Y is negated
                // because the stick reports up as positive while screen Y grows downward.
                if (Math.Abs(Game1.PadInput[_iContIndex].ThumbSticks.Left.Y) > 0.0f)
                {
                    vDir.Y = -Game1.PadInput[_iContIndex].ThumbSticks.Left.Y;
                }
            }
            {
                if (Math.Abs(Game1.PadInput[_iContIndex].ThumbSticks.Left.X) > 0.0f)
                {
                    vDir.X = Game1.PadInput[_iContIndex].ThumbSticks.Left.X;
                }
            }


            // Check whether the X button on the gamepad was newly pressed.
            {
                // Pad X and B both fire, and each counts only on the update it goes from released
                // to pressed.
                if (Game1.PadInput[_iContIndex].Buttons.X == ButtonState.Pressed)
                {
                    if (Game1.OldPadInput[_iContIndex].Buttons.X != ButtonState.Pressed)
                    {
                        bActionPressed = true;
                    }
                }
            }

            {
                if (Game1.PadInput[_iContIndex].Buttons.B == ButtonState.Pressed)
                {
                    if (Game1.OldPadInput[_iContIndex].Buttons.B != ButtonState.Pressed)
                    {
                        bActionPressed = true;
                    }
                }
            }
            {
                // Pad A jumps, also only on a new press.
                if (Game1.PadInput[_iContIndex].Buttons.A == ButtonState.Pressed)
                {
                    if (Game1.OldPadInput[_iContIndex].Buttons.A != ButtonState.Pressed)
                    {
                        bJumpPressed = true;
                    }
                }
            }


            return vDir;
        }


        /// <summary>
        /// Maps a player slot to its controller before reading input. An unused slot is never read,
        /// because Update returns first.
        /// </summary>
        private Vector2 GetInputBasedOnType(int _iIndex)
        {
            return UpdateLocalInput(iControllerIndex[_iIndex]);
        }

        /// <summary>
        /// Caps health at 100; there is no lower bound, and TakeDamage handles reaching 0.
        /// </summary>
        public void AddHealth(float _amount)
        {
            fHealth += _amount;
            if (fHealth > 100)
            {
                fHealth = 100;
            }
        }

        /// <summary>
        /// Caps ammo at 100; negative amounts are not checked.
        /// </summary>
        public void AddAmmo(int _amount)
        {
            iAmmoCount += _amount;
            if (iAmmoCount > 100)
            {
                iAmmoCount = 100;
            }
        }

        /// <summary>
        /// Adds points with the first multiplier still in effect, then passes each score award
        /// threshold now exceeded. Inactive and dead players score nothing. A newly picked
        /// multiplier clears the others' durations but not their fading strength, so an earlier x2
        /// can still apply for a few updates.
        /// </summary>
        public void AddToScore(int _amount)
        {
            if (iControllerIndex[iIndex] == -1)
            {
                return;
            }
            if (bDead)
            {
                return;
            }
            // Only one multiplier applies, checked in order x2, x3, then x10.
            if (iSpecial[3] > 0 || iSpecialCount[3] > 0)
            {
                iScore += _amount * 2;
            }
            else if (iSpecial[4] > 0 || iSpecialCount[4] > 0)
            {
                iScore += _amount * 3;
            }
            else if (iSpecial[5] > 0 || iSpecialCount[5] > 0)
            {
                iScore += _amount * 10;
            }
            else
            {
                iScore += _amount;
            }

            cAwardsState awardsState;
            awardsState = (cAwardsState)(Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS));

            // Every threshold already passed is sent again on each call, so repeat calls rely on
            // GiveAward's own handling.
            if (iScore > 10000)
            {
                awardsState.GiveAward(Awards.SCORE_0);
            }
            if (iScore > 30000)
            {
                awardsState.GiveAward(Awards.SCORE_1);
            }
            if (iScore > 50000)
            {
                awardsState.GiveAward(Awards.SCORE_2);
            }
            if (iScore > 100000)
            {
                awardsState.GiveAward(Awards.SCORE_3);
            }
            if (iScore > 300000)
            {
                awardsState.GiveAward(Awards.SCORE_4);
            }
            if (iScore > 500000)
            {
                awardsState.GiveAward(Awards.SCORE_5);
            }
            if (iScore > 1000000)
            {
                awardsState.GiveAward(Awards.SCORE_6);
            }
            if (iScore > 10000000)
            {
                awardsState.GiveAward(Awards.SCORE_7);
            }
        }


        /// <summary>
        /// Starts or refreshes pickup _what, which must be 0 to 5. A fresh pickup gets 240 updates,
        /// or 600 for the bullet boosts, and replaces any effect of the same kind.
        /// </summary>
        public void SetSpecialActive(int _what)
        {
            cInGameState GameState;
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            Vector2 vPos;
            vPos = vPosition;

            // Pickups reset the duration instead of adding to it. A strength of at least
            // SPECIAL_START_SIZE lets a fresh pickup show at once.
            iSpecial[_what] = 240;
            if (iSpecialCount[_what] < SPECIAL_START_SIZE)
            {
                iSpecialCount[_what] = SPECIAL_START_SIZE;
            }

            // Effects are placed in world space, so the scroll position is added to the screen
            // position.
            vPos.X += GameState.fScrollPos;
            if (_what == 0)
            {
                if (iShieldIndex != -1)
                {
                    // The old effect is switched off before its slot is replaced, so two of the
                    // same kind never show at once.
                    GameState.EffectManager.Effect[iShieldIndex].bActive = false;

                }
                iShieldIndex = GameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_SHIELD);
            }
            if (_what == 1)
            {
                if (iBPowerIndex != -1)
                {
                    GameState.EffectManager.Effect[iBPowerIndex].bActive = false;
                }
                iBPowerIndex = GameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_BPOWER);
                iSpecial[_what] = 600;
            }
            if (_what == 2)
            {
                if (iBSpeedIndex != -1)
                {
                    GameState.EffectManager.Effect[iBSpeedIndex].bActive = false;
                }
                iBSpeedIndex = GameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_BSPEED);
                iSpecial[_what] = 600;
            }

            // Score multipliers exclude each other: the other two durations are zeroed and only
            // the new one gets 240.
            if (_what == 3 || _what == 4 || _what == 5)
            {
                iSpecial[3] = 0;
                iSpecial[4] = 0;
                iSpecial[5] = 0;

                iSpecial[_what] = 240;

            }

        }

        /// <summary>
        /// Applies a hit unless a shield is in effect or the hit window is running. It lowers
        /// health, knocks the player back by 3 percent of _vdelta, and cancels any score
        /// multiplier. At 0 health or below it starts the death sequence; otherwise it starts the
        /// hit window and its effect.
        /// </summary>
        public void TakeDamage(Vector2 _vdelta, float _amount)
        {
            if (iSpecial[0] > 0 || iSpecialCount[0] > 0)
            {
                return;
            }
            if (iOuchTimer != 0)
            {
                // we just got hit?
                return;
            }
            fHealth -= _amount;
            vPosition -= 0.03f * _vdelta;

            iSpecial[3] = 0;
            iSpecial[4] = 0;
            iSpecial[5] = 0;

            if (fHealth <= 0)
            {
                // Death starts the animation at frame 0 on the death sheet and lowers the active
                // count that Update checks for game over. It also stops the bullet boosts.
                bDead = true;
                Program.game.SetVibration(iControllerIndex[iIndex], 3.0f, 1.0f, 1.0f);
                iJumping = 0;
                iDeadTimer = PLAYER_DEAD_TIME;
                cLevel.iNumactivePlayers--;
                fCurFrame = 0;
                Sound.PlayCue(Sounds.PLAYER_DEAD);
                iSpecial[1] = 0;
                iSpecial[2] = 0;
                iBPowerIndex = -1;
                iBSpeedIndex = -1;
                return;
            }

            Sound.PlayCue(Sounds.PLAYER_OUCH);

            Program.game.SetVibration(iControllerIndex[iIndex], 1.0f, 0.5f, 0.5f);
            // The early return above means the timer is always 0 here, so every hit that lands
            // sets the full window.
            if (iOuchTimer == 0)
            {
                iOuchTimer = TIMER_OUCH;
            }
            cInGameState GameState;
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            Vector2 vBullet;
            vBullet = vPosition;
            vBullet.X += GameState.fScrollPos + GameState.fScrollSpeed;

            // Replaces any earlier hit effect with a new one at the player's world position.
            if (iOuchIndex != -1)
            {
                GameState.EffectManager.Effect[iOuchIndex].bActive = false;
            }

            iOuchIndex = GameState.EffectManager.CreateAndPlaceEffect(vBullet, cEffectManager.EFFECTS_OUCH);
        }

        // -- statics

        public static Vector2 FindAnimFrameOffsets(int _frame, int _width, int _height)
        {
            // Turns a frame number into its top-left in a sheet 2048 pixels wide, moving down one
            // row for each full row of frames. With 80-pixel frames a row holds 25, so frame 30
            // ends at 31 * 80 = 2480, more than 2048; it becomes frame 5 on row 1, giving (400,
            // 80).
            int iSpriteFrame = _frame;
            int iWidth;

            iWidth = (iSpriteFrame + 1) * _width;
            int ix, iy;
            ix = 0; iy = 0;
            int iSpritesPerRow = 2048 / _width;
            // For the 120-pixel death frames a row holds 17, so frame 74 goes through rows 1 to 4
            // to frame 6, giving (720, 320).
            while (iWidth > 2048)
            {
                iSpriteFrame -= iSpritesPerRow;
                iy++;
                iWidth = (iSpriteFrame + 1) * _width;
            }
            ix = iSpriteFrame * _width;
            iy = iy * _height;
            Vector2 vO = new Vector2(ix, iy);
            return vO;
        }


        /// <summary>
        /// Picks a random living player with a controller. With 3 candidates and a random value of
        /// 0.7, the index is (int)2.1 = 2. With none, the array's first entry, slot 0, is returned.
        /// </summary>
        public static int FindTargetPlayer()
        {
            cInGameState GameState;
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            int iCount = 0;
            int[] iLiveIndices = new int[Game1.MAX_GAMERS];

            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (GameState.Player[i].bDead == false && iControllerIndex[i] != -1)
                {
                    iLiveIndices[iCount++] = i;
                }
            }

            // NextDouble is below 1, so the index is always below iCount when there is any
            // candidate.
            int iTarget = (int)(Program.game.Rand.NextDouble() * iCount);
            if (iCount == 0)
            {
                iTarget = 0;
            }
            return iLiveIndices[iTarget];
        }

        /// <summary>
        /// Returns the lowest slot whose player is not dead, without checking for a controller, or
        /// 0 when every player is dead.
        /// </summary>
        public static int FindFirstTargetPlayer()
        {
            cInGameState GameState;
            GameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (GameState.Player[i].bDead == false)
                {
                    return i;
                }
            }
            return 0;
        }



    }
}
