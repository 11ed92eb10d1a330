using UnityEngine;

public class SmoothDummyRotator : MonoBehaviour
{
    public enum Direction
    {
        clockwise,
        countercolockwise
    }

    /// <summary>
    /// 回転の方向
    /// </summary>
    public Direction direction;

    /// <summary>
    /// 毎分回転数
    /// </summary>
    public float rpm = 30;

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // Read first so x and z keep their values.
        Vector3 angle = transform.localEulerAngles;

        float signedRpm = (direction == Direction.clockwise) ? rpm * -1.0f : rpm;
        // Angle comes from total elapsed time rather than accumulating, so frame rate doesn't
        // matter; a revolution a minute is 6 degrees per second, so rpm 30 gives 180.
        angle.y = Time.time * signedRpm * 6.0f;

        transform.localEulerAngles = angle;
    }
}
