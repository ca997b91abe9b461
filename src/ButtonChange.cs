/*
 * Awake copies the inspector image and sprites into statics, so any class can swap the play/pause
 * icon through ChangeSprite without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChange : MonoBehaviour
{
    public Image image;
    public Sprite pause;
    public Sprite play;

    private static Image img;
    private static Sprite ps;
    private static Sprite pl;

    public static void ChangeSprite(bool isPause)
    {
        if (isPause)
            img.sprite = ps;
        else
            img.sprite = pl;
    }

    void Awake()
    {
        img = image;
        ps = pause;
        pl = play;
    }
}
