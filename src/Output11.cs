/*
 * Two overloads fill separate labels. Two arguments show task 1's driven speed and frequency, and
 * one argument shows task 2's final speed.
 */
using TMPro;
using UnityEngine;

public class Output11 : MonoBehaviour
{
    // Компоненты для вывода информации
    public TextMeshProUGUI speed1;
    public TextMeshProUGUI frequency;
    public TextMeshProUGUI speed2;

    public void UpdateOutput(float s, float f)
    {
        speed1.text = $"{s:0.00} град./с";
        frequency.text = $"{f:0.000} 1/с";
    }
    public void UpdateOutput(float s)
    {
        speed2.text = $"{s:0.00} град./с";
    }
}
