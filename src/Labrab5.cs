/*
 * Simulates a throw from a given height with a start speed and angle, optionally adding a constant
 * acceleration along the launch direction, and reports range, speed, average speed, path and time
 * to Output5. UpdateStartValues turns the inputs into velocity and acceleration vectors and resets
 * the run. Update then computes closed-form positions from elapsed time until the object reaches
 * the ground. While paused, the child arrow previews the launch angle.
 */
using UnityEngine;

public class Labrab5 : MonoBehaviour
{
    public GameObject warning;
    public float height, startSpeed, acceleration, angle;

    private Transform layer;
    private Transform arrow;
    private Output5 output;
    private Vector2 pos, lastPos, accelerationVector, speedVector;
    private const float g = 9.81f;
    private float time, distance, speed, avgSpeed;
    private int frames;
    private bool move;

    void Update()
    {
        if (move)
        {
            arrow.gameObject.SetActive(false);
            time += Time.deltaTime;

            // With no extra acceleration only gravity acts, and 4.905 is g/2. For height 5, speed
            // 10 and angle 0, at t = 1 this gives x = 10, y = 0.095 and speed √(100 + 9.81²) ≈
            // 14.0.
            if (acceleration == 0)
            {
                pos.x = speedVector.x * time;
                pos.y = height + speedVector.y * time - 4.905f * time * time;

                speed = Mathf.Sqrt(Mathf.Pow(speedVector.x, 2) + Mathf.Pow(speedVector.y - g * time, 2));
            }
            else
            {
                // Otherwise both axes use the constant vector built in UpdateStartValues.
                pos.x = speedVector.x * time + 0.5f * accelerationVector.x * time * time;
                // The gravity term is already inside accelerationVector.y.
                pos.y = height + speedVector.y * time + 0.5f * accelerationVector.y * time * time;

                Debug.Log(accelerationVector.y);

                speed = Mathf.Sqrt(Mathf.Pow(speedVector.x + accelerationVector.x * time, 2) + Mathf.Pow(speedVector.y + accelerationVector.y * time, 2));
            }

            // Reaching the ground clamps y to zero and ends the run, so pos.x at that moment is
            // the range shown.
            if (pos.y <= 0)
            {
                pos.y = 0;
                move = false;

                ButtonChange.ChangeSprite(false);
            }

            // Path is the sum of straight chords between frame positions, and average speed
            // divides that sum by elapsed time.
            distance += Vector2.Distance(lastPos, pos);
            avgSpeed = distance / time;

            lastPos = pos;

            transform.position = pos;
            output.UpdateOutput(pos.x, speed, avgSpeed, distance, time);
        }
        else 
        {
            arrow.gameObject.SetActive(true);
            // While paused, the arrow is rotated to the launch angle in degrees.
            arrow.localEulerAngles = new(0, 0, angle);
        }
    }

    void FixedUpdate()
    {
        if (move)
        {
            // Создание теней каждые 5 кадров
            frames += 1;
            if (frames % 5 == 0)
            {
                GameObject shadow = new($"Shadow {frames}");
                shadow.transform.SetPositionAndRotation(transform.position, Quaternion.identity);
                shadow.transform.localScale = transform.localScale;

                shadow.AddComponent<MeshFilter>().mesh = GetComponent<MeshFilter>().mesh;
                shadow.AddComponent<MeshRenderer>().sharedMaterial = GetComponent<MeshRenderer>().sharedMaterial;

                shadow.AddComponent<Shadow>();
            }
        }
    }

    void Start()
    {
        // The arrow is taken as the second child, so the order of children in the hierarchy
        // matters.
        arrow = transform.GetChild(1);
        warning.SetActive(false);

        layer = GameObject.Find("Layer").transform;
        output = FindFirstObjectByType<Output5>();
        Restart();
    }

    /// <summary>
    /// Сброс всех величин в первоначальное состояние
    /// </summary>
    public void Restart()
    {
        // Обновление начальных значений
        UpdateStartValues();

        // Обнуление времени и координат
        output.UpdateOutput(0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Обновление начальных параметров
    /// </summary>
    public void UpdateStartValues()
    {
        // Перевод угла в радианы
        float radAngle = angle % 360 * Mathf.Deg2Rad;

        // Скорости по обеи осям 
        speedVector.x = startSpeed * Mathf.Cos(radAngle);
        speedVector.y = startSpeed * Mathf.Sin(radAngle);

        // Ускорения по обеих осям
        accelerationVector.x = acceleration * Mathf.Cos(radAngle);
        // Gravity is folded into the vertical component, so the accelerated branch needs no
        // separate g term.
        accelerationVector.y = acceleration * Mathf.Sin(radAngle) - g;

        // The warning appears when the net vertical acceleration is zero or upward. For example,
        // acceleration 20 at 90° gives 20 − 9.81 = 10.19.
        warning.SetActive(accelerationVector.y >= 0);

        // Обнуление координат и времени
        Vector3 startPos = new(0, height, 0);
        transform.position = startPos;
        layer.position = startPos;
        // lastPos starts at the launch point, so the first chord is measured from there.
        lastPos = transform.position;

        // Обнуление вводных данных
        time = 0;
        avgSpeed = 0;
        distance = 0;
        speed = 0;
        pos = Vector2.zero;

        move = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);
    }

    /// <summary>
    /// Регулирует полёт
    /// </summary>
    public void ToggleMoving()
    {
        move = !move;

        // Обновление кнопки
        ButtonChange.ChangeSprite(move);
    }
}
