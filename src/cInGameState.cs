/*
 * Runs the scrolling play screen. It loads the background textures, owns the players and the
 * alien, bullet and effect managers, and steps and draws them each frame. Gameplay advances only
 * while GameMenu reports play is under way: players update first, then bullets, aliens and
 * effects, and only after that does the scroll position move by the speed gathered in the frame.
 * cEffect reads fScrollPos and fScrollSpeed from this state. Draw layers the backgrounds, the
 * managers at depths 0 to 2, the players, the foreground overlays and the score line in a fixed
 * order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;


namespace Pong
{
    public class cInGameState : cState 
    {
        private const int STARTING_LEVEL = 0;
        public enum GAMEMODE
        {
            GM_SINGLEPLAYER,
            GM_MULTIPLAYER
        }

        /// <summary>
        /// Number of sub-steps per frame; each sub-step gets an equal share of the frame time.
        /// </summary>
        public const int NUM_LOGICALS_PER_FRAME = 1;

        public const int HARD_LEVEL = 59;
        public const int MED_LEVEL = 29;

        public cGameMenu GameMenu;
        
        public Texture2D[] Background;

        public cPlayer[] Player = new cPlayer[Game1.MAX_GAMERS];
        public cAlienManager AlienManager;
        public cEffectManager EffectManager;
        public cBulletManager BulletManager;

        /// <summary>
        /// World X of the view's left edge; drawn objects subtract it to get screen X.
        /// </summary>
        public float fScrollPos;
        /// <summary>
        /// Scroll position for the girder overlay, advanced at twice the world speed.
        /// </summary>
        public float fScrollPosOverlay;
        /// <summary>
        /// Cleared at the start of each playing Update and added to fScrollPos at its end, so it
        /// holds only this frame's scroll amount.
        /// </summary>
        public float fScrollSpeed;
        public float fLastScrollSpeed;
        /// <summary>
        /// Fractional score carried from frame to frame until it reaches 10.
        /// </summary>
        public float fAccumulatedScrollScore;
 
        public float fBonusValue;
        /// <summary>
        /// Counted down by one on each playing Update; once it drops below zero, the bonus starts
        /// draining.
        /// </summary>
        public float iBonusTimer;


        
        public cInGameState()
            : base()
        {
            // Slots 1 and 5 are the alternating level backgrounds, 2 the girder overlay, 3 the
            // start point and 4 its mask; Draw relies on these indices.
            Background = new Texture2D[6];

            String str = "backgrounds/bg5";
            Background[0] = Program.game.Content.Load<Texture2D>(str);

            str = "backgrounds/bgtest";
            Background[1] = Program.game.Content.Load<Texture2D>(str);

            str = "backgrounds/girder";
            Background[2] = Program.game.Content.Load<Texture2D>(str);

            str = "backgrounds/startpoint";
            Background[3] = Program.game.Content.Load<Texture2D>(str);

            str = "backgrounds/startpointmask";
            Background[4] = Program.game.Content.Load<Texture2D>(str);

            str = "backgrounds/bgplay";
            Background[5] = Program.game.Content.Load<Texture2D>(str);

            // Every player slot is filled whether or not a controller is assigned, so loops over
            // MAX_GAMERS need no null checks.
            for (int i = 0; i < Game1.MAX_GAMERS; ++i)
            {
                Player[i] = new cPlayer();
            }

            AlienManager = new cAlienManager();
            BulletManager = new cBulletManager();
            EffectManager = new cEffectManager();
            GameMenu = new cGameMenu();
       }

        public override void Initalize()
        {
            base.Initalize();
            // Entering the state starts the menu's fade-up; gameplay updates wait until GameMenu
            // reports that play has begun.
            GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEUP);
        }

        public void SetupMode(GAMEMODE _eMode, int _iWhichJoyStick)
        {
            // Single player binds the chosen pad to player slot 0; both modes then start at
            // cComicState.iStartLevel.
            if (GAMEMODE.GM_SINGLEPLAYER == _eMode)
            {
                cPlayer.iControllerIndex[0] = _iWhichJoyStick;
                cLevel.SetupStartGame();
                cLevel.SetupLevel(cComicState.iStartLevel);
             }
            else
            {
 
                cLevel.SetupStartGame();
                cLevel.SetupLevel(cComicState.iStartLevel);
            }

            GameMenu.SetStartText();
       }

        public void NewLevelSetupMode()
        {
            cLevel.SetupLevel(cLevel.iLevel);
       }



        public override void Update(float _fTimeDelta) 
        {
                if (GameMenu.IsPlaying())
                {

                fLastScrollSpeed = fScrollSpeed;
                // Reset before the players update, so only speed set during this frame counts
                // toward the score and the scroll below.
                fScrollSpeed = 0;

                for (int j = 0; j < NUM_LOGICALS_PER_FRAME; j++)
                {

                    float fTimeDelta = _fTimeDelta / NUM_LOGICALS_PER_FRAME;

                    for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                    {
                        Player[i].Update(fTimeDelta);

                    }



                
                }

                // Scroll turns into points: at 5 pixels per frame, 0.1 builds up each frame and
                // every player slot gets 10 points each 100 frames. Subtracting 10 rather than
                // zeroing keeps the remainder.
                fAccumulatedScrollScore += fScrollSpeed / 50;
                if (fAccumulatedScrollScore >= 10)
                {
                    fAccumulatedScrollScore -= 10;
                    for (int i = 0; i < Game1.MAX_GAMERS; ++i)
                    {
                        Player[i].AddToScore(10);
                    }
                }


                // Once the timer runs out, the bonus drops by 2 every frame until it is clamped at
                // 0.
                if (--iBonusTimer < 0)
                {
                    fBonusValue -= 2;
                    if (fBonusValue < 0)
                    {
                        fBonusValue = 0;
                    }
                }

                // The managers run after the players and before the scroll advances, so they see
                // this frame's fScrollSpeed together with the previous fScrollPos.
                BulletManager.Update();
                AlienManager.Update();
                EffectManager.Update();


                fScrollPos = fScrollPos + fScrollSpeed;
                // The overlay moves at double speed, so it slides past faster than the world
                // behind it.
                fScrollPosOverlay = fScrollPosOverlay + fScrollSpeed * 2;

                }

                // Runs on every frame, so the menu keeps advancing while gameplay is frozen.
                GameMenu.Update(_fTimeDelta); 
            base.Update(_fTimeDelta);
        }

        
        
        public override void Draw(SpriteBatch _Drawer) 
        {
            base.Draw(_Drawer);

            Vector4 vCol = Game1.ColDefs[0].ToVector4();
            vCol.W = Program.game.fAlpha[Game1.STAGE_1_ALPHA];

            Color col = new Color(vCol);

            Vector2 vPos = Vector2.Zero;


            
            // Two copies drawn 1280 pixels apart and offset by the scroll modulo 1280 tile the
            // background: at fScrollPos 1500 they sit at -220 and 1060. Even levels use slot 1 and
            // odd levels slot 5.
            vPos.X = (int)(-(fScrollPos % 1280));
            _Drawer.Draw(Background[1 + (cLevel.iLevel % 2) * 4], vPos, col);

            vPos.X = (int)(-(fScrollPos % 1280) + 1280);
            _Drawer.Draw(Background[1 + (cLevel.iLevel % 2) * 4], vPos, col);

            // The start point is drawn once at its world position and is not repeated.
            vPos.X = (int)(-(fScrollPos));
            _Drawer.Draw(Background[3], vPos, col);

            // Depth order: layer-0 aliens and effects, bullets, players, then layer-1 aliens, with
            // layer-2 effects and aliens on top.
            AlienManager.Draw(_Drawer, 0);
            EffectManager.Draw(_Drawer, 0);
            BulletManager.Draw(_Drawer);

            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                Player[i].Draw(_Drawer);
            }
            
            AlienManager.Draw(_Drawer, 1);

            EffectManager.Draw(_Drawer, 2);

            AlienManager.Draw(_Drawer, 2);


            // vPos still holds the start point's position here, so the mask lines up with it but
            // covers the players and managers.
            _Drawer.Draw(Background[4], vPos, col);

            // The girder overlay tiles at the top of the screen and at Y 603 using the faster
            // overlay scroll.
            vPos.X = -(fScrollPosOverlay % 1280);
            vPos.Y = 0;

            _Drawer.Draw(Background[2], vPos, col);
            vPos.Y = 603;
            _Drawer.Draw(Background[2], vPos, col); 

      


            vPos.X = -(fScrollPosOverlay % 1280)  + 1280;
            vPos.Y = 0;

            _Drawer.Draw(Background[2], vPos, col);
            vPos.Y = 603;
            _Drawer.Draw(Background[2], vPos, col); 


            vCol = Game1.ColDefs[0].ToVector4();
            vCol.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            Color colPlayer0 = new Color(vCol );

            vCol = Game1.ColDefs[6].ToVector4();
            vCol.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
            Color col2 = new Color(vCol);

             

            String strOut;
            Vector2 vTextPos = Vector2.Zero;
            Vector2 vShadow = Vector2.Zero;

            vTextPos.X = 100;
            vTextPos.Y = 64;
            // Only players with a controller get a score, each placed 160 pixels right of the last
            // one; every string is drawn first 3 pixels lower in ColDefs[6] as a shadow.
            for (int i = 0; i < Game1.MAX_GAMERS; ++i)
            {
                if (cPlayer.iControllerIndex[Player[i].iIndex] != -1)
                {
                    
                    vCol = Game1.ColDefs[i].ToVector4();
                    vCol.W = Program.game.fAlpha[Game1.STAGE_3_ALPHA];
                    Color ccol = new Color(vCol );

                    strOut = "P" + (i + 1) + ": " + Player[i].iScore;

                    vShadow = vTextPos;
                    vShadow.Y += 3;

                    _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                        vShadow, col2, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);


                    _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                        vTextPos, ccol, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    vTextPos.X += 160;
                
                }

            }
          
     
            // Bonus and stage text sit at fixed X positions on the same row as the scores; the
            // stage is shown counting from 1.
            strOut = "BONUS: " + (int)fBonusValue;
            vTextPos.X = 832;

            vShadow = vTextPos;
            vShadow.Y += 3;

            _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                vShadow, col2, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);


            _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                vTextPos, colPlayer0, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

          
            strOut = "Stage: " + Convert.ToString(cLevel.iLevel + 1);
            vTextPos.X = 1024;


            vShadow = vTextPos;
            vShadow.Y += 3;

            _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                vShadow, col2, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);


            _Drawer.DrawString(Program.game.Menu.Font1, strOut,
                                vTextPos, colPlayer0, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

       
            GameMenu.Draw(_Drawer);
        }

        public override void CleanUp() 
        {
            base.CleanUp();
        }

        /// <summary>
        /// Unloads every player slot and the three managers.
        /// </summary>
        public override void Unload() 
        {
            for (int i = 0; i < Game1.MAX_GAMERS; ++i)
            {
                Player[i].Unload();
            }

            BulletManager.Unload();
            AlienManager.Unload();
            EffectManager.Unload();
        }

     }
}
