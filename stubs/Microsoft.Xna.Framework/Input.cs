// Stand-in of the XNA Framework 1.0 keyboard: Game.Run sets the keys held in each frame.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        Left,
        Up,
        Right,
        Down,
    }

    public struct KeyboardState
    {
        readonly HashSet<Keys> held;

        /// <summary>
        /// Words that name no key of the enum are keys the game does not read; they are passed over.
        /// </summary>
        internal KeyboardState(string words)
        {
            held = new HashSet<Keys>();
            foreach (string word in words.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                if (Enum.TryParse(word, true, out Keys key))
                    held.Add(key);
        }

        public bool IsKeyDown(Keys key) => held.Contains(key);
    }

    public static class Keyboard
    {
        internal static KeyboardState State;

        public static KeyboardState GetState() => State;
    }
}
