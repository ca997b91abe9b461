/*
 * Moves the object along a circle of the given radius around center at a constant frequency. Each
 * frame it publishes time, angular speed, turns, path, angle, linear speed and position to
 * Output2. Start must find Output2 before calling Restart, because Restart writes zeros through
 * it. ToggleMoving starts and pauses the motion, while UpdateStartValues only pauses it, so time
 * and angle continue from where they stopped.
 */
using UnityEngine;

public class Labrab2 : MonoBehaviour
{
    public Transform center;
    public float radius;
    public float frequency;

    private Output2 output;
    private float angle, time, speed, distance, rotations, linearSpeed, degrees;
    private bool move;
    private int frames;
    private Vector2 pos = Vector2.zero;

    void Update()
    {
        if (move)
        {
            // Время движения
            time += Time.deltaTime;

            // Расчёт величин
            float totalDistance = 2 * Mathf.PI * radius;
            // Linear speed is circumference times frequency. For example, radius 2 and frequency
            // 0.5 give 2π·2·0.5 ≈ 6.28 m/s, and angular speed 2π·0.5 ≈ 3.14 rad/s.
            linearSpeed = totalDistance * frequency;
            rotations += frequency * Time.deltaTime;
            speed = frequency * 2 * Mathf.PI;

            // The angle is integrated over frame time rather than computed from total time, so a
            // new frequency continues from the object's current point on the circle.
            angle += speed * Time.deltaTime;
            // Only the displayed angle is wrapped to 360. The % operator keeps the sign, so a
            // negative frequency shows negative degrees.
            degrees = (angle * Mathf.Rad2Deg) % 360;
            float currentStepDistance = totalDistance * frequency * Time.deltaTime;
            distance += currentStepDistance;

            // Установка позиции объекта
            float x = center.position.x + Mathf.Cos(angle) * radius;
            float y = center.position.y + Mathf.Sin(angle) * radius;

            pos.x = x;
            pos.y = y;
            transform.position = new(x, y, transform.position.z);

            // Обновление вывода
            output.UpdateOutput(time, speed, rotations, distance, degrees, linearSpeed, pos);

            // Отдаление камеры и изменение фона
            if (radius > 2)
            {
                // The camera backs off 2.5 units per unit of radius beyond its base z of -10.
                // Radius 4 gives z = -20, and the Layer background is scaled to 2 + 4/6 ≈ 2.67.
                Camera.main.transform.position = new(Camera.main.transform.position.x, Camera.main.transform.position.y, -10 - radius * 2.5f);
                GameObject.Find("Layer").transform.localScale = new(2 + radius / 6, 2 + radius / 6, 2 + radius / 6);
            }
            else 
            {
                Camera.main.transform.position = new(Camera.main.transform.position.x, Camera.main.transform.position.y, -10);
                GameObject.Find("Layer").transform.localScale = new(2, 2, 2);
            }
        }
    }

    private void FixedUpdate()
    {
        if (move)
        {
            // Создание теней каждые 5 кадров
            frames += 1;
            // While moving, a shadow copy is spawned every fifth physics step, sharing this
            // object's mesh and material at its current position.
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
        output = FindFirstObjectByType<Output2>();
        Restart();
    }

    /// <summary>
    /// Сброс всех величин в первоначальное состояние
    /// </summary>
    public void Restart()
    {
        // Обнуление всех величин
        time = 0;
        distance = 0;
        speed = 0;
        linearSpeed = 0;
        rotations = 0;
        degrees = 0;
        pos = Vector2.zero;
        move = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);

        // Обнуление вывода
        output.UpdateOutput(0, 0, 0, 0, 0, 0, Vector2.zero);

        // Установка начальной позиции объекта
        transform.position = Vector3.zero;
    }

    /// <summary>
    /// Обновление начальных параметров
    /// </summary>
    public void UpdateStartValues()
    {
        // Кнопка перейдёт в состояние ожидания в начале отсчёта
        move = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);
    }

    /// <summary>
    /// Регулирует движение по кругу
    /// </summary>
    public void ToggleMoving()
    {
        move = !move;

        // Обновление кнопки
        ButtonChange.ChangeSprite(move);
    }
}
