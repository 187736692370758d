/*
 * Computes a ballistic velocity that carries this object's Rigidbody2D up to an apex h above its
 * start and down to a point 0.5 below target. GetPosition picks a random target and apex, stores
 * them, and returns where the projectile will be after 10% of its flight. Launch then detaches the
 * object, fires it with the matching velocity and sets inshow. Every calculation reads ball, which
 * Start assigns, so Start must run first.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour {
    public Rigidbody2D ball;
    public float gravity = -18f;
    public float h = 25;

    public Vector2 target;
    public bool debugPath;
    private float distin;
    public bool inshow;
    float tagetCheck;
    // Use this for initialization
    void Start () {
        ball = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {

    }

    public Vector3 GetTargetVec()
    {
        return CalculateLaunchData().initialVelocity;
    }

    public void Launch()
    {
        transform.SetParent(null) ;
        if (ball && ball.GetComponent<Rigidbody2D>())
        {
            // Sets the 3D physics gravity; the 2D motion of ball is driven by its gravityScale.
            Physics.gravity = Vector3.up * gravity;
            ball.gravityScale = 1;
            ball.velocity = CalculateLaunchData().initialVelocity;
            inshow = true;
        }
    }

    LaunchData CalculateLaunchData()
    {
        float displacementY = target.y-0.5f - ball.position.y;
        // The horizontal part only: the vertical launch speed comes from h alone.
        Vector3 displacementXZ = new Vector3(target.x - ball.position.x, 0);

        // Flight time is the rise to the apex plus the fall from it. With gravity -18, h 2 and
        // displacementY 0, each part is sqrt(4/18) ≈ 0.47, about 0.94 in total. If displacementY
        // exceeds h, the second root is of a negative number and yields NaN.
        float time = Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity);

        // Apex speed sqrt(-2gh); for h 2 this is sqrt(72) ≈ 8.49. A horizontal gap of 9 over 0.94
        // s gives about 9.5.
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
        Vector3 velocityXZ = displacementXZ / time;
        
        // -Sign(gravity) turns the vertical part upward when gravity is negative.
        return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
    }

    void DrawPath()
    {
        LaunchData launchData = CalculateLaunchData();
        Vector3 previousDrawPoint = ball.position;

        int resolution = 10;
        for (int i = 1; i <= resolution; i++)
        {
            float simulationTime = i / (float)resolution * launchData.timeToTarget;
            Vector2 displacement = launchData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
            Vector2 drawPoint = ball.position + displacement;

            Debug.DrawLine(previousDrawPoint, drawPoint, Color.green);
            previousDrawPoint = drawPoint;
        }
    }

    public Vector2 GetPosition()
    {
        // Range(0, 4) returns the integers 0 to 3, so half the time distin is -3, -2 or -1.
        // Otherwise it is a float from -7 to 2.5.
        if (UnityEngine.Random.Range(0, 4) <=1)
        {
            distin = UnityEngine.Random.Range(-3, 0);
        }
        else
        {
            distin= UnityEngine.Random.Range(-7f, 2.5f);
        }
        target = new Vector2(distin, 0);
        h = UnityEngine.Random.Range(0.5f, 5f);
        LaunchData launchData = CalculateLaunchData();

        // Samples the same trajectory formula as DrawPath, at one tenth of the flight.
        float simulationTime = 0.1f * launchData.timeToTarget;
        Vector2 displacement = launchData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
        Vector2 drawPoint = ball.position + displacement;
        return drawPoint;
    }

    public float GetData()
    {
        // The sum of the last random apex and target magnitudes, for example 2 + 3 = 5.
        return Mathf.Abs(h)+ Mathf.Abs(distin);
    }

    private struct LaunchData
    {
        public readonly Vector3 initialVelocity;
        public readonly float timeToTarget;

        public LaunchData(Vector3 initialVelocity, float timeToTarget)
        {
            this.initialVelocity = initialVelocity;
            this.timeToTarget = timeToTarget;
        }
    }
}
