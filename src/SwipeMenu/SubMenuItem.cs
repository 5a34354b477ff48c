using UnityEngine;
using UnityEngine.UI;

namespace SwipeMenu
{
	/// <summary>
	/// Fires OnClick when a touch is released over this item, but only while its owner menu is
	/// centred.
	/// </summary>
	public class SubMenuItem : MonoBehaviour
	 {
        public MenuItem OwnerMenu;        //Reference to owner manu

		public Button.ButtonClickedEvent OnClick;        //Custom button clicked event

		void Update()
		 {
            //If the item doesnt belongs to the center then returns
            if (!Menu.Instance.MenuCentred(OwnerMenu))
             {
				return;
			}
			
            //Only handles touches when there is at least one
			if (Input.touchCount > 0)
			 {

                //Gets the first touch
				Touch SwipeTouch = Input.GetTouch(0);
				
                //If touch is ended
				if (SwipeTouch.phase == TouchPhase.Ended)
                 {

                    //Checks the touch
					CheckTouch(SwipeTouch.position);
				

				}
			}
		}

        //Checks the touch wheather clicked on the item or not
		void CheckTouch(Vector3 screenPoint)
		 {
			// A missed raycast leaves Hit with a null collider, which the check below handles.
			// Anything in front blocks the item.
			RaycastHit Hit;

            //Sends a ray toward the touch point
			Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out Hit);

            //If this item is hit
			if (Hit.collider != null && Hit.collider.gameObject.Equals(this.gameObject))
             {

                //Invokes the event
				OnClick.Invoke();

			}
		}



	}
}
