/*
 * Clicking this object opens the game's store listing through Application.OpenURL.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
   

    private void OnMouseUpAsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.hook");
    }
}
