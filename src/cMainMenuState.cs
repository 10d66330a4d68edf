/*
 * The main-menu state passes its per-frame work to the shared menu on Program.game. Initalize
 * resets the menu and the game globals and starts the title music.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
    public class cMainMenuState : cState
    {
        public cMainMenuState() { }

        public override void Initalize()
        {
            base.Initalize();
            Program.game.Menu.Initalize();
            Program.game.InitGlobals();

            Sound.PlayMusic(Sounds.MUSIC_TITLE);
        }

        public override void Update(float _fTimeDelta)
        {
            Program.game.Menu.Update(_fTimeDelta);
            base.Update(_fTimeDelta);
        }

        public override void Draw(SpriteBatch _Drawer)
        {
            // The base draws first, so the menu renders on top of it.
            base.Draw(_Drawer);

            Program.game.Menu.Draw(_Drawer);
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }

        public override void Unload()
        {
        }
    }
}
