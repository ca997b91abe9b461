/*
 * Writes typed gear parameters into Labrab11 and recomputes it after each change. It also keeps
 * the module field and the tooth and diameter fields mutually exclusive. A nonzero module locks
 * the four others, and any nonzero tooth count or diameter locks the module until CheckInput finds
 * all four back at zero.
 */
using System.Globalization;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Input11 : MonoBehaviour
{
    public Labrab11 lr11;
    /// <summary>
    /// m pairs with lr11.m, and z1, z2, d1, d2 pair with Z1, Z2, d1, d2 for the locking rule.
    /// </summary>
    public TMP_InputField m, z1, z2, d1, d2;

    public void W1Input(string value)
    {
        try
        {
            lr11.w1 = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr11.w1 = 0f;
        }
        lr11.UpdateStartValues();
    }
    public void UInput(string value)
    {
        try
        {
            // The ratio is stored as an absolute value. A zero ratio tells Labrab11 to derive it
            // from the tooth counts.
            lr11.startU = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
        }
        catch
        {
            lr11.startU = 0f;
        }
        lr11.UpdateStartValues();
    }
    public void MInput(string value)
    {
        try
        {
            float v = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
            // Example: "2" locks the four fields, while "0" or "-0" unlocks them.
            if (v != 0)
            {
                z1.interactable = false;
                z2.interactable = false;
                d1.interactable = false;
                d2.interactable = false;
            }
            else
            {
                z1.interactable = true;
                z2.interactable = true;
                d1.interactable = true;
                d2.interactable = true;
            }
            lr11.m = v;
        }
        catch
        {
            // Unparsable text counts as no module, so the other four fields are unlocked.
            lr11.m = 0f;
            z1.interactable = true;
            z2.interactable = true;
            d1.interactable = true;
            d2.interactable = true;
        }
        lr11.UpdateStartValues();
    }
    public void D1Input(string value)
    {
        try
        {
            float v = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
            lr11.d1 = v;
            // One nonzero diameter or tooth count is enough to lock the module, but unlocking
            // needs all four at zero, which CheckInput checks.
            if (v != 0) m.interactable = false;
            else CheckInput();
        }
        catch
        {
            lr11.d1 = 0f;
            CheckInput();
        }
        lr11.UpdateStartValues();
    }
    public void D2Input(string value)
    {
        try
        {
            float v = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
            lr11.d2 = v;
            if (v != 0) m.interactable = false;
            else CheckInput();
        }
        catch
        {
            lr11.d2 = 0f;
            CheckInput();
        }
        lr11.UpdateStartValues();
    }
    public void Z1Input(string value)
    {
        try
        {
            // Tooth counts parse as integers, so "20.5" fails and falls back to 0. Abs of
            // int.MinValue throws and lands in the catch too.
            int v = Mathf.Abs(int.Parse(value));
            lr11.Z1 = v;
            if (v != 0) m.interactable = false;
            else CheckInput();
        }
        catch
        {
            lr11.Z1 = 0;
            CheckInput();
        }
        lr11.UpdateStartValues();
    }
    public void Z2Input(string value)
    {
        try
        {
            int v = Mathf.Abs(int.Parse(value));
            lr11.Z2 = v;
            if (v != 0) m.interactable = false;
            else CheckInput();
        }
        catch
        {
            lr11.Z2 = 0;
            CheckInput();
        }
        lr11.UpdateStartValues();
    }

    public void W12Input(string value)
    {
        try
        {
            lr11.w12 = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        catch
        {
            lr11.w12 = 0f;
        }
        lr11.UpdateStartValues();
    }

    private void CheckInput()
    {
        // Reads the lr11 fields, so each caller stores its own value before calling.
        if (lr11.Z1 == 0f && lr11.Z2 == 0f && lr11.d1 == 0f && lr11.d2 == 0f)
            m.interactable = true;
    }
}
