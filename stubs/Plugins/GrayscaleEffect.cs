// Stand-in for Unity's grayscale image effect on the in-game camera: it is switched on and off
// and draws nothing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
