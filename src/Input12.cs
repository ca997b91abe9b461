/*
 * Parses typed parameters into Labrab12 and reinitialises it after each change. S1, S2, p1,
 * startp2 and V are floored at 0.01 to stay positive. F and mass take absolute values, and speed
 * keeps its sign.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class Input12 : MonoBehaviour
{
    public Labrab12 lr12;

    public void S1Input(string value)
    {
        try
        {
            lr12.S1 = Mathf.Max(0.01f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            // Bad text restores 1, the same value Labrab12 declares as S1's initial value.
            lr12.S1 = 1f;
        }
        lr12.UpdateStartValues();
    }

    public void S2Input(string value)
    {
        try
        {
            // Flooring S2 keeps the S1 / S2 division in Labrab12 away from zero; "-3" becomes
            // 0.01.
            lr12.S2 = Mathf.Max(0.01f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr12.S2 = 1f;
        }
        lr12.UpdateStartValues();
    }

    public void FInput(string value)
    {
        try
        {
            lr12.F = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr12.F = 0f;
        }
        lr12.UpdateStartValues();
    }

    public void MassInput(string value)
    {
        try
        {
            lr12.m = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr12.m = 0f;
        }
        lr12.UpdateStartValues();
    }
    public void P1Input(string value)
    {
        try
        {
            lr12.p1 = Mathf.Max(0.01f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            // The fallback of 1000 matches the initial p1 declared in Labrab12.
            lr12.p1 = 1000f;
        }
        lr12.UpdateStartValues();
    }

    public void P2Input(string value)
    {
        try
        {
            // Writes startp2, which Labrab12 copies into the current density only when
            // UpdateStartValues runs in task 2.
            lr12.startp2 = Mathf.Max(0.01f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr12.startp2 = 1000f;
        }
        lr12.UpdateStartValues();
    }

    public void VInput(string value)
    {
        try
        {
            lr12.V = Mathf.Max(0.01f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr12.V = 1f;
        }
        lr12.UpdateStartValues();
    }

    public void SpeedInput(string value)
    {
        try
        {
            // Speed keeps its sign, so the object can be driven either way along x.
            lr12.speed = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr12.speed = 0f;
        }
        lr12.UpdateStartValues();
    }
    /// <summary>
    /// This handler receives a bool directly, so it needs no parsing or fallback.
    /// </summary>
    public void RandDensityInput(bool value)
    {
        lr12.randomDensity = value;
        lr12.UpdateStartValues();
    }
}
