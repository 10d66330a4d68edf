// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have: the
// console's sign-in, marketplace and Guide services. Nobody is signed in, the game is unpaid
// (trial) and the marketplace never sells. The Guide's Begin/End calls complete at once.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Does nothing: there is no gamer service to pump here.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        /// <summary>The one switch out of trial mode; only a test's own call sets it false.</summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        /// <summary>A message box closes as it answers, so the Guide is never left shown.</summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>There is no marketplace to buy from: nothing changes.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        /// <summary>No box is shown: it answers at once with its focus button.</summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Complete((int?)focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedResult)result).Value;
        }

        /// <summary>No selector is shown: it answers at once with the file-system storage device.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        private static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(value, state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        private class CompletedResult : IAsyncResult
        {
            public readonly object Value;
            private readonly object state;
            public CompletedResult(object value, object state) { Value = value; this.state = state; }
            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public abstract class Gamer
    {
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; private set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
        public GamerProfile GetProfile() { return new GamerProfile(); }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    public class GamerProfile
    {
        public Texture2D GamerPicture { get; private set; }
    }

    /// <summary>Nobody can sign in here, so the collection is always empty.</summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
        public int Count { get { return 0; } }
    }
}
