/*
 * Owns a fixed pool of 150 bullets and the single texture they all draw with, and resolves bullet
 * hits on aliens. CreateAndPlaceBullet takes the first inactive slot and chooses the bullet type
 * from the firing player's specials. Update first moves every bullet, then tests each active,
 * non-fading bullet against the aliens, and BulletsCollideWithAliens applies either a deflection
 * or damage. Positions are kept in world space and compared in screen space by subtracting the
 * in-game scroll position from both sides.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    public class cBulletManager
    {
        //Constants
        public const int MAX_BULLETS = 150;
        public const int BULLET_WIDTH = 32;
        public const int BULLET_HEIGHT = 16;
        public const int BULLET_RADIUS = 12;
        public const int BULLET_DAMAGE = 25;

        //Variables
        public cBullet[] Bullet = new cBullet[MAX_BULLETS];
        /// <summary>
        /// Raised on each successful spawn and set to zero by StopAllBullets.
        /// </summary>
        public int iNumActiveBullets = 0;
        public Texture2D pTexture;

        //Functions
        public cBulletManager()
        {
            //Init bullets
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                Bullet[i] = new cBullet(i);
            }

            String sTexturePath = "sprites/bullet";
            // Loaded through the game's shared content manager, which is why Unload releases it by
            // asset name.
            pTexture = Program.game.Content.Load<Texture2D>(sTexturePath);
        }

        public void Unload()
        {
            Program.game.Content.UnloadAsset(pTexture.Name);
            pTexture = null;
        }

        //Update all the bullets
        public void Update()
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            //Update bullets
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                // Every slot is updated before any collision test, so hits are judged on this
                // frame's positions; inactive slots return at once.
                Bullet[i].Update();
            }

            //Check for collisions for active bullets that aren't blown up
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                // Fading bullets have already hit something and must not collide again
                // while they drift out.
                if (Bullet[i].bActive == true && Bullet[i].iState != cBullet.BS_FADING)
                {
                    //Collide with all enemies on screen
                    for (int j = 0; j < cAlienManager.MAX_ALIENS; j++)
                    {
                        // An alien is a target only if it is active and its type's iCollideType is
                        // neither 0 nor 3; type 2 is skipped as well, except for alien ID 20. The
                        // hit test comes last, so it runs only for eligible aliens, and the break
                        // stops a bullet after its first hit.
                        if (InGameState.AlienManager.Alien[j].bActive == true && cAlienManager.Aliens[InGameState.AlienManager.Alien[j].iAlienID].iCollideType != 0
                            && (InGameState.AlienManager.Alien[j].iAlienID == 20 || cAlienManager.Aliens[InGameState.AlienManager.Alien[j].iAlienID].iCollideType != 2)
                            && cAlienManager.Aliens[InGameState.AlienManager.Alien[j].iAlienID].iCollideType != 3
                            && BulletsCollideWithAliens(i, j) == true)
                        {
                            break;
                        }
                    }
                }
            }
        }

        //Draw all the bullets
        public void Draw(SpriteBatch _Drawer)
        {
            //Draw bullets
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                Bullet[i].Draw( _Drawer );
            }
        }

        //Stop all the bullets flying
        public void StopAllBullets()
        {
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                Bullet[i].bActive = false;
            }

            iNumActiveBullets = 0;
        }

        //Create a new bullet
        public void CreateAndPlaceBullet(Vector2 _pos, int _who)
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            // Special slot 1 takes priority over slot 2, so a player with both fires the triple
            // beam; a positive iSpecial or iSpecialCount counts as having the special.
            int iType = cBullet.BULLET_BUBBLE;
            if (InGameState.Player[_who].iSpecial[1] > 0 || InGameState.Player[_who].iSpecialCount[1] > 0)
            {
                iType = cBullet.BULLET_BEAM_TRIPLE;
            }
            else
            {
                if (InGameState.Player[_who].iSpecial[2] > 0 || InGameState.Player[_who].iSpecialCount[2] > 0)
                {
                    iType = cBullet.BULLET_DOUBLE;
                }
            }

            // Takes the lowest-numbered free slot; when all 150 are active the shot is silently
            // dropped.
            for (int i = 0; i < MAX_BULLETS; i++)
            {
                if (Bullet[i].bActive == false)
                {
                    if (Bullet[i].Init(_pos, _who, iType) == false)
                    {
                        //There was a problem setting up the bullet, leave it innactive
                        break;
                    }

                    //That worked, bullet is fine
                    iNumActiveBullets++;

                    break;
                }
            }

            // A double shot adds a second, enemy-type bullet from the same point, so it travels
            // left while the first goes right; it uses the same free-slot search and is dropped
            // when the pool is full.
            if (iType == cBullet.BULLET_DOUBLE)
            {
                //fire a second bullet
                for (int i = 0; i < MAX_BULLETS; i++)
                {
                    if (Bullet[i].bActive == false)
                    {
                        if (Bullet[i].Init(_pos, _who, cBullet.BULLET_ENEMY))
                        {
                            //That worked, bullet is fine
                            iNumActiveBullets++;
                        }

                        return;
                    }
                }

            }
        }

        public bool BulletsCollideWithAliens(int _b, int _a)
        {
            cInGameState InGameState = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);
            cAlien TargetAlien = InGameState.AlienManager.Alien[_a];
            int iBulletHeight = BULLET_HEIGHT;
            // The collision height, and the damage below, follow the owner's current specials
            // rather than the type the bullet was fired as.
            if (InGameState.Player[Bullet[_b].iOwner].iSpecial[1] > 0 || InGameState.Player[Bullet[_b].iOwner].iSpecialCount[1] > 0)
            {
                //Triple is fired
                iBulletHeight = BULLET_HEIGHT * 2;
            }
            // Bullet centre in screen space: e.g. a bullet at world X 1000 with scroll 800 gives
            // 200 + 16 = 216.
            Vector2 pos1 = Bullet[_b].vPosition;
            pos1.X -= InGameState.fScrollPos;
            pos1.X += BULLET_WIDTH / 2;
            pos1.Y += iBulletHeight / 2;
            Vector2 pos2 = TargetAlien.vPosition;

            // Do scroll adjustments
            pos2.X -= InGameState.fScrollPos;
            // Alien centre, using integer division: for iWidth 80 and type width 64, (16 / -2) +
            // 40 = 32 is added to X. The Y line works the same way, e.g. iHeight 48 and type
            // height 48 give Y -= 0 - 24, so 24 is added.
            pos2.X += ((TargetAlien.iWidth - cAlienManager.Aliens[TargetAlien.iAlienID].iWidth) / -2) + TargetAlien.iWidth / 2;
            pos2.Y -= (TargetAlien.iHeight - cAlienManager.Aliens[TargetAlien.iAlienID].iHeight) / 2 - TargetAlien.iHeight / 2;

            // Circle test: a hit when the two centres are closer than the alien's radius plus 12.
            if ((pos1 - pos2).Length() < TargetAlien.iRadius + BULLET_RADIUS)
            {
                if (cAlienManager.Aliens[TargetAlien.iAlienID].bRockhard == true)
                {
                    //Deflect, no health reduction
                    Bullet[_b].iState = cBullet.BS_FADING;
                    // A deflected bullet starts its fade a third of the way through (alpha 1 −
                    // 20/60 ≈ 0.67), reverses its horizontal direction and gets a random vertical
                    // speed in [-10, 10).
                    Bullet[_b].iFadeTimer = 20;
                    Bullet[_b].vVelocity.X *= -1.0f;
                    Bullet[_b].vVelocity.Y = -10.0f + (float)Program.game.Rand.NextDouble() * 20.0f;
                    return true;
                }
                else
                {
                    //Do damage
                    Bullet[_b].bActive = false;
                    // Base damage is 25, doubled to 50 while the owner has special 1; returning
                    // true ends the caller's alien loop for this bullet.
                    TargetAlien.iHealth -= BULLET_DAMAGE;
                    if (InGameState.Player[Bullet[_b].iOwner].iSpecial[1] > 0 || InGameState.Player[Bullet[_b].iOwner].iSpecialCount[1] > 0)
                    {
                        //Triple deals 2x damage
                        TargetAlien.iHealth -= BULLET_DAMAGE;
                    }

                    if (TargetAlien.iHealth <= 0)
                    {
                        //Kill boom
                        TargetAlien.bActive = false;
                        TargetAlien.ExplodeAlien(Bullet[_b].iOwner, Bullet[_b].vPosition);
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
