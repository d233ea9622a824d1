/*
 * Forwards a UI click and its clicked object to a private SubMenusListener.
 */
using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour
{
    SubMenusListener sml = new SubMenusListener();

    public void OnClick(GameObject obj)
    {
        sml.myOnClick(obj);
    }

}
