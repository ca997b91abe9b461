/*
 * Runs a ball-launch exercise: the ball starts at (-10,0,0) with speed startSpeed at angle
 * degrees, bounces off obstacles and stops on an object tagged Target. While not moving, Update
 * freezes time and shows an aiming arrow; ToggleMoving lets physics run, and Update then reports
 * the speed to Output7. Restart resets the ball and gives each Obstacle a random role.
 * OnCollisionEnter sets its own bounce from prevVelocity, which FixedUpdate records, and adds a
 * trail point to the LineRenderer on each contact.
 */
using System.Collections.Generic;
using UnityEngine;
public class Labrab7 : MonoBehaviour
{
    public List<Obstacle> obstacles;
    public GameObject targetText;
    public Transform arrow;
    public Material lrMaterial;
    public float startSpeed;
    public float angle;

    /// <summary>
    /// Extra speed fraction for gain obstacles: a 4 m/s bounce leaves at 5 m/s.
    /// </summary>
    private float speedIncrease = 0.25f;
    private Output7 output;
    private Rigidbody rb;
    private LineRenderer lr;

    private Vector3 direction;
    private Vector3 prevVelocity;

    private bool targetReached;
    private bool move;

    private void Update()
    {
        // The collision handler only sets this flag; the text is shown here on the next frame and
        // the flag is cleared so this runs once.
        if (targetReached)
        {
            targetReached = false;
            targetText.SetActive(true);
        }

        if (move)
        {
            arrow.gameObject.SetActive(false);
            if (Time.timeScale != 1)
                Time.timeScale = 1;
            output.UpdateOutput(rb.linearVelocity.magnitude);
        }
        else
        {
            arrow.gameObject.SetActive(true);
            arrow.localEulerAngles = new Vector3(0, 0, angle);
            if (Time.timeScale != 0)
                Time.timeScale = 0;
        }
    }

    private void FixedUpdate()
    {
        // Taken before each physics step, so a bounce starts from the velocity the ball had
        // just before the contact, gravity included.
        prevVelocity = rb.linearVelocity;
    }

    private void Start()
    {
        lr = GetComponent<LineRenderer>();
        rb = GetComponent<Rigidbody>();
        output = FindFirstObjectByType<Output7>();
        Restart();
    }

    public void Restart()
    {
        UpdateStartValues();
        GenerateRandomObstacles();
        output.UpdateOutput(0);
    }

    public void UpdateStartValues()
    {
        transform.position = new Vector3(-10, 0, 0);

        // Angles wrap modulo 360, so 450 aims the same as 90, straight up along +y.
        float angleInRad = (angle % 360) * Mathf.Deg2Rad;
        direction = new Vector3(Mathf.Cos(angleInRad), Mathf.Sin(angleInRad), 0);
        rb.linearVelocity = prevVelocity = direction * startSpeed;

        ResetLineRenderer();
        Time.timeScale = 0;
        targetText.SetActive(false);

        targetReached = false;
        move = false;
        ButtonChange.ChangeSprite(false);
    }

    private void GenerateRandomObstacles()
    {
        foreach (Obstacle obs in obstacles)
        {
            // With integer bounds the upper value 3 is excluded, giving three equally likely
            // roles: plain static, speed-gaining static, or movable.
            switch (Random.Range(0, 3))
            {
                case 0:
                    obs.SetStatic(false);
                    break;
                case 1:
                    obs.SetStatic(true);
                    break;
                case 2:
                    obs.SetDynamic();
                    break;
            }
        }
    }

    private void ResetLineRenderer()
    {
        lr.positionCount = 1;
        lr.SetPosition(0, transform.position);
    }

    private void OnCollisionEnter(Collision collision)
    {
        lr.positionCount++;
        // The trail point is placed half a unit ahead of the ball's center along the pre-contact
        // direction.
        lr.SetPosition(lr.positionCount - 1, transform.position + 0.5f * prevVelocity.normalized);
        if (collision.gameObject.CompareTag("Target"))
        {
            targetReached = true;
            move = false;
        }
        else
        {
            Vector3 normal = collision.GetContact(0).normal;
            // Dropping z keeps the bounce in the XY plane the ball moves in.
            normal.z = 0;
            normal = normal.normalized;

            if (collision.gameObject.CompareTag("Movable"))
            {
                Rigidbody rbObs = collision.collider.GetComponent<Rigidbody>();
                Vector3 deltaV = prevVelocity - rbObs.linearVelocity;
                // Elastic impulse along the normal: with both masses 1, the ball at (4,0,0), the
                // obstacle at rest and the normal along x, the impulse is ±4 and the velocities
                // swap, leaving the ball at rest and the obstacle at 4 m/s.
                float impulse = 2f * Vector3.Dot(deltaV, normal) / (1f / rb.mass + 1f / rbObs.mass);
                rb.linearVelocity = prevVelocity = prevVelocity - impulse / rb.mass * normal;
                rbObs.linearVelocity += impulse / rbObs.mass * normal;
            }
            else
            {
                rb.linearVelocity = Vector3.Reflect(prevVelocity, normal);
                if (collision.transform.TryGetComponent<Obstacle>(out var obstacle))
                {
                    if (obstacle.gainSpeed)
                        rb.linearVelocity *= (1 + speedIncrease);
                }
                // prevVelocity is updated so another contact in the same step starts from the
                // bounced velocity.
                prevVelocity = rb.linearVelocity;
            }
        }
    }

    public void ToggleMoving()
    {
        move = !move;
        ButtonChange.ChangeSprite(move);
    }
}
