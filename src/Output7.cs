/*
 * Shows the ball speed with one decimal, so 3.456 appears as 3.5 м/с.
 */
using TMPro;
using UnityEngine;
public class Output7 : MonoBehaviour
{
    public TextMeshProUGUI speed;
    public void UpdateOutput(float s)
    {
        speed.text = string.Format("{0:0.0} м/с", s);
    }
}
