/*
 * Models one pooled projectile in world coordinates: Init places it, Update moves it each frame,
 * and Draw converts it back to screen space by subtracting the in-game scroll position. A bullet
 * is either standard, accelerating in its travel direction, or fading, where it slows and
 * disappears once iFadeTimer reaches BULLET_FADE_TIMER. bActive marks the slot as in use; the
 * bullet manager reuses inactive slots and drives these methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    public class cBullet
    {
        //CONSTANTS
        const float BULLET_BASE_XVEL = 20.0f; //main speed of bullet
        private int iIndex;

        //Variables
        public const int BULLET_BUBBLE = 0;
        public const int BULLET_BEAM_TRIPLE = 1;
        public const int BULLET_DOUBLE = 2;
        public const int BULLET_ENEMY = 3;
        /// <summary>
        /// One of the BULLET_* constants; the manager also uses BULLET_ENEMY for the backward half
        /// of a double shot, which makes that bullet fly left and draw mirrored.
        /// </summary>
        public int iType;
        public Vector2 vPosition;
        public Vector2 vVelocity;
        public bool bActive;
        /// <summary>
        /// Player index used to look up the firing player's specials and passed on when an alien is
        /// destroyed.
        /// </summary>
        public int iOwner;

        //States
        public const int BS_STANDARD = 0;
        public const int BS_FADING = 1;
        public int iState;
        /// <summary>
        /// Frames spent fading; a deflection in the manager starts it at 20, so a deflected bullet
        /// fades for 40 frames.
        /// </summary>
        public int iFadeTimer;
        public const int BULLET_FADE_TIMER = 60;

        //Functions
        public cBullet(int _index)
        {
            iIndex = _index;
        }

        public void Unload()
        {
        }

        public bool Init(Vector2 _pos, int _iOwner, int _iType)
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            bActive = true;
            vPosition = _pos;
            // _pos arrives in screen space; adding the scroll offset stores a world X so the
            // bullet keeps its place as the view scrolls. Lifting by 8 puts the spawn point at the
            // vertical middle of the 16-pixel-high sprite.
            vPosition.X += InGameState.fScrollPos;
            vPosition.Y -= 8;
            vVelocity = Vector2.Zero;
            iOwner = _iOwner;
            iState = cBullet.BS_STANDARD;
            iFadeTimer = 0;

            iType = _iType;

            // Enemy-type bullets start at -20 pixels per frame (leftwards), all others at +20.
            if (iType == cBullet.BULLET_ENEMY)
            {
                vVelocity.X = -BULLET_BASE_XVEL;
            }
            else
            {
                vVelocity.X = BULLET_BASE_XVEL;
            }

            return true;
        }

        public void Update()
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            if (bActive == false)
            {
                return;
            }

            // Find out if we are off screen
            if ((vPosition.X > InGameState.fScrollPos + Game1.SCREEN_WIDTH) || (vPosition.X < InGameState.fScrollPos - cBulletManager.BULLET_WIDTH))
            {
                // Leaves once past the right screen edge, or once wholly past the left one (its
                // full 32-pixel width beyond the scroll position); the slot is then free for
                // reuse.
                bActive = false;
                return;
            }

            switch (iState)
            {
                case cBullet.BS_STANDARD:
                    // Adjust speed
                    if (iType == cBullet.BULLET_ENEMY)
                    {
                        vVelocity.X -= 0.44f;
                    }
                    else if (iType == cBullet.BULLET_DOUBLE)
                    {
                        vVelocity.X += 0.44f;
                    }
                    else
                    {
                        vVelocity.X += 0.11f;
                    }


                    // Moving before damping means each frame travels the full accelerated speed;
                    // e.g. a bubble bullet first moves 20.11 pixels, then its speed becomes 20.11
                    // × 0.9995 ≈ 20.10.
                    vPosition += vVelocity;
                    vVelocity *= 0.9995f;
                    break;

                case cBullet.BS_FADING:
                    // Fading bullets keep moving but lose 10% of their speed each frame, so a
                    // deflected bullet visibly slows while it turns transparent.
                    iFadeTimer++;
                    if (iFadeTimer >= BULLET_FADE_TIMER)
                    {
                        bActive = false;
                    }

                    vVelocity *= 0.9f;
                    vPosition += vVelocity;
                    break;
            }
        }

        public void Draw(SpriteBatch _Drawer)
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            if (bActive == false)
            {
                return;
            }

            //Draw functions
            Vector4 vBulletColor = Game1.ColDefs[0].ToVector4();
            vBulletColor.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            // Fades from 1 to 0 over BULLET_FADE_TIMER frames, e.g. 1 - 30/60 = 0.5 at frame 30.
            // It only ever lowers the global STAGE_3_ALPHA fade.
            float fFadeAlpha = 1.0f - (float)(iFadeTimer) / BULLET_FADE_TIMER;
            if (fFadeAlpha < vBulletColor.W)
            {
                vBulletColor.W = fFadeAlpha;
            }
            Color BulletColor = new Color(vBulletColor);

            Vector2 DrawMe;
            // World to screen: the scroll offset is removed and both axes are truncated to whole
            // pixels.
            DrawMe.X = (int)(vPosition.X - InGameState.fScrollPos);
            DrawMe.Y = (int)(vPosition.Y);

            // r selects the whole 32×16 bullet image from the texture; s is where, and how large,
            // it is drawn on screen.
            Rectangle r, s;
            r.X = 0;
            r.Y = 0;
            r.Width = cBulletManager.BULLET_WIDTH;
            r.Height = cBulletManager.BULLET_HEIGHT;

            s.X = (int)DrawMe.X;
            s.Y = (int)DrawMe.Y;
            s.Width = cBulletManager.BULLET_WIDTH;
            s.Height = cBulletManager.BULLET_HEIGHT;

            //Adjust rectangle dimensions for the bullet type
            if (iType == cBullet.BULLET_ENEMY)
            {
                // Enemy and double bullets are stretched to 64 wide and moved 16 left, so the
                // wider image stays centred on the 32-wide slot; the triple beam is doubled to 32
                // high and raised 8 for the same reason.
                s.X -= 16;
                s.Width = 64;
            }
            else if (iType == cBullet.BULLET_DOUBLE)
            {
                s.X -= 16;
                s.Width = 64;
            }
            else if (iType == cBullet.BULLET_BEAM_TRIPLE)
            {
                s.Y -= 8;
                s.Height = 32;
            }

            if (iType == cBullet.BULLET_ENEMY)
            {
                // Enemy-type bullets travel left, so their image is mirrored to face the same way.
                _Drawer.Draw(InGameState.BulletManager.pTexture, s, r, BulletColor, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0);
            }
            else
            {
                _Drawer.Draw(InGameState.BulletManager.pTexture, s, r, BulletColor);
            }
 
        }
    }
}
