using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Formats speeds and unit direction vectors for both cubes.
/// </summary>
public class Output6 : MonoBehaviour
{
    public TextMeshProUGUI velocity1, velocity2, velocity1Dir, velocity2Dir;

    /// <summary>
    /// Обновление выводимых величин
    /// </summary>
    /// <param name="v1">Скорость первого кубика</param>
    /// <param name="v2">Скорость второго кубика</param>
    /// <param name="v1Dir">Направление первого кубика</param>
    /// <param name="v2Dir">Направление второго кубика</param>
    public void UpdateOutput(float v1, float v2, Vector2 v1Dir, Vector2 v2Dir)
    {
        velocity1.text = string.Format("{0:0.0} м/с", v1);
        velocity2.text = string.Format("{0:0.0} м/с", v2);
        // Normalized zero velocity shows as (0.0, 0.0).
        velocity1Dir.text = string.Format("{0:0.0}", v1Dir);
        velocity2Dir.text = string.Format("{0:0.0}", v2Dir);
    }
}
