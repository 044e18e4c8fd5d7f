// Replacement for the touch-control asset's input layer: here a key press comes from Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
    }
}
