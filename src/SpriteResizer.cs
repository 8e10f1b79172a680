/*
 * Stretches this sprite to fill the main orthographic camera's view, scaling width and height
 * separately.
 */
using UnityEngine;

public class SpriteResizer : MonoBehaviour {

    void Start() {

        Resize();

    }

    void Resize()
    {
        var sr = GetComponent<SpriteRenderer>();
        // orthographicSize is half the view height, so a size of 5 gives a height of 10.
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        transform.localScale = new Vector3(
            worldScreenWidth / sr.sprite.bounds.size.x,
            worldScreenHeight / sr.sprite.bounds.size.y, 1);
    }
}
