/*
 * Moves the owner's player with WASD, turns the legs toward the walking direction, drives the walk
 * animations and aims the upper body at the mouse cursor. Only the owning instance reads input;
 * other instances do nothing here. DiagonalMovement carries over between frames, so the
 * straight-move blocks read the value the diagonal block set on the previous frame.
 */
using UnityEngine;
using MLAPI;
using MLAPI.Connection;

public class Player : NetworkBehaviour
{
    public GameObject Legs;
    public Animator LegsAnim;

    public GameObject UpperBody;
    public Animator UpperBodyAnim;

    public float movementSpeed;
    bool DiagonalMovement;
    public Camera myCam;

    Vector3 screenPos;
    float angleOffset;

    void Start()
    {
        
    }

    void Update()
    {
        if (IsOwner)
        {
            // Both walk flags are cleared first each frame and set again by any movement branch,
            // so they end true only when a key moved the player.
            LegsAnim.SetBool("IsWalking", false);
            UpperBodyAnim.SetBool("IsWalking", false);

            // Straight moves run only when the previous frame had no diagonal, so on the first
            // frame of a key pair both straight moves and the diagonal move apply; opposite keys
            // such as W with S cancel out.
            if (Input.GetKey(KeyCode.W) && !DiagonalMovement)
            {
                // Translate moves along this object's own axes, scaled by frame time so that
                // movementSpeed is in units per second.
                transform.Translate(Vector2.up * movementSpeed * Time.deltaTime);
                // Leg angles are rotations about z: 0 up, 180 down, 90 left and -90 right.
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }

            if (Input.GetKey(KeyCode.S) && !DiagonalMovement)
            {
                transform.Translate(Vector2.down * movementSpeed * Time.deltaTime);
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }

            if (Input.GetKey(KeyCode.A) && !DiagonalMovement)
            {
                transform.Translate(Vector2.left * movementSpeed * Time.deltaTime);
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }

            if (Input.GetKey(KeyCode.D) && !DiagonalMovement)
            {
                transform.Translate(Vector2.right * movementSpeed * Time.deltaTime);
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }


            // Pairs are checked in the order W+A, W+D, S+A, S+D, so with three keys held the first
            // matching pair wins.
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.A))
            {
                // Each axis gets half speed, so speed 4 at 0.02 s moves 0.04 per axis, about 0.057
                // overall, compared with 0.08 for a straight move.
                transform.Translate(Vector2.up * movementSpeed * Time.deltaTime / 2);
                transform.Translate(Vector2.left * movementSpeed * Time.deltaTime / 2);
                DiagonalMovement = true;
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }
            else if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D))
            {
                transform.Translate(Vector2.up * movementSpeed * Time.deltaTime / 2);
                transform.Translate(Vector2.right * movementSpeed * Time.deltaTime / 2);
                DiagonalMovement = true;
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, -45f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }
            else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A))
            {
                transform.Translate(Vector2.down * movementSpeed * Time.deltaTime / 2);
                transform.Translate(Vector2.left * movementSpeed * Time.deltaTime / 2);
                DiagonalMovement = true;
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, 135f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }
            else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
            {
                transform.Translate(Vector2.down * movementSpeed * Time.deltaTime / 2);
                transform.Translate(Vector2.right * movementSpeed * Time.deltaTime / 2);
                DiagonalMovement = true;
                Legs.transform.rotation = Quaternion.Euler(0f, 0f, -135f);
                LegsAnim.SetBool("IsWalking", true);
                UpperBodyAnim.SetBool("IsWalking", true);
            }
            else
            {
                // Releasing a pair clears the flag, and straight moves resume on the next frame.
                DiagonalMovement = false;
            }

            //Look at cursor
            Vector3 mousePosition = Input.mousePosition;
            // Uses the camera tagged MainCamera, not myCam; only x and y of the result are used
            // below.
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);
            // Setting up points the upper body's local y axis at the cursor.
            UpperBody.transform.up = direction;
        }
    }
}
