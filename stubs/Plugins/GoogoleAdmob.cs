// Stand-in for the ad service component on the in-game camera: no ad is ever shown.
using UnityEngine;

public class GoogoleAdmob : MonoBehaviour
{
    /// <summary>True when an ad is shown; this stand-in shows none.</summary>
    public bool InitAd()
    {
        return false;
    }
}
