using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Formats the throw readouts; range is the horizontal coordinate.
/// </summary>
public class Output5 : MonoBehaviour
{
    public TextMeshProUGUI distance;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI avgSpeed;
    public TextMeshProUGUI range;
    public TextMeshProUGUI time;

    /// <summary>
    /// Обновление выводимых величин
    /// </summary>
    /// <param name="r">Дальность полёта</param>
    /// <param name="s">Скорость</param>
    /// <param name="aS">Средняя скорость</param>
    /// <param name="d">Пройденный путь</param>
    /// <param name="t">Время</param>
    public void UpdateOutput(float r, float s, float aS, float d, float t)
    {
        distance.text = string.Format("{0:0.0} м", d);
        speed.text = string.Format("{0:0.0} м/с", s);
        avgSpeed.text = string.Format("{0:0.0} м/с", aS);
        range.text = string.Format("{0:0.0} м", r);
        time.text = string.Format("{0:0.000} с", t);
    }
}
