using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, fades this object's Image in: alpha rises to 1 over fadeTime seconds.
/// </summary>
public class FadeEffectHandler : MonoBehaviour {

    public float fadeTime = 1f;

    void Update()
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = Mathf.Min(1, color.a + Time.deltaTime / fadeTime);
        image.color = color;
    }
}
