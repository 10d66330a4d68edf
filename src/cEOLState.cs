/*
 * Runs the end-of-stage screen: Initalize works out an oxygen bonus from the active players'
 * health, Update counts the level bonus and then that bonus into the scores, and a continue press
 * starts the next stage. Initalize must run first, as it fetches the in-game state whose players
 * and fBonusValue both Update and Draw read and change. iStage and iTimer are shared: Update
 * advances the stage and lowers the timer once per call, and Draw uses both to show and pulse the
 * award line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace Pong
{
	public class cEOLState : cState
	{
		public Texture2D[] Background;
		public Texture2D Border;

		public enum EOLMODE
		{
			EOL_SINGLEPLAYER,
			EOL_MULTIPLAYER
		}

		String sMsg1;
		String sMsg2;
		private cInGameState InGameState;

		/// <summary>
		/// Both timers count Update calls, not seconds: 30 calls pass before the level bonus starts
		/// counting, and 120 are set after each count, with continue refused until they run out.
		/// </summary>
		private const int TIMER_INITIAL = 30;
		private const int TIMER_AFTERBONUS = 120;

		private int iTimer;
		private int iStage;

		/// <summary>
		/// iScoreBonus is the average health of the active players; iScoreBonusTotal is that times
		/// the stage number and is counted down in stage 3.
		/// </summary>
		private int iScoreBonus;
		private int iScoreBonusTotal;

		private cMenuScreen ButtonHelp;

		public cEOLState()
		{
			Background = new Texture2D[5];

			String s;

			s = "backgrounds/bg1";
			Background[0] = Program.game.Content.Load<Texture2D>(s);

			s = "comics/border";
			Border = Program.game.Content.Load<Texture2D>(s);

			ButtonHelp = new cButtonHelpPage();
		}

		public override void Initalize()
		{
			sMsg1 = "Congratulations";

			sMsg2 = "completing stage " + Convert.ToString((cLevel.iLevel + 1));

			base.Initalize();

			InGameState = ((Program.game.AppState.GetState(cAppState.APP_STATES.AS_INGAME)) as cInGameState);

			iTimer = TIMER_INITIAL;
			iStage = 0;

			iScoreBonus = 0;
			int iNumPlayers = 0;
			// A player counts as active when its controller slot is not -1; its health is
			// truncated to int before being summed.
			for (int i = 0; i < Game1.MAX_GAMERS; i++)
			{
				if (cPlayer.iControllerIndex[InGameState.Player[i].iIndex] != -1)
				{
					iScoreBonus += (int)InGameState.Player[i].fHealth;
					iNumPlayers++;
				}
			}

			// Example: active health 80 and 61 average to 141 / 2 = 70 by integer division, and on
			// the third stage (iLevel 2) the total becomes 70 × 3 = 210.
			iScoreBonus /= iNumPlayers;

			iScoreBonusTotal = iScoreBonus * (cLevel.iLevel+1);

			ButtonHelp.Initalize();

			ButtonHelp.sButtonHelp1 = "";
			ButtonHelp.sButtonHelp4 = "";
		}

		public override void Update(float _fTimeDelta)
		{
			bool bMoveToNext = false;

			ButtonHelp.Update(_fTimeDelta);

			base.Update(_fTimeDelta);


			// In trial mode, a Y press that was not held the frame before opens the marketplace
			// for that pad's index.
			if (Guide.IsTrialMode)
			{
				ButtonHelp.sButtonHelp3 = "Buy";
				for (int i = 0; i < Game1.MAX_GAMERS; i++)
				{
					GamePadButtons PadButton = Game1.PadInput[i].Buttons;

					//Initial Button Press
					if (PadButton.Y == ButtonState.Pressed)
					{
						PadButton = Game1.OldPadInput[i].Buttons;
						if (PadButton.Y != ButtonState.Pressed)
						{
							Program.game.MarketplaceShow(i);
						}
					}
				}
			}
			else
			{
				ButtonHelp.sButtonHelp3 = "";
			}
			// When this returns true the frame ends here, so no stage advances and iTimer does not
			// fall.
			if (Program.game.CheckBoughtStatus())
			{
				return;
			}
			switch (iStage)
			{
			//Waiting for some time at the beginning
				case 0:
					if (iTimer <= 0)
					{
						iStage++;
					}
				break;
			//countdown bonus
				case 1:
					if ((int)InGameState.fBonusValue > 0)
					{
						// Pays out about 1% of what is left per frame, at least 1, to all
						// MAX_GAMERS players whether active or not; 5000 goes in steps of 50, 49,
						// 49, and values below 100 go one per frame.
						int iSub = (int)(InGameState.fBonusValue / 100);

						if (iSub == 0)
							iSub = 1;

						for (int i = 0; i < Game1.MAX_GAMERS; i++)
						{
							InGameState.Player[i].AddToScore(iSub);
						}

						Sound.PlayCue(Sounds.MENU_BONUSCOUNT);

						InGameState.fBonusValue -= iSub;
					}
					else
					{
						iStage++;
						iTimer = TIMER_AFTERBONUS;
					}
				break;
			//Wait Some time after bonus count
				case 2:
					if (iTimer <= 0)
					{
						iStage++;
					}
				break;
			//Count down oxygen bonus
				case 3:
					if (iScoreBonusTotal > 0)
					{
						// The first step equals iScoreBonus and later ones shrink: 210 at iLevel 2
						// goes 70, 46, 31, 21 and so on, down to steps of 1.
						int iSub = iScoreBonusTotal/(cLevel.iLevel+1);

						if (iSub == 0)
							iSub = 1;

						for (int i = 0; i < Game1.MAX_GAMERS; i++)
						{
							InGameState.Player[i].AddToScore(iSub);
						}

						Sound.PlayCue(Sounds.MENU_BONUSCOUNT);
						iScoreBonusTotal -= iSub;
					}
					else
					{
						iStage++;
						iTimer = TIMER_AFTERBONUS;
					}
				break;
			//Award Health and Ammo
			case 4:
					// Runs once: the stage moves to 5 at once, and iTimer still holds the 120 set
					// when stage 3 ended.
					iStage++;
					for (int i = 0; i < Game1.MAX_GAMERS; i++)
				{
					InGameState.Player[i].AddHealth(50f);
					InGameState.Player[i].AddAmmo(25);
				}
				break;
			//After wait
			case 5:
				break;

			}

			// Continue is accepted only once the timer runs out, and a press counts only on the
			// frame the key or button goes down. The timer falls here once a tick, which also
			// times the waits of stages 0 and 2.
			if ((-- iTimer) < 0)
			{
				for (int i = 0; i < Game1.MAX_GAMERS; i++)
				{
					if (Game1.KeyInput.IsKeyDown(Keys.Space))
						if (!Game1.OldKeyInput.IsKeyDown(Keys.Space))
							bMoveToNext = true;

					GamePadButtons PadButton = Game1.PadInput[i].Buttons;

					if (PadButton.A == ButtonState.Pressed)
					{
						if (Game1.OldPadInput[i].Buttons.A != ButtonState.Pressed)
							bMoveToNext = true;
					}
				}

				if (bMoveToNext)
				{
					// The level advances before the music test, so (iLevel + 1) is the stage now
					// starting: iLevel 4 gives stage 5 and the fifth-stage music.
					cLevel.iLevel++;
					Sound.PlayCue(Sounds.MENU_LETSGO);

					InGameState.NewLevelSetupMode();
					Program.game.AppState.SwitchState(cAppState.APP_STATES.AS_INGAME);
					if ((cLevel.iLevel + 1) % 5 != 0)
					{
						Sound.PlayMusic(Sounds.MUSIC_LEVELS);
					}
					else
					{
						Sound.PlayMusic(Sounds.MUSIC_5THLEVELS);
					}

					for (int i = 0; i < Game1.MAX_GAMERS; i++)
					{
						// Continue can come before counting ends: below stage 3 the uncounted
						// fBonusValue and iScoreBonusTotal are paid in full with the health, and
						// in stage 3 the health and ammo of stage 4 are given; ammo needs the new
						// iLevel to be 3 or more.
						if (iStage < 3)
						{
							InGameState.Player[i].AddToScore((int)InGameState.fBonusValue);
							InGameState.Player[i].AddToScore(iScoreBonusTotal);
							InGameState.Player[i].AddHealth(50f);
							if (cLevel.iLevel >= 3)
							{
								InGameState.Player[i].AddAmmo(25);
							}
						}
						else if (iStage < 4)
						{
							InGameState.Player[i].AddHealth(50f);
							if (cLevel.iLevel >= 3)
							{
								InGameState.Player[i].AddAmmo(25);
							}
						}
					}
				}
			}
		}

		public override void Draw(SpriteBatch _Drawer)
		{
			base.Draw(_Drawer);

			Vector2 v2Spot = Vector2.Zero;
			String sMsg = " ";

			//draw BG
			Vector4 Col = Game1.ColDefs[0].ToVector4();
			Color cCol = new Color(Col);
			Vector2 v2WindowSpot = Vector2.Zero;

			_Drawer.Draw(Background[0], v2WindowSpot, cCol);

			v2WindowSpot.X = 270;
			v2WindowSpot.Y = 140;

			Rectangle WindowRect = new Rectangle((int)v2WindowSpot.X, (int)v2WindowSpot.Y, cComicState.MAX_BORDER_X_SIZE, cComicState.MAX_BORDER_Y_SIZE);


			_Drawer.Draw(Border, WindowRect, cCol);

			Col = Game1.ColDefs[10].ToVector4();

			Color cTextCol = new Color(Col);

			Col = Game1.ColDefs[5].ToVector4();

			Color cPulseCol = new Color(Col);

			v2Spot.X = 100; v2Spot.Y = 64; sMsg = sMsg1;
			v2Spot.X = 640 - Program.game.Menu.Font0.MeasureString(sMsg).X / 2;
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, sMsg,
					v2Spot, cTextCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

			v2Spot.Y += 40;  sMsg = sMsg2;
			v2Spot.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg).X / 2;

			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, sMsg,
					 v2Spot, cTextCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				
			// The two bonus lines are left-aligned at x = 440 and show live values, so they shrink
			// as stages 1 and 3 count them down.
			v2Spot.X = 440; v2Spot.Y = 200;
	
			sMsg = "LEVEL BONUS: " + (int)InGameState.fBonusValue;
			
			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, sMsg,
					 v2Spot, cTextCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

			v2Spot.Y += 30;

			// Example: "OXYGEN BONUS: 70 X 3 = 210"; only the last figure falls during counting.
			sMsg = "OXYGEN BONUS: " + iScoreBonus + " X " + (cLevel.iLevel + 1) + " = " + iScoreBonusTotal;

			Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, sMsg,
					 v2Spot, cTextCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

			if (iStage >= 4)
			{
				v2Spot.Y += 40;	sMsg =
					"Players Awarded:  +50% Oxygen and +25% Ammo";
				v2Spot.X = 640 - Program.game.Menu.Font1.MeasureString(sMsg).X / 2;
				// The award line turns blue and pulses one frame in eight, as iTimer keeps falling
				// after the bonuses.
				if ((iTimer & 7) != 0)
				{
					Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, sMsg,
					 v2Spot, cTextCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

				}
				else
				{
					Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font1, sMsg,
					 v2Spot, cPulseCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				
				
					Sound.PlayCue(Sounds.MENU_BONUSPULSE);
				}
			}

			v2Spot.Y += 50;



			for (int i = 0; i < Game1.MAX_GAMERS; i++)
			{
				// Each active player's score line uses that player's own ColDefs colour and sits
				// 44 pixels below the previous one.
				if (cPlayer.iControllerIndex[i] != -1)
				{

					Col = Game1.ColDefs[i].ToVector4();

					cCol = new Color(Col);
					sMsg = InGameState.Player[i].sGamertag + " Score: " + InGameState.Player[i].iScore;
					v2Spot.X = 640 - Program.game.Menu.Font0.MeasureString(sMsg).X / 2;
					Program.game.textPlusShadowDraw(
					_Drawer, Program.game.Menu.Font0, sMsg,
					 v2Spot, cCol, 0, Vector2.Zero, 1.0f,
					SpriteEffects.None, 0);				

					v2Spot.Y += 44;
				}
			}

			ButtonHelp.Draw(_Drawer);
		}

		public override void CleanUp()
		{
			base.CleanUp();
		}

		public override void Unload()
		{
			ButtonHelp.Unload();
		}
	}
}
