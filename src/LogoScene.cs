/*
 * Scene class that adds nothing to its SceneBase base class.
 */
using UnityEngine;

class LogoScene : SceneBase
{
}
