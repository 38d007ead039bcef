/*
 * Swaps an Image between two sprites every flashInterval seconds while the component is enabled.
 * The coroutine starts in OnEnable and is stopped in OnDisable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class FlashButton : MonoBehaviour
{
    public Sprite sprite1, sprite2;
    public float flashInterval = 0.3f;
    private float timer;
    private Image myImage;

    // Use this for initialization
    void Start()
    {
        myImage = GetComponent<Image>();
    }

    void OnEnable()
    {
        StartCoroutine(Flash());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Flash()
    {
        while (true)
        {
            // The coroutine waits before it first touches myImage, so Start has assigned the Image
            // by then, even on the first enable, when OnEnable runs before Start.
            yield return new WaitForSeconds(flashInterval);
            myImage.sprite = sprite1;
            yield return new WaitForSeconds(flashInterval);
            myImage.sprite = sprite2;
        }
    }
}
