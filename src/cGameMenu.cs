using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
    /// <summary>
    /// The in-game flow around play: the fade up with the stage's start text, play, and the fade
    /// down to whatever follows the level.
    /// </summary>
    public class cGameMenu
    {
        public enum GAMESTATE
        {
            GS_FADEUP,
            GS_PLAYING,
            GS_FADEDOWN
        }

        public GAMESTATE eState;

        public void SwitchState(GAMESTATE _eState)
        {
            eState = _eState;
        }

        public void SetStartText()
        {
        }

        public bool IsPlaying()
        {
            return eState != GAMESTATE.GS_FADEDOWN;
        }

        public void Update(float _fTimeDelta)
        {
        }

        public void Draw(SpriteBatch _Drawer)
        {
        }
    }
}
