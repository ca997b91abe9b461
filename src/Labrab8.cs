/*
 * Simulates a block of mass m1 on a slope tilted by angle, pulled either by a hanging mass (m2
 * plus mx per second) or, when m2 is 0, by a force F0 plus A per second. Both bodies stay
 * kinematic until the pull exceeds what gravity along the slope and friction require; after that
 * they get the net acceleration or force each frame. Once the block moves, force and mass stop
 * growing, and Output8 shows speed, force and mass. UpdateStartValues puts everything back and
 * freezes time, and ToggleMoving starts or pauses the run.
 */
using UnityEngine;

public class Labrab8 : MonoBehaviour
{
    public GameObject blockSystem;
    public Transform startPos1;
    public Transform startPos2;
    public Transform ground;
    private Rigidbody obj1;
    public Rigidbody obj2;

    // массы
    public float m1;
    public float m2;
    public float mx;
    // дополнительные параметры
    public float friction;
    public float F0;
    public float A;
    public float angle;

    // константы
    private const float g = 9.81f;

    private Output8 output;
    private float force;
    private float mass;
    private float angleRad;
    private float time;
    private bool move;
    private bool startedMoving;

    private void Update()
    {
        if (move)
        {
            if (Time.timeScale != 1)
                Time.timeScale = 1;
            time += Time.deltaTime;
            // Force and mass grow with time only until the block first moves, so the display keeps
            // the value that set it going.
            if (!startedMoving)
            {
                force = F0 + A * time;
                mass = m2 + mx * time;
            }
            if (m2 > 0)
            {
                // Force the hanging weight must beat: with m1 = 2, friction 0.5 and 30°,
                // 2·9.81·(0.433+0.5) ≈ 18.3 N, so the mass must exceed about 1.87 kg.
                float required_mass_force = m1 * g * (friction * Mathf.Cos(angleRad) + Mathf.Sin(angleRad));
                float current_mass_force = mass * g;

                if (current_mass_force > required_mass_force)
                {
                    obj1.isKinematic = false;
                    obj2.isKinematic = false;

                    // Both bodies get the system's shared acceleration, the weight excess divided
                    // by the total mass, applied as acceleration so that their rigidbody masses
                    // are ignored.
                    float acceleration = (current_mass_force - required_mass_force) / (m1 + mass);
                    Vector3 direction1 = Quaternion.Euler(0, 0, angle) * Vector3.right;
                    obj1.AddForce(direction1 * acceleration, ForceMode.Acceleration);
                    obj2.AddForce(Vector3.down * acceleration, ForceMode.Acceleration);
                }
                else
                {
                    float requiredMass = required_mass_force / g;
                    Debug.Log(string.Format("Необходимая масса для старта: {0:0.0} кг", requiredMass));
                }
            }
            else
            {
                float friction_force = (friction * m1 * g * Mathf.Cos(angleRad));
                float angle_force = (m1 * g * Mathf.Sin(angleRad));
                // On level ground with m1 = 2 and friction 0.5 the block needs more than 9.81 N;
                // with F0 = 5 and A = 2 that is reached after about 2.4 s.
                if (force - angle_force > friction_force)
                {
                    obj1.isKinematic = false;

                    Vector3 direction1 = Quaternion.Euler(0, 0, angle) * Vector3.right;
                    obj1.AddForce(direction1 * (force - (angle_force + friction_force)));
                }
                else
                {
                    float requiredForce = friction_force + angle_force;
                    Debug.Log(string.Format("Необходимая сила для старта: {0:0.0} Н", requiredForce));
                }
            }
            if (obj1.linearVelocity.magnitude > 0 && !startedMoving)
            {
                Debug.Log(force);
                startedMoving = true;
            }
            output.UpdateOutput(obj1.linearVelocity.magnitude, force, mass);
        }
        else
        {
            if (Time.timeScale != 0)
                Time.timeScale = 0;
        }
    }

    private void Start()
    {
        obj1 = GetComponent<Rigidbody>();
        output = FindFirstObjectByType<Output8>();
        Restart();
    }

    public void Restart()
    {
        UpdateStartValues();
        output.UpdateOutput(0, 0, 0);
    }

    public void UpdateStartValues()
    {
        time = 0;
        force = 0;
        mass = 0;
        // Kinematic bodies stay put under gravity until Update finds the pull large enough.
        obj1.isKinematic = true;
        obj2.isKinematic = true;
        // The clamped angle is written back, so later reads use it.
        angle = Mathf.Clamp(angle, -90, 75);
        ground.localEulerAngles = transform.localEulerAngles = new Vector3(0, 0, angle);
        transform.position = startPos1.position;
        obj2.transform.position = new Vector3(startPos2.position.x, startPos2.position.y - 3, startPos2.position.z);
        obj2.transform.eulerAngles = Vector3.zero;
        angleRad = angle * Mathf.Deg2Rad;
        blockSystem.SetActive(m2 > 0);
        obj2.gameObject.SetActive(m2 > 0);
        Time.timeScale = 0;
        startedMoving = false;
        move = false;
        ButtonChange.ChangeSprite(false);
    }

    public void ToggleMoving()
    {
        move = !move;
        ButtonChange.ChangeSprite(move);
    }
}
