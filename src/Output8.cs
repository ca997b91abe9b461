/*
 * Writes speed, force and mass to three labels, each rounded to one decimal, so 2.34 appears as
 * 2.3.
 */
using TMPro;
using UnityEngine;
public class Output8 : MonoBehaviour
{
    public TextMeshProUGUI speed;
    public TextMeshProUGUI force;
    public TextMeshProUGUI mass2;
    public void UpdateOutput(float s, float f, float m)
    {
        speed.text = string.Format("{0:0.0} м/с", s);
        force.text = string.Format("{0:0.0} Н", f);
        mass2.text = string.Format("{0:0.0} кг", m);
    }
}
