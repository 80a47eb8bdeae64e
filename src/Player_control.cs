/*
 * Grid movement. An arrow-key press sets a one-unit direction. The player moves only if a ray on
 * detectLayer hits nothing, or hits a Box that succeeds in moving the same way.
 */
using UnityEngine;

public class Player_control : MonoBehaviour
{
    Vector2 MoveDir;
    public LayerMask detectLayer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checks run in order, so when several arrows are pressed in one frame the last one wins,
        // in the order Down, Up, Left, Right.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveDir = Vector2.right;  
        } 
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveDir = Vector2.left;  
        } 
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            MoveDir = Vector2.up;  
        }   
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            MoveDir = Vector2.down;  
        } 
        if (MoveDir != Vector2.zero && CanMoveToDir(MoveDir))
        {
            Move(MoveDir);
        }
        // Cleared each frame so an earlier press is not reused.
        MoveDir = Vector2.zero;


    }

    private bool CanMoveToDir(Vector2 dir)
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, 1f, detectLayer);
        if (hit == false)
        {
            return true;
        }
        
        // Box.CanMoveToDir moves the box when it succeeds, so the push happens before the player
        // steps into the freed cell.
        return hit.collider.GetComponent<Box>() != null && hit.collider.GetComponent<Box>().CanMoveToDir(dir);
    }
    private void Move (Vector2 dir)
  {
      transform.Translate(dir);
  }
}
