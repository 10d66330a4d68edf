/*
 * Each instance is one slot of the in-game alien array, and all of its behaviour is driven by the
 * template row cAlienManager.Aliens[iAlienID]. Init copies that row into the slot, applies spawn
 * tweaks for particular IDs and may spawn companion aliens or effects. Update runs once per frame
 * while bActive is set: it moves the alien according to iMoveType, retires it when it leaves the
 * left edge, tests it against every live player and advances its animation. Draw renders it from a
 * 2048-wide texture atlas, but only when asked for the alien's own depth layer. CollideWithPlayer
 * hands out pickups or damage and calls ExplodeAlien to show the blast and add the score.
 * vPosition.X is a world coordinate, the scroll position is subtracted to reach screen space, and
 * Init must run before Update or Draw use a slot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// Size, health, depth, frame count, animation speed, texture and collide type all come from
    /// the template row indexed by iAlienID; the per-slot copies iWidth, iHeight and iRadius can
    /// later grow or shrink without changing the template.
    /// </summary>
    public class cAlien
    {
        /// <summary>
        /// Spawn names for the ALIEN_IDS entries that index cAlienManager.Aliens and sNAMES.
        /// </summary>
        public enum ALIEN_TYPE
        {
            AT_TELEPORT = (int)ALIEN_IDS.KEY,
            AT_BUNGEETRACK = (int)ALIEN_IDS.BUNGEETRACK,
            AT_AMMO = (int)ALIEN_IDS.AMMO,
            AT_AMMOFULL = (int)ALIEN_IDS.AMMOFULL,
            AT_HEALTH = (int)ALIEN_IDS.HEALTH,
            AT_WASP = (int)ALIEN_IDS.WASP,
            AT_BUNGEE = (int)ALIEN_IDS.BUNGEE,
            AT_PITA = (int)ALIEN_IDS.PITA,
            AT_WALL = (int)ALIEN_IDS.WALL,
            AT_SPIKER = (int)ALIEN_IDS.SPIKER,
            AT_BIRD = (int)ALIEN_IDS.BIRD,
            AT_FIGHTER1 = (int)ALIEN_IDS.FIGHTER,
            /// <summary>
            /// Several member names differ from the ALIEN_IDS entries they take their values from
            /// (for example AT_HUNTER is BOOMBA and AT_SENTRY is HUNTER), so go by the right-hand
            /// side when mapping a member to a template.
            /// </summary>
            AT_HUNTER = (int)ALIEN_IDS.BOOMBA,
            AT_SENTRY = (int)ALIEN_IDS.HUNTER,
            AT_FIGHTERBOSS = (int)ALIEN_IDS.FIGHTER2,
            AT_HELLMINE = (int)ALIEN_IDS.BOOMBA2
        }

        /// <summary>
        /// CollideWithPlayer scales these bases per ID, for example a wasp (ID 24) deals 100 * 0.20
        /// = 20 and a crab (ID 19) deals 10 * 0.6 = 6.
        /// </summary>
        private const int DAMAGE_SUFFERED_WASP = 100;
        private const int DAMAGE_SUFFERED_BUNGEE = 100;
        private const int DAMAGE_SUFFERED = 10;

        /// <summary>
        /// At 0 a puff is spawned and the timer is reset to 2, then it counts down, so a wasp or
        /// fighter leaves a trail puff every third update.
        /// </summary>
        private const int WASP_TRAIL_EFFECT_TIMER = 2;
        /// <summary>
        /// The pong delay is reset to 14 plus a random 0 to 13, so sparks and the bungee sound come
        /// every 15 to 28 updates.
        /// </summary>
        private const int BUNGEE_TRAIL_EFFECT_TIMER = 14;

        /// <summary>
        /// The spiker grows to 300 * fDifficultyVal every 91st update, then loses 9 per update
        /// while taller than 64; at difficulty 1 it shrinks 300, 291, … 66, 57 and stops at 57.
        /// </summary>
        private const int SPIKER_SPIKE_TIMER = 90;
        private const int SPIKER_SHRINK_SPEED = 9;
        private const int SPIKER_SHRINK_HEIGHT = 64;
        private const int SPIKER_MAX_SIZE = 300;

        private const int FIGHTER_SPEED_X = 8;
        private const int FIGHTER_SPEED_Y = 6;
        private const int FIGHTER_REZ_TIMER = 60;

        private const int FIGHTER2_SPEED_X = 10;
        private const int FIGHTER2_SPEED_Y = 8;

        /// <summary>
        /// In the hunter cycle iDurationTimer runs 0..60, which is 61 updates: values below 15 turn
        /// the hunter toward the player and the remaining 46 values charge along the current
        /// heading.
        /// </summary>
        private const int HUNTER_HUNT_TIMER = 60;
        private const int HUNTER_TURN_TIMER = 15;

        /// <summary>
        /// The charge speed is 8.5 * fDifficultyVal, capped at 1.6 * 8.5 = 13.6. The turn speed is
        /// how much of the unit direction toward the player is added to vLookVector before that
        /// vector is renormalised.
        /// </summary>
        private const float HUNTER_SPEED = 8.5f;
        private const float HUNTER_TURN_SPEED = 0.2f;

        /// <summary>
        /// MT_BOOMBA fires a bomb every 75 updates; MT_BOOMBA2 reloads to a random 1 to 75.
        /// </summary>
        private const int BOOMBA_BOMB_TIMER = 75;

        /// <summary>
        /// This caps the vertical speed in AI_MovePong in both directions.
        /// </summary>
        public const float BUNGEE_MAX_VEL = 12.0f;

        int iIndex = 0;

        /// <summary>
        /// X is in world space, so Draw and CollideWithPlayer subtract fScrollPos; Y is used
        /// directly as a screen coordinate, like the players' Y.
        /// </summary>
        public Vector2 vPosition;
        /// <summary>
        /// Velocity in pixels per update. It is used by the wasp, pong, spiker, fighter2, hunter
        /// and bomb movement; MT_BOMB subtracts its Y, so a positive Y there moves the bomb up.
        /// </summary>
        Vector2 vVelocity;
        /// <summary>
        /// iCurTime counts updates for the animation timer. iCurFrame is the frame before the
        /// facing offset is added. iMoveType selects the branch of Update's switch.
        /// </summary>
        int iCurTime = 0;
        int iCurFrame = 0;
        int iMoveType = 0;

        /// <summary>
        /// Draw adds this to iCurFrame. It comes from AI_LookAtBall (0..15) for the hunter, or from
        /// AI_LookAtBall_96 times 3 for the wasp.
        /// </summary>
        public int iCurFrameFacingOffset;

        public int iAlienID;
        public bool bActive;
        public bool bPingLeft;
        /// <summary>
        /// Copied from the template in Init. CollideWithPlayer sets it to -1 to mark the alien for
        /// an explosion.
        /// </summary>
        public int iHealth;
        /// <summary>
        /// Draw returns early unless this equals the depth it is called with, so each alien is
        /// painted in exactly one layer.
        /// </summary>
        public int iDepth;

        /// <summary>
        /// This is the drawn and collided size. Draw and CollideWithPlayer keep the drawing centred
        /// by subtracting half of its difference from the template size; iRadius is the circle used
        /// by collide types 0, 1 and 3.
        /// </summary>
        public int iWidth;
        public int iHeight;
        public int iRadius;

        /// <summary>
        /// 0 means AI_MovePong is heading up toward Y 140, and 1 means it is heading down toward
        /// 560 - iHeight.
        /// </summary>
        public int iMoveTarget;
        public int iDropTrailEffectTimer;

        /// <summary>
        /// The meaning depends on the move type: a countdown before leaving for
        /// MT_BOOMBA/MT_BOOMBA2, the spike cycle for MT_SLOWHOME and the turn/charge cycle for
        /// MT_HUNTER.
        /// </summary>
        public int iDurationTimer;
        public int iDirectionTimer;

        /// <summary>
        /// iSpecial is the spawn side and travel direction for the fighters (0 left, 1 down, 2 up)
        /// and the bomb countdown for the boombas. fSpecial and fSpecial2 are the bomb's height and
        /// rise rate in MT_BOMB.
        /// </summary>
        public int iSpecial;
        public float fSpecial;
        public float fSpecial2;

        /// <summary>
        /// Range 0..255. Draw divides it by 255 and uses the result only to lower the stage alpha;
        /// the fighter cases fade it up by 2 per update.
        /// </summary>
        public float fAlpha;

        /// <summary>
        /// When set, Draw paints a translucent copy of the sprite 10 pixels left and 30 +
        /// iShadowYOffset pixels down before painting the sprite itself.
        /// </summary>
        public bool bShadow;
        public int iShadowYOffset;

        /// <summary>
        /// Unit heading of the hunter. It starts at zero, and the first turning update normalises
        /// it to point at the player.
        /// </summary>
        public Vector2 vLookVector;

        /// <summary>
        /// Index of the twinkle effect spawned for IDs 7–9, or -1. The pickup code uses it to
        /// switch that effect off.
        /// </summary>
        public int iLinkedEffect;

        public cAlien(int _index)
        {
            iIndex = _index;
        }

		public void Unload ()
		{
		}

        /// <summary>
        /// Resets this slot as a live alien of template _which with move type _movetype, and always
        /// returns true. Some IDs also spawn companion aliens into other slots, and the wasp IDs
        /// ignore _pos and choose their own edge of the screen.
        /// </summary>
        public bool Init(Vector2 _pos, int _which, int _movetype)
        {
            // The in-game state owns the alien and effect managers, the players and the scroll
            // position. Every method of this class fetches it again instead of caching it.
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            bool fix = false;
            // An alien with spawn type 1 is slid right past any active alien of nonzero spawn type
            // whose span it overlaps. Every slot is scanned.
            if (cAlienManager.Aliens[_which].iSpawnType == 1)
            {
                //fix position we will drop on
                for (int i = 0; i < cAlienManager.MAX_ALIENS; i++)
                {
                    // All slots are visited, including this one; it is only ever skipped when
                    // inactive.
                    cAlien a = pInGameState.AlienManager.Alien[i];
                    if (a.bActive)
                    {
                        if (cAlienManager.Aliens[a.iAlienID].iSpawnType != 0)
                        {
                            //is fix
                            fix = false;
                            // The overlap width is that of whichever alien is on the left.
                            // Example: an active alien at X 100 with width 64 and a new spawn at X
                            // 130 differ by 30 < 64, so the spawn moves to 100 + 64 + 1 = 165.
                            if (_pos.X > a.vPosition.X)
                            {
                                if (_pos.X - a.vPosition.X < cAlienManager.Aliens[a.iAlienID].iWidth)
                                {
                                    fix = true;
                                }
                            }
                            else
                            {
                                if (a.vPosition.X - _pos.X < cAlienManager.Aliens[_which].iWidth)
                                {
                                    fix = true;
                                }
                            }

                            if (fix)
                            {
                                // This always pushes right, even when the spawn started left of
                                // the other alien, so a dense row of aliens can shift the spawn
                                // several times.
                                _pos.X = a.vPosition.X + cAlienManager.Aliens[a.iAlienID].iWidth + 1;
                                // After a shift the scan restarts from slot 0 (the loop adds 1), so
                                // the new X is checked again against the aliens already passed.
                                i = -1;
                            }
                        }
                    }
                }
            }

            // Every field that a previous occupant of the slot may have changed is reset here,
            // before the per-ID tweaks below override some of them.
            bShadow = false;
            iShadowYOffset = 0;

            bActive = true;
            vPosition = _pos;
            iCurFrame = 0;
            iCurTime = 0;
            iAlienID = _which;
            iMoveType = _movetype;
            vVelocity = Vector2.Zero;

            // These copies let later code grow one instance, for example the boss or a bomb, while
            // the template and the atlas clip stay unchanged.
            iHealth = cAlienManager.Aliens[iAlienID].iHealth;
            iCurFrameFacingOffset = 0;
            iDropTrailEffectTimer = 0;
            iDepth = cAlienManager.Aliens[iAlienID].iDepth;
            iDurationTimer = 0;
            iDirectionTimer = 0;

            iWidth = cAlienManager.Aliens[iAlienID].iWidth;
            iHeight = cAlienManager.Aliens[iAlienID].iHeight;
            iRadius = cAlienManager.Aliens[iAlienID].iRadius;

            iSpecial = 0;
            fSpecial = 0.0f;
            // 255 means fully opaque in Draw, so only the wasp IDs below, which start at 10, fade
            // in.
            fAlpha = 255.0f;

            // -1 means there is no linked effect, which is the value the pickup code checks before
            // disabling one.
            iLinkedEffect = -1;

            vLookVector = Vector2.Zero;

            bPingLeft = false;

			//special
            if (iAlienID == 4)
            {
                // ID 4 spawns ID 20 with pong movement at the original spawn point, then moves
                // itself 24 to the right and pins itself at Y 60.
                pInGameState.AlienManager.CreateAndPlaceAlien(_pos, 20, cAlienManager.MT_PONG);

                vPosition.X += 24;
                vPosition.Y = 60;
            }
            else if (iAlienID == 27) //freddy
            {
                // iDurationTimer is the countdown read by the MT_BOOMBA/MT_BOOMBA2 branch of
                // Update: this alien holds its position for 360 updates before it accelerates off
                // to the right.
                iDurationTimer = 360;
                Sound.PlayCue(Sounds.ALIEN_BOOMBA);
            }
            else if (iAlienID == 30) //boss crab?
            {
                // Only the drawn and collided size is doubled; the atlas clip still uses the
                // template size, so Draw stretches the frame and shifts it left and up by half the
                // template size to keep it centred.
                iWidth *= 2;
                iHeight *= 2;

                iDurationTimer = 3600;
                Sound.PlayCue(Sounds.ALIEN_BOOMBA);
            }
            else if (iAlienID == 26 || iAlienID == 29) //wasps and waspsite
            {
                // Starting at alpha 10, the fighter branches of Update take (255 - 10) / 2 ≈ 123
                // updates to fade in, riding the scroll the whole time.
                bShadow = true;
                fAlpha = 10.0f;

				// iWhere lies in 0..299, split into even thirds. Top edge at Y 60: iSpecial 1,
				// flies down. Bottom edge at Y 600: iSpecial 2, flies up. Right edge at screen X
				// 1160: iSpecial 0, flies left. The small random drift is added only by
				// MT_FIGHTER2.
				int iWhere = (int)(300.0f * (float)Program.game.Rand.NextDouble ());
				if (iWhere < 100)
                {
                    _pos.X = 500 + pInGameState.fScrollPos + 1150 * (float)Program.game.Rand.NextDouble();
                    _pos.Y = 60;

                    iSpecial = 1;
                    iCurFrame = 2;

                    vVelocity.X = -1 + 2 * (float)Program.game.Rand.NextDouble();
                }
                else if (iWhere < 200)
                {
                    _pos.X = 500 + pInGameState.fScrollPos + 1150 * (float)Program.game.Rand.NextDouble();
                    _pos.Y = 600;

                    iSpecial = 2;
                    iCurFrame = 0;

                    vVelocity.X = -1 + 2 * (float)Program.game.Rand.NextDouble();
                }
                else if (iWhere < 300)
                {
                    _pos.X = 640 + 520 + pInGameState.fScrollPos;
                    // Y is chosen between 106 and 566, so the right-edge spawn can appear anywhere
                    // in the play band.
                    _pos.Y = 130 + 460 * (float)Program.game.Rand.NextDouble() - 24;

                    iCurFrame = 1;
                    iSpecial = 0;

                    vVelocity.Y = -1 + 2 * (float)Program.game.Rand.NextDouble();
                }
                // This overwrites the vPosition assigned earlier, so the caller's position is
                // ignored for these IDs.
                vPosition = _pos;

                Sound.PlayCue(Sounds.ALIEN_MISSILE);
            }
            else if (iAlienID == 23) //widow
            {
                // The two companions sit 236 pixels to the left: ID 1 at the spawn height and ID 2
                // 720 pixels lower. This alien itself keeps the unshifted position, because
                // vPosition was copied before _pos changed.
                _pos.X -= 236;
                pInGameState.AlienManager.CreateAndPlaceAlien(_pos, 1, cAlienManager.MT_NONE);
                _pos.Y += 720;
                pInGameState.AlienManager.CreateAndPlaceAlien(_pos, 2, cAlienManager.MT_NONE);
            }
            else if (iAlienID == 0) //EOL
            {
				//special eol to the level header area
                pInGameState.AlienManager.CreateAndPlaceAlien(_pos, 3, cAlienManager.MT_NONE);
                
                // ID 0 has already spawned a companion ID 3 at the same point. The teleport effect
                // is then placed 80 left and 160 up from this alien.
                Vector2 pos = vPosition;

				pos.X -= 32*2.5f;
				pos.Y -= 64*2.5f;
				
				pInGameState.EffectManager.CreateAndPlaceEffect(pos, cEffectManager.EFFECTS_TELE);
                Sound.PlayCue(Sounds.ALIEN_EOL);
            }
            else if (iAlienID == 28) //wasps
            {
                Vector2 pos;

                pos = new Vector2();

                // iWhere lies in 0..209, so the top and bottom spawns each happen about 100/210 of
                // the time, and the right-edge spawn (200..209) only about 5% of the time.
                int iWhere = (int)(210.0f * (float)Program.game.Rand.NextDouble ());
				if (iWhere < 100)
                {
                    pos.X = 970 + pInGameState.fScrollPos + 500 * (float)Program.game.Rand.NextDouble();
                    pos.Y = -40;

                    iSpecial = 1;
                }
                else if (iWhere < 200)
                {
                    pos.X = 970 + pInGameState.fScrollPos + 500 * (float)Program.game.Rand.NextDouble();
                    pos.Y = 360 * 2;

                    iSpecial = 2;
                }
                else if (iWhere < 300)
                {
                    pos.X = 520 + 880 + pInGameState.fScrollPos;
                    pos.Y = 140 + 440 * (float)Program.game.Rand.NextDouble() - 10;

                    iSpecial = 0;
                }
                vPosition = pos;

                // The collision and drawn size is forced to 40×40 whatever the template says, and
                // fAlpha stays 255, so this ID appears without fading in.
                iWidth = 40;
                iHeight = 40;
                bShadow = true;
            }
            else if (iAlienID == 7 || iAlienID == 8 || iAlienID == 9) //special
            {
                _pos.X -= 12;
                _pos.Y -= 26;

                // The twinkle sits 12 left and 26 up of the pickup. Its index is kept so that
                // collecting the pickup can turn it off.
                iLinkedEffect = pInGameState.EffectManager.CreateAndPlaceEffect(_pos, cEffectManager.EFFECTS_TWINKLE);
            }
            else if (iAlienID == 5) //bungee
            {
                // X velocity lies in -3..2 and Y velocity in -3..3. fSpecial2 = 7 is the initial
                // rise rate read by MT_BOMB, which is the move type the boombas give this ID.
                vVelocity.X = -3 + (float)Program.game.Rand.NextDouble() * (12 - 7);
                vVelocity.Y = -3 + (float)Program.game.Rand.NextDouble() * (12 - 6);

                fSpecial2 = 7.0f;
                bShadow = true;
            }
            else if (iAlienID == 6) //hunter
			{
				// The hunter is drawn and collided at 154×154, and Draw centres that box around
				// the template-sized frame.
				iWidth = 154;
				iHeight = 154;

                //now center on pos
                vPosition.X -= 32;
                vPosition.Y -= 32;
            }

            return true;
        }

        /// <summary>
        /// Runs once per frame for each slot. A move-type branch can deactivate the alien or return
        /// early; otherwise the off-screen check, the player collisions and the animation step
        /// follow in that order.
        /// </summary>
        public void Update()
        {
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            // Inactive slots do nothing here, so reusing a slot depends only on Init setting
            // bActive again.
            if (!bActive)
            {
                return;
            }

            switch (iMoveType)
            {
                case cAlienManager.MT_WASP: //animate
                    {
                        bShadow = true;

                        AI_MoveRandomly();
                        Vector2 pos;

                        // Player positions are in screen space, so the scroll position is added to
                        // compare them with this alien's world X.
                        pos = pInGameState.Player[cPlayer.FindFirstTargetPlayer()].vPosition;
                        pos.X += (int)pInGameState.fScrollPos;

                        // The 96-direction index is multiplied by 3 before Draw adds it to
                        // iCurFrame.
                        iCurFrameFacingOffset = AI_LookAtBall_96(pos) * 3;

                        //trails
                        if (iDropTrailEffectTimer == 0)
                        {
                            iDropTrailEffectTimer = WASP_TRAIL_EFFECT_TIMER;

                            Vector2 pos2;
                            pos2 = vPosition;
                            pos2.X -= 12;
                            pos2.Y -= 12;
                            int index = pInGameState.EffectManager.CreateAndPlaceEffect(pos2, cEffectManager.EFFECTS_BLACKSMOKE);

                            // CreateAndPlaceEffect returns -1 when no effect could be placed, and
                            // then there is nothing to fade.
                            if (index != -1)
                            {                                
                                pInGameState.EffectManager.Effect[index].fBaseAlpha = 0.8f;
                            }
                        }
                        else
                        {
                            iDropTrailEffectTimer--;
                        }
                        break;
                    }
                case cAlienManager.MT_PONG: //pong
                    {
                        // Pong movement never changes X except through the braking in AI_MovePong,
                        // so the alien stays at its world X and drops off the left edge as the
                        // level scrolls.
                        AI_MovePong();

                        //trails
                        if (iDropTrailEffectTimer == 0)
                        {
                            iDropTrailEffectTimer = BUNGEE_TRAIL_EFFECT_TIMER + (int)(BUNGEE_TRAIL_EFFECT_TIMER * (float)Program.game.Rand.NextDouble());

                            pInGameState.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_SPARKS);
                            Sound.PlayCue(Sounds.ALIEN_BUNGEE);
                        }
                        else
                        {
                            iDropTrailEffectTimer--;
                        }
                        break;
                    }
                case cAlienManager.MT_BOOMBA: //boomba
                    {
                        bShadow = true;

                        //pretty slow
                        vPosition.X += pInGameState.fScrollSpeed;

                        // While the countdown runs, the alien backs off 4 per update whenever its
                        // screen X passes 1100, so it hovers near the right edge. After the
                        // countdown it moves right 4 per update and retires beyond screen X 1280.
                        if (iDurationTimer > 0)
                        {
                            iDurationTimer--;

                            //slow down - got onto the screen
                            if (vPosition.X - pInGameState.fScrollPos > 1100)
                            {
                                vPosition.X -= 4.0f;
                            }
                        }
                        else
                        {
                            vPosition.X += 4.0f;

                            if (vPosition.X - pInGameState.fScrollPos > 1280)
                            {
                                bActive = false;
                            }
                        }

                        //fire a projectile out the pod
                        if (--iSpecial <= 0)
                        {
                            // iSpecial starts at 0 from Init, so the pre-decrement fires the first
                            // bomb on the very first update.
                            iSpecial = BOOMBA_BOMB_TIMER;

                            Vector2 pos;
                            pos = vPosition;

                            pos.X += 16;
                            pos.Y += 48;

                            // The bomb is template 5 with MT_BOMB, 16 right and 48 below the pod;
                            // its own Init gives it random drift and a rise rate of 7.
                            pInGameState.AlienManager.CreateAndPlaceAlien(pos, 5, cAlienManager.MT_BOMB);

                            pos.X -= 16;
                            pos.Y -= 8;
                            pInGameState.EffectManager.CreateAndPlaceEffect(pos, cEffectManager.EFFECTS_BOMBFLASH);

                            Sound.PlayCue(Sounds.EXPLOSION_SML);
                        }
                        break;
                    }
                case cAlienManager.MT_BOOMBA2: //pufferfish
                    {
                        bShadow = true;

                        //pretty slow
                        vPosition.X += pInGameState.fScrollSpeed;

                        if (iDurationTimer > 0)
                        {
                            iDurationTimer--;

                            //slow down - got onto the screen
                            if (vPosition.X - pInGameState.fScrollPos > 1100)
                            {
                                vPosition.X -= 4.0f;
                            }
                        }
                        else
                        {
                            vPosition.X += 4.0f;

                            if (vPosition.X - pInGameState.fScrollPos > 1280)
                            {
                                bActive = false;
                            }
                        }

                        Vector2 v3Target = pInGameState.Player[cPlayer.FindTargetPlayer()].vPosition;
                        // There is an 8-pixel dead zone. Example: at Y 200 the alien holds still
                        // while the player's Y is between 276 and 284, exclusive; a player at 290
                        // moves it down 1 pixel per update toward aligning the player with Y + 80.
                        if (v3Target.Y > vPosition.Y + 76 && v3Target.Y < vPosition.Y + 84)
                        {
                            //do nowt
                        }
                        else
                        {
                            if(v3Target.Y < vPosition.Y + 80)
                            {
                                vPosition.Y -= 1;
                            }
                            else 
                            {
                                vPosition.Y += 1;
                            }
                        }

                        //fire a projectile out the pod
                        if (--iSpecial <= 0)
                        {
                            // The reload lies in 1..75 because (int)(r * 75) is 0..74 for r in [0,
                            // 1).
                            iSpecial = BOOMBA_BOMB_TIMER - (int)(Program.game.Rand.NextDouble() * 75);

                            Vector2 pos;
                            pos = vPosition;

                            pos.X -= 10;
                            pos.Y += 25;

                            pInGameState.AlienManager.CreateAndPlaceAlien(pos, 5, cAlienManager.MT_BOMB);

                            pos.X -= 34;
                            pos.Y -= 6;
                            pInGameState.EffectManager.CreateAndPlaceEffect(pos, cEffectManager.EFFECTS_BOMBFLASH);

                            Sound.PlayCue(Sounds.EXPLOSION_SML);
                        }
                        break;
                    }
                case cAlienManager.MT_SLOWHOME: //spiker
                    {
                        bShadow = true;

                        // FindFirstTargetPlayer is used here, while the pufferfish branch above
                        // uses FindTargetPlayer.
                        Vector2 v3Target = pInGameState.Player[cPlayer.FindFirstTargetPlayer()].vPosition;
                        v3Target.X += pInGameState.fScrollPos;
                        // Acceleration toward the player is 0.04 vertically and 0.01 horizontally.
                        // With damping of 0.98 after each move, the speed levels out near 49 times
                        // the acceleration, about 1.96 and 0.49 pixels per update.
                        if(v3Target.Y < vPosition.Y)
                        {
                            vVelocity.Y -= 0.04f;
                        }
                        else
                        {
                            vVelocity.Y += 0.04f;
                        }

                        if (v3Target.X < vPosition.X)
                        {
                            vVelocity.X -= 0.01f;
                        }
                        else
                        {
                            vVelocity.X += 0.01f;
                        }

                        vPosition += vVelocity;
                        vVelocity *= 0.98f;

                        iDurationTimer++;
                        // The first spike comes 91 updates after Init. Before that the template
                        // height is used, and it shrinks too if it is above 64.
                        if (iDurationTimer > SPIKER_SPIKE_TIMER)
                        {
                            iDurationTimer = 0;
                            iHeight = (int)(SPIKER_MAX_SIZE * cLevel.fDifficultyVal);
                            iWidth = (int)(SPIKER_MAX_SIZE * cLevel.fDifficultyVal);
                        }
                        if (iHeight > SPIKER_SHRINK_HEIGHT)
                        {
                            iHeight -= SPIKER_SHRINK_SPEED;
                            iWidth -= SPIKER_SHRINK_SPEED;
                        }

                        // The radius is 90% of the height, halved. Example: 300 gives (300 - 30) /
                        // 2 = 135, and 57 gives (57 - 5) / 2 = 26.
                        iRadius = (iHeight - iHeight / 10) / 2;

                        break;
                    }
                case cAlienManager.MT_BIRD: //bungee
                    {
                        bShadow = true;

                        AI_MovePong();
                        // Unlike MT_PONG, this branch also drifts right at half the scroll speed,
                        // so the alien falls behind the screen more slowly.
                        vPosition.X += pInGameState.fScrollSpeed / 2.0f;
                        break;
                    }
                case cAlienManager.MT_FIGHTER2: //special
                    {
                        bShadow = true;

                        // During the fade-in the fighter only rides the scroll and fires no trail;
                        // it starts its straight-line run once it is fully opaque.
                        if (fAlpha < 255.0f)
                        {
                            fAlpha += 2.0f;
                            if (fAlpha > 255.0f)
                            {
                                fAlpha = 255.0f;
                            }
                            vPosition.X += pInGameState.fScrollSpeed;
                        }
                        else
                        {
                            fAlpha = 255.0f;

                            // Speeds scale with difficulty (10 and 8 here, 8 and 6 in MT_FIGHTER),
                            // and the frame is chosen to match the direction. An iSpecial outside
                            // 0..2 leaves only the drift from vVelocity.
                            switch(iSpecial) 
                            {
                                case 0:
                                    vPosition.X -= 10 * cLevel.fDifficultyVal;
                                    iCurFrame = 1;
                                    break;
                                case 1:
                                    vPosition.Y += 8 * cLevel.fDifficultyVal;
                                    iCurFrame = 2;
                                    break;
                                case 2:
                                    vPosition.Y -= 8 * cLevel.fDifficultyVal;
                                    iCurFrame = 0;
                                    break;
                            }

                            // This adds the small perpendicular drift that Init picked for IDs 26
                            // and 29; MT_FIGHTER has no such line.
                            vPosition += vVelocity;

                            //trails
                            if (iDropTrailEffectTimer == 0)
                            {
                                iDropTrailEffectTimer = WASP_TRAIL_EFFECT_TIMER;

                                Vector2 __pos;
                                __pos = vPosition;
                                __pos.X -= 11;
                                __pos.Y -= 2;
                                int index = pInGameState.EffectManager.CreateAndPlaceEffect(__pos, cEffectManager.EFFECTS_SMOKETRAIL);

                                if (index >= 0)
                                {
                                    pInGameState.EffectManager.Effect[index].fBaseAlpha = 0.7f;
                                }
                            }
                            else
                            {
                                iDropTrailEffectTimer--;
                            }
                        }
                        break;
                    }
                case cAlienManager.MT_FIGHTER: //special
                    {
                        bShadow = true;

                        if (fAlpha < 255.0f)
                        {
                            fAlpha += 2.0f;
                            if (fAlpha > 255.0f)
                            {
                                fAlpha = 255.0f;
                            }
                            vPosition.X += pInGameState.fScrollSpeed;
                        }
                        else
                        {
                            fAlpha = 255.0f;

                            switch (iSpecial)
                            {
                                case 0:
                                    vPosition.X -= 8 * cLevel.fDifficultyVal;
                                    iCurFrame = 1;
                                    break;
                                case 1:
                                    vPosition.Y += 6 * cLevel.fDifficultyVal;
                                    iCurFrame = 2;
                                    break;
                                case 2:
                                    vPosition.Y -= 6 * cLevel.fDifficultyVal;
                                    iCurFrame = 0;
                                    break;
                            }

                            //trails
                            if (iDropTrailEffectTimer == 0)
                            {
                                iDropTrailEffectTimer = WASP_TRAIL_EFFECT_TIMER;

                                Vector2 __pos;
                                __pos = vPosition;
                                __pos.X -= 19;
                                __pos.Y -= 14;
                                int index = pInGameState.EffectManager.CreateAndPlaceEffect(__pos, cEffectManager.EFFECTS_SMOKETRAIL);

                                if (index >= 0)
                                {
                                    pInGameState.EffectManager.Effect[index].fBaseAlpha = 0.6f;
                                }
                            }
                            else
                            {
                                iDropTrailEffectTimer--;
                            }
                        }
                        break;
                    }
                case cAlienManager.MT_HUNTER: //special
                    {
                        bShadow = true;

                        iDurationTimer++;
                        if (iDurationTimer > HUNTER_HUNT_TIMER)
                        {
                            iDurationTimer = 0;
                        }
                        // Turning nudges vLookVector 0.2 of a unit toward the player and
                        // renormalises it, so the heading swings gradually. The sprite frame is
                        // taken from a point 100 pixels ahead along that heading.
                        if(iDurationTimer < HUNTER_TURN_TIMER)
                        {
                            Vector2 pos = pInGameState.Player[cPlayer.FindFirstTargetPlayer()].vPosition;
                            pos.X += (int)pInGameState.fScrollPos;

                            Vector2 vDelta = pos - vPosition;
                            vDelta.Normalize();
                            vDelta *= HUNTER_TURN_SPEED;

                            vLookVector += vDelta;
                            vLookVector.Normalize();

                            iCurFrameFacingOffset = AI_LookAtBall(vPosition + vLookVector * 100);
                        }
                        else
                        {
                            //hunt and zoom toward the player
                            float speed = HUNTER_SPEED * cLevel.fDifficultyVal;
                            // Example: at difficulty 2 the raw speed 17 is capped at 13.6.
                            if (speed > 1.6f * HUNTER_SPEED) { speed = 1.6f * HUNTER_SPEED; }

                            // The charge follows the heading fixed during the last turning phase;
                            // the player's current position is not read while charging.
                            vVelocity = (vLookVector * speed);

                            vPosition += vVelocity;

                            //trails
                            if (iDropTrailEffectTimer == 0)
                            {
                                iDropTrailEffectTimer = 4;

                                Vector2 pos = vPosition;
                                pos.X -= 16;
                                pos.Y -= 16;
                                int index = pInGameState.EffectManager.CreateAndPlaceEffect(pos, cEffectManager.EFFECTS_SPRANG);
                                if (index >= 0)
                                {
                                    pInGameState.EffectManager.Effect[index].fBaseAlpha = 0.5f;
                                }
                            }
                            else
                            {
                                iDropTrailEffectTimer--;
                            }
                        }
                        break;
                    }
                case cAlienManager.MT_BOMB: //special
                    {
                        // fSpecial is the height above the ground and fSpecial2 is its rate. At
                        // difficulty 1 the height peaks near 119 after about 35 updates and passes
                        // -80 after about 80 updates.
                        fSpecial2 -= 0.2f * cLevel.fDifficultyVal;
                        vPosition.X += vVelocity.X;
                        vPosition.Y -= vVelocity.Y;

                        fSpecial += fSpecial2;
                        // The size grows with height. At height 0 the bomb is 1.25 times the
                        // template size, and at the peak of 119 it is about 2.04 times.
                        iWidth = (int)(cAlienManager.Aliens[iAlienID].iWidth * (1.25f + fSpecial / 150.0f));
                        iHeight = (int)(cAlienManager.Aliens[iAlienID].iHeight * (1.25f + fSpecial / 150.0f));

                        int height = iWidth - 32;
                        if (height < 0) { height = 0; }
                        // Example: iWidth 40 gives a height of 8 and a shadow pushed 8 pixels
                        // further down; widths of 32 or less give -32, which pulls the shadow up
                        // under the sprite.
                        iShadowYOffset = -32 + height * 5;

                        if (fSpecial < -80.0f)
                        {
                            Vector2 pos = vPosition;
                            bActive = false;

                            // Template 6 replaces the bomb at its landing point. The return skips
                            // the off-screen, collision and animation steps for the spent bomb.
                            pInGameState.AlienManager.CreateAndPlaceAlien(pos, 6, cAlienManager.MT_NONE);
                            return;
                        }
                        break;
                    }
            }

            // Template 6 is removed once its animation starts running backwards, which happens
            // only when its template sets bPing.
            if (iAlienID == 6 && bPingLeft)
            {
                bActive = false;
                return;
            }

            // Only the left edge retires aliens here. Example: with scroll 1000 and width 64, the
            // alien is dropped once its world X falls below 836.
            if (vPosition.X < pInGameState.fScrollPos - iWidth - 100)
            {
                //gone offscreen
                bActive = false;
                return;
            }

            //check for collision
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                // Slots with no controller and dead players are skipped. The player's own iIndex
                // is passed on, not the loop counter.
                if (cPlayer.iControllerIndex[i] != -1 && !pInGameState.Player[i].bDead)
                {
                    CollideWithPlayer(pInGameState.Player[i].iIndex);
                }
            }

            //should animate?
            if (cAlienManager.Aliens[iAlienID].iNumFrames > 1)
            {
                // The frame advances when iCurTime crosses a multiple of iAnimSpeed. With speed 4,
                // the step from 3 to 4 changes 0 to 1, so there is one frame every 4 updates.
                if ((iCurTime / cAlienManager.Aliens[iAlienID].iAnimSpeed) != (++iCurTime / cAlienManager.Aliens[iAlienID].iAnimSpeed))
                {
                    if (bPingLeft)
                    {
                        iCurFrame--;
                        if (iCurFrame < 0)
                        {
                            bPingLeft = false;
                            iCurFrame = 0;
                        }
                    }
                    else
                    {
                        // With bPing and 3 frames, the sequence is 0, 1, 2, 2, 1, 0, 0, 1…: the
                        // end frames are held for two steps because the turnaround resets the
                        // frame instead of stepping past it.
                        iCurFrame++;
                        if (iCurFrame >= cAlienManager.Aliens[iAlienID].iNumFrames)
                        {
                            iCurFrame = 0;

                            if (cAlienManager.Aliens[iAlienID].bPing)
                            {
                                iCurFrame = cAlienManager.Aliens[iAlienID].iNumFrames - 1;
                                bPingLeft = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints the alien only when _depth equals iDepth. The caller can pass each layer in turn,
        /// and the alien appears in exactly one of them.
        /// </summary>
        public void Draw(SpriteBatch _Drawer, int _depth)
        {
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            
            if (!bActive)
            {
                return;
            }

            //draw depth
            if (iDepth != _depth)
            {
                return;
            }

            int iCurFrameTmp;
            iCurFrameTmp = iCurFrame;

            //do facing first
            iCurFrameTmp += iCurFrameFacingOffset;

            //texture clip
            int iClipX = (iCurFrameTmp + 1) * cAlienManager.Aliens[iAlienID].iWidth;
			int iClipY = 0;

			int iRow = 0;
			// Frames are laid left to right in rows of 2048 / template width. Example: width 256
			// gives 8 per row, and frame 10 wraps to frame 2 of row 1, so the clip starts at (512,
			// height).
			int iFramesPerRow = 2048 / cAlienManager.Aliens[iAlienID].iWidth;
			
			while(iClipX > 2048)
			{
				iCurFrameTmp -= iFramesPerRow;

				iRow++;				
				iClipX = (iCurFrameTmp + 1) * cAlienManager.Aliens[iAlienID].iWidth;
			}
			                  
			//recalc
			iClipX = (iCurFrameTmp) * cAlienManager.Aliens[iAlienID].iWidth;
			iClipY = iRow * cAlienManager.Aliens[iAlienID].iHeight;

            //color
            Vector4 __colour = Game1.ColDefs[0].ToVector4();
            // Depth 0 follows the stage-1 alpha and every other depth the stage-3 alpha; fAlpha
            // can only make the sprite more transparent. Example: fAlpha 10 gives 10 / 255 ≈ 0.04.
            if (_depth == 0)
            {
                __colour.W = Program.game.fAlpha[Game1.STAGE_1_ALPHA];
            }
            else
            {
                __colour.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            }

            if (fAlpha / 255 < __colour.W)
            {
                __colour.W = fAlpha / 255;
            }

            Color clr = new Color(__colour);

            Vector2 pos;
            pos = new Vector2();
            // Both the position and the scroll are truncated to whole pixels before subtracting,
            // which keeps sprites on pixel boundaries.
            pos.X = (int)vPosition.X - (int)pInGameState.fScrollPos;
            pos.Y = (int)vPosition.Y;

            // The source rectangle always has the template size, and dest below stretches it to
            // iWidth × iHeight.
            Rectangle src = new Rectangle(iClipX, iClipY, cAlienManager.Aliens[iAlienID].iWidth, cAlienManager.Aliens[iAlienID].iHeight);

            // A bigger instance is shifted left and up by half its extra size. Example: the boss
            // at twice a width w moves w/2 left and stays centred on its template-sized spot.
            pos.X -= (iWidth - cAlienManager.Aliens[iAlienID].iWidth) / 2;
            pos.Y -= (iHeight - cAlienManager.Aliens[iAlienID].iHeight) / 2;

            Rectangle dest = new Rectangle((int)pos.X, (int)pos.Y, iWidth, iHeight);

            if (bShadow)
            {
                // The shadow tint is ColDefs[6] at alpha 0.3, lowered further if the stage-3 alpha
                // is below that.
                __colour = Game1.ColDefs[6].ToVector4();
                __colour.W = 0.3f;
                if (__colour.W > Program.game.fAlpha[Game1.STAGE_3_ALPHA])
                {
                    __colour.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
                }

                Color clr2 = new Color(__colour);

                Rectangle dest2 = dest;
                dest2.X -= 10;
                dest2.Y += 30 + iShadowYOffset;

                // The shadow is drawn before the sprite with the same source frame.
                _Drawer.Draw(cAlienManager.Aliens[iAlienID].pTexture, dest2, src, clr2);
            }
            
			_Drawer.Draw(cAlienManager.Aliens[iAlienID].pTexture, dest, src, clr);
        }

        /// <summary>
        /// Tests this alien against player _index and applies the result immediately: a pickup
        /// reward, damage, or removal and an explosion. Update calls it once per live player each
        /// frame, so damage repeats for as long as the overlap lasts.
        /// </summary>
        public void CollideWithPlayer(int _index)
        {
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            cAwardsState pAwardsState = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);

            bool bCollide = false;

            Vector2 pos = vPosition;
            // Centre of the drawn rectangle in screen space. Example: with template width and
            // iWidth both 64, this is the screen X plus 32.
            pos.X = vPosition.X - pInGameState.fScrollPos - (iWidth - cAlienManager.Aliens[iAlienID].iWidth)/2 + iWidth/2;
            pos.Y += (iHeight / 2 - (iHeight - cAlienManager.Aliens[iAlienID].iHeight) / 2);

            Vector2 ppos;
            ppos = pInGameState.Player[_index].vPosition;
            // The player's point is taken 40 pixels right and down from its vPosition; delta runs
            // from that point to the alien centre and is passed to TakeDamage.
            ppos.X += 40;
            ppos.Y += 40;

            Vector2 delta = pos - ppos;
            // Types 0, 1 and 3 use a circle test, touching when the distance is strictly less than
            // iRadius plus the player's fRadius. Type 2 uses the box test below and only when the
            // player's iJumping is not positive.
            switch (cAlienManager.Aliens[iAlienID].iCollideType)
            {
                case 0:
                case 1:
                case 3:
                    {
                        //test for bounding box collision
                        if (delta.Length() < iRadius + pInGameState.Player[_index].fRadius)
                        {
                            bCollide = true;
                        }
                        break;
                    }
                case 2 :
                    {
                        //pickup - test for AABB collision
                        if (pInGameState.Player[_index].iJumping <= 0)
                        {
                            // The alien's half-size box is tested against a 40×40 box around the
                            // player point. Example: an alien 40 wide centred 35 pixels right of
                            // the player overlaps, because 35 - 20 = 15 is not more than 20.
                            if (!(pos.X - iWidth / 2 > ppos.X + 20 || pos.X + iWidth / 2 < ppos.X - 20 || pos.Y - iHeight / 2 > ppos.Y + 20 || pos.Y + iHeight / 2 < ppos.Y - 20))
                            {
                                bCollide = true;
                            }
                        }
                        break;
                    }
            }

            if (bCollide)
            {
                switch (cAlienManager.Aliens[iAlienID].iCollideType)
                {
					// Type 0 always deactivates the alien and places the collection effect 50 up
					// and left before the per-ID reward. ID 0 turns itself back on below.
					case 0:
                    {
                        //simply remove self and give some points
                        bActive = false;

                        Vector2 vec = vPosition;
                        vec.X -= 50;
                        vec.Y -= 50;

                        pInGameState.EffectManager.CreateAndPlaceEffect(vec, cEffectManager.EFFECTS_COLLECTION);

                        switch (iAlienID) 
                        {
                            // IDs 1–6 get no reward beyond vanishing with the collection effect.
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                {
        						    //enemies
                            		break;
                                }
                            // The end-of-level marker sets bActive back to true, so it stays in
                            // play after it triggers the level finish.
                            case 0:
                                {
                                    //EOL
                                    bActive = true;

                                    Sound.PlayCue(Sounds.COLLECT_EOL);
                                    cLevel.SetFinishedTheLevel();
                                    break;
                                }
							case 7:
                                {
									Sound.PlayCue(Sounds.COLLECT_BONUS);

                                    // Bonus pickups 7, 8 and 9 give 100, 200 and 500 points, each
                                    // with its matching floating score and an award.
                                    pInGameState.Player[_index].AddToScore(100);
                                    pInGameState.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_100POINTS);
                                    // iLinkedEffect was set in Init for IDs 7, 8 and 9; it is -1
                                    // when the effect pool was full.
                                    if (iLinkedEffect >= 0)
                                        pInGameState.EffectManager.Effect[iLinkedEffect].bActive = false;

                                    pAwardsState.GiveAward(Awards.PICKUP_1);
                                    break;
                                }
							case 8:
                                {
									Sound.PlayCue(Sounds.COLLECT_BONUS);

                                    pInGameState.Player[_index].AddToScore(200);
                                    pInGameState.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_200POINTS);
                                    if (iLinkedEffect >= 0)
                                        pInGameState.EffectManager.Effect[iLinkedEffect].bActive = false;

                                    pAwardsState.GiveAward(Awards.PICKUP_0);
                                    break;
                                }
							case 9:
								{
									Sound.PlayCue(Sounds.COLLECT_BONUS);

                                    pInGameState.Player[_index].AddToScore(500);
                                    pInGameState.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_500POINTS);
                                    if (iLinkedEffect >= 0)
                                        pInGameState.EffectManager.Effect[iLinkedEffect].bActive = false;

                                    pAwardsState.GiveAward(Awards.PICKUP_2);
                                    break;
                                }
                            // IDs 10 and 11 add 20 and 100 ammo.
                            case 10:
                                {
									Sound.PlayCue(Sounds.COLLECT_AMMO);
                                    pInGameState.Player[_index].AddAmmo(20);

                                    pAwardsState.GiveAward(Awards.PICKUP_4);
                                    break;
                                }
                            case 11:
                                {
									Sound.PlayCue(Sounds.COLLECT_AMMO);
                                    pInGameState.Player[_index].AddAmmo(100);

                                    pAwardsState.GiveAward(Awards.PICKUP_5);
                                    break;
                                }

							// IDs 16–18 turn on player specials 0–2 and give awards; IDs 13–15
							// turn on specials 3–5 without an award.
							case 16:
								{
									Sound.PlayCue(Sounds.COLLECT_SHIELD);
									pInGameState.Player[_index].SetSpecialActive(0);

                                    pAwardsState.GiveAward(Awards.PICKUP_3);
									break;
								}	
							case 17:
								{
									Sound.PlayCue(Sounds.COLLECT_BPOWER);
									pInGameState.Player[_index].SetSpecialActive(1);

                                    pAwardsState.GiveAward(Awards.PICKUP_6);
									break;
								}		
							case 18:
								{
									Sound.PlayCue(Sounds.COLLECT_BSPEED);
									pInGameState.Player[_index].SetSpecialActive(2);

                                    pAwardsState.GiveAward(Awards.PICKUP_7);
									break;
								}														                                                              
							case 13:
								{
									Sound.PlayCue(Sounds.COLLECT_BONUS);
									pInGameState.Player[_index].SetSpecialActive(3);
									
									break;
								}	
							case 14:
								{
									Sound.PlayCue(Sounds.COLLECT_BONUS);
									pInGameState.Player[_index].SetSpecialActive(4);
									
									break;
								}	
							case 15:
								{
									Sound.PlayCue(Sounds.COLLECT_BONUS);
									pInGameState.Player[_index].SetSpecialActive(5);
									
									break;
								}
							// ID 12 restores 20 health and gives no award.
							case 12:
								{
									Sound.PlayCue(Sounds.COLLECT_OXYGEN);
                                    pInGameState.Player[_index].AddHealth(20);
									break;
								}
                        }
                        break;
                    }
                // Only the IDs that set iHealth to -1 below explode. ID 21 stays active and deals
                // 10 * 0.025 = 0.25 damage on every update it touches the player, and unlisted IDs
                // of this type pass through untouched unless their template health is already
                // negative.
                case 1:
                    {
                        //hostile - kill self but deliver injuries                        
                        switch (iAlienID)
                        {
							case 19: //crab
								{
									iHealth = -1;
									pInGameState.Player[_index].TakeDamage(delta, DAMAGE_SUFFERED * 0.6f);
									break;
								}
							case 21: //spiker
								{
									pInGameState.Player[_index].TakeDamage(delta, DAMAGE_SUFFERED * 0.025f);
									break;
								}
                            case 24: //wasp
                                {
									iHealth = -1;
                                    pInGameState.Player[_index].TakeDamage(delta, DAMAGE_SUFFERED_WASP * 0.20f);
                                    break;
                                }
                            // The int casts truncate 100 * 0.08, 0.07 and 0.10 to whole damage of
                            // about 8, 7 and 10; the other cases pass unrounded floats.
                            case 26: //wasp 2
                                {
                                    iHealth = -1;
                                    pInGameState.Player[_index].TakeDamage(delta, (int)(DAMAGE_SUFFERED_WASP * 0.08f));
                                   break;
                                }
                            case 25: //fighter
                                {
									iHealth = -1;
                                    pInGameState.Player[_index].TakeDamage(delta, DAMAGE_SUFFERED_WASP * 0.18f);
                                    break;
                                }
                            case 28: //fighter 2
                                {
									iHealth = -1;
                                    pInGameState.Player[_index].TakeDamage(delta, (int)(DAMAGE_SUFFERED_WASP * 0.07f));
                                    break;
                                }
                            case 29: //fighter 2
                                {
									iHealth = -1;
                                    pInGameState.Player[_index].TakeDamage(delta, (int)(DAMAGE_SUFFERED_WASP * 0.10f));
                                    break;
                                }
                        }

                        //default effect
                        if (iHealth < 0)
                        {
                            bActive = false;
                            ExplodeAlien(_index, vPosition);
                        }
                        break;
                    }
                // Tails of type 2 keep existing, so IDs 22 and 23 deal 12 and 8 times
                // fDifficultyVal on every overlapping update. ID 20 explodes on the first contact.
                case 2:
                    {
                        //tail - added onto alien - deliver injury, but do not kill self
                        switch (iAlienID)
                        {
                            case 22: //bungee tail
                                {
                                    pInGameState.Player[_index].TakeDamage(delta, 12.0f * cLevel.fDifficultyVal);
                                    break;
                                }
                            case 23: //widow tail
                                {
                                    pInGameState.Player[_index].TakeDamage(delta, 8.0f * cLevel.fDifficultyVal);
                                    break;
                                }
                            case 20: //fighter tail
                                {
									iHealth = -1;
                                    bActive = false;
                                    ExplodeAlien(_index, vPosition);
                                    pInGameState.Player[_index].TakeDamage(delta, 15.0f * cLevel.fDifficultyVal);
                                    break;
                                }
                        }
                        break;
                    }
                // ID 6 deals 10 * 0.5 = 5 per overlapping update until Update removes it at the
                // end of its animation.
                case 3:
                    {
						switch (iAlienID)
                        {
                            case 6: //hunter
                                {
                                    pInGameState.Player[_index].TakeDamage(delta, DAMAGE_SUFFERED * 0.5f);
                                    break;
                                }
                        }
                        break;
                    }
            }
            }
        }

        /// <summary>
        /// Shows an explosion half as large again as the alien, centred on it, plays a sound sized
        /// to it, and credits player _iplyrInd with any score for this ID, with the floating score
        /// placed at _vScorePos.
        /// </summary>
        public void ExplodeAlien(int _iplyrInd, Vector2 _vScorePos)
        {
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            cAwardsState pAwardsState = (cAwardsState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_AWARDS);

			// The extra size is truncated to whole pixels. Example: iWidth 40 adds 20, so the
			// blast is 60 wide.
			float ExtraWidth = (int)(iWidth * 0.5f);
			float ExtraHeight = (int)(iHeight * 0.5f);
            
            Vector2 vPos = vPosition;
            // Centring uses the same offset as Draw plus half the extra size. With a template of
            // 40 and iWidth 40, the blast moves 10 pixels left.
            vPos.X -= ((iWidth - cAlienManager.Aliens[iAlienID].iWidth) / 2 + (int)(ExtraWidth / 2 ));
            vPos.Y -= ((iHeight - cAlienManager.Aliens[iAlienID].iHeight) / 2 + (int)(ExtraHeight / 2));

            int index = 0;
            // A coin flip picks one of two explosion effects.
            if ((int)(100.0f * (float)Program.game.Rand.NextDouble()) < 50)
            {
                index = pInGameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_YELLOWEXPLOSION);
            }
            else
            {
                index = pInGameState.EffectManager.CreateAndPlaceEffect(vPos, cEffectManager.EFFECTS_JERREXPLOSION);
            }
			
            int width = iWidth + (int)ExtraWidth;

            // If no effect could be placed, the size is not set, but the sound and score still
            // follow.
            if (index >= 0)
            {
                pInGameState.EffectManager.Effect[index].iDrawWidth = width;
                pInGameState.EffectManager.Effect[index].iDrawHeight = iHeight + (int)ExtraHeight;
            }

            // Example: a 60-wide blast is under 80, so the medium sound plays; 80 or more plays
            // the large one.
            if (width < 50)
            {
                Sound.PlayCue(Sounds.EXPLOSION_SML);
            }
            else if (width < 80)
            {
                Sound.PlayCue(Sounds.EXPLOSION_MED);
            }
            else
            {
                Sound.PlayCue(Sounds.EXPLOSION_LGE);
            }

            //add scores
            switch (iAlienID)
            {
                //harder
                case 19: //crab
                    {
                        // Scores: ID 19 and 26 give 100; IDs 20, 24, 28 and 29 give 200; IDs 25
                        // and 27 give 500. ID 29 is the only one of these with no award.
                        pInGameState.Player[_iplyrInd].AddToScore(100);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_100POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_0);
                        break;
                    }
                case 20:
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(200);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_200POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_5);
                        break;
                    }
                case 24: //wasp
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(200);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_200POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_3);
                        break;
                    }
                case 26: //wasp2
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(100);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_100POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_2);
                        break;
                    }
                case 25: //fighter
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(500);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_500POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_6);
                        break;
                    }
                case 28: //fighter2
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(200);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_200POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_1);
                        break;
                    }
                case 27: //freddy
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(500);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_500POINTS);
                        pAwardsState.GiveAward(Awards.ALIEN_4);
                        break;
                    }
                case 29: //wasp2
                    {
                        pInGameState.Player[_iplyrInd].AddToScore(200);
                        pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_200POINTS);
                        break;
                    }
                case 30: //boss crab thing
                    {
                        // The boss's 5000 points come with ten floating 500 markers. Each marker
                        // moves the score position by a further -150..149 on both axes, so they
                        // scatter in a random walk from the kill point.
                        pInGameState.Player[_iplyrInd].AddToScore(5000);

                        for (int i = 0; i < 10; i++)
                        {                                
                            _vScorePos.X += (int)(300.0f * (float)Program.game.Rand.NextDouble()) - 300/2;
                            _vScorePos.Y += (int)(300.0f * (float)Program.game.Rand.NextDouble()) - 300/2;

                            pInGameState.EffectManager.CreateAndPlaceEffect(_vScorePos, cEffectManager.EFFECTS_500POINTS);
                        }
                        break;
                    }
                

                //easier
                case 21:
                // IDs 21–23, and any other ID without a case, explode without score or award.
                case 22:
                case 23:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Picks a new target every update, at a random screen X (0..640 plus scroll) and at the
        /// player's height. Because it moves right by 0.24 and left by only 0.11, the jitter drifts
        /// rightward.
        /// </summary>
        void AI_MoveRandomly()
        {
            cInGameState pInGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            Vector2 pos = vPosition;

            Vector2 tpos = Vector2.Zero;
            tpos.X = (float)Program.game.Rand.NextDouble() * 640 + pInGameState.fScrollPos;
            tpos.Y = pInGameState.Player[cPlayer.FindFirstTargetPlayer()].vPosition.Y;

            if (pos.X < tpos.X)
            {
                vVelocity.X += 0.24f;
            }
            else
            {
                vVelocity.X -= 0.11f;
            }

            if (pos.Y < tpos.Y)
            {
                vVelocity.Y += 0.1f;
            }
            else
            {
                vVelocity.Y -= 0.1f;
            }

            // Difficulty scales the distance moved, not the stored velocity. The damping of 0.998
            // barely slows it.
            vPosition += vVelocity * cLevel.fDifficultyVal;
            vVelocity *= 0.998f;
        }

        /// <summary>
        /// Bounces vertically between Y 140 and 560 - iHeight. The target switches when the alien
        /// passes an end, and acceleration of 0.1 per update toward the target is capped at
        /// BUNGEE_MAX_VEL.
        /// </summary>
        void AI_MovePong()
        {
            Vector2 pos = vPosition;

            Vector2 npos = Vector2.Zero;
            // Both checks run in the same call, so a target switched by the first check can be
            // tested by the second in the same update.
            if (iMoveTarget == 0)
            {
                if (vPosition.Y < 130 + 10)
                {
                    iMoveTarget = 1;
                }
            }

            if (iMoveTarget == 1)
            {
                if (vPosition.Y > 560 - iHeight)
                {
                    iMoveTarget = 0;
                }
            }

            if (iMoveTarget == 0)
            {
                npos.Y = 130 + 10;
            }
            else
            {
                npos.Y = 560 - iHeight;
            }

            //move
            if (pos.Y < npos.Y)
            {
                vVelocity.Y += 0.1f;
                if (vVelocity.Y > BUNGEE_MAX_VEL) { vVelocity.Y = BUNGEE_MAX_VEL; }

                // While it is still moving away from the target, the whole velocity is damped by
                // 0.93, which also bleeds off any sideways drift set in Init.
                if(vVelocity.Y < 0)
                {
                    vVelocity *= 0.93f;
                }
            }
            else
            {
                vVelocity.Y -= 0.1f;
                if (vVelocity.Y < -BUNGEE_MAX_VEL) { vVelocity.Y = -BUNGEE_MAX_VEL; }

                if (vVelocity.Y > 0)
                {
                    vVelocity *= 0.93f;
                }
            }
            vPosition += vVelocity;
        }

        /// <summary>
        /// Maps the direction from this alien to _target onto a 16-step frame offset (0 up, 4
        /// right, 8 down, 12 left). The local variable hides the field of the same name; only the
        /// return value is used.
        /// </summary>
        int AI_LookAtBall(Vector2 _target)
        {
			int iCurFrameFacingOffset = 0;
			
            Vector2 vDelta = _target - vPosition;

            // Atan2 is given (X, Y), so the angle is measured from straight down (0°) through
            // right (90°) and up (180°) to left (270°).
            float fAngle = (float)Math.Atan2(vDelta.X, vDelta.Y);
            if(fAngle < 0)
            {
                fAngle += MathHelper.TwoPi;
            }
            fAngle = MathHelper.ToDegrees(fAngle);
            
            // The bands are about 22.5° wide and their edges overlap, so the later test wins.
            // Exactly 349° gives 9, while exactly 12° stays 8.
            if (fAngle >= 349 || fAngle <= 12 ) { iCurFrameFacingOffset = 8; }
            if (fAngle <= 349 && fAngle > 327) { iCurFrameFacingOffset = 9; }
            if (fAngle <= 327 && fAngle > 304) { iCurFrameFacingOffset = 10; }
            if (fAngle <= 304 && fAngle > 282) { iCurFrameFacingOffset = 11; }
            if (fAngle <= 282 && fAngle > 259) { iCurFrameFacingOffset = 12; }
            if (fAngle <= 259 && fAngle > 237) { iCurFrameFacingOffset = 13; }
            if (fAngle <= 237 && fAngle > 214) { iCurFrameFacingOffset = 14; }
            if (fAngle <= 214 && fAngle > 192) { iCurFrameFacingOffset = 15; }
            if (fAngle <= 192 && fAngle > 169) { iCurFrameFacingOffset = 0; }
            if (fAngle <= 169 && fAngle > 147) { iCurFrameFacingOffset = 1; }
            if (fAngle <= 147 && fAngle > 124) { iCurFrameFacingOffset = 2; }
            if (fAngle <= 124 && fAngle > 102) { iCurFrameFacingOffset = 3; }
            if (fAngle <= 102 && fAngle > 79) { iCurFrameFacingOffset = 4; }
            if (fAngle <= 79 && fAngle > 57) { iCurFrameFacingOffset = 5; }
            if (fAngle <= 57 && fAngle > 34) { iCurFrameFacingOffset = 6; }
            if (fAngle <= 34 && fAngle > 12) { iCurFrameFacingOffset = 7; }
            
            return iCurFrameFacingOffset;
        }

        /// <summary>
        /// Like AI_LookAtBall, but with 96 steps of 3.75°: up is 0, right 24, down 48 and left 72.
        /// </summary>
        int AI_LookAtBall_96(Vector2 _target)
        {
            int iCurFrameFacingOffset = 0;

            Vector2 vDelta = _target - vPosition;

            float fAngle = (float)Math.Atan2(vDelta.X, vDelta.Y);
            if (fAngle < 0)
            {
                fAngle += MathHelper.TwoPi;
            }
            fAngle = MathHelper.ToDegrees(fAngle);

            //96 directions

            if (fAngle < 180)
            {
                // Example: 45° (down and to the right) gives (180 - 45) / 3.75 = 36.
                iCurFrameFacingOffset = (int)((180 - fAngle) / (360.0f / 96.0f));
            }
            else
            {
                // Example: 270° (left) gives 90 / 3.75 + 48 = 72; angles approaching 360° approach
                // 48, meeting the other branch at straight down.
                iCurFrameFacingOffset = (int)(((360 - fAngle) / (360.0f/96.0f)) + 96/2);
            }

            return iCurFrameFacingOffset;
        }
    }
}
