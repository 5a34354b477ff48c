/*
 * Stretches the sprite once at Start so it fills the main orthographic camera's view, scaling x
 * and y independently.
 */
using UnityEngine;

public class ResponsiveBackground : MonoBehaviour
{
    private void Start()
    {
        Resize();
    }

    private void Resize()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            return;
        }

        // Resetting the scale leaves z at 1; x and y are overwritten below.
        transform.localScale = new Vector3(1, 1, 1);

        var spriteWidth = spriteRenderer.sprite.bounds.size.x;
        var spriteHeight = spriteRenderer.sprite.bounds.size.y;

        var worldScreenHeight = Camera.main.orthographicSize * 2f;
        // Example: an orthographic size of 5 gives a view height of 10. On a 1080×1920 screen the
        // width is 10 / 1920 × 1080 = 5.625, so a 7.2×12.8 sprite gets a scale of 0.78125 on both
        // axes.
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        //scale X
        var scale = transform.localScale;
        scale.x = worldScreenWidth / spriteWidth;
        transform.localScale = scale;

        //scale Y
        var scaleH = transform.localScale;
        scaleH.y = worldScreenHeight / spriteHeight;
        transform.localScale = scaleH;
    }
}
