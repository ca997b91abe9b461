using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Labrab12 : MonoBehaviour
{
    public bool isTask1 = true;
    public GameObject task1;
    public GameObject task2;
    public GameObject task1UI;
    public GameObject task2UI;
    public Rigidbody smallPiston;
    public Rigidbody largePiston;

    public Rigidbody obj1;
    public Rigidbody obj23;

    [Header("Задание 1")]
    public float S1 = 1f;
    public float S2 = 1f;
    public float F;
    public float m;

    [Header("Задание 2")]
    public float p1 = 1000f;
    public float V = 1f;
    public bool randomDensity;
    public float speed;
    public float startp2 = 1000f;
    private float changeInterval = 5f;
    private float waterLevel = 2f;

    // Компонент для управления текстом
    private Output12 output;

    // Начальные позиции объектов
    private Vector3 spStartPos, lpStartPos, obj1StartPos;
    // Текущая плотность жидкости и объем объекта под водой
    private float curp2, submergedV;
    private float timer, time;
    // Двигаются ли объекты
    private bool move;

    void Update()
    {
        if (move)
        {
            // Убирает паузу
            if (Time.timeScale != 1) 
                Time.timeScale = 1;

            time += Time.deltaTime;

            float minForce;
            if (isTask1)
            {
                // Вычисление минимальной дополнительной вертикальной силы для движения пиистонов
                // Вычисление: M * g * (S1 / S2) = m * g * (S1 / S2)
                minForce = m * 9.81f * (S1 / S2);
                // Вычисление вертикальной силы для движения (дополнительной, на оба поршеня), разницы сил
                if (F > minForce)
                {
                    // Only the excess over the threshold drives the pistons; a zero load counts
                    // as 0.01 so as not to divide by zero.
                    smallPiston.AddForce(Vector3.down * (F - minForce) / Mathf.Max(m, 0.01f));
                    largePiston.AddForce(Vector3.up * (F - minForce) / Mathf.Max(m, 0.01f));
                }
                else
                    Debug.Log($"Необходимая сила для движения: {minForce:F2} Н");
            }
            else
            {
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 0f, -10f);

                // Вычисление глубины погружения объекта
                float depth = obj23.transform.position.y - waterLevel + 0.5f;
                // Вычисление объема объекта под водой, исходя из глубины и общего объема
                // submergedV = V * (1- depthK)
                submergedV = V * (1 - Mathf.Clamp(depth, 0, 1));

                // Если имеется рандомизация плотности жидкости и время паузы прошло
                if (randomDensity && time > timer)
                {
                    // curp2 = random(curp2 - 500; curp2 + 50)
                    curp2 = Mathf.Abs(UnityEngine.Random.Range(curp2 - 500, curp2 + 50));
                    timer = time + changeInterval;
                }

                // Вычисление сил Архимеда и тяжести
                float forceF1 = p1 * submergedV * 9.81f;
                // Weight uses curp2, the changing density, as the body density, while p1 is the
                // buoyancy density.
                float forceF2 = curp2 * V * 9.81f;
                // Суммарная сила (разница в сторону Архимеда)
                Vector3 netForce = Vector3.up * (forceF1 - forceF2);

                // Установка соответствующей массы объекту и добавление ему скорости
                obj23.mass = curp2 * V;
                // Horizontal velocity is reset every frame so only the vertical motion comes from
                // forces.
                obj23.linearVelocity = new Vector3(speed, obj23.linearVelocity.y, obj23.linearVelocity.z);
                // Добавление силы, равной netForce
                obj23.AddForce(netForce);

                output.UpdateOutput(curp2, submergedV);
            }
        }
        else
        {
            // Добавляет паузу
            if (Time.timeScale != 0)
                Time.timeScale = 0;
        }
    }

    void Start()
    {
        // Сохранение начальных позиций объектов
        spStartPos = smallPiston.transform.position;
        lpStartPos = largePiston.transform.position;
        obj1StartPos = obj1.transform.position;

        task2.SetActive(false);
        task2UI.SetActive(false);

        output = FindFirstObjectByType<Output12>();
        Restart();
    }

    public void Restart()
    {
        UpdateStartValues();
        output.UpdateOutput(0,0);
    }
    public void UpdateStartValues()
    {
        if (isTask1)
        {
            smallPiston.transform.position = spStartPos;
            largePiston.transform.position = lpStartPos;
            obj1.transform.position = obj1StartPos;
            smallPiston.linearVelocity = largePiston.linearVelocity = Vector3.zero;
        }
        else
        {
            obj23.linearVelocity = Vector3.right * speed;

            curp2 = startp2;
            submergedV = 0;
            // The body is restarted 0.5 above waterLevel, which gives depth 1 and so a submerged
            // volume of 0.
            obj23.transform.position = new Vector3(0f, 2.5f, 0f);
        }
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        GameObject.Find("Layer").transform.position = new Vector3(0f, 0f, 5f);

        timer = changeInterval;
        time = 0f;

        // Добавляет паузу
        Time.timeScale = 0f;
        move = false;
        ButtonChange.ChangeSprite(false);
    }
    public void SwitchTask(bool isT1)
    {
        isTask1 = isT1;
        // In task 2 the camera follows the floating body as its child.
        if (!isTask1) Camera.main.transform.parent = obj23.transform;
        else Camera.main.transform.parent = null;
        task1.SetActive(isTask1);
        task1UI.SetActive(isTask1);
        task2.SetActive(!isTask1);
        task2UI.SetActive(!isTask1);
        Restart();
    }

    // Метод для переключения булевой переменной move при нажатии на соответствующую кнопку
    // Можно реализовать через тоггл, но из-за фиксированной скорости объектов это становится наименее энергоэффективным решением
    public void ToggleMoving()
    {
        move = !move;
        ButtonChange.ChangeSprite(move);
    }
}
