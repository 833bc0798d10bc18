/*
 * Orbits the camera around target while the left mouse button is held. Start seeds yaw and pitch
 * from the current rotation. LateUpdate calls Rotate, which adds mouse movement to those angles,
 * clamps pitch, and places the camera distance units back along the new rotation. ChangeDistance
 * alters that radius.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseRotating : MonoBehaviour
{
    public Transform target;
    public Transform Train;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20.0f;
    public float yMaxLimit = 80.0f;
    private float x = 0.0f;
    private float y = 0.0f;

    void Start()
    {

        Vector2 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

    }

    void LateUpdate()
    {
        if (target && Input.GetMouseButton(0))
        {
            Rotate();
        }


    }
    void Update() {



    }
    void Rotate() {

        var scroll = Input.GetAxis("Mouse ScrollWheel");
        // A mouse delta of 1 with xSpeed 250 adds 5 degrees of yaw.
        x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
        y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

        Debug.Log("scroll :" + scroll);

        // Only pitch is clamped; yaw keeps accumulating freely.
        y = ClampAngle(y, yMinLimit, yMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
        // With identity rotation and distance 10 the camera sits at target plus (0, 0, -10).
        Vector3 position = rotation * negDistance + target.position;


        transform.rotation = rotation;
        transform.position = position;
    }

    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    public void ChangeDistance(int val)
    {
        // Keeps the radius at least 1: distance 1.5 with val -1 gives 0.5, so it becomes 1.
        if (distance + val >= 1)
        {
            distance += val;
        }
        else
        {
            distance = 1f;
        }
    }
}
