using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

    #region Visuals
    [SerializeField] private Animator m_Animator;
    [SerializeField] private float m_Speed;
    [SerializeField] private GameConfigurationSO m_GameConfiguration;
    #endregion

    #region Data - private
    private Vector3 m_CameraForward;
    private Vector3 m_CameraRight;
    private Vector3 m_MovementDirection;

    private Vector3 m_FacingDirection;

    private PlayerController m_PlayerController;
    #endregion

    #region Methods
    
    private void Awake()
    {
        // Camera axes are captured once, so moving the camera later doesn't change the controls.
        m_CameraForward = Camera.main.transform.forward;
        // Forward's y is zeroed so vertical stick input moves only along the ground plane.
        m_CameraForward.y = 0; //lo metto a 0 perchè nessuno deve andare in sù o verso il basso in questo gioco

        m_CameraRight = Camera.main.transform.right; //andare solo sul piano orizzontale

        m_PlayerController = gameObject.GetComponent<PlayerController>();
    }

    // Update is called once per frame
    private void Update()
    {
        float horValue = Input.GetAxis("Horizontal"+ m_PlayerController.PlayerNumber); //pressing d increases -- pressing a decreases
        float verValue = Input.GetAxis("Vertical" + m_PlayerController.PlayerNumber); // pressing w increases -- pressing s decreases -- (joystick + -> 1 and - -> -1

        m_MovementDirection = m_CameraForward * verValue + m_CameraRight * horValue;
        // Normalizing gives equal speed diagonally and straight, and any nonzero tilt moves at
        // full speed.
        m_MovementDirection = m_MovementDirection.normalized;
        // m_Speed is in units per second. For example, a speed of 4 at 60 fps moves about 0.067
        // per frame.
        m_MovementDirection = m_MovementDirection * m_Speed *Time.deltaTime;//dt deve essere applicato subito alla direction cosi da velocità finale x*dt è la velocità finale x frame di velocità finale

        
        // The animator receives only 0 or 1, never the stick magnitude.
        if (m_MovementDirection != Vector3.zero)
        {
            m_Animator.SetFloat("RunningSpeed", 1f);
        }
        else
        {
            m_Animator.SetFloat("RunningSpeed", 0);
        }

        Vector3 pos = transform.position;
        pos += m_MovementDirection;

        //clamp in grid
        pos = CheckValidPosInGrid(pos);

        transform.position = pos;
    }
    #endregion

    #region Logic

    /// <summary>
    /// Clamps x to 0..GridSizeXMov-1 and z to 0..GridSizeZMov-1, which is 0..11 and 0..7 with the
    /// defaults. y is untouched.
    /// </summary>
    private Vector3 CheckValidPosInGrid(Vector3 newPos)
    {

        //NOT SO EFFECTIVE ===> PLAYERS CAN GO ALMOST OUTSIDE THE GRID BUT THERE's A LOT OF DEAD SPACE IN WHICH WE CAN WALK INSTED OF STAYING INSIDE A CORDON
        if (newPos.x > m_GameConfiguration.GridSizeXMov - 1)
        {
            newPos.x = m_GameConfiguration.GridSizeXMov - 1;
        }
        if (newPos.x < 0)
        {
            newPos.x = 0;
        }
        if (newPos.z > m_GameConfiguration.GridSizeZMov - 1)
        {
            newPos.z = m_GameConfiguration.GridSizeZMov - 1;
        }
        if (newPos.z < 0)
        {
            newPos.z = 0;
        }

        return newPos;
    }

    #endregion
}
