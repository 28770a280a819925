using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Mover : MonoBehaviour
{
    CharacterController controller;
    float speed = 6.0f;
    float jumpSpeed = 8.0f;
    float turnSpeed = 60.0f;
    // gravity measued in meters per second
    float gravity = 20.0f;
    Vector3 moveDirection = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Getting horizontal movement, scaling to turning speed, and rotating
        float turn = Input.GetAxis("Horizontal");
        // Turning is applied even in the air, at up to 60 degrees per second.
        transform.Rotate(0, turn * turnSpeed * Time.deltaTime, 0);

        // Forward speed and jump are only picked up while grounded; in the air the last horizontal
        // velocity is kept.
        if (controller.isGrounded)
        {
            // Storing axis as vector, scaling for speed
            moveDirection = transform.forward * Input.GetAxis("Vertical") * speed;

            if (Input.GetButton("Jump"))
            {
                // Boost up the y-axis for jumping
                moveDirection.y = jumpSpeed;
            }
        }

        // Add gravity constantly and move the character using CharacterController
        moveDirection.y -= gravity * Time.deltaTime;
        // Gravity builds up on y each frame, so a jump at 8 peaks after 0.4 seconds when gravity
        // is 20.
        controller.Move(moveDirection * Time.deltaTime);
    }
}
