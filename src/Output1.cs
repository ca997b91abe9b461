/*
 * Formats motion values into four labels. The vector format string applies one decimal to each
 * component of position and speed.
 */
using TMPro;
using UnityEngine;

public class Output1 : MonoBehaviour
{
    // Компоненты для вывода информации
    public TextMeshProUGUI distance;
    public TextMeshProUGUI pos;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI time;

    public void UpdateOutput(float d, Vector3 p, Vector3 s, float t)
    {
        distance.text = $"{d:0.0} м";
        pos.text = $"{p:0.0}";
        speed.text = $"{s:0.0} м/с";
        time.text = $"{t:0.000} с";
    }
}
