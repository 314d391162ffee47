// The player's scene table, the stand-in for Unity's scene files: each scene name the scripts load
// gives the objects that the scripts find and do not create themselves, and the object that holds
// the scene's script (attached by class name), in the prefab text form (see
// stubs/UnityEngine/Resources.cs).
using System.Collections.Generic;

namespace Player
{
    static class Scenes
    {
        /// <summary>A camera object for UI that Init scales to screen pixels, with its CAMERA.</summary>
        const string UiCamera = "UICAMERA\n  CAMERA Camera(orthographic=1)\n";
        /// <summary>Where CPopupMgr builds message boxes.</summary>
        const string MessageBox = "MessageBox\n  CAMERA Camera(orthographic=1)\n";
        /// <summary>A mission: the scene script on the main camera (so OnPreRender reaches it), the
        /// map index -1 (the save's stage), and the picture-in-picture camera.</summary>
        const string InGame = "MainCamera Camera() GrayscaleEffect() InGameScene(m_iMapIndex=-1)\n" + UiCamera + MessageBox
            + "LOADINGUICAMERA\n  CAMERA Camera(orthographic=1)\nRTCAMERA Camera()\n";

        internal static readonly Dictionary<string, string> Table = new Dictionary<string, string>
        {
            { "Logo", "MainCamera Camera()\n" + UiCamera + MessageBox + "Logo Logo()" },
            { "InGame", InGame },
            { "inGame", InGame },
        };

        /// <summary>The object whose script gets the Android side's messages.</summary>
        internal static readonly Dictionary<string, string> ScriptObject = new Dictionary<string, string>
        {
            { "Logo", "Logo" },
            { "InGame", "MainCamera" },
            { "inGame", "MainCamera" },
        };
    }
}
