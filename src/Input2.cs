/*
 * Parses frequency and radius text into Labrab2 as absolute values, falling back to 0 on
 * unparsable text. It then calls UpdateStartValues so Labrab2 picks up the change.
 */
using System.Globalization;
using UnityEngine;

public class Input2 : MonoBehaviour
{
    public Labrab2 lr2;

    public void FrequencyInput(string value)
    {
        try
        {
            lr2.frequency = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr2.frequency = 0f;
        }
        lr2.UpdateStartValues();
    }
    public void RadiusInput(string value)
    {
        try
        {
            lr2.radius = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr2.radius = 0f;
        }
        lr2.UpdateStartValues();
    }
}
