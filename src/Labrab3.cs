/*
 * Moves the object in the plane, starting from rest, under an acceleration that grows linearly
 * with time between times t1 and t2, and reports path, speed, acceleration and time to Output3.
 * Update runs a three-phase clock: it waits at the origin before t1, integrates between t1 and t2,
 * and then freezes at the final state and stops. Changed inputs call UpdateStartValues, which
 * stops the run and clears the state, so the next start begins again from time zero.
 */
using UnityEngine;

public class Labrab3 : MonoBehaviour
{
    public float t1, t2;
    public float A, B, C, D;

    private Output3 output;
    private Vector2 speed, acceleration, pos;
    private float time, distance;
    private int frames;
    private bool move, wasStarted, isEnded;

    void Update()
    {
        // isEnded keeps a finished run frozen until UpdateStartValues clears it.
        if (move && !isEnded)
        {
            // Задание стартового значения времени
            if (!wasStarted)
            {
                // time is reset here rather than in UpdateStartValues. wasStarted stays true
                // across pauses, so a paused run resumes its clock instead of restarting it.
                time = 0;
                wasStarted = true;
            }
            // Подсчёт времени движения
            time += Time.deltaTime;

            // Если движение ещё не началось
            if (time < t1)
            {
                pos = Vector2.zero;
                speed = Vector2.zero;
                acceleration = Vector2.zero;
            }
            // Если движение с ускорением
            else if (time >= t1 && time <= t2)
            {
                // With a = A + B·τ starting from rest, speed and position are its first and second
                // integrals. For A = 1, B = 0 and τ = 1, this gives a = 1, v = 1, x = 0.5.
                float curT = time - t1;

                acceleration.x = A + B * curT;
                acceleration.y = C + D * curT;

                speed.x = A * curT + 0.5f * B * curT * curT;
                speed.y = C * curT + 0.5f * D * curT * curT;

                pos.x = 0.5f * A * curT * curT + 1f / 6f * B * Mathf.Pow(curT, 3);
                pos.y = 0.5f * C * curT * curT + 1f / 6f * D * Mathf.Pow(curT, 3);

                // Path grows by |v|·dt only in this phase; the waiting and final phases add
                // nothing to it.
                distance += speed.magnitude * Time.deltaTime;
            }
            // Если время ускорения истекло, движение завершается
            else
            {
                // The final state uses the whole interval t2 - t1, so the object lands on the
                // exact end point even if the last frame overshot t2. For t1 = 1, t2 = 3, A = 1
                // and B = 0, it ends at v = 2, x = 2.
                float duration = t2 - t1;

                acceleration.x = A + B * duration;
                acceleration.y = C + D * duration;

                speed.x = A * duration + 0.5f * B * duration * duration;
                speed.y = C * duration + 0.5f * D * duration * duration;

                pos.x = 0.5f * A * duration * duration + 1f / 6f * B * Mathf.Pow(duration, 3);
                pos.y = 0.5f * C * duration * duration + 1f / 6f * D * Mathf.Pow(duration, 3);

                isEnded = true;
                move = false;

                ButtonChange.ChangeSprite(false);
            }

            transform.position = new(pos.x, pos.y, 0);
            output.UpdateOutput(distance, speed, acceleration, time);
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
        output = FindFirstObjectByType<Output3>();
        // Restart writes through output, so this lookup must run first.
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
        output.UpdateOutput(0, Vector2.zero, Vector2.zero, 0);
    }

    /// <summary>
    /// Обновление начальных параметров
    /// </summary>
    public void UpdateStartValues()
    {
        // Обнуление вводных данных
        distance = 0;
        speed = Vector2.zero;
        acceleration = Vector2.zero;
        
        pos = Vector2.zero;

        // Clearing wasStarted and isEnded makes the next toggle start a fresh run whose clock
        // begins at zero.
        move = false;
        wasStarted = false;
        isEnded = false;

        // Обновление кнопки
        ButtonChange.ChangeSprite(false);

        // Установка начальной позиции объекта и фона
        transform.position = Vector3.zero;
        // Puts the background Layer back at depth 5 behind the origin.
        GameObject.Find("Layer").transform.position = new(0, 0, 5);
    }

    /// <summary>
    /// Регулирует движение
    /// </summary>
    public void ToggleMoving()
    {
        move = !move;

        // Обновление кнопки
        ButtonChange.ChangeSprite(move);
    }
}
