/*
 * Pushable box: asked to move one unit in a direction, it moves itself if the cell ahead is empty
 * or holds only a target. Entering a target recolours it and adds one to the GameOver count;
 * leaving undoes both.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    public Color completedColor;
    /// <summary>
    /// Saved in Start so OnTriggerExit2D can restore it.
    /// </summary>
    private Color originalColor;

    private void Start()
    {
        originalColor = GetComponent<SpriteRenderer>().color;
    }

    public bool CanMoveToDir(Vector2 dir)
    {
        // The ray starts half a unit ahead of the centre and reaches half a unit further, probing
        // from 0.5 to 1.0 units out.
        RaycastHit2D hit = Physics2D.Raycast(transform.position + (Vector3)dir * 0.5f, dir, 0.5f);
        if (hit == false || hit.collider.CompareTag("Target"))
        {
            // The check has a side effect: a true result means the box has already moved.
            transform.Translate(dir);
            return true;
        }
        return false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("OnTriggerEnter2D called.");
        if (other == null) {
            Debug.LogError("other is null.");
        }
        if (GameOver.instance == null) {
            Debug.LogError("GameOver.instance is null.");
        }
        if (other != null && other.CompareTag("Target"))
        {
            Debug.Log("Target hit.");
            GetComponent<SpriteRenderer>().color = completedColor;
            if (GameOver.instance != null)
            {
                GameOver.instance.IncrementBoxCount(true);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Target"))
        {
            GetComponent<SpriteRenderer>().color = originalColor;
            GameOver.instance.IncrementBoxCount(false);
        }
    }
}
