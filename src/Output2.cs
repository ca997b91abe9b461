/*
 * Writes the circular-motion values from Labrab2 into seven text fields with fixed decimals and
 * unit suffixes. string.Format without a provider uses the current culture's decimal separator.
 */
using System;
using TMPro;
using UnityEngine;

public class Output2 : MonoBehaviour
{
    public TextMeshProUGUI distance;
    public TextMeshProUGUI pos;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI time;
    public TextMeshProUGUI rotations;
    public TextMeshProUGUI linearSpeed;
    public TextMeshProUGUI degrees;

    /// <summary>
    /// Обновление выводимых величин
    /// </summary>
    /// <param name="t">Время</param>
    /// <param name="s">Скорость</param>
    /// <param name="r">Обороты</param>
    /// <param name="d">Пройденный путь</param>
    /// <param name="deg">Угол</param>
    /// <param name="ls">Линейная скорость</param>
    /// <param name="p">Координаты положения</param>
    public void UpdateOutput(float t, float s, float r, float d, float deg, float ls, Vector2 p)
    {
        time.text = string.Format("{0:0.000} с", t);
        speed.text = string.Format("{0:0.0} рад/с", s);
        rotations.text = string.Format("{0:0.0} об.", r);
        distance.text = string.Format("{0:0.0} м", d);
        degrees.text = string.Format("{0:0.00} град.", deg);
        linearSpeed.text = string.Format("{0:0.0} м/с", ls);
        // The position is a Vector2, so the format is applied to each component, showing both to
        // one decimal.
        pos.text = string.Format("{0:0.0}", p);
    }
}
