/*
 * Simulates gears in two modes chosen by isTask1: a driving/driven pair, and a chain of Gear
 * entries where each speed follows from the previous gear. Input handlers call UpdateStartValues,
 * which validates the module, computes speeds, resets angles and pauses. Update then rotates the
 * gears at degrees per second while move is on and the input is valid.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Labrab11 : MonoBehaviour
{
    /// <summary>
    /// One link in the task 2 chain. Its w is filled in by CalculateRotations, not from the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class Gear
    {
        public Transform gearObject;
        /// <summary>
        /// When true, the gear copies the previous gear's speed instead of meshing with it.
        /// </summary>
        public bool sameAxis;
        public int Z = 20;
        public float d = 1f;

        [HideInInspector]
        public float w;
    }

    public bool isTask1 = true;
    public GameObject task1;
    public GameObject task2;
    public GameObject task1UI;
    public GameObject task2UI;
    public GameObject warning;

    [Header("Задание 1")]
    public Transform smallGear;
    public Transform largeGear;

    public float w1;
    public float startU;
    public float m;
    public int Z1;
    public int Z2;
    public float d1;
    public float d2;

    // Ведущая и ведомая шестерни
    private Transform drivingGear;
    private Transform drivenGear;

    // Начальные позиции шестерен
    private Vector3 smallSP;
    private Vector3 largeSP;

    // Угловая скорость ведомой шестерни
    private float w2;
    /// <summary>
    /// The ratio in use. It starts as startU and is replaced by Z2 / Z1 when zero.
    /// </summary>
    private float u;
    private float frequency;

    [Header("Задание 2")]
    public float w12;
    public List<Gear> gears;

    private float w22;

    // Компонент для управления текстом
    private Output11 output;

    // Двигаются ли шестерни
    private bool move;
    // Корректны ли введенные значения модуля
    private bool isValid;

    void Update()
    {
        if (move && isValid)
        {
            if (isTask1)
            {
                // Speeds are scaled by frame time. w2 has the opposite sign to w1, so the pair
                // turns in opposite directions.
                drivingGear.Rotate(Vector3.forward, w1 * Time.deltaTime);
                drivenGear.Rotate(Vector3.forward, w2 * Time.deltaTime);                
            }
            else
            {
                for (int i = 0; i < gears.Count; i++)
                    if (gears[i].gearObject != null)
                        gears[i].gearObject.Rotate(Vector3.forward, gears[i].w * Time.deltaTime);
            }
        }
    }

    void Start()
    {
        output = FindFirstObjectByType<Output11>();
        // Сохранение начальных позиций шестерен
        smallSP = smallGear.position;
        largeSP = largeGear.position;
        // Start positions are captured before Restart because UpdateStartValues may swap the gears
        // between them.
        Restart();
    }

    public void Restart()
    {
        UpdateStartValues();
        // Runs after UpdateStartValues, so the readouts show zero even though CalculateRotations
        // has just written the computed speeds.
        output.UpdateOutput(0, 0);
        output.UpdateOutput(0);
    }

    public void UpdateStartValues()
    {
        // Reset on every call so a ratio derived from the teeth earlier does not persist after the
        // tooth counts change.
        u = startU;
        w2 = 0;
        frequency = 0;
        w22 = 0;
        isValid = ValidateModule();

        if (isValid)
        {
            CalculateRotations();
            warning.SetActive(false);
            if (isTask1)
            {
                smallGear.eulerAngles = Vector3.zero;
                largeGear.eulerAngles = Vector3.zero;

                // Example: d1 3 and d2 2, or startU 0.5, puts the large gear at the small gear's
                // start and makes it the driver. Otherwise the small gear drives.
                if ((d1 > d2) || (startU > 0 && startU < 1))
                {
                    largeGear.position = smallSP;
                    smallGear.position = largeSP;
                    drivingGear = largeGear;
                    drivenGear = smallGear;
                }
                else
                {
                    largeGear.position = largeSP;
                    smallGear.position = smallSP;
                    drivingGear = smallGear;
                    drivenGear = largeGear;
                }
            }
            else
            {
                foreach (Gear gear in gears)
                {
                    gear.gearObject.localEulerAngles = Vector3.zero;
                }
            }
        }
        else 
            warning.SetActive(true);
        move = false;
        ButtonChange.ChangeSprite(false);
    }

    public void SwitchTask(bool isT1)
    {
        isTask1 = isT1;
        task1.SetActive(isTask1);
        task1UI.SetActive(isTask1);
        task2.SetActive(!isTask1);
        task2UI.SetActive(!isTask1);
        Restart();
    }

    // Проверка введенных значений на корректность
    private bool ValidateModule()
    {
        if (isTask1)
        {
            // Teeth and diameters are checked only when neither module nor ratio is given;
            // otherwise the input is accepted as it stands.
            if (m == 0 && startU == 0)
            {
                try
                {
                    // Float division here yields infinity or NaN for a zero tooth count instead of
                    // throwing, and either fails the Approximately test.
                    float m1 = d1 / Z1;
                    float m2 = d2 / Z2;

                    if (m1 == 0 || !Mathf.Approximately(m1, m2))
                        return false;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
                return true;
        }
        else
        {
            try
            {
                // Each neighbouring pair, same-axis ones included, must share a nonzero d / Z; a
                // single gear passes.
                for (int i = 0; i < gears.Count - 1; i++)
                {
                    float modulei = gears[i].d / gears[i].Z;
                    float moduleii = gears[i+1].d / gears[i+1].Z;

                    if (modulei == 0 || !Mathf.Approximately(modulei, moduleii))
                        return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
    // Вычисление угловых скоростей шестерен
    private void CalculateRotations()
    {
        if (isTask1)
        {
            // Example: Z1 20, Z2 40 and w1 90 give u 2, w2 -45 and a frequency of 0.125 turns per
            // second.
            if (u == 0) u = (float)Z2 / Z1;
            w2 = -w1 / u;
            frequency = Mathf.Abs(w2 / 360);
            output.UpdateOutput(Mathf.Abs(w2), frequency);
        }
        else
        {
            gears[0].w = w12;
            for (int i = 1; i < gears.Count; i++)
            {
                if (gears[i].sameAxis)
                    gears[i].w = gears[i-1].w;
                else
                {
                    // Example: a previous gear with 20 teeth at 90 and this gear with 40 teeth
                    // give ui 2 and w -45.
                    float ui = (float)gears[i].Z / gears[i-1].Z;
                    gears[i].w = -gears[i-1].w / ui;
                }
            }
            w22 = gears[gears.Count - 1].w;
            output.UpdateOutput(Mathf.Abs(w22));
        }
    }

    // Метод для переключения булевой переменной move при нажатии на соответствующую кнопку
    // Можно реализовать через тоггл, но из-за фиксированной скорости объектов это становится наименее энергоэффективным решением
    public void ToggleMoving()
    {
        // Does not recompute speeds. It only starts or stops rotation using the values from the
        // last UpdateStartValues.
        move = !move;
        ButtonChange.ChangeSprite(move);
    }
}
