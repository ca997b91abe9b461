/*
 * Turns text typed into the lab's fields into Labrab8 parameters, then calls its UpdateStartValues
 * after every change. Each handler accepts a comma or a dot as decimal separator, parses with the
 * invariant culture and falls back to 0 when parsing fails, as on an empty field. Every value
 * except the angle is made non-negative with Mathf.Abs. The M2 and F0 handlers also switch which
 * other fields are editable, so choosing a hanging mass or a pushing force locks the fields of the
 * other setup.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class Input8 : MonoBehaviour
{
    public Labrab8 lr8;

    public TMP_InputField inputA;
    public TMP_InputField inputF0;
    public TMP_InputField inputM2;
    public TMP_InputField inputMx;

    public void AngleInput(string value)
    {
        // The angle keeps its sign, because Labrab8 clamps it to -90..75 when UpdateStartValues
        // runs.
        try { lr8.angle = float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture); }
        catch { lr8.angle = 0; }

        lr8.UpdateStartValues();
    }

    public void FrictionInput(string value)
    {
        try { lr8.friction = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr8.friction = 0; }

        lr8.UpdateStartValues();
    }

    public void M1Input(string value)
    {
        try { lr8.m1 = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr8.m1 = 0; }

        lr8.UpdateStartValues();
    }

    public void M2Input(string value)
    {
        try
        {
            float m = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
            // A positive hanging mass selects the pulley setup: force and its growth rate are
            // locked and the mass growth rate is unlocked.
            if (m > 0)
            {
                inputF0.interactable = false;
                inputA.interactable = false;
                inputMx.interactable = true;
            }
            else
            {
                inputF0.interactable = true;
                inputA.interactable = true;
                inputMx.interactable = false;
            }
            lr8.m2 = Mathf.Abs(m);
        }
        catch
        {
            inputF0.interactable = true;
            inputA.interactable = true;
            inputMx.interactable = false;
            lr8.m2 = 0;
        }

        lr8.UpdateStartValues();
    }

    public void MXInput(string value)
    {
        try { lr8.mx = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr8.mx = 0; }

        lr8.UpdateStartValues();
    }

    public void F0Input(string value)
    {
        try
        {
            float force = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture));
            // A non-zero force locks the hanging-mass fields; a zero force unlocks them and also
            // zeroes A, since its field becomes locked.
            if (force != 0)
            {
                inputM2.interactable = false;
                inputMx.interactable = false;
                inputA.interactable = true;
            }
            else
            {
                inputM2.interactable = true;
                inputMx.interactable = true;
                inputA.interactable = false;
                lr8.A = 0;
            }
            lr8.F0 = force;
        }
        catch
        {
            // On unparsable input all three related fields are unlocked.
            inputM2.interactable = true;
            inputMx.interactable = true;
            inputA.interactable = true;
            lr8.A = 0;
            lr8.F0 = 0;
        }

        lr8.UpdateStartValues();
    }

    public void AInput(string value)
    {
        try { lr8.A = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr8.A = 0; }

        lr8.UpdateStartValues();
    }
}
