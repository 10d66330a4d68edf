/*
 * Draws a fixed credits screen: a centred title, then role headings in yellow with the names under
 * them in silver, all drawn with a shadow. Each line is centred on its own width and stacked down
 * the screen by adding fixed offsets to one running position. The only menu item has an empty
 * label and the same event in both event slots, and Update just forwards the frame time to it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
	public class cCreditsPage : cMenuScreen
	{
		public cCreditsPage()
		{
			cMenuItem MainMenu = new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_GOTOXMARKETING,
				cMenuItem.MENUEVENT.ME_GOTOXMARKETING, 0);

			Items = new cMenuItem[1] { MainMenu };

			sTitleText = "Credits";
			// Centres the title on x = 640 by starting it half its measured width to the left; a
			// 300-pixel-wide title starts at 490.
			vTitlePosition.X = 640 - Program.game.Menu.Font0.MeasureString(sTitleText).X/2;
			vTitlePosition.Y = 72;
		}

		public override void Update(float _fTimeDelta)
		{
			foreach (cMenuItem i in Items)
			{
				i.Update(_fTimeDelta);
			}
		}

		public override void Draw(SpriteBatch _Drawer)
		{		
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, sTitleText,
					vTitlePosition, Color.White, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);
				
			// vPos is reused for every line: X is recomputed from each string's own width, while Y
			// only grows, giving rows at 200, 236, 280, 316, 360, 396, 462 and 486.
			Vector2 vPos = Vector2.Zero;
			String s = "Game Design & Programming";
			vPos.X = 640 - Program.game.Menu.Font0.MeasureString(s).X/2;
			vPos.Y = 200;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, s,
					vPos, Color.Yellow, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

			s = "Alex Sample";
			vPos.X = 640 - Program.game.Menu.Font1.MeasureString(s).X/2;
			vPos.Y += 36;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, s,
					vPos, Color.Silver, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	

			s = "Art";
			vPos.X = 640 - Program.game.Menu.Font0.MeasureString(s).X/2;
			vPos.Y += 44;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, s,
					vPos, Color.Yellow, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	

			s = "Jordan Pixel";
			vPos.X = 640 - Program.game.Menu.Font1.MeasureString(s).X/2;
			vPos.Y += 36;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, s,
					vPos, Color.Silver, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	

			s = "Audio Design";
			vPos.X = 640 - Program.game.Menu.Font0.MeasureString(s).X/2;
			vPos.Y += 44;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, s,
					vPos, Color.Yellow, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	

			s = "Example Sound Studio";
			vPos.X = 640 - Program.game.Menu.Font1.MeasureString(s).X/2;
			vPos.Y += 36;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, s,
					vPos, Color.Silver, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	
			
			s = "With Support from";
			vPos.X = 640 - Program.game.Menu.Font1.MeasureString(s).X/2;
			vPos.Y += 66;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, s,
					vPos, Color.Yellow, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	
			
			// MeasureString returns the width of the widest line of a multi-line string, so this
			// block is centred as a whole; the leading spaces shift the shorter lines inward so
			// they look centred too.
			s = "               Chris Helper - programming,\n Pat Typeface - Fonts (www.fontsite.example),"
				+"\n   PartnersinRhyme and Musicloops - Music\n                Thanks Morgan Friend";
			vPos.X = 640 - Program.game.Menu.Font1.MeasureString(s).X/2;
			vPos.Y += 24;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, s,
					vPos, Color.Silver, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);	

			// The help sprite and its text appear only when help slot 1 holds text.
			if (sButtonHelp1 != "")
			{
				_Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
				_Drawer.DrawString(Program.game.Menu.Font2, sButtonHelp1, vButtonHelp1Pos,
					Color.White);
			}
		}
	}
}
