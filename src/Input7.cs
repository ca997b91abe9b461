/*
 * Parses the typed start speed and angle, accepting a comma as the decimal separator, stores them
 * in lr7 and calls UpdateStartValues after each change.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Input7 :  MonoBehaviour
{
    public Labrab7 lr7;

    /// <summary>
    /// Обновление начальной скорости
    /// </summary>
    /// <param name="value">Начальная скорость</param>
    public void SpeedInput(string value)
    {
        try
        {
            lr7.startSpeed = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            // Empty or unparsable text sets the speed to zero before the refresh.
            lr7.startSpeed = 0;
        }
        lr7.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начального угла
    /// </summary>
    /// <param name="value">Начальный угол</param>
    public void AngleInput(string value)
    {
        try
        {
            lr7.angle = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr7.angle = 0;
        }
        lr7.UpdateStartValues();
    }
}
