using UnityEngine;

public class CameraShake : MonoBehaviour {

    public Transform camTransform;

    // How long the object should shake for.
    public float shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    /// <summary>
    /// shake counts down by deltaTime * decreaseFactor; shake 0.5 with factor 1 lasts half a
    /// second.
    /// </summary>
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is captured on each enable, and the camera returns there when shake
        // runs out.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            Vector2 offset = Random.insideUnitCircle;
            camTransform.localPosition = originalPos + new Vector3(offset.x, offset.y, 0f) * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // While idle, the rest position is rewritten every frame, so other edits to
            // localPosition are overwritten.
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
