// Stand-in for the camera asset's controller: each frame the camera takes its target's position.
using UnityEngine;

public class VehicleCameraController : MonoBehaviour
{
    public Transform targetFixedPosition;

    void LateUpdate()
    {
        if (targetFixedPosition) transform.position = targetFixedPosition.position;
    }
}
