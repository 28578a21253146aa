// Stand-in for the Rewired input package: a single in-memory player (id 0) whose buttons, axes and
// last active controller are driven by the host through Press / SetAxis / EndFrame.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

    public class Controller
    {
        public readonly ControllerType type;
        public Controller(ControllerType type) { this.type = type; }
    }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public sealed class PlayerHelper
        {
            private readonly Player player0 = new Player(0);
            // Every id maps to the one shared player.
            public Player GetPlayer(int playerId) { return player0; }
        }
    }

    public class Player
    {
        public readonly int id;
        public readonly ControllerHelper controllers = new ControllerHelper();
        private readonly HashSet<string> pressed = new HashSet<string>();
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public Player(int id) { this.id = id; }

        public bool GetButtonDown(string actionName) { return pressed.Contains(actionName); }
        public float GetAxis(string actionName)
        {
            float v;
            return axes.TryGetValue(actionName, out v) ? v : 0f;
        }

        // ---- host-facing ----
        /// <summary>Makes GetButtonDown(action) true until the next EndFrame.</summary>
        public void Press(string action) { pressed.Add(action); controllers.MarkInput(); }
        /// <summary>Holds an axis at value until changed; 0 releases it.</summary>
        public void SetAxis(string action, float value)
        {
            if (value == 0f) axes.Remove(action); else axes[action] = value;
            controllers.MarkInput();
        }
        /// <summary>Clears this frame's presses; call after each frame.</summary>
        public void EndFrame() { pressed.Clear(); }

        public sealed class ControllerHelper
        {
            internal Controller last;
            // Null until any input; the first Press/SetAxis makes it the keyboard.
            public Controller GetLastActiveController() { return last; }
            internal void MarkInput() { if (last == null) last = new Controller(ControllerType.Keyboard); }
        }
    }
}
