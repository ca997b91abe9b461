/*
 * Turns text typed into six input fields into the numeric parameters of the Labrab3 motion, and
 * makes Labrab3 rebuild its start state after each change. Every handler follows the same path:
 * commas become dots, the text is parsed with the invariant culture, the value is stored in lr3,
 * and UpdateStartValues runs last. As a result, any edit stops a running motion and returns the
 * object to the origin.
 */
using System.Globalization;
using UnityEngine;

public class Input3 : MonoBehaviour
{
    public Labrab3 lr3;

    /// <summary>
    /// Обновление t1
    /// </summary>
    /// <param name="value">Время без ускорения</param>
    public void T1Input(string value)
    {
        try
        {
            // Abs keeps the start time non-negative, so "-1,5" is stored as 1.5.
            lr3.t1 = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            // Any parse failure falls back to zero instead of keeping the old value, including
            // empty text and a null string that fails in Replace.
            lr3.t1 = 0;
        }
        lr3.UpdateStartValues();
    }

    /// <summary>
    /// Обновление t2
    /// </summary>
    /// <param name="value">Окончание времени ускорения</param>
    public void T2Input(string value)
    {
        try
        {
            lr3.t2 = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr3.t2 = 0;
        }
        lr3.UpdateStartValues();
    }

    /// <summary>
    /// Обновление A
    /// </summary>
    public void AInput(string value)
    {
        try
        {
            // A to D keep the sign as typed, because Labrab3 uses them as acceleration terms that
            // may point either way along an axis.
            lr3.A = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr3.A = 0;
        }
        lr3.UpdateStartValues();
    }

    /// <summary>
    /// Обновление B
    /// </summary>
    public void BInput(string value)
    {
        try
        {
            lr3.B = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr3.B = 0;
        }
        lr3.UpdateStartValues();
    }

    /// <summary>
    /// Обновление С
    /// </summary>
    public void CInput(string value)
    {
        try
        {
            lr3.C = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr3.C = 0;
        }
        lr3.UpdateStartValues();
    }

    /// <summary>
    /// Обновление D
    /// </summary>
    public void DInput(string value)
    {
        try
        {
            lr3.D = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr3.D = 0;
        }
        lr3.UpdateStartValues();
    }
}
