/*
 * Reads swipe deltas from touches on the right half of the screen. Update stores the pixel
 * movement of a moving touch since its previous reading, and x and y return that delta multiplied
 * by Time.deltaTime, so the readings shrink at higher frame rates and are 0 while Time.timeScale
 * is 0.
 */
using UnityEngine;

namespace BELDAFEN.InputX
{
    public class TouchInput : MonoBehaviour
    {
        float m_x;
        float m_y;
        Vector3 previousePos;
        Vector3 currentPos;
        public float x
        {
            get
            {
                return m_x*Time.deltaTime;
            }
            
        }
        public float y
        {
            get
            {
                return m_y * Time.deltaTime;
            }
        }
        float screenHeight;
        float screenWidth;
        // Use this for initialization
        void Start()
        {
            // Screen size is read once, so the half-screen split does not follow later resolution
            // or orientation changes.
            screenHeight = Screen.height;
            screenWidth = Screen.width;
        }

        // Update is called once per frame
        void Update()
        {            
            foreach(Touch touch in Input.touches)
            {
                if(touch.position.x > screenWidth*0.5f)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            previousePos = touch.position;
                            break;
                        case TouchPhase.Moved:
                            currentPos = touch.position;
                            Vector3 delta = (currentPos - previousePos);
                            m_x = delta.x;
                            m_y = delta.y;
                            previousePos = currentPos;
                            break;
                        // Only Ended zeroes the values; Stationary and Canceled phases leave the
                        // last delta in place.
                        case TouchPhase.Ended:
                            m_x = 0;
                            m_y = 0;
                            break;
                    }
                }
                
            }
        }
    }    
}
