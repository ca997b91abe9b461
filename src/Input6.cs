using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parses Labrab6 inputs; bad input becomes zero and each change resets the setup.
/// </summary>
public class Input6 : MonoBehaviour
{
    public Labrab6 lr6;

    /// <summary>
    /// Обновление массы первого кубика
    /// </summary>
    /// <param name="value">Масса</param>
    public void M1Input(string value)
    {
        try
        {
            // Masses are made non-negative; a zero mass still gets through to the physics.
            lr6.m1 = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr6.m1 = 0;
        }
        lr6.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начальной скорости первого кубика
    /// </summary>
    /// <param name="value">Скорость</param>
    public void V1Input(string value)
    {
        try
        {
            lr6.v1 = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr6.v1 = 0;
        }
        lr6.UpdateStartValues();
    }

    /// <summary>
    /// Обновление массы второго кубика
    /// </summary>
    /// <param name="value">Масса</param>
    public void M2Input(string value)
    {
        try
        {
            lr6.m2 = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr6.m2 = 0;
        }
        lr6.UpdateStartValues();
    }

    /// <summary>
    /// Обновление начальной скорости второго кубика
    /// </summary>
    /// <param name="value">Скорость</param>
    public void V2Input(string value)
    {
        try
        {
            lr6.v2 = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr6.v2 = 0;
        }
        lr6.UpdateStartValues();
    }

    /// <summary>
    /// Обновление коэффициента восстановления
    /// </summary>
    /// <param name="value">Коэффициент восстановления</param>
    public void RestitutionInput(string value)
    {
        try
        {
            // The sign is dropped here, and Labrab6 then clamps the value to the range 0 to 1.
            lr6.restitution = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr6.restitution = 0;
        }
        lr6.UpdateStartValues();
    }

    /// <summary>
    /// Обновление центрального удара
    /// </summary>
    /// <param name="value">Центральный удар</param>
    public void CenterInput(bool value)
    {
        // Toggle values need no parsing; each change still resets the setup.
        lr6.isCentralCollision = value;
        lr6.UpdateStartValues();
    }
}
