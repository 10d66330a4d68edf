using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
    /// <summary>
    /// Base of the application states that cAppState switches between. Every override calls the
    /// base, so the bodies here are empty.
    /// </summary>
    public class cState
    {
        // Description: Initalize this State.
        public virtual void Initalize()
        {
        }

        // Description: Update this State.
        public virtual void Update(float _fTimeDelta)
        {
        }

        // Description: Draw this State.
        public virtual void Draw(SpriteBatch _Drawer)
        {
        }

        // Description: Clean up this State.
        public virtual void CleanUp()
        {
        }

        // Description: Unload this State.
        public virtual void Unload()
        {
        }
    }
}
