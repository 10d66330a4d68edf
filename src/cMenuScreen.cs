using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// A page of the menu: a title, a list of items with one selected, and the pad's legend along
    /// the bottom of the screen (1 is B, 2 is A, 3 is Y, 4 is the D-pad).
    /// </summary>
    public class cMenuScreen
    {
        private const int BUTTONHELP_Y = 616;
        /// <summary>
        /// Each sprite sits this far left of its label.
        /// </summary>
        private const int BUTTONHELP_SPRITE_GAP = 80;
        /// <summary>
        /// Label 2 is right-aligned to end here.
        /// </summary>
        private const int BUTTONHELP2_RIGHT = 1036;

        public cMenuItem[] Items;
        public int iCurrentSelection;

        public string sTitleText;
        public Vector2 vTitlePosition;

        public string sButtonHelp1;
        public string sButtonHelp2;
        public string sButtonHelp3;
        public string sButtonHelp4;

        public Texture2D ButtonHelp1Sprite;
        public Texture2D ButtonHelp2Sprite;
        public Texture2D ButtonHelp3Sprite;
        public Texture2D ButtonHelp4Sprite;

        public Vector2 vButtonHelp1Pos;
        public Vector2 vButtonHelp2Pos;
        public Vector2 vButtonHelp3Pos;
        public Vector2 vButtonHelp4Pos;
        public Vector2 vButtonHelp1SpritePos;
        public Vector2 vButtonHelp2SpritePos;
        public Vector2 vButtonHelp3SpritePos;
        public Vector2 vButtonHelp4SpritePos;

        public cMenuScreen()
        {
            // With an empty list, Initalize and Draw have no items to visit.
            Items = new cMenuItem[0];
            // A title that is blank after Trim is not drawn.
            sTitleText = " ";
            sButtonHelp1 = "";
            sButtonHelp2 = "";
            sButtonHelp3 = "";
            sButtonHelp4 = "";

            // Every screen loads the same four button textures through the shared content manager.
            ButtonHelp1Sprite = Program.game.Content.Load<Texture2D>("sprites/button_b");
            ButtonHelp2Sprite = Program.game.Content.Load<Texture2D>("sprites/button_a");
            ButtonHelp3Sprite = Program.game.Content.Load<Texture2D>("sprites/button_y");
            ButtonHelp4Sprite = Program.game.Content.Load<Texture2D>("sprites/button_dpad");
        }

        // Description: Initalize this screen.
        public virtual void Initalize()
        {
            // Each call puts the mark back on the first item.
            iCurrentSelection = 0;
            for (int i = 0; i < Items.Length; i++)
            {
                if (i == 0)
                    Items[i].Select();
                else
                    Items[i].Deselect();
            }

            // Default labels; pages overwrite them after this call.
            sButtonHelp1 = "Back";
            sButtonHelp2 = "Select";
            sButtonHelp3 = "";
            sButtonHelp4 = "";

            // Y and the D-pad share one place: no page shows both at once.
            vButtonHelp1Pos = new Vector2(204, BUTTONHELP_Y);
            vButtonHelp3Pos = new Vector2(444, BUTTONHELP_Y);
            vButtonHelp4Pos = vButtonHelp3Pos;
            // Label 2 is right-aligned when drawn, once its text is known.
            vButtonHelp2Pos = new Vector2(BUTTONHELP2_RIGHT, BUTTONHELP_Y);
            // Label 1 at X 204 puts its sprite at 124. Label 3 at 444 puts its sprite at 364.
            vButtonHelp1SpritePos = SpritePos(vButtonHelp1Pos);
            vButtonHelp2SpritePos = SpritePos(vButtonHelp2Pos);
            vButtonHelp3SpritePos = SpritePos(vButtonHelp3Pos);
            vButtonHelp4SpritePos = SpritePos(vButtonHelp4Pos);
        }

        private static Vector2 SpritePos(Vector2 _vLabelPos)
        {
            return new Vector2(_vLabelPos.X - BUTTONHELP_SPRITE_GAP, _vLabelPos.Y);
        }

        // Description: Update this screen.
        public virtual void Update(float _fTimeDelta)
        {
            // Arrow keys and every pad feed one shared up/down flag, so any player can move the
            // mark.
            bool bUp = cMenuItem.NewKey(Keys.Up);
            bool bDown = cMenuItem.NewKey(Keys.Down);

            // The D-pad counts on the frame it goes down, the stick when it leaves the centre.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                GamePadState Pad = Game1.PadInput[i];
                GamePadState OldPad = Game1.OldPadInput[i];
                // The stick counts only when it was inside ±0.3 last frame, so a held stick steps
                // once. A jump from full up to full down in one frame does not count.
                if (cMenuItem.NewPress(Pad.DPad.Up, OldPad.DPad.Up) ||
                    (Pad.ThumbSticks.Left.Y > 0.3f && Math.Abs(OldPad.ThumbSticks.Left.Y) < 0.3f))
                {
                    bUp = true;
                }
                if (cMenuItem.NewPress(Pad.DPad.Down, OldPad.DPad.Down) ||
                    (Pad.ThumbSticks.Left.Y < -0.3f && Math.Abs(OldPad.ThumbSticks.Left.Y) < 0.3f))
                {
                    bDown = true;
                }
            }

            int iNext = iCurrentSelection;
            // If up and down both arrive in the same frame, up wins.
            if (bUp)
            {
                iNext--;
                // The mark wraps around. With 9 items, Up from 0 goes to 8.
                if (iNext < 0)
                    iNext = Items.Length - 1;
            }
            else if (bDown)
            {
                iNext++;
                if (iNext >= Items.Length)
                    iNext = 0;
            }
            // The sound plays only on a real change. A one-item list wraps back to the same index
            // and stays silent.
            if (iNext != iCurrentSelection)
            {
                Items[iCurrentSelection].Deselect();
                Items[iNext].Select();
                iCurrentSelection = iNext;
                Sound.PlayCue(Sounds.MENU_POP);
            }

            // Items update after the mark moves, so an A press in the same frame fires the newly
            // marked item.
            foreach (cMenuItem Item in Items)
            {
                Item.Update(_fTimeDelta);
            }
        }

        // Description: Draw this screen.
        public virtual void Draw(SpriteBatch _Drawer)
        {
            if (sTitleText.Trim() != "")
            {
                Program.game.textPlusShadowDraw(_Drawer, Program.game.Menu.Font0, sTitleText, vTitlePosition, Color.White);
            }

            foreach (cMenuItem Item in Items)
            {
                Item.Draw(_Drawer);
            }

            // This runs on every draw so labels that pages set after Initalize still end 8 pixels
            // short of the right edge. A 100-pixel label starts at 928, with its sprite at 848.
            vButtonHelp2Pos.X = BUTTONHELP2_RIGHT - 8 - Program.game.Menu.Font2.MeasureString(sButtonHelp2).X;
            vButtonHelp2SpritePos = SpritePos(vButtonHelp2Pos);
            DrawButtonHelp(_Drawer, sButtonHelp1, ButtonHelp1Sprite, vButtonHelp1Pos, vButtonHelp1SpritePos);
            DrawButtonHelp(_Drawer, sButtonHelp2, ButtonHelp2Sprite, vButtonHelp2Pos, vButtonHelp2SpritePos);
            DrawButtonHelp(_Drawer, sButtonHelp3, ButtonHelp3Sprite, vButtonHelp3Pos, vButtonHelp3SpritePos);
            DrawButtonHelp(_Drawer, sButtonHelp4, ButtonHelp4Sprite, vButtonHelp4Pos, vButtonHelp4SpritePos);
        }

        private static void DrawButtonHelp(SpriteBatch _Drawer, string _sText, Texture2D _Sprite, Vector2 _vPos, Vector2 _vSpritePos)
        {
            // An empty label hides its sprite as well as its text.
            if (_sText == "")
            {
                return;
            }
            _Drawer.Draw(_Sprite, _vSpritePos, Color.White);
            _Drawer.DrawString(Program.game.Menu.Font2, _sText, _vPos, Color.White);
        }

        // Description: Unload this screen.
        public virtual void Unload()
        {
        }
    }
}
