using UnityEngine;

/// <summary>
/// Very simple boat controller.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DW_BoatController : MonoBehaviour {
  public float MovementSpeed = 1400f;
  public float RotationSpeed = 20f;

  void Update() {
    Vector3 input = Vector3.zero;

    // Handle accelerometer
    input.x = Mathf.Clamp(Input.acceleration.x * 2.0f, -1.0f, 1.0f);
    input.z = 1.0f;

    // Adjust input for backwards
    float scaledMovementSpeed = input.z <= 0.0f ? input.z * 0.5f : input.z;

    // Calculate movement direction
    Vector3 Direction = new Vector3(transform.forward.x, 0.0f, transform.forward.z) * scaledMovementSpeed * MovementSpeed;

    // Move
    GetComponent<Rigidbody>().AddForce(Direction * Time.deltaTime, ForceMode.VelocityChange);

    // Turn
    GetComponent<Rigidbody>().AddTorque(0.0f, input.x * RotationSpeed * Time.deltaTime, 0.0f, ForceMode.VelocityChange);
  }
}
