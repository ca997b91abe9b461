/*
 * While move is on, moves the object under constant acceleration, adding up speed, position, path
 * length and time each frame and pushing them to Output1. FixedUpdate drops a copy of the mesh
 * every fifth physics step to leave a trail. Restart zeroes everything and resets the transforms,
 * while UpdateStartValues only reloads pos and speed and pauses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Labrab1 : MonoBehaviour
{
    public Vector3 startSpeed = Vector3.zero;
    public Vector3 acceleration = Vector3.zero;
    public Vector3 startPos = Vector3.zero;

    // Компонент для управления текстом
    private Output1 output;
    // Позиция
    private Vector3 pos;
    // Скорость
    private Vector3 speed;
    // Время
    private float time;
    // Пройденное расстояние
    private float distance;

    /// <summary>
    /// Counts physics steps while moving. Restart does not reset it, so the trail spacing carries
    /// over.
    /// </summary>
    private int frames;
    // Двигается ли объект
    private bool move;

    void Update()
    {
        if (move)
        {
            time += Time.deltaTime;
            // Speed is updated before it moves the object. Example: a = (0, 2, 0) with dt 0.5 from
            // rest gives a speed y of 1 and a step of 0.5.
            speed += acceleration * Time.deltaTime;
            // Adds speed magnitude each frame, so distance keeps growing even when the motion
            // doubles back.
            distance += Time.deltaTime * speed.magnitude;
            pos += speed * Time.deltaTime;
            transform.Translate(speed * Time.deltaTime);
            output.UpdateOutput(distance, pos, speed, time);
        }
    }

    void FixedUpdate()
    {
        if (move)
        {
            frames++;
            if (frames % 5 == 0)
            {
                GameObject current = new GameObject($"Shadow {frames}");
                current.transform.SetPositionAndRotation(transform.position, Quaternion.identity);
                current.transform.localScale = transform.localScale;
                current.AddComponent<MeshFilter>().mesh = GetComponent<MeshFilter>().mesh;
                current.AddComponent<MeshRenderer>().sharedMaterial = GetComponent<MeshRenderer>().sharedMaterial;
                current.AddComponent<Shadow>();
            }
        }
    }

    void Start()
    {
        // Output must be found before Restart, which writes to it.
        output = FindFirstObjectByType<Output1>();
        Restart();
    }

    public void Restart()
    {
        time = 0;
        distance = 0;
        pos = startPos;
        speed = startSpeed;
        move = false;
        ButtonChange.ChangeSprite(false);
        output.UpdateOutput(0, Vector3.zero, Vector3.zero, 0);
        transform.position = Vector3.zero;
        GameObject.Find("Layer").transform.position = new Vector3(0f, 0f, 5f);
    }
    public void UpdateStartValues()
    {
        pos = startPos;
        speed = startSpeed;
        move = false;
        ButtonChange.ChangeSprite(move);
    }

    public void ToggleMoving()
    {
        move = !move;
        ButtonChange.ChangeSprite(move);
    }
}
