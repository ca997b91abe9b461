using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parses text fields into Labrab4 inputs; bad input becomes zero and each change resets the run.
/// </summary>
public class Input4 : MonoBehaviour
{
    public Labrab4 lr4;

    /// <summary>
    /// Обновление времени движения без ускорения
    /// </summary>
    /// <param name="value">Время без ускорения</param>
    public void TInput(string value)
    {
        try
        {
            // Waiting time and radius are forced non-negative; the other values keep their sign.
            lr4.t = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr4.t = 0;
        }
        lr4.UpdateStartValues();
    }

    /// <summary>
    /// Обновление величины A
    /// </summary>
    /// <param name="value">Величина A</param>
    public void AInput(string value)
    {
        try
        {
            lr4.A = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr4.A = 0;
        }
        lr4.UpdateStartValues();
    }

    /// <summary>
    /// Обновление величины B
    /// </summary>
    /// <param name="value">Величина B</param>
    public void BInput(string value)
    {
        try
        {
            lr4.B = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr4.B = 0;
        }
        lr4.UpdateStartValues();
    }


    /// <summary>
    /// Обновление радиуса 
    /// </summary>
    /// <param name="value">Радиус</param>
    public void RadiusInput(string value)
    {
        try
        {
            lr4.radius = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr4.radius = 0;
        }
        lr4.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начальной линейной скорости
    /// </summary>
    /// <param name="value">Начальная линейная скорость</param>
    public void LinSpeedInput(string value)
    {
        try
        {
            lr4.startLinSpeed = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr4.startLinSpeed = 0;
        }
        lr4.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начальной скорости вращения
    /// </summary>
    /// <param name="value">Начальная скорость вращения</param>
    public void SpeedInput(string value)
    {
        try
        {
            lr4.startSpeed = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr4.startSpeed = 0;
        }
        lr4.UpdateStartValues();
    }
}
