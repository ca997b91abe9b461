/*
 * Places two rigidbodies on the x axis for a collision and keeps physics paused through
 * Time.timeScale until ToggleMoving starts it. UpdateStartValues applies the entered masses,
 * positions and velocities. At the first contact, OnCollisionEnter replaces both velocities with
 * an impulse computed from the entered speeds and the restitution; the physics engine handles any
 * later contacts.
 */
using UnityEngine;

public class Labrab6 : MonoBehaviour
{
    public GameObject warning;
    public Rigidbody obj1, obj2;
    public float m1, v1, m2, v2, restitution;
    public bool isCentralCollision = true;

    private Output6 output;
    private float impactOffset;
    private bool move, wasCollision;

    void Update()
    {
        if (move)
        {
            // Возобновление симуляции
            if (Time.timeScale != 1)
                Time.timeScale = 1;

            // Обновление вывода
            output.UpdateOutput(obj1.linearVelocity.magnitude, obj2.linearVelocity.magnitude, obj1.linearVelocity.normalized, obj2.linearVelocity.normalized);
        }
        else
        {
            // Приостановка симуляции
            if (Time.timeScale != 0)
                Time.timeScale = 0;
        }
    }

    void Start()
    {
        output = FindFirstObjectByType<Output6>();

        Restart();
    }

    /// <summary>
    /// Сброс всех величин в первоначальное состояние
    /// </summary>
    public void Restart()
    {
        // Обновление вывода и начальных значений
        UpdateStartValues();

        // Обнуление времени и координат
        output.UpdateOutput(0, 0, Vector2.zero, Vector2.zero);
    }

    /// <summary>
    /// Обновление начальных параметров
    /// </summary>
    public void UpdateStartValues()
    {
        // The warning shows when the first body is not faster than the second along x.
        warning.SetActive(v1 - v2 <= 0);

        obj1.mass = m1;
        obj2.mass = m2;

        // Задание позиции и скорости объектов
        if (!isCentralCollision)
            impactOffset = Random.Range(0.1f, 1f);

        else
            impactOffset = 0;

        // For an off-center hit, the first body is raised by a random 0.1 to 1 above the second
        // body's line.
        obj1.transform.position = new(-10, impactOffset, 0);
        obj2.transform.position = new(5, 0, 0);

        obj1.linearVelocity = new(v1, 0, 0);
        obj2.linearVelocity = new(v2, 0, 0);

        // The clamped value is written back to the field, so the impulse always uses a restitution
        // between 0 and 1.
        restitution = Mathf.Clamp(restitution, 0, 1);
        Time.timeScale = 0;
        wasCollision = false;
        move = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Задание новых скоростей при первом столкновении
        if (!wasCollision)
        {
            wasCollision = true;
            Vector3 initVelocity = new(v1 - v2, 0, 0);
            Vector3 normal = collision.GetContact(0).normal;
            // The impulse uses the entered velocities rather than the current ones. With m1 = m2 =
            // 1, v1 = 2, v2 = 0, restitution 1 and normal (1,0,0), j = 2, so the bodies swap to
            // speeds 0 and 2.
            float j = (1 + restitution) * Vector3.Dot(initVelocity, normal) / (1 / m1 + 1 / m2);

            obj1.linearVelocity = new Vector3(v1, 0, 0) - (j / m1) * normal;
            obj2.linearVelocity = new Vector3(v2, 0, 0) + (j / m2) * normal;
        }
    }

    /// <summary>
    /// Регулирует столкновение
    /// </summary>
    public void ToggleMoving()
    {
        move = !move;

        // Обновление кнопки
        ButtonChange.ChangeSprite(move);
    }
}
