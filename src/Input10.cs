/*
 * Feeds the beam angle and the mirror-bounce limit to Labrab10. The limit is made non-negative,
 * and unparsable text gives 0, which means no limit.
 */
using UnityEngine;

public class Input10 : MonoBehaviour
{
    public Labrab10 lr10;

    public void AngleInput(float value)
    {
        lr10.angle = value;
    }
    public void MRInput(string value)
    {
        try
        {
            lr10.maxReflections = Mathf.Abs(int.Parse(value));
        }
        catch
        {
            lr10.maxReflections = 0;
        }
    }
}
