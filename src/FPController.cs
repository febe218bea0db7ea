/*
 * Drives a first-person character each frame, in a fixed order: planar movement from the input
 * axes, then vertical motion under gravity with a ground check, then mouse look. The
 * CharacterController is added in Start, so Movement and Jump depend on Start having run first.
 * Each frame calls Move twice, once for walking and once for vertical velocity. Yaw turns the
 * whole body, while pitch is kept in xRotation and applied only to the camera.
 */
using UnityEngine;

public class FPController : MonoBehaviour
{
    private CharacterController controller;
    [Header("Movement Properties")]
    public float MoveSpeed = 10f;

    public LayerMask mask;
    public Transform checksphere;
    [Header("Jump Properties")]
    public float gravity = -20f;
    public float jumpHeight = 1.5f;
    public float sphereRadus=0.2f;
    private Vector3 velocity;
    private bool isgrounded;

    [Header("LookRotate Properties")]
    public Transform cam;
    public float mouseSensitivity = 200f;
    private float xRotation=0f;



    // Start is called before the first frame update
    void Start()
    {
        controller = gameObject.AddComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        Movement();
        Jump();
        LookRotate();
    }

    void Movement()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        // Not normalized, so diagonal input can move up to about 1.41 times MoveSpeed.
        Vector3 direction = (transform.forward*v + transform.right*h);
        controller.Move(direction * MoveSpeed * Time.deltaTime);
        
        
    }

    void Jump()
    {
        isgrounded = Physics.CheckSphere(checksphere.position, sphereRadus, mask);
        velocity.y += gravity * Time.deltaTime;

        // Clears the fall speed built up while grounded; the <= test leaves an upward jump
        // velocity untouched.
        if(isgrounded && velocity.y<=0)
        {
            velocity.y = 0f;
        }

        if (isgrounded && Input.GetKeyDown(KeyCode.Space))
        {
            // From v = sqrt(-2gh): with gravity -20 and jumpHeight 1.5 this gives sqrt(60), about
            // 7.75. Gravity must stay negative or the root is NaN.
            velocity.y = Mathf.Sqrt(gravity*-2*jumpHeight);
        }
        controller.Move(velocity * Time.deltaTime);
    }
    

    void LookRotate()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        xRotation -= mouseY;
        // Clamping to ±90 stops the camera flipping over.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        transform.Rotate(Vector3.up * mouseX);
        cam.transform.localRotation = Quaternion.Euler(xRotation, 0, 0) ;

    }
}
