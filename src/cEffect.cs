/*
 * Runs one visual effect from its per-type template in cEffectManager.Effects. Init copies the
 * template's colour, depth and draw size and resets the counters. Update then advances the
 * animation frame, the fade timer, expansion and movement once per call, and clears bActive when
 * the animation ends, the fade runs out or the effect falls behind the view. Draw renders an
 * effect only when it is active and its depth matches the layer being drawn, so one effect list
 * can be drawn in several passes. Both Update and Draw read the in-game state's scroll values to
 * turn world X into screen X.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



namespace Pong
{
    public class cEffect
    {

        int iIndex;

        int iColor;

        public Vector2 vPosition;

        public Vector2 vVelocity;


        int iCurTime;
        int iCurFrame;

        /// <summary>
        /// Indexes cEffectManager.Effects; every per-type setting read in Init, Update and Draw
        /// comes from that entry.
        /// </summary>
        int iEffectID;

        /// <summary>
        /// Counts updates toward the template's iFadeTimer; Draw turns the time remaining into
        /// alpha.
        /// </summary>
        int iFadeTimer;

        /// <summary>
        /// Cleared by Update when the effect finishes; Update and Draw return at once while it is
        /// false.
        /// </summary>
        public bool bActive;


        /// <summary>
        /// Layer number compared with the depth passed to Draw, so the effect is drawn only in its
        /// matching pass.
        /// </summary>
        public int iDepth;
        public int iDrawWidth;
        public int iDrawHeight;
        /// <summary>
        /// Upper limit on the drawn alpha, set to 1 by Init.
        /// </summary>
        public float fBaseAlpha;
        /// <summary>
        /// Growth factor on the template size; 0 draws at template size.
        /// </summary>
        public float fExpand;


        public cEffect(int _index)

        {
            iIndex = _index;


        }


        public void Unload()
        {

        }


        public void Init(Vector2 _pos, int _which, int _color)
        {

            vPosition = _pos;
            bActive = true;

            iCurFrame = 0;

            iCurTime = 0;

            iEffectID = _which;



            // Passing 0 selects the template's default colour; any other value indexes
            // Game1.ColDefs directly.
            if (_color == 0)
            {
                iColor = cEffectManager.Effects[iEffectID].iColorIndex;
            }
            else
            {
                iColor = _color;
            }

            iFadeTimer = 0;
            vVelocity = Vector2.Zero;


            // Copied per instance so sparks can override the size below and expansion can change
            // it on each update.
            iDepth = cEffectManager.Effects[iEffectID].iDepth;
            iDrawWidth = cEffectManager.Effects[iEffectID].iDrawWidth;
            iDrawHeight = cEffectManager.Effects[iEffectID].iDrawHeight;

            fBaseAlpha = 1;
            fExpand = 0;

            switch (iEffectID)
            {

                case cEffectManager.EFFECTS_SPARKS:

                    // Sparks get a random size from 32 to just under 64 on each axis.
                    iDrawHeight = (int)((float)Program.game.Rand.NextDouble() * 32 + 32);
                    iDrawWidth = (int)((float)Program.game.Rand.NextDouble() * 32 + 32);

                    break;
                case cEffectManager.EFFECTS_JERREXPLOSION:
                case cEffectManager.EFFECTS_COLLECTION:
                case cEffectManager.EFFECTS_BLACKSMOKE:
                case cEffectManager.EFFECTS_YELLOWEXPLOSION:
                    break;
            }
        }


        public void Update()
        {
            cInGameState ingame = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

            if (!bActive)
            {
                return;
            }

            if (cEffectManager.Effects[iEffectID].iNumFrames > 1)
            {

                // The pre-increment makes the two quotients differ only when iCurTime crosses a
                // multiple of iAnimSpeed. With iAnimSpeed 4, going from 3 to 4 gives 0 and 1, so
                // the frame advances once every 4 updates.
                if ((iCurTime / cEffectManager.Effects[iEffectID].iAnimSpeed)
                    != (++iCurTime / cEffectManager.Effects[iEffectID].iAnimSpeed))
                {

                    iCurFrame++;


                    if (iCurFrame >= cEffectManager.Effects[iEffectID].iNumFrames)
                    {
                        // Looping effects restart at frame 0; others end once the last frame has
                        // played.
                        if (cEffectManager.Effects[iEffectID].bPing)
                        {
                            iCurFrame = 0;
                        }
                        else
                        {

                                bActive = false;
                        }

                    }

                }

            }

            // A template fade time of 0 turns timed expiry off; otherwise the effect ends after
            // that many updates.
            if (cEffectManager.Effects[iEffectID].iFadeTimer > 0)
            {

                iFadeTimer++;
                if (iFadeTimer >= cEffectManager.Effects[iEffectID].iFadeTimer)
                {
                    iFadeTimer = 0;
                    bActive = false;
                }
            }

            if (cEffectManager.Effects[iEffectID].bExpand)
            {
                // Size is recomputed from the template each update: a 64-wide template with
                // fExpand 0.5 draws 96 wide.
                fExpand += cEffectManager.Effects[iEffectID].fExpandSpeed;


                iDrawWidth = (int)(cEffectManager.Effects[iEffectID].iWidth*(1.0f + fExpand));
                iDrawHeight = (int)(cEffectManager.Effects[iEffectID].iHeight*(1.0f + fExpand));

            }


            // Accumulative velocity acts as an acceleration added every update; otherwise the
            // template velocity is applied unchanged each time.
            if (cEffectManager.Effects[iEffectID].bAccumulativeVelocity)
            {
                vVelocity.X += cEffectManager.Effects[iEffectID].fXVelocity;
                vVelocity.Y += cEffectManager.Effects[iEffectID].fYVelocity;
            }
            else
            {
                vVelocity.X =  cEffectManager.Effects[iEffectID].fXVelocity;
                vVelocity.Y =  cEffectManager.Effects[iEffectID].fYVelocity;
            }

            vPosition += vVelocity;

            switch (iEffectID)
            {

                case cEffectManager.EFFECTS_BOMBFLASH:
                    // The bomb flash also moves with the scroll, so it stays fixed on screen rather
                    // than in the world.
                    vPosition.X += ingame.fScrollSpeed;
                    break;

            }

            // Retires the effect once it is more than 120 pixels left of the view's left edge,
            // because Draw places it at X minus fScrollPos.
            if (vPosition.X < ingame.fScrollPos - 120)
            {
                bActive = false;
            }



        }


        public void Draw(SpriteBatch _Drawer, int _depth)
        {

            cInGameState ingame = (cInGameState)Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME);

           
            if (!bActive)
            {
                return;
            }

            // Draw is called once per layer, so effects on other layers are skipped here and drawn
            // in their own pass.
            if (iDepth != _depth)
            {
                return;
            }

            if (iDepth == 2)
            {
                //always active
                bActive = true;
            }


            // The source rectangle takes the current frame's cell at template size, while the
            // destination uses the instance draw size, so spark sizes and expansion scale the same
            // frame.
            Vector2 vFrameOffset = cPlayer.FindAnimFrameOffsets(iCurFrame,
                                                                  cEffectManager.Effects[iEffectID].iWidth,
                                                                  cEffectManager.Effects[iEffectID].iHeight);

            Rectangle rectSrc = new Rectangle((int)vFrameOffset.X,
                                              (int)vFrameOffset.Y,
                                              cEffectManager.Effects[iEffectID].iWidth,
            cEffectManager.Effects[iEffectID].iHeight);

            // World X minus the scroll position gives screen X; Y is used unchanged.
            Rectangle rectDest = new Rectangle((int)(vPosition.X - ingame.fScrollPos),
                                      (int)(vPosition.Y),

                                       iDrawWidth,
            iDrawHeight);

            // Alpha starts at the global stage-3 fade level and is then only lowered, by
            // fBaseAlpha and by the fade below, so the smallest value wins.
            Vector4 vCol = Game1.ColDefs[iColor].ToVector4();
            vCol.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];

            if (fBaseAlpha < vCol.W)
            {
                vCol.W = fBaseAlpha;
            }


            if (cEffectManager.Effects[iEffectID].bFade)
            {
                float alp = 1;

                if (cEffectManager.Effects[iEffectID].iFadeTimer > 0)
                {
                    // Fraction of fade time left, since the 255 factors cancel: a template time of
                    // 20 with 5 elapsed gives 0.75.
                    alp = 255 * (((float)cEffectManager.Effects[iEffectID].iFadeTimer - (float)iFadeTimer) / cEffectManager.Effects[iEffectID].iFadeTimer) / 255.0f;
                }
                else
                {
                    // Without a fade timer, alpha follows the fraction of frames left: 8 frames
                    // while on frame 2 gives 0.75.
                    alp = 255 * (((float)cEffectManager.Effects[iEffectID].iNumFrames - (float)iCurFrame) / cEffectManager.Effects[iEffectID].iNumFrames) / 255.0f;

                }

                if (vCol.W > alp)
                {
                    vCol.W = alp;
                 }
            }

            Color col = new Color(vCol);

            _Drawer.Draw(cEffectManager.Effects[iEffectID].pTexture, rectDest, rectSrc, col);
        }
    }
}
