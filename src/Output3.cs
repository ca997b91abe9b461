/*
 * Shows path, speed, acceleration and time from Labrab3 as text with unit suffixes.
 */
using System;
using TMPro;
using UnityEngine;

public class Output3 : MonoBehaviour
{
    public TextMeshProUGUI distance;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI acceleration;
    public TextMeshProUGUI time;

    /// <summary>
    /// Обновление выводимых величин
    /// </summary>
    /// <param name="d">Пройденный путь</param>
    /// <param name="s">Скорость</param>
    /// <param name="a">Ускорение</param>
    /// <param name="t">Время</param>
    public void UpdateOutput(float d, Vector2 s, Vector2 a, float t)
    {
        distance.text = string.Format("{0:0.0} м", d);
        // Speed and acceleration are vectors, so each component is shown to one decimal.
        speed.text = string.Format("{0:0.0} м/с", s);
        acceleration.text = string.Format("{0:0.0} м/с2", a);
        time.text = string.Format("{0:0.000} с", t);
    }
}
