// Stand-in for the anti-cheat plug-in's injection detector (CodeStage.AntiCheat.Detectors):
// detection starts and never fires, as on a clean device.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public static class InjectionDetector
    {
        public static void StartDetection(Action callback)
        {
            Debug.Log("[InjectionDetector] StartDetection");
        }
    }
}
