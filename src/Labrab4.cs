using UnityEngine;

/// <summary>
/// Motion along a cylinder: x advances by the linear law, while y and z circle the axis at the
/// given radius.
/// </summary>
public class Labrab4 : MonoBehaviour
{
    public float t, radius, startLinSpeed, startSpeed, A, B;

    private Transform layer;
    private Output4 output;
    private Vector3 pos;
    private int frames;
    private float time, distance, acceleration, speed, linSpeed, angle;
    private bool move, wasStarted;

    void Update()
    {
        if (move)
        {
            // Задание стартового значения времени
            if (!wasStarted)
            {
                time = 0;
                wasStarted = true;
            }

            // Подсчёт времени движения
            time += Time.deltaTime;

            // Если движение ещё не началось
            if (time < t)
            {
                // Vector2.zero is widened to a Vector3 with zero z.
                pos = Vector2.zero;

                linSpeed = 0;
                acceleration = 0;
                speed = 0;
            }
            // Если движение с ускорением
            else
            {
                float curT = time - t;

                // Расчёт всех данных
                acceleration = A + B * curT;
                // Linear speed from startLinSpeed with acceleration A + B·t; 1 + 2·2 at curT = 2,
                // B = 0, gives 5.
                linSpeed = startLinSpeed + A * curT + 0.5f * B * curT * curT;

                pos.x = startLinSpeed * curT + 0.5f * A * curT * curT + 1f / 6f * B * Mathf.Pow(curT, 3);

                // Rotation speed uses the same A and B as the linear motion, added to startSpeed.
                speed = startSpeed + A * curT + 0.5f * B * curT * curT;

                // Angle accumulates from 0, where UpdateStartValues sets it.
                angle += speed * Time.deltaTime;
                pos.y = radius * Mathf.Cos(angle);
                pos.z = radius * Mathf.Sin(angle);

                // The linear and tangential speeds are perpendicular, so the path speed is their
                // vector sum.
                distance += Mathf.Sqrt(linSpeed * linSpeed + speed * radius * speed * radius) * Time.deltaTime;

                // Положение объекта
                transform.position = pos;
                output.UpdateOutput(distance, linSpeed, acceleration, pos, time);
            }

            // Отдаление камеры и изменение фона
            if (radius > 5)
            {
                // Camera backs off only beyond radius 5; radius 8 puts it at z = -13.
                Camera.main.transform.position = new(Camera.main.transform.position.x, 0, -10 - (radius - 5));
                layer.localScale = new(2 + radius / 6, 2 + radius / 6, 2 + radius / 6);
                // Keeps the background behind the cylinder; radius 8 puts it at z = 9.
                layer.position = new(layer.position.x, layer.position.y, radius + 1);
            }
            else
            {
                Camera.main.transform.position = new(Camera.main.transform.position.x, 0, -10);
                layer.localScale = new(2, 2, 2);
                layer.position = new(layer.position.x, layer.position.y, 5);
            }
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
        // Layer must be cached before Restart, which moves it.
        layer = GameObject.Find("Layer").transform;
        output = FindFirstObjectByType<Output4>();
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
        output.UpdateOutput(0, 0, 0, Vector3.zero, 0);
    }

    /// <summary>
    /// Обновление начальных параметров
    /// </summary>
    public void UpdateStartValues()
    {
        // Обнуление вводных данных
        distance = 0;
        linSpeed = 0;
        speed = 0;
        acceleration = 0;
        angle = 0;

        pos = Vector3.zero;
        move = false;
        wasStarted = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);

        // Установка начальных позиций
        transform.position = Vector3.zero;
        layer.transform.position = new(0, 0, 5);
    }

    /// <summary>
    /// Регулирует движение по цилиндру
    /// </summary>
    public void ToggleMoving()
    {
        move = !move;

        // Обновление кнопки
        ButtonChange.ChangeSprite(move);
    }
}
