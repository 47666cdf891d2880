using UnityEngine;

public class SmoothlyFollowObject : MonoBehaviour
{
    public Transform lookat;
    bool smooth = true;
    float smoothSpeed = 0.125f;
    /// <summary>
    /// Keeps the camera 7.96 units behind the target on z.
    /// </summary>
    Vector3 offset = new Vector3(0, 0, -7.96f);
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 desiredPosition = lookat.position + offset;
        if(smooth)
        {
            // Covers 12.5% of the remaining distance each frame, so catch-up speed depends on
            // frame rate.
            this.transform.position = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        }
        else
        {
            this.transform.position = desiredPosition;
        }
    }
}
