// Stand-ins for outside code that src/ calls and no registry serves, each with only the members called.
using System;
using UnityEngine;

/// <summary>Stand-in for the engine's standard camera-follow script: GUIManager.playGame only switches it on.</summary>
public class SmoothFollow : MonoBehaviour { }

/// <summary>Stand-in for a device's share plug-in: it prints what would be shared.</summary>
public static class SocialNetworks
{
    public static void ShareURL(string text, string url) => Console.WriteLine("share " + text + " " + url);
}

namespace UnityStandardAssets.Water
{
    /// <summary>Stand-in for the parts of the renderer that a water tile reports to: keeps the last tile
    /// and camera it was told of.</summary>
    public class WaterTileListener : MonoBehaviour
    {
        public Transform tile;
        public Camera renderingCamera;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            tile = tr;
            renderingCamera = currentCam;
        }
    }

    public class PlanarReflection : WaterTileListener { }

    public class WaterBase : WaterTileListener { }
}
