// Stand-in for the bloom post-process component. The real one needs three custom shaders, and
// MonoGame's effect compiler needs Wine, which these machines lack; this one draws nothing.
using Microsoft.Xna.Framework;

namespace Pong
{
    public class BloomComponent : DrawableGameComponent
    {
        public BloomSettings Settings;

        public BloomComponent(Game game) : base(game) { }

        public override void Draw(GameTime gameTime) { }
    }
}
