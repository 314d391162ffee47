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
        /// map index -1 (the save's stage), and the picture-in-picture camera with its 256x256 target.</summary>
        const string InGame = "MainCamera Camera() GrayscaleEffect() InGameScene(m_iMapIndex=-1)\n" + UiCamera + MessageBox
            + "LOADINGUICAMERA\n  CAMERA Camera(orthographic=1)\nRTCAMERA Camera(targetTexture=Texture/RTCamera)\n";

        /// <summary>The main menu: the BGM goes on MainCamera, the aircraft at CHARPOSITION.</summary>
        const string MainMenu = "MainCamera Camera()\n" + UiCamera + "CHARPOSITION pos=0,0,10\nMissionStart MissionStart()";

        internal static readonly Dictionary<string, string> Table = new Dictionary<string, string>
        {
            { "Logo", "MainCamera Camera()\n" + UiCamera + MessageBox + "Logo Logo()" },
            { "Profile", UiCamera + MessageBox + "Profile Profile()" },
            { "Tutorial", UiCamera + "Tutorial TutorialScene()" },
            { "StageSelect", UiCamera + "MissionSelect MissionSelect()" },
            { "Loading", "LOADINGUICAMERA\n  CAMERA Camera(orthographic=1)\n" + "LoadingScene LoadingScene()" },
            { "MainMenu", MainMenu },
            { "MissionStart", MainMenu },
            { "Option", UiCamera + "Option Option()" },
            { "Shop", "MainCamera Camera()\n" + UiCamera + MessageBox + "CHARPOSITION pos=2,-1,8 rot=0,150,0\n" + "Shop Shop()" },
            { "Rank", UiCamera + "Rank Rank()" },
            // Loaded by no scene name of the code: listed under their class names.
            { "TestScene", "MainCamera Camera()\n" + UiCamera + "TestScene TestScene()" },
            { "LogoScene", "LogoScene LogoScene()" },
            // An older NGUI-style scene: its camera and NGUI's "UI Root", which it destroys on exit.
            { "MissionStartScene", "MainCamera Camera()\n\"UI Root\"\nMissionStartScene MissionStartScene()" },
            { "InGame", InGame },
            { "inGame", InGame },
        };

        /// <summary>The object whose script gets the Android side's messages.</summary>
        internal static readonly Dictionary<string, string> ScriptObject = new Dictionary<string, string>
        {
            { "Logo", "Logo" },
            { "Profile", "Profile" },
            { "Tutorial", "Tutorial" },
            { "StageSelect", "MissionSelect" },
            { "Loading", "LoadingScene" },
            { "MainMenu", "MissionStart" },
            { "MissionStart", "MissionStart" },
            { "Option", "Option" },
            { "Shop", "Shop" },
            { "Rank", "Rank" },
            { "TestScene", "TestScene" },
            { "LogoScene", "LogoScene" },
            { "MissionStartScene", "MissionStartScene" },
            { "InGame", "MainCamera" },
            { "inGame", "MainCamera" },
        };
    }
}
