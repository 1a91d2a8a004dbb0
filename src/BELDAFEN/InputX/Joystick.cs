/*
 * Turns pointer drags on a UI element into an on-screen stick: the element follows the pointer
 * inside a circle around where it was pressed and exposes a unit direction, an angle in degrees
 * and a touch flag. OnEnable sets the axis flags and the pixel radius, pointer down records the
 * rest position, drags move the knob and update the readings, and pointer up or disable put
 * everything back to rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BELDAFEN.InputX
{
	public class Joystick : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		[System.Serializable]
		enum AxisOption {
			Both, // Use both
			OnlyHorizontal, // Only horizontal
			OnlyVertical // Only vertical
		}
	    [SerializeField]
	    int MovementRange = 100;
		[SerializeField]
		AxisOption axesToUse = AxisOption.Both;

	    private float m_horizontalValue;
	    private float m_verticalValue;
	    private float m_Angel;
	    private bool m_IsTouch;
		private Vector3 m_StartPos;
        
	    private bool m_UseX;
		private bool m_UseY;

	    private float wight;
	    private float moveValue;

	    public float horizontalValue
	    {
	        get { return m_horizontalValue; }
	    }
        public float verticalValue
        {
            get { return m_verticalValue; }
        }
        public float Angel
        {
            get { return m_Angel; }
        }
        public bool isTouch
        {
            get { return m_IsTouch; }
        }
        void OnEnable()
	    {
	        CreateVirtualAxes();
	        // Scales MovementRange from a 1280x720 reference by the average of the width and
	        // height ratios. Example: 1920x1080 with range 100 gives (150 + 150) / 2 = 150 pixels.
	        moveValue = (Screen.width*MovementRange/1280f + Screen.height*MovementRange/720f)/2f;
        }
	    void Start()
	    {
	        Input.multiTouchEnabled = true;
	        m_StartPos = transform.position;
	    }

	    void UpdateVirtualAxes(Vector3 value)
	    {
	        var delta = value - m_StartPos;
	        // Normalising keeps only direction, so the axes read the same at any drag distance;
	        // Unity returns a zero vector for a near-zero delta, which is how the rest position
	        // yields 0, 0.
	        delta.Normalize();
	        m_horizontalValue = delta.x;
	        m_verticalValue = delta.y;
	    }

	    void CreateVirtualAxes()
	    {
	        m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
			m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
	    }

		public void OnDrag(PointerEventData data)
		{
            Vector3 newPos = Vector3.zero;
			if (m_UseX)
			{
			    // Offsets are truncated to whole pixels; a disabled axis stays 0, so the knob
			    // slides along one line.
			    newPos.x = (int)(data.position.x - m_StartPos.x);
			}

			if (m_UseY)
			{
			    newPos.y = (int)(data.position.y - m_StartPos.y);
			}
		    transform.position = Vector3.ClampMagnitude(newPos,moveValue) + m_StartPos;

            Vector3 targetPos = m_StartPos;
            Vector3 currentPos = data.position;

            // Uses the raw pointer, ignoring the axis option and the clamp, measured
            // counterclockwise from +x and shifted into 0 to 360; a pointer straight below the
            // start gives -90 + 360 = 270.
            m_Angel = Mathf.Atan2(currentPos.y - targetPos.y, currentPos.x - targetPos.x)*180f/Mathf.PI;
            if (m_Angel < 0f) m_Angel += 360f;

            UpdateVirtualAxes(transform.position);
		}

		public void OnPointerDown(PointerEventData data)
		{
			m_IsTouch = true;
		    // Re-reads the rest position on each press, so the stick's home follows the element if
		    // it moved while idle.
		    m_StartPos = transform.position;
		}

		public void OnPointerUp(PointerEventData data)
		{
		    m_Angel = 0f;
            m_IsTouch = false;
            transform.position = m_StartPos;
            UpdateVirtualAxes(m_StartPos);
        }


	    void OnDisable()
		{
            transform.position = m_StartPos;
            m_horizontalValue = 0f;
            m_verticalValue = 0f;
            m_Angel = 0f;
            m_IsTouch = false;
        }
	}
}
