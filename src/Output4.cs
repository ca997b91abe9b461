/*
 * Shows path, speed, acceleration, position and time from Labrab4 as text with unit suffixes.
 */
using System;
using TMPro;
using UnityEngine;

public class Output4: MonoBehaviour
{
    public TextMeshProUGUI distance;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI acceleration;
    public TextMeshProUGUI pos;
    public TextMeshProUGUI time;

    /// <summary>
    /// Обновление выводимых величин
    /// </summary>
    /// <param name="d">Пройденный путь</param>
    /// <param name="s">Скорость</param>
    /// <param name="a">Ускорение</param>
    /// <param name="p">Позиция</param>
    /// <param name="t">Время</param>
    public void UpdateOutput(float d, float s, float a, Vector3 p, float t)
    {
        distance.text = string.Format("{0:0.0} м", d);
        speed.text = string.Format("{0:0.0} м/с", s);
        acceleration.text = string.Format("{0:0.0} м/с2", a);
        // The position is a Vector3, so all three components are shown to one decimal.
        pos.text = string.Format("{0:0.0}", p);
        time.text = string.Format("{0:0.000} с", t);
    }
}
