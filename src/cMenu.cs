/*
 * Owns the menu's fonts, backdrops and pages and runs only the current page each frame. The
 * constructor loads the fonts, and LoadScreens must come after it: page constructors measure text
 * through Program.game.Menu, so the menu must already be assigned there before the pages are
 * built. SwitchScreen reinitialises the page it moves to, so each visit starts from fresh page
 * state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
	public class cMenu
	{
		public cMenuScreen[] Screens;
		public int iCurrentScreen;

		private Texture2D[] Background;

		public SpriteFont Font0;
		public SpriteFont Font1;
		public SpriteFont Font2;
		public SpriteFont Font3;

		public SpriteFont[] Fonts;

		/// <summary>
		/// Maps a page index to a backdrop slot; for example page 7, the story page, uses slot 5,
		/// and page 1, credits, uses bg2.
		/// </summary>
		private static int[] MenuBackdropArray = new int[12] { 0, 1, 2, 3, 4, 0, 1, 5, 3, 4, 0, 1 };

		/// <summary>
		/// Index into Game1.ColDefs for the tint drawn over the backdrop.
		/// </summary>
		public int iBGColor = 7;

		public cMenu()
		{
			Background = new Texture2D[6];

			String s;

			s = "backgrounds/bg1";
			Background[0] = Program.game.Content.Load<Texture2D>(s);
			s = "backgrounds/bg2";
			Background[1] = Program.game.Content.Load<Texture2D>(s);
			s = "backgrounds/bg3";
			Background[2] = Program.game.Content.Load<Texture2D>(s);
			s = "backgrounds/bg4";
			Background[3] = Program.game.Content.Load<Texture2D>(s);
			s = "backgrounds/bg5";
			Background[4] = Program.game.Content.Load<Texture2D>(s);

			s = "backgrounds/backg_story";
			Background[5] = Program.game.Content.Load<Texture2D>(s);

			Font0 = Program.game.Content.Load<SpriteFont>("Fonts/Chintzy36");
			Font1 = Program.game.Content.Load<SpriteFont>("Fonts/automati14");
			Font2 = Program.game.Content.Load<SpriteFont>("Fonts/pointedlymad36");
			Font3 = Program.game.Content.Load<SpriteFont>("Fonts/Dolphins36");

			Fonts = new SpriteFont[4] { Font0, Font1, Font2, Font3 };
		}

		
		public void LoadScreens()
		{
			cTitlePage TitlePage = new cTitlePage();
			cCreditsPage CreditsPage = new cCreditsPage();
			cMultiplayerPage MultiplayerPage = new cMultiplayerPage();
			cJoinCooperativePage JoinPage = new cJoinCooperativePage();
			cJoinMultiplayerPage JoinMultiplayerPage = new cJoinMultiplayerPage();
			cOptionsPage OptionsPage = new cOptionsPage();
			cMultiplayerOptionsPage MultiplayerOptionsPage = new cMultiplayerOptionsPage();
			cStoryPage StoryPage = new cStoryPage();
			cInsPage InsPage = new cInsPage();

			// The array order fixes the page indices used by SwitchScreen and MenuBackdropArray: 0
			// title, 1 credits, and so on to 8 instructions.
			Screens = new cMenuScreen[9] { TitlePage, CreditsPage, MultiplayerPage,
				JoinPage, JoinMultiplayerPage, OptionsPage, MultiplayerOptionsPage,
				StoryPage, InsPage };
			Initalize();
		}

		public void Initalize()
		{
			iCurrentScreen = 0;
			foreach (cMenuScreen s in Screens)
			{
				s.Initalize();
			}
		}
		
		public void Update(float _fTimeDelta)
		{
			Screens[iCurrentScreen].Update(_fTimeDelta);
		}

		public void Draw(SpriteBatch _Drawer)
		{
			Vector4 BGCol = Game1.ColDefs[iBGColor].ToVector4();
			Color col = new Color(BGCol);

			_Drawer.Draw(Background[MenuBackdropArray[iCurrentScreen]], Vector2.Zero, col);

			Screens[iCurrentScreen].Draw(_Drawer);
		}

		public void Unload()
		{
			for (int i = 0; i < Screens.Length; i++)
			{
				Screens[i].Unload();
			}

			for (int i = 0; i < 1; i++)
			{
				Background[i].Dispose();
		
				Background[i] = null;
			}
				
		}

		public void SwitchScreen(int _iNextScreen)
		{
			// No range check here: the index must lie within 0–8.
			iCurrentScreen = _iNextScreen;
			Screens[iCurrentScreen].Initalize();
		}
	}
}
