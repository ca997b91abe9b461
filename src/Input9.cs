/*
 * Copies values from the optics lab's UI into a Labrab9. Text fields accept comma or dot decimals
 * with the invariant culture and fall back to 1 on bad input. Only the lens fields call
 * UpdateLense at once; thickness and refractive index are used by the next AddMaterial.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class Input9 : MonoBehaviour
{
    public Labrab9 lr9;
    public TextMeshProUGUI lenseButtonText;

    /// <summary>
    /// No refresh is needed, since Labrab9 re-traces the ray from this angle every frame.
    /// </summary>
    public void AngleInput(float value)
    {
        lr9.angle = value;
    }

    public void ThicknessInput(string value)
    {
        // Thickness is kept at 0.1 or more, so a zero or negative entry still yields a visible
        // slab.
        try { lr9.thickness = Mathf.Max(0.1f, float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr9.thickness = 1; }
    }

    public void RefractiveIndexInput(string value)
    {
        try { lr9.refractiveIndex = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr9.refractiveIndex = 1f; }
    }

    public void LenseRefractiveIndexInput(string value)
    {
        try { lr9.lenseRefractiveIndex = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr9.lenseRefractiveIndex = 1f; }

        lr9.UpdateLense();
    }

    public void SizeXInput(string value)
    {
        try { lr9.lenseSize.x = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr9.lenseSize.x = 1f; }

        lr9.UpdateLense();
    }

    public void SizeYInput(string value)
    {
        try { lr9.lenseSize.y = Mathf.Abs(float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture)); }
        catch { lr9.lenseSize.y = 1f; }

        lr9.UpdateLense();
    }

    public void AddMaterial()
    {
        lr9.AddMaterial();
    }

    public void HideLense()
    {
        lr9.HideLense();
        // The button label flips between its two texts each time the lens visibility is toggled.
        if (lenseButtonText.text == "Скрыть линзу")
            lenseButtonText.text = "Показать линзу";
        else
            lenseButtonText.text = "Скрыть линзу";
    }
}
