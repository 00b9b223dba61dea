/*
 * Scales the object by screen size against a 1280 by 800 reference, so 1920 by 1080 gives 1.5 by
 * 1.35; this also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResolutionCorrecter : MonoBehaviour
{
    void OnRectTransformDimensionsChange()
    {
        transform.localScale = new Vector3(Screen.width / 1280f, Screen.height / 800f, transform.localScale.z);
    }
}
