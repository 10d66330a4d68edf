using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// The settings that the save keeps: difficulty, rumble, music and effects volume. Up and down
    /// choose (the screen's Update), left and right change the value at once and ask for a save;
    /// A or B returns to the title page.
    /// </summary>
    public class cOptionsPage : cMenuScreen
    {
        /// <summary>
        /// Indices into Items, top to bottom.
        /// </summary>
        private const int DI = 0, RU = 1, MV = 2, SV = 3;
        private const int VOLUME_STEP = 10;
        private static string[] sDifficultyNames = { "Easy", "Medium", "Hard" };

        public cOptionsPage()
        {
            Items = new cMenuItem[4];
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = new cMenuItem("", new Vector2(400, 290 + i * 60), cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 2);
            }

            sTitleText = "Options";
            vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X / 2;
            vTitlePosition.Y = 72;
        }

        public override void Initalize()
        {
            base.Initalize();
            sButtonHelp2 = "Done";
            sButtonHelp4 = "Change Value";
            SetTexts();
        }

        public override void Update(float _fTimeDelta)
        {
            int iStep = 0;
            if (cMenuItem.NewKey(Keys.Left))
                iStep = -1;
            if (cMenuItem.NewKey(Keys.Right))
                iStep = 1;
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                GamePadState Pad = Game1.PadInput[i];
                GamePadState OldPad = Game1.OldPadInput[i];
                if (cMenuItem.NewPress(Pad.DPad.Left, OldPad.DPad.Left) ||
                    (Pad.ThumbSticks.Left.X < -0.3f && Math.Abs(OldPad.ThumbSticks.Left.X) < 0.3f))
                    iStep = -1;
                if (cMenuItem.NewPress(Pad.DPad.Right, OldPad.DPad.Right) ||
                    (Pad.ThumbSticks.Left.X > 0.3f && Math.Abs(OldPad.ThumbSticks.Left.X) < 0.3f))
                    iStep = 1;
            }

            if (iStep != 0)
            {
                ChangeValue(iStep);
            }
            base.Update(_fTimeDelta);
        }

        /// <summary>
        /// Steps the selected value, wrapping at either end, applies it and asks for a save.
        /// </summary>
        private void ChangeValue(int _iStep)
        {
            switch (iCurrentSelection)
            {
                case DI:
                    Program.game.iDifficulty = Wrap(Program.game.iDifficulty + _iStep, 0, sDifficultyNames.Length - 1);
                    break;
                case RU:
                    Program.game.bRumble = !Program.game.bRumble;
                    break;
                case MV:
                    Sound.MusicVol = Wrap(Sound.MusicVol + _iStep * VOLUME_STEP, 0, 100);
                    break;
                case SV:
                    Sound.SFXVol = Wrap(Sound.SFXVol + _iStep * VOLUME_STEP, 0, 100);
                    break;
            }
            Sound.SetVolumes(Sound.SFXVol, Sound.MusicVol);
            Sound.PlayCue(Sounds.MENU_POP);
            cHSState.GameSaveRequested = true;
            SetTexts();
        }

        private static int Wrap(int _iValue, int _iMin, int _iMax)
        {
            if (_iValue < _iMin)
                return _iMax;
            if (_iValue > _iMax)
                return _iMin;
            return _iValue;
        }

        // The spaces pad each label so the values line up in one column.
        private void SetTexts()
        {
            Items[DI].Text = "Difficulty       " + sDifficultyNames[Program.game.iDifficulty];
            Items[RU].Text = "Rumble           " + (Program.game.bRumble ? "On" : "Off");
            Items[MV].Text = "Music Volume     " + Sound.MusicVol;
            Items[SV].Text = "Effects Volume   " + Sound.SFXVol;
        }
    }
}
