/*
 * Exercises the menus through the one shared Game1. Most tests reset to the main menu with
 * MainMenu, then feed single frames of keys or pad buttons through the Drive helpers and assert on
 * the app state, screen index, selection or labels that result. Private fields are read and
 * written by reflection. Tests that change the trial simulation, the exit request, the error timer
 * or the single-player flag put them back, because the same game object carries into every later
 * test. PressOn skips the screens and updates a lone cMenuItem, so the tests can check where each
 * menu event leads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Pong;
using Xunit;
using static Pong.Tests.Drive;
using AS = Pong.cAppState.APP_STATES;
using ME = Pong.cMenuItem.MENUEVENT;

namespace Pong.Tests
{
    /// <summary>
    /// This attribute gives the class the single GameFixture. With parallelization turned off for
    /// the assembly, these tests never run alongside the other class that shares Program.game.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheSplashForFiveSecondsThenTheTitleMenuWithItsMusic()
        {
            // 290 frames of 1/60 s is about 4.83 s, still short of five seconds, so the game must
            // still be loading. The 20 further frames make 310, about 5.17 s, which is past it.
            App.SwitchState(AS.AS_LOADING);
            Idle(290);
            Assert.Equal(AS.AS_LOADING, App.eCurrentState);
            Idle(20);

            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            // The screen is read through iCurrentScreen rather than taken as index 0, so the type
            // check also proves which screen the menu landed on.
            cMenuScreen Title = TheGame.Menu.Screens[TheGame.Menu.iCurrentScreen];
            Assert.IsType<cTitlePage>(Title);
            Assert.Equal(9, Title.Items.Length);
            // Under trial simulation the first two items carry trial labels and the third help
            // slot offers Buy.
            Assert.Equal(new[] { "Trial Mode", "Trial Cooperative" }, new[] { Title.Items[0].Text, Title.Items[1].Text });
            Assert.Equal("Buy", Title.sButtonHelp3);
            Assert.Equal(Sounds.MUSIC_TITLE, Sound.MusicIDPlaying);
            Assert.NotNull(Sound.MusicCue);
        }

        [Fact]
        public void TitleLabelsFollowTheTrialState()
        {
            // The reference is kept so that label changes can be read from the same screen object
            // after later frames.
            cMenuScreen Title = MainMenu().Screens[0];
            try
            {
                Guide.SimulateTrialMode = false;
                // An idle frame is needed after changing the flag, because the labels are expected
                // to refresh during Update rather than when the flag is set.
                Idle(1);
                Assert.Equal(new[] { "Arcade Mode", "Cooperative", "" }, new[] { Title.Items[0].Text, Title.Items[1].Text, Title.sButtonHelp3 });
            }
            finally
            {
                // This is in finally so that a failed assertion cannot leave the shared game out
                // of trial mode for later tests.
                Guide.SimulateTrialMode = true;
            }
            Idle(1);
            // One more frame must bring the trial labels back, which shows the labels follow the
            // flag in both directions.
            Assert.Equal(new[] { "Trial Mode", "Trial Cooperative", "Buy" }, new[] { Title.Items[0].Text, Title.Items[1].Text, Title.sButtonHelp3 });
        }

        [Fact]
        public void UpAndDownMoveTheMarkWithWrapAround()
        {
            cMenuScreen Title = MainMenu().Screens[0];
            // A fresh main menu starts with the first item marked.
            Assert.True(Title.Items[0].bSelected);

            // Up from item 0 wraps to the last of the nine items, index 8.
            Keys(Microsoft.Xna.Framework.Input.Keys.Up);
            Assert.Equal(8, Title.iCurrentSelection);
            Assert.True(Title.Items[8].bSelected);
            Assert.False(Title.Items[0].bSelected);

            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            // Down from 8 wraps to 0. The press on pad 1 then moves the mark to 1, so a pad other
            // than pad 0 drives the menu too, and only one item stays marked.
            Pad(1, Buttons.DPadDown);
            Assert.Equal(1, Title.iCurrentSelection);
            Assert.Single(Title.Items, i => i.bSelected);

            // Holding a key is not a new press.
            Held(Microsoft.Xna.Framework.Input.Keys.Down);
            // Held puts Down in the previous frame's keys as well, so no new press is seen and the
            // selection stays at 1.
            Assert.Equal(1, Title.iCurrentSelection);
        }

        [Fact]
        public void HighScoresShowTheTableAndSpaceReturns()
        {
            cMenuScreen Title = MainMenu().Screens[0];
            // Two Downs from item 0 select item 2, and Enter on it switches to the high-score
            // state.
            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            Keys(Microsoft.Xna.Framework.Input.Keys.Enter);
            Assert.Equal(AS.AS_HS, App.eCurrentState);
            // The table is expected to hold ten entries.
            Assert.Equal(10, ((cHSState)App.GetState(AS.AS_HS)).HighScoreTable.Length);

            // The press that opened the table is locked out for 30 frames.
            Keys(Microsoft.Xna.Framework.Input.Keys.Space);
            Assert.Equal(AS.AS_HS, App.eCurrentState);
            // After 30 idle frames the lockout has run out, so B on pad 2 returns to the main
            // menu.
            Idle(30);
            Pad(2, Buttons.B);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
        }

        [Fact]
        public void AwardsArrowsMoveTheSelectionAndBReturns()
        {
            MainMenu();
            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            // Three Downs reach item 3. Space also activates an item, and here it opens the awards
            // state.
            Keys(Microsoft.Xna.Framework.Input.Keys.Space);
            cAwardsState Awards = (cAwardsState)App.GetState(AS.AS_AWARDS);
            Assert.Equal(AS.AS_AWARDS, App.eCurrentState);

            // The test waits 21 idle frames before sending any arrow press to the awards screen.
            Idle(21);
            // The index is forced to 0 by reflection, so the moves below have exact expected
            // values.
            SetField(Awards, "iSelectIndex", 0);
            Pad(0, Buttons.DPadLeft);
            // Left from 0 wraps to 7, and Up from 7 wraps to 31. Together these imply 32 awards
            // laid out in rows of eight.
            Assert.Equal(7, Field<int>(Awards, "iSelectIndex"));
            Pad(0, Buttons.DPadUp);
            Assert.Equal(31, Field<int>(Awards, "iSelectIndex"));
            Keys(Microsoft.Xna.Framework.Input.Keys.Left);
            // The new Left press moves 31 to 30. The Held frame that follows carries Left in both
            // the old and new state, so it does nothing.
            Held(Microsoft.Xna.Framework.Input.Keys.Left);
            Assert.Equal(30, Field<int>(Awards, "iSelectIndex"));
            Keys(Microsoft.Xna.Framework.Input.Keys.Right);
            Idle(1);
            // Right moves back to 31. The description for 31 appears only after one more frame, so
            // the message is refreshed in Update.
            Assert.Equal(cAwardsState.sAwardDesc[31], Field<string>(Awards, "sMsg3"));

            Keys(Microsoft.Xna.Framework.Input.Keys.Escape);
            // Escape does not leave the awards screen, while B on pad 3 does.
            Assert.Equal(AS.AS_AWARDS, App.eCurrentState);
            Pad(3, Buttons.B);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
        }

        [Fact]
        public void StoryScrollsWithThePadAndLeavesOnAOrB()
        {
            cMenu Menu = MainMenu();
            for (int i = 0; i < 4; i++)
                Keys(Microsoft.Xna.Framework.Input.Keys.Down);
            Keys(Microsoft.Xna.Framework.Input.Keys.Enter);
            // Four Downs reach item 4. Enter on it opens the story page inside the menu without
            // switching app state.
            Assert.IsType<cStoryPage>(Menu.Screens[Menu.iCurrentScreen]);

            // fTextScrollPos is static on cStoryPage, so Field is given the Type and reads the
            // field with a null instance.
            float fBefore = Field<float>(typeof(cStoryPage), "fTextScrollPos");
            Pad(0, Buttons.DPadDown);
            Pad(0, Buttons.DPadDown);
            // Two separate D-pad Down presses add 4 to the scroll position, that is 2 per press.
            Assert.Equal(fBefore + 4, Field<float>(typeof(cStoryPage), "fTextScrollPos"));

            Pad(0, Buttons.B);
            Assert.Equal(0, Menu.iCurrentScreen);
        }

        [Fact]
        public void CreditsLeadToThePromotionalScreenWhoseSpaceReturnsToTheMenu()
        {
            cMenu Menu = MainMenu();
            Keys(Microsoft.Xna.Framework.Input.Keys.Up);
            Keys(Microsoft.Xna.Framework.Input.Keys.Up);
            Keys(Microsoft.Xna.Framework.Input.Keys.Enter);
            // Two Ups from 0 go to 8 and then 7, the credits entry.
            Assert.IsType<cCreditsPage>(Menu.Screens[Menu.iCurrentScreen]);

            Pad(0, Buttons.A);
            // A on the credits page moves to the promotional state. After 21 frames, Space there
            // returns to the main menu.
            Assert.Equal(AS.AS_XMARK, App.eCurrentState);
            Idle(21);
            Keys(Microsoft.Xna.Framework.Input.Keys.Space);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            MainMenu();
            try
            {
                Keys(Microsoft.Xna.Framework.Input.Keys.Up);
                // Up from 0 selects the last item, 8, and Enter on it sets the game's private exit
                // flag. The test reads that flag and does not let the game close.
                Keys(Microsoft.Xna.Framework.Input.Keys.Enter);
                Assert.True(ExitRequested());
            }
            finally
            {
                // The flag is cleared so the shared game does not quit before later tests.
                SetExitFlag(false);
            }
        }

        [Fact]
        public void EscapeOnTheTitlePageOpensThePausedPopupWhoseResumeReturns()
        {
            MainMenu();
            Keys(Microsoft.Xna.Framework.Input.Keys.Escape);
            Assert.Equal(AS.AS_PAUSED, App.eCurrentState);
            // Escape on the title page pauses with popup 1. Pausing during play uses popup 0
            // instead.
            Assert.Equal(1, Field<int>(App.GetState(AS.AS_PAUSED), "iPopUp"));

            // Enter on the popup's first entry resumes to the main menu.
            Keys(Microsoft.Xna.Framework.Input.Keys.Enter);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);

            Pad(1, Buttons.Start);
            Assert.Equal(AS.AS_PAUSED, App.eCurrentState);
            try
            {
                Keys(Microsoft.Xna.Framework.Input.Keys.Down);
                // Down then Space picks the popup's second entry, which requests exit.
                Keys(Microsoft.Xna.Framework.Input.Keys.Space);
                Assert.True(ExitRequested());
            }
            finally
            {
                SetExitFlag(false);
            }
        }

        [Fact]
        public void YInTrialAsksTheMarketplaceAndShowsTheNotAvailableOverlay()
        {
            MainMenu();
            Pad(0, Buttons.Y);
            // Y in trial is expected to start the error overlay at 180 frames with type 0, three
            // seconds at 60 frames a second. The timer is zeroed afterwards so the overlay does
            // not reach later tests.
            Assert.Equal(180, Field<int>(TheGame, "iErrorTimer"));
            Assert.Equal(0, Field<int>(TheGame, "iErrorType"));
            Assert.True(Guide.IsTrialMode);
            SetField(TheGame, "iErrorTimer", 0);
        }

        [Theory]
        [InlineData(ME.ME_GOTOTITLEPAGE, AS.AS_MAINMENU, 0)]
        [InlineData(ME.ME_GOTOCREDITSPAGE, AS.AS_MAINMENU, 1)]
        [InlineData(ME.ME_GOTOJOINCOOPERATIVEPAGE, AS.AS_MAINMENU, 3)]
        [InlineData(ME.ME_GOTOJOINMULTIPLAYERPAGE, AS.AS_MAINMENU, 4)]
        [InlineData(ME.ME_GOTOOPTIONSPAGE, AS.AS_MAINMENU, 5)]
        [InlineData(ME.ME_GOTOSTORYPAGE, AS.AS_MAINMENU, 7)]
        [InlineData(ME.ME_GOTOINSPAGE, AS.AS_MAINMENU, 8)]
        [InlineData(ME.ME_GOTOHSPAGE, AS.AS_HS, 2)]
        [InlineData(ME.ME_GOTOAWARDSPAGE, AS.AS_AWARDS, 2)]
        [InlineData(ME.ME_GOTOXMARKETING, AS.AS_XMARK, 2)]
        [InlineData(ME.ME_NONE, AS.AS_MAINMENU, 2)]
        public void EachMenuEventLeadsToItsPage(ME _Event, AS _eState, int _iScreen)
        {
            cMenu Menu = MainMenu();
            // Screen 2 is a neutral starting point. Events that change only the app state, or
            // nothing at all, leave the menu at 2, which is why those rows expect 2.
            Menu.SwitchScreen(2);
            // The event under test is the item's first event. Its second event is ME_NONE, so the
            // new Enter press fires only the first.
            PressOn(new cMenuItem("", Vector2.Zero, _Event, ME.ME_NONE, 0), Microsoft.Xna.Framework.Input.Keys.Enter);

            Assert.Equal(_eState, App.eCurrentState);
            Assert.Equal(_iScreen, Menu.iCurrentScreen);
        }

        [Fact]
        public void BackEventsFireOnBOrEscapeAndTitlePageEventLeavesThePauseForTheMenu()
        {
            App.SwitchState(AS.AS_INGAME);
            // Going in-game and then paused gives the context the back event has to leave.
            App.SwitchState(AS.AS_PAUSED);
            // Here the item's second event is the one fired, by Escape. It must leave the pause
            // for the main menu at screen 0.
            PressOn(new cMenuItem("", Vector2.Zero, ME.ME_NONE, ME.ME_GOTOTITLEPAGE, 0), Microsoft.Xna.Framework.Input.Keys.Escape);
            Assert.Equal(AS.AS_MAINMENU, App.eCurrentState);
            Assert.Equal(0, TheGame.Menu.iCurrentScreen);
        }

        [Fact]
        public void StartEventsOpenTheStartComicForTheirGame()
        {
            MainMenu();
            // A on pad 2, with item 0 marked, starts a single-player game. The comic records the
            // start event and pad 2 as the starting player index.
            Pad(2, Buttons.A);
            Assert.Equal(AS.AS_COMIC, App.eCurrentState);
            Assert.Equal(cComicState.COMIC_EVENTS.CS_STARTGAME_SINGLE, cComicState.iEvent);
            Assert.Equal(2, cComicState.iStartPlayerIndex);
            Assert.True(cLevel.bSinglePlayerGame);

            // An item with ME_STARTMULTIPLAYERGAME, fired by Space, switches the comic to the
            // multiplayer start and clears the single-player flag.
            PressOn(new cMenuItem("", Vector2.Zero, ME.ME_STARTMULTIPLAYERGAME, ME.ME_NONE, 2), Microsoft.Xna.Framework.Input.Keys.Space);
            Assert.Equal(AS.AS_COMIC, App.eCurrentState);
            Assert.Equal(cComicState.COMIC_EVENTS.CS_STARTGAME_MULTI, cComicState.iEvent);
            Assert.False(cLevel.bSinglePlayerGame);
            // The flag is static, so it is put back to keep later tests single-player.
            cLevel.bSinglePlayerGame = true;
        }

        /// <summary>A new press of a key while this item is the selected one.</summary>
        private static void PressOn(cMenuItem _Item, Keys _Key)
        {
            // Select makes this item the selected one. The empty old keyboard state then makes the
            // key a new press.
            _Item.Select();
            Game1.KeyInput = new KeyboardState(_Key);
            Game1.OldKeyInput = new KeyboardState();
            // Only the item is updated, not the menu or the app state, so the result shows just
            // what the item's event does.
            _Item.Update(1 / 60f);
        }

        /// <summary>
        /// The exit request is kept in a private field of the base Game type. It is looked up once
        /// here and then read or set on TheGame.
        /// </summary>
        private static readonly System.Reflection.FieldInfo ShouldExit =
            typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        private static bool ExitRequested()
        {
            return (bool)ShouldExit.GetValue(TheGame);
        }

        private static void SetExitFlag(bool _bValue)
        {
            ShouldExit.SetValue(TheGame, _bValue);
        }
    }
}
