using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButtonNGUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        // designed to work in a pair with another axis touch button
        // (typically with one having -1 and one having 1 axisValues)
        public string axisName = "Horizontal";	// The name of the axis
        public float axisValue = 1;				// The axis that the value has
        public float responseSpeed = 3;			// The speed at which the axis touch button responds
        public float returnToCentreSpeed = 3;	// The speed at which the button will return to its centre
        
        private AxisTouchButtonNGUI m_PairedWith;	// Which button this one is paired with
        private CrossPlatformInputManager.VirtualAxis m_Axis;	// A reference to the virtual axis as it is in the cross platform input


        /// <summary>
        /// A button whose axis name is already registered reuses that axis, so paired buttons write
        /// to one shared value.
        /// </summary>
        void OnEnable()
        {
            // add and reference this axis on cross platform input
            if (!CrossPlatformInputManager.AxisExists(axisName))
            {
                // if the axis doesnt exist create a new one in cross platform input
                m_Axis = new CrossPlatformInputManager.VirtualAxis(axisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_Axis);
            }
            else
            {
                m_Axis = CrossPlatformInputManager.VirtualAxisReference(axisName);
            }
            FindPairedButton();
        }


        private void FindPairedButton()
        {
            // find the other button witch which this button should be paired.
            // it should have the same axis name
            var AxisTouchButtons = FindObjectsOfType(typeof(AxisTouchButtonNGUI)) as AxisTouchButtonNGUI[];

            // The "as" cast yields null if the result is not an AxisTouchButtonNGUI array.
            if (AxisTouchButtons != null)
            {
                for (int i = 0; i < AxisTouchButtons.Length; i++)
                {
                    // Skips itself; with several matches the last one found is kept, and with none
                    // the pairing stays null.
                    if (AxisTouchButtons[i].axisName == axisName && AxisTouchButtons[i] != this)
                    {
                        m_PairedWith = AxisTouchButtons[i];
                    }
                }
            }
        }


        void OnDisable()
        {
            // The object is disabled, remove it from the cross platform input system
            m_Axis.Remove();
        }

        // -------------------------------------------------------------------------------------
        
        // Implement IPointerDownHandler
        public void OnPointerDown(PointerEventData data)
        {
            Move();
        }

        // Implement IPointerUpHandler
        public void OnPointerUp(PointerEventData data)
        {
            Stop();
        }

        /// <summary>
        /// This press callback routes to the same Move and Stop as the pointer handlers.
        /// </summary>
        void OnPress (bool isPress){
            if (isPress) {
                Move();
            } else {
                Stop();
            }
        }

        private void Move()
        {
            // Pairing is retried here in case the partner was enabled after this button.
            if (m_PairedWith == null)
            {
                FindPairedButton();
            }
            // update the axis and record that the button has been pressed this frame
            m_Axis.Update(Mathf.MoveTowards(m_Axis.GetValue, axisValue, responseSpeed * Time.deltaTime));
        }

        private void Stop()
        {
            // Steps toward 0 by the same per-call amount that Move uses.
            m_Axis.Update(Mathf.MoveTowards(m_Axis.GetValue, 0, responseSpeed*Time.deltaTime) );
        }
    }
}
