using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// The in-game flow around play: the fade up with the stage's start text, play (paused with
    /// Start or Escape), and the fade down to the comic, or the upsell after the last trial level.
    /// </summary>
    public class cGameMenu
    {
        public enum GAMESTATE
        {
            GS_FADEUP,
            GS_PLAYING,
            GS_FADEDOWN
        }

        /// <summary>
        /// Seconds a full fade takes, and how long the start text stays once the fade up is over.
        /// </summary>
        private const float FADE_TIME = 1.0f;
        private const float START_TEXT_TIME = 3.0f;

        public GAMESTATE eState;
        private float fTextTimer;
        private string sStageText;
        private string sCaptionText;

        public cGameMenu()
        {
            eState = GAMESTATE.GS_PLAYING;
            sStageText = " ";
            sCaptionText = " ";
        }

        public void SwitchState(GAMESTATE _eState)
        {
            eState = _eState;
            if (eState == GAMESTATE.GS_FADEUP)
            {
                SetAlpha(0);
                SetStartText();
                fTextTimer = FADE_TIME + START_TEXT_TIME;
            }
        }

        /// <summary>
        /// "Stage N" and the level's caption; the trial has captions of its own.
        /// </summary>
        public void SetStartText()
        {
            sStageText = "Stage " + (cLevel.iLevel + 1);
            if (Guide.IsTrialMode)
                sCaptionText = cLevel.sTrialLevelStartText[cLevel.iLevel];
            else
                sCaptionText = cLevel.sLevelStartText[cLevel.iLevel];
        }

        /// <summary>
        /// Play runs from the fade up until the fade down.
        /// </summary>
        public bool IsPlaying()
        {
            return eState != GAMESTATE.GS_FADEDOWN;
        }

        public void Update(float _fTimeDelta)
        {
            if (fTextTimer > 0)
                fTextTimer -= _fTimeDelta;

            switch (eState)
            {
                case GAMESTATE.GS_FADEUP:
                    SetAlpha(Program.game.fAlpha[Game1.STAGE_1_ALPHA] + _fTimeDelta / FADE_TIME);
                    if (Program.game.fAlpha[Game1.STAGE_1_ALPHA] >= 1)
                        eState = GAMESTATE.GS_PLAYING;
                    break;
                case GAMESTATE.GS_FADEDOWN:
                    SetAlpha(Program.game.fAlpha[Game1.STAGE_1_ALPHA] - _fTimeDelta / FADE_TIME);
                    if (Program.game.fAlpha[Game1.STAGE_1_ALPHA] <= 0)
                        FinishLevel();
                    return;
            }

            if (PausePressed())
            {
                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_PAUSED);
            }
        }

        /// <summary>
        /// A new press of Escape, or of Start on any pad.
        /// </summary>
        public static bool PausePressed()
        {
            bool bPause = cMenuItem.NewKey(Keys.Escape);
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (cMenuItem.NewPress(Game1.PadInput[i].Buttons.Start, Game1.OldPadInput[i].Buttons.Start))
                    bPause = true;
            }
            return bPause;
        }

        private void SetAlpha(float _fAlpha)
        {
            _fAlpha = MathHelper.Clamp(_fAlpha, 0, 1);
            for (int i = 0; i < Program.game.fAlpha.Length; i++)
                Program.game.fAlpha[i] = _fAlpha;
        }

        /// <summary>
        /// Once the scene has faded down: the game-over or end-of-level comic, or the upsell after
        /// the last trial level.
        /// </summary>
        private void FinishLevel()
        {
            bool bMulti = !cLevel.bSinglePlayerGame;
            if (cLevel.LevelFinishType == cLevel.LEVELFINISHED.LF_FAILED)
            {
                cComicState.SetEvent(bMulti ? cComicState.COMIC_EVENTS.CS_GAMEOVER_MULTI : cComicState.COMIC_EVENTS.CS_GAMEOVER);
            }
            else if (Guide.IsTrialMode && cLevel.iLevel >= cLevel.sTrialLevelStartText.Length - 1)
            {
                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_UPSELL);
                return;
            }
            else
            {
                cComicState.SetEvent(bMulti ? cComicState.COMIC_EVENTS.CS_ENDOFLEVEL_MULTI : cComicState.COMIC_EVENTS.CS_ENDOFLEVEL);
            }
            Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_COMIC);
        }

        public void Draw(SpriteBatch _Drawer)
        {
            if (fTextTimer <= 0)
            {
                return;
            }
            Vector2 vPos;
            vPos.X = 640 - Program.game.Menu.Font0.MeasureString(sStageText).X / 2;
            vPos.Y = 240;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, sStageText, vPos, Color.White);
            vPos.X = 640 - Program.game.Menu.Font1.MeasureString(sCaptionText).X / 2;
            vPos.Y += 64;
            Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font1, sCaptionText, vPos, Game1.ColDefs[2]);
        }
    }
}
