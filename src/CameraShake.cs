using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private static CameraShake _instance;
    private Vector3 _originalPos;

    /// <summary>
    /// Looked up lazily on first use. Returns null if no CameraShake is in the scene.
    /// </summary>
    public static CameraShake Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CameraShake>();
            }

            return _instance;
        }
    }

    private void Start()
    {
        _originalPos = transform.localPosition;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Same 0.2 s length as ShakeEquipItem, with three times the magnitude.
    /// </summary>
    public void ShakeOver()
    {
        StartCoroutine(Shake(.2f, 0.3f));
    }

    public void ShakeEquipItem()
    {
        StartCoroutine(Shake(.2f, 0.1f));
    }

    /// <summary>
    /// Each frame sets x and y to a random value within ±magnitude, replacing the start position
    /// instead of adding to it; only z is kept. Duration is in scaled seconds. The position taken
    /// at Start is restored, so a shake begun during another does not keep a jittered one.
    /// </summary>
    IEnumerator Shake(float duration, float magnitude)
    {
        var originalPos = _originalPos;
        var elapsed = 0f;
        while (elapsed < duration)
        {
            var x = Random.Range(-1f, 1f) * magnitude;
            var y = Random.Range(-1f, 1f) * magnitude;
            transform.localPosition = new Vector3(x, y, originalPos.z);
            elapsed += Time.deltaTime;
            yield return null;
        }

        // Puts the camera back where it started once the time runs out.
        transform.localPosition = originalPos;
    }
}
