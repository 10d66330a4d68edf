/*
 * A splash state: it plays the logo cue and shows a full-screen texture, and after five seconds it
 * asks the app state to switch to the main menu. The texture is loaded in the constructor and
 * released in Unload.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Pong
{
    public class cLoadingState : cState
    {
        float fTitleTimer;
        Texture2D TitleTexture;

        public cLoadingState()
        {
            this.TitleTexture = Program.game.Content.Load<Texture2D>("backgrounds/backg_splash");

        }

        public override void Initalize()
        {
            base.Initalize();
            Sound.PlayCue(Sounds.MENU_LOGO);
            // Seconds remaining, reduced by the frame delta in Update.
            this.fTitleTimer = 5.0f;
        }

        public override void Update(float _fTimeDelta)
        {
            this.fTitleTimer -= _fTimeDelta;
            if (this.fTitleTimer <= 0.0f)
            {
                Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                // Pinning the timer at zero stops it from running further negative after the
                // switch request.
                this.fTitleTimer = 0.0f;
            }
            base.Update(_fTimeDelta);
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            _Drawer.Draw(this.TitleTexture, Vector2.Zero, Color.White);
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }

        public override void Unload()
        {
            TitleTexture.Dispose();
            TitleTexture = null;
        }
    }
}
