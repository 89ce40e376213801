// Stand-in for the car controller asset (RCC): only the members that src/ calls. The car's driving
// itself is the asset's and is not rebuilt.
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour { }
