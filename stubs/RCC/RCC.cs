// Stand-in for the third-party car controller (Realistic Car Controller) that drives the game's
// cars. Only the members the game's scripts use; nothing drives.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_AICarController : MonoBehaviour
{
    public int currentWaypoint;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_Settings
{
    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ??= new RCC_Settings();
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}
