// Stand-in for the vehicle package's chase camera: the two settings that RCC_CameraConfig gives it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public float TPSDistance;
    public float TPSHeight;
}
