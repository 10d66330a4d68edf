using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Pong;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pong.Tests
{
    /// <summary>
    /// One real Game1 for the whole run (Program.game is static), started under Xvfb with
    /// ALSOFT_DRIVERS=null, and its saves pointed at a temporary folder.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly string SaveRoot = Path.Combine(Path.GetTempPath(), "pong-tests-" + Guid.NewGuid().ToString("N"));

        public GameFixture()
        {
            StorageDevice.RootPath = SaveRoot;
            Program.game = new Game1();
            Program.game.RunOneFrame();
        }

        public void Dispose()
        {
            Program.game.Dispose();
            if (Directory.Exists(SaveRoot))
                Directory.Delete(SaveRoot, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// Drives the game as its Update does: input goes into Game1's input fields, then the current
    /// state is updated for one 1/60 s frame.
    /// </summary>
    public static class Drive
    {
        public static Game1 TheGame { get { return Program.game; } }
        public static cAppState App { get { return Program.game.AppState; } }

        /// <summary>One frame with these keys down (and none the frame before).</summary>
        public static void Keys(params Keys[] _Keys)
        {
            Frame(new KeyboardState(_Keys), new GamePadState[4]);
        }

        /// <summary>One frame with these buttons down on one pad (and none the frame before).</summary>
        public static void Pad(int _iPad, params Buttons[] _Buttons)
        {
            GamePadState[] Pads = new GamePadState[4];
            Pads[_iPad] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, _Buttons);
            Frame(new KeyboardState(), Pads);
        }

        /// <summary>One frame with these keys held down since the frame before.</summary>
        public static void Held(params Keys[] _Keys)
        {
            Frame(new KeyboardState(_Keys), new GamePadState[4], new KeyboardState(_Keys));
        }

        /// <summary>Frames with nothing pressed.</summary>
        public static void Idle(int _iFrames)
        {
            for (int i = 0; i < _iFrames; i++)
                Frame(new KeyboardState(), new GamePadState[4]);
        }

        private static void Frame(KeyboardState _Keys, GamePadState[] _Pads, KeyboardState _OldKeys = default)
        {
            Game1.OldKeyInput = _OldKeys;
            Game1.KeyInput = _Keys;
            for (int i = 0; i < 4; i++)
            {
                Game1.OldPadInput[i] = new GamePadState();
                Game1.PadInput[i] = _Pads[i];
            }
            App.Update(1.0f / 60.0f);
        }

        public static T Field<T>(object _Owner, string _sName)
        {
            Type t = _Owner as Type ?? _Owner.GetType();
            FieldInfo f = t.GetField(_sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return (T)f.GetValue(_Owner is Type ? null : _Owner);
        }

        public static void SetField(object _Owner, string _sName, object _Value)
        {
            _Owner.GetType().GetField(_sName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_Owner, _Value);
        }

        /// <summary>The main menu, reset as the game resets it, with no input carried over.</summary>
        public static cMenu MainMenu()
        {
            App.SwitchState(cAppState.APP_STATES.AS_MAINMENU);
            Idle(1);
            return TheGame.Menu;
        }
    }
}
