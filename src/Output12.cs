/*
 * Shows density rounded to whole units and volume in default float formatting.
 */
using TMPro;
using UnityEngine;

public class Output12 : MonoBehaviour
{
    public TextMeshProUGUI density;
    public TextMeshProUGUI volume;

    public void UpdateOutput(float d, float v)
    {
        density.text = $"{d:0} кг/м3";
        volume.text = $"{v} м3";
    }
}
