// Stand-in for Unity's Standard Assets CrossPlatformInput, written from the game scripts' calls (not its code):
// the joystick's axes are the ones the host holds.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {

    public static class CrossPlatformInputManager {

        static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value) => Axes[name] = value;

        public static float GetAxis(string name) => Axes.TryGetValue(name, out float value) ? value : 0;
    }

    /// <summary>
    /// Empty, unlike the Standard Assets Joystick, which sets the axes from drags.
    /// </summary>
    public class Joystick : MonoBehaviour { }
}
