/*
 * Turns the player toward the direction of that player's right stick. Each frame the stick's two
 * axes, read through names ending in the player number, form a flat direction, and the rotation
 * eases toward it.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour
{
    #region Visuals
    [SerializeField] private float m_RotationSpeed = 5f;
    #endregion

    #region Data - private
    private PlayerController m_PlayerController;
    #endregion

    #region Methods
    private void Awake()
    {
        m_PlayerController = gameObject.GetComponent<PlayerController>();
    }

    // Update is called once per frame
    private void Update()
    {
        GetInput();
    }
    #endregion

    #region Logic
    private const string RIGHT_STICK_JOYSTICK_HOR = "HorizontalRightJoystick";
    private const string RIGHT_STICK_JOYSTICK_VER = "VerticalRightJoystick";

    private void GetInput()
    {
        float horValue = Input.GetAxis(RIGHT_STICK_JOYSTICK_HOR + m_PlayerController.PlayerNumber);
        float verValue = Input.GetAxis(RIGHT_STICK_JOYSTICK_VER + m_PlayerController.PlayerNumber);

        // Stick horizontal maps to world x and stick vertical to world z. y stays 0, so the player
        // only turns around the vertical axis.
        Vector3 facingDirection = new Vector3(horValue, 0, verValue);

        // With the stick centred the direction is zero, and the player keeps its last facing.
        if (facingDirection != Vector3.zero)
        {
            // Slerp by deltaTime × speed covers a fraction of the remaining angle each frame. For
            // example, 5 × 0.02 s gives 0.1 at 50 fps, so the turn slows as it nears the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(facingDirection), Time.deltaTime * m_RotationSpeed);
        }
    }
    #endregion
}
