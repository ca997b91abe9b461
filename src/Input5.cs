/*
 * Feeds the typed projectile parameters into Labrab5 and keeps the start speed and extra
 * acceleration fields mutually exclusive. Each handler parses comma or dot decimals with the
 * invariant culture, stores the result in lr5 and then calls UpdateStartValues. That call
 * recomputes the launch vectors from the stored fields, so each value must be written before it.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Input5 : MonoBehaviour
{
    public Labrab5 lr5;

    public TMP_InputField speed, acceleration;

    /// <summary>
    /// Обновление начальной скорости
    /// </summary>
    /// <param name="value">Начальная скорость</param>
    public void SpeedInput(string value)
    {
        try
        {
            float data = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);

            // A nonzero start speed locks the acceleration field and zero unlocks it, so through
            // the UI only one of the two can hold a nonzero value.
            if (data != 0)
                acceleration.interactable = false;
            else
                acceleration.interactable = true;

            lr5.startSpeed = data;
        }
        catch
        {
            // On bad input the speed becomes zero, so the acceleration field is unlocked again.
            lr5.startSpeed = 0;
            acceleration.interactable = true;
        }
        lr5.UpdateStartValues();
    }

    /// <summary>
    /// Обновление дополнительного ускорения
    /// </summary>
    /// <param name="value">Дополнительное ускорение</param>
    public void AccelerationInput(string value)
    {
        try
        {
            float data = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);

            if (data != 0)
                speed.interactable = false;
            else
                speed.interactable = true;

            lr5.acceleration = data;
        }
        catch
        {
            lr5.acceleration = 0;
            speed.interactable = true;
        }
        lr5.UpdateStartValues();
    }

    /// <summary>
    /// Обновление высоты объекта
    /// </summary>
    /// <param name="value">Высота</param>
    public void HeightInput(string value)
    {
        try
        {
            // Height is made non-negative, because Labrab5 ends the flight once y reaches zero.
            lr5.height = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr5.height = 0;
        }
        lr5.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начального угла броска
    /// </summary>
    /// <param name="value">Начальный угол</param>
    public void AngleInput(string value)
    {
        try
        {
            // The angle stays signed; Labrab5 reads it in degrees and wraps it with % 360.
            lr5.angle = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr5.angle = 0;
        }
        lr5.UpdateStartValues();
    }
}
