using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// One line of a menu screen. While it is the selected item, a new press of A (Space or Enter)
    /// fires its select event and a new press of B (Escape) fires its back event.
    /// </summary>
    public class cMenuItem
    {
        public enum MENUEVENT
        {
            ME_NONE,
            ME_GOTOTITLEPAGE,
            ME_GOTOCREDITSPAGE,
            ME_GOTOJOINCOOPERATIVEPAGE,
            ME_GOTOJOINMULTIPLAYERPAGE,
            ME_GOTOOPTIONSPAGE,
            ME_GOTOSTORYPAGE,
            ME_GOTOINSPAGE,
            ME_GOTOHSPAGE,
            ME_GOTOAWARDSPAGE,
            ME_GOTOXMARKETING,
            ME_RESUMEGAME,
            ME_QUIT2XNA,
            ME_STARTSINGLEPLAYERGAME,
            ME_STARTMULTIPLAYERGAME
        }

        /// <summary>
        /// Screen numbers in the order of cMenu.LoadScreens.
        /// </summary>
        private const int TITLE_PAGE = 0, CREDITS_PAGE = 1, JOINCOOPERATIVE_PAGE = 3,
            JOINMULTIPLAYER_PAGE = 4, OPTIONS_PAGE = 5, STORY_PAGE = 7, INS_PAGE = 8;

        public string Text;
        public Vector2 vPosition;
        public MENUEVENT eSelectEvent;
        public MENUEVENT eBackEvent;
        public bool bSelected;
        /// <summary>
        /// 0 centres the text on vPosition; 2 puts its left edge there.
        /// </summary>
        private int iJustify;

        /// <summary>
        /// A new item starts deselected. Only a justify value of 0 moves the text; any other value
        /// leaves its left edge at vPosition.X.
        /// </summary>
        public cMenuItem(string _Text, Vector2 _Pos, MENUEVENT _SelectEvent, MENUEVENT _BackEvent, int _iJustify)
        {
            Text = _Text;
            vPosition = _Pos;
            eSelectEvent = _SelectEvent;
            eBackEvent = _BackEvent;
            iJustify = _iJustify;
            bSelected = false;
        }

        public void Select()
        {
            bSelected = true;
        }

        public void Deselect()
        {
            bSelected = false;
        }

        /// <summary>
        /// Only the selected item reads input, so one press fires only one item on a screen.
        /// </summary>
        public void Update(float _fTimeDelta)
        {
            if (bSelected == false)
            {
                return;
            }
            // The keyboard counts as pad 0.
            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                // Pads are checked from 0 up and the first event returns. If several pads press in
                // the same frame, the lowest pad wins. On one pad, A wins over B.
                bool bKeyboard = (i == 0);
                if (NewPress(Game1.PadInput[i].Buttons.A, Game1.OldPadInput[i].Buttons.A) ||
                    (bKeyboard && (NewKey(Keys.Space) || NewKey(Keys.Enter))))
                {
                    DoEvent(eSelectEvent, i);
                    return;
                }
                if (NewPress(Game1.PadInput[i].Buttons.B, Game1.OldPadInput[i].Buttons.B) ||
                    (bKeyboard && NewKey(Keys.Escape)))
                {
                    DoEvent(eBackEvent, i);
                    return;
                }
            }
        }

        /// <summary>
        /// True only on the frame the button goes down, so holding it fires once.
        /// </summary>
        public static bool NewPress(ButtonState _Now, ButtonState _Old)
        {
            return _Now == ButtonState.Pressed && _Old != ButtonState.Pressed;
        }

        public static bool NewKey(Keys _Key)
        {
            // KeyInput and OldKeyInput must hold this frame and the last one, or a held key reads
            // as new every frame.
            return Game1.KeyInput.IsKeyDown(_Key) && !Game1.OldKeyInput.IsKeyDown(_Key);
        }

        /// <summary>
        /// Carries out one event for the pad (or keyboard, as pad 0) that fired it.
        /// </summary>
        private static void DoEvent(MENUEVENT _Event, int _iPad)
        {
            cAppState AppState = Program.game.AppState;
            switch (_Event)
            {
                case MENUEVENT.ME_GOTOTITLEPAGE:
                    // The pause page's "Exit To Menu" leaves the game for the main menu.
                    if (AppState.eCurrentState == cAppState.APP_STATES.AS_MAINMENU)
                        Program.game.Menu.SwitchScreen(TITLE_PAGE);
                    else
                        AppState.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
                    break;
                case MENUEVENT.ME_GOTOCREDITSPAGE:
                    Program.game.Menu.SwitchScreen(CREDITS_PAGE);
                    break;
                case MENUEVENT.ME_GOTOJOINCOOPERATIVEPAGE:
                    Program.game.Menu.SwitchScreen(JOINCOOPERATIVE_PAGE);
                    break;
                case MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE:
                    Program.game.Menu.SwitchScreen(JOINMULTIPLAYER_PAGE);
                    break;
                case MENUEVENT.ME_GOTOOPTIONSPAGE:
                    Program.game.Menu.SwitchScreen(OPTIONS_PAGE);
                    break;
                case MENUEVENT.ME_GOTOSTORYPAGE:
                    Program.game.Menu.SwitchScreen(STORY_PAGE);
                    break;
                case MENUEVENT.ME_GOTOINSPAGE:
                    Program.game.Menu.SwitchScreen(INS_PAGE);
                    break;
                case MENUEVENT.ME_GOTOHSPAGE:
                    AppState.SwitchState(cAppState.APP_STATES.AS_HS);
                    break;
                case MENUEVENT.ME_GOTOAWARDSPAGE:
                    AppState.SwitchState(cAppState.APP_STATES.AS_AWARDS);
                    break;
                case MENUEVENT.ME_GOTOXMARKETING:
                    AppState.SwitchState(cAppState.APP_STATES.AS_XMARK);
                    break;
                case MENUEVENT.ME_RESUMEGAME:
                    AppState.ResumeState();
                    break;
                case MENUEVENT.ME_QUIT2XNA:
                    Program.game.Exit();
                    break;
                // The pad, the mode and the comic event are all set before SwitchState runs.
                case MENUEVENT.ME_STARTSINGLEPLAYERGAME:
                    // The start comic reads only this pad.
                    cComicState.iStartPlayerIndex = _iPad;
                    cLevel.bSinglePlayerGame = true;
                    cComicState.SetEvent(cComicState.COMIC_EVENTS.CS_STARTGAME_SINGLE);
                    AppState.SwitchState(cAppState.APP_STATES.AS_COMIC);
                    break;
                case MENUEVENT.ME_STARTMULTIPLAYERGAME:
                    cComicState.SetEvent(cComicState.COMIC_EVENTS.CS_STARTGAME_MULTI);
                    AppState.SwitchState(cAppState.APP_STATES.AS_COMIC);
                    cLevel.bSinglePlayerGame = false;
                    break;
                default:
                    break;
            }
        }

        public void Draw(SpriteBatch _Drawer)
        {
            SpriteFont Font = Program.game.Menu.Font3;
            Vector2 vSize = Font.MeasureString(Text);
            Vector2 vPos = vPosition;

            // vPosition is the vertical centre of the text. A 40-pixel-high line at Y 300 starts
            // at 280.
            vPos.Y -= vSize.Y / 2;
            if (iJustify == 0)
            {
                // A 200-pixel-wide line at X 640 starts at 540.
                vPos.X -= vSize.X / 2;
            }
            // The selected item is drawn in yellow, the others in white.
            Color Col = bSelected ? Game1.ColDefs[2] : Game1.ColDefs[0];
            Program.game.textPlusShadowDraw(_Drawer, Font, Text, vPos, Col);
        }
    }
}
