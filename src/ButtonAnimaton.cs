/*
 * Tweens a color back and forth between the first two colors over time seconds, but the callback
 * discards the value.
 */
using UnityEngine;

public class ButtonAnimaton : MonoBehaviour
{

    public Color[] colors;
    public float time = 1f;

    void Start()
    {
        LeanTween.value(gameObject, (Color val) => { }, colors[0], colors[1], time).setLoopPingPong();
    }

    static System.Action<Color> bsi;
    void forLight()
    {
    }
}
