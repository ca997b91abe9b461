/*
 * Turns text typed into nine fields into the start speed, acceleration and start position
 * components of a linked Labrab1. Each handler parses the text and falls back to 0 when parsing
 * fails. It then calls UpdateStartValues, which stops motion and reloads from the new values.
 */
using System.Globalization;
using UnityEngine;

public class Input1 : MonoBehaviour
{
    public Labrab1 lr1;

    /// <summary>
    /// Example: "2,5" becomes "2.5" and sets x to 2.5. Empty or non-numeric text throws inside
    /// Parse and lands in the catch.
    /// </summary>
    public void SpeedInputX(string value)
    {
        try
        {
            // A comma or a point separates the decimals, whatever the system locale.
            lr1.startSpeed.x = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            // A failed parse still overwrites the old component, so clearing the field resets it
            // to zero rather than keeping the last value.
            lr1.startSpeed.x = 0;
        }
        // Called after both branches so the new value takes effect at once.
        lr1.UpdateStartValues();
    }
    public void SpeedInputY(string value)
    {
        try
        {
            lr1.startSpeed.y = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.startSpeed.y = 0;
        }
        lr1.UpdateStartValues();
    }
    public void SpeedInputZ(string value)
    {
        try
        {
            lr1.startSpeed.z = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.startSpeed.z = 0;
        }
        lr1.UpdateStartValues();
    }
    public void AccelerationInputX(string value)
    {
        try
        {
            lr1.acceleration.x = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.acceleration.x = 0;
        }
        lr1.UpdateStartValues();
    }
    public void AccelerationInputY(string value)
    {
        try
        {
            lr1.acceleration.y = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.acceleration.y = 0;
        }
        lr1.UpdateStartValues();
    }
    public void AccelerationInputZ(string value)
    {
        try
        {
            lr1.acceleration.z = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.acceleration.z = 0;
        }
        lr1.UpdateStartValues();
    }
    /// <summary>
    /// Position components feed only the position Labrab1 reports. The object itself is translated
    /// by speed from wherever it stands.
    /// </summary>
    public void PosInputX(string value)
    {
        try
        {
            lr1.startPos.x = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.startPos.x = 0;
        }
        lr1.UpdateStartValues();
    }
    public void PosInputY(string value)
    {
        try
        {
            lr1.startPos.y = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.startPos.y = 0;
        }
        lr1.UpdateStartValues();
    }
    public void PosInputZ(string value)
    {
        try
        {
            lr1.startPos.z = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr1.startPos.z = 0;
        }
        lr1.UpdateStartValues();
    }
}
